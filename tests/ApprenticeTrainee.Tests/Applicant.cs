/*
 * Drives an applicant through the form the way a person would, one browser step at a time. Each
 * helper takes the page returned by the previous step and passes it on, so the steps must run in
 * the order Complete uses: sign in, personal details, education, uploads, then declaration and
 * submit. Sign-in gets the OTP from Db.LatestOtp rather than from the page. It solves the captcha
 * through the browser and retries when the page rejects it. Documents holds the upload payloads
 * and checks that submitting ends with exactly one alert that mentions "submitted".
 */
using Xunit;

namespace ApprenticeTrainee.Tests;

/// <summary>Steps of an applicant's way through the form, as a person would take them.</summary>
public static class Applicant
{
    public static WebPage OpenForm(Browser browser, string userButton = "btnNewUser")
    {
        // btnNewUser is always clicked first. With userButton "btnExistingUser" a second click
        // follows on the page that appears, so the existing-user path makes two clicks. Any other
        // value returns the new-user form.
        var form = browser.Click(browser.Get("AppForm_new.aspx"), "btnNewUser");
        return userButton == "btnNewUser" ? form : browser.Click(form, "btnExistingUser");
    }

    /// <summary>Sends an OTP, reads it where the procedure stored it, solves the captcha and proceeds.</summary>
    public static WebPage SignIn(Browser browser, string mobile, string userButton = "btnNewUser")
    {
        var page = OpenForm(browser, userButton);
        page = browser.Click(page, "btnSendOTP", ("txtEmail", mobile + "@example.com"), ("txtMobile", mobile));
        return Proceed(browser, page, mobile);
    }

    /// <summary>Proceeds with the mobile's latest OTP, reading a new captcha while the page says it was wrong.</summary>
    public static WebPage Proceed(Browser browser, WebPage page, string mobile)
    {
        // The loop stops as soon as the captcha alert is missing, or after attempt 5. That makes
        // at most six clicks, and the last page is returned even if the captcha was still
        // rejected.
        for (int attempt = 0; ; attempt++)
        {
            // The OTP and the captcha are read again on each attempt, so every retry uses the
            // newest page's captcha.
            var next = browser.Click(page, "btnProceed", ("txtOTP", Db.LatestOtp(mobile)), ("txtCaptcha", browser.SolveCaptcha(page)));
            if (!next.Alerts.Contains("Invallid Captcha.Please Check Again..!!") || attempt == 5) return next;
            page = next;
        }
    }
}

public static class PersonalDetails
{
    /// <summary>Fills the personal details of an adult applicant for a post and saves them.</summary>
    public static WebPage Save(Browser browser, WebPage page, string post = "Apprentice-Welder", string category = "General")
    {
        page = browser.Fire(page, "ddlPostApplied", ("ddlPostApplied", post));
        // Setting all three date lists before firing ddlYYYY gives the date 15/3/2000.
        page = browser.Fire(page, "ddlYYYY", ("ddlDD", "15"), ("ddlMM", "3"), ("ddlYYYY", "2000"));
        page = browser.Fire(page, "rbPhysicallychallenged", ("rbPhysicallychallenged", "NO"));
        page = browser.Fire(page, "rbforSameAddress", ("rbforSameAddress", "N"));
        // The seat location is the second entry of the options the page currently lists, so that
        // list must already hold at least two options when this runs.
        return browser.Click(page, "btnSAVENEXT1",
            ("ddlAppliedSeatLocation", page.Options("ddlAppliedSeatLocation")[1]),
            ("txtExhRegNo", "REG123"), ("txtFirstName", "Asha"), ("txtMiddleName", "K"), ("txtLastName", "Das"),
            ("rbGender", "Female"), ("ddlReligion", "Hindu"), ("ddlmaritalstatus", "Single"), ("ddlcategory", category),
            ("txtGuardianName", "Ram Das"), ("ddlrelationship", "Father"),
            ("txtAddressCorres1", "House 1"), ("txtAddressCorres2", "Lane 2"), ("txtAddressCorres3", "Ward 3"),
            ("txtAddressCorresCity", "Guwahati"), ("txtAddressCorresDistrict", "Kamrup"), ("ddlStateUT", "Assam"), ("txtPincodeCorres", "781001"),
            ("txtPermanentAdd1", "Village 9"), ("txtPermanentAdd2", ""), ("txtPermanentAdd3", ""),
            ("txtPermanentAddCity", "Nalbari"), ("txtPermanentAddDistrict", "Nalbari"), ("ddlStateUTPermanent", "Assam"), ("txtPinCodePerm", "781335"),
            ("txtAddressCorresTelephoneNo", "0361123456"), ("rbtnCriteria", "Y"), ("rbtnCaste", "Y"));
    }
}

public static class Education
{
    /// <summary>The education answers of a Welder applicant born in 2000: HSLC, HSSLC, ITI and a degree.</summary>
    public static readonly (string, string)[] Welder =
    {
        ("txtQualDetailsHSLC", "General"), ("txtPerMarksHSLC", "70"), ("txtYrPassHSLC", "2016"), ("txtUniversityHSLC", "SEBA"),
        ("txtQualDetailsHSSLC", "Science"), ("txtPerMarksHSSLC", "65.5"), ("txtYrPassHSSLC", "2018"), ("txtUniversityHSSLC", "AHSEC"),
        ("ddlQualDetailsITI", "ITI-Welder"), ("txtPerMarksITI", "75"), ("txtYrPassITI", "2020"), ("txtUniversityITI", "ITI Guwahati"),
        ("ddlQualDetailsDegree", "Graduate"), ("txtPerMarksDegree", "60"), ("txtYrPassDegree", "2021"), ("txtUniversityDegree", "Gauhati University"),
        ("rbtnQualification", "Y"),
    };

    public static WebPage Save(Browser browser, WebPage page, params (string, string)[] answers)
    {
        page = browser.Fire(page, "ddlStudy", ("ddlStudy", "No"));
        // Passing any answers replaces the whole Welder set rather than adding to it. Calling with
        // no answers uses Welder unchanged.
        return browser.Click(page, "btnSAVENEXT2", answers.Length > 0 ? answers : Welder);
    }
}

public static class Documents
{
    /// <summary>
    /// The PDF is read once, when Documents is first used. If the file is missing under
    /// Repository.Root/data, the type initializer fails and every member of Documents fails with
    /// it.
    /// </summary>
    public static readonly byte[] Pdf = File.ReadAllBytes(Path.Combine(Repository.Root, "data", "APPRENTICEADVERTISE_2023D.pdf"));
    /// <summary>
    /// These bytes begin with FF D8 FF, which MIMECheck.GetMimeType reports as image/jpeg.
    /// </summary>
    public static readonly byte[] Jpeg = { 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10, 0x4A, 0x46, 0x49, 0x46, 0x00, 0x01, 0x01, 0x00, 0x00, 0x01, 0x00, 0x01, 0x00, 0x00, 0xFF, 0xD9 };

    /// <summary>Takes a new applicant through every step and submits; answers the submitted page.</summary>
    public static WebPage Complete(Browser browser, string mobile)
    {
        var page = Education.Save(browser, PersonalDetails.Save(browser, Applicant.SignIn(browser, mobile)));
        // Each name builds its field, file and button; for "Age" these are FUAge, Age.pdf and
        // btnAge.
        foreach (var name in new[] { "Age", "Education", "Marksheet", "RegdCertificate", "AddressProof" })
            page = browser.Upload(page, "FU" + name, name + ".pdf", Pdf, "btn" + name);
        page = browser.Upload(page, "FUPhoto", "photo.jpg", Jpeg, "btnPhoto");
        page = browser.Upload(page, "FUSignature", "sign.jpg", Jpeg, "btnSignature");
        // The declaration is set to Y before btnCR is clicked.
        page = browser.Click(browser.Fire(page, "rbDeclare", ("rbDeclare", "Y")), "btnCR");
        // Single throws unless the page shows exactly one alert.
        Assert.Contains("submitted", page.Alerts.Single());
        return page;
    }
}
