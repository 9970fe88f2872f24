/*
 * Covers the application view and the administrator path to it. Applicants are driven through the
 * steps in separate browsers, and the helpers here look up enrollment numbers, add administrator
 * rows and sign administrators in. The view is checked for its labels, embedded images and file
 * downloads. The admin login is checked for field validation and refusal of unknown mobiles, then
 * for enrollment number lookups. The last test shows that a second lookup replaces the applicant
 * held in the session, so links from the first view no longer send a file.
 */
using Xunit;

namespace ApprenticeTrainee.Tests;

public class ViewAndAdminTests
{
    /// <summary>
    /// Reads the enrollment number stored for a mobile. The cast fails if no application exists
    /// yet.
    /// </summary>
    static int EnrollmentNo(string mobile) => (int)Db.Scalar("SELECT enrollmentno FROM applicant WHERE mobileno = @m", ("m", mobile));

    /// <summary>Signs an administrator in on AdminLogin.aspx as a person would; answers the page after Proceed.</summary>
    static WebPage AdminSignIn(Browser browser, string mobile)
    {
        // Sends the OTP from the admin login page, then reuses the applicant Proceed helper with
        // the same mobile.
        var page = browser.Click(browser.Get("AdminLogin.aspx"), "btnSendOTP", ("txtMobile", mobile), ("txtEmail", "admin@example.com"));
        return Applicant.Proceed(browser, page, mobile);
    }

    /// <summary>
    /// Adds a fresh mobile to the administrator table so the admin sign-in accepts it.
    /// </summary>
    static string NewAdministrator()
    {
        string mobile = Db.NewMobile();
        Db.Scalar("INSERT INTO administrator (mobileno) VALUES (@m)", ("m", mobile));
        return mobile;
    }

    [Fact]
    public void ViewApplicationShowsTheSubmittedApplicationAndItsDocuments()
    {
        using var browser = new Browser();
        string mobile = Db.NewMobile();
        // All steps are completed first so the view has documents to list.
        var view = browser.Click(Documents.Complete(browser, mobile), "btnViewApplication");
        Assert.Equal("ApplicationFormView.aspx", view.Path);
        Assert.Equal(EnrollmentNo(mobile).ToString(), view.Value("lblEnrollmentNumber"));
        Assert.Equal("Apprentice - Welder", view.Value("lblPostApplied"));
        Assert.Equal("Plant", view.Value("lblPostLocation"));
        Assert.Contains("Asha", view.Value("lblFullName"));
        Assert.Contains("Village 9", view.Value("lblAddressPerma"));
        Assert.Equal("ITI-Welder", view.Value("lblQualDetailITI"));
        Assert.Equal("Graduate", view.Value("lblQualDetailDegree"));
        Assert.Equal("Uploaded", view.Value("lblAgeCertificate"));
        Assert.Equal("Not Uploaded", view.Value("lblCasteCertificate"));
        // The photo is embedded as base64 of exactly the uploaded JPEG bytes.
        Assert.Equal("data:image/jpg;base64," + Convert.ToBase64String(Documents.Jpeg), view.Attribute("ImgPhoto", "src"));
        Assert.StartsWith("data:image/jpg;base64,", view.Attribute("ImgSig", "src"));
        Assert.Matches(@"^\d\d-\d\d-\d{4} \d\d:\d\d:\d\d$", view.Value("Label5"));

        var file = browser.Fire(view, view.Links("gvMarksheet").Single());
        // The download is named from the enrollment number followed by MARKSHEET.pdf, and its body
        // is the uploaded PDF unchanged.
        Assert.Equal($"attachment; filename=\"{EnrollmentNo(mobile)}MARKSHEET.pdf\"", file.Header("Content-Disposition"));
        Assert.Equal(Documents.Pdf, file.Body);
    }

    [Fact]
    public void AdminSignInChecksItsFieldsAndRefusesAMobileThatIsNoAdministrator()
    {
        using var browser = new Browser();
        var login = browser.Get("AdminLogin.aspx");
        Assert.Equal("Enter Mobile Number..!!", browser.Click(login, "btnSendOTP", ("txtEmail", "admin@example.com")).Alerts.Single());
        Assert.Equal("Enter Email ID..!!", browser.Click(login, "btnSendOTP", ("txtMobile", Db.NewMobile())).Alerts.Single());
        Assert.Equal("Enter OTP..!!", browser.Click(login, "btnProceed", ("txtMobile", Db.NewMobile()), ("txtEmail", "admin@example.com")).Alerts.Single());
        Assert.Equal("Invallid Captcha.Please Check Again..!!",
            browser.Click(login, "btnProceed", ("txtMobile", Db.NewMobile()), ("txtEmail", "admin@example.com"), ("txtOTP", "123456"), ("txtCaptcha", "")).Alerts.Single());

        // A mobile with no administrator row gets an OTP but is sent back to the login page at
        // Proceed.
        var refused = AdminSignIn(browser, Db.NewMobile());
        Assert.Equal("AdminLogin.aspx", refused.Path);
        Assert.Contains("not authorised", refused.Alerts.Single());
        // Without an administrator session the entry page redirects to the landing page.
        Assert.Equal("AppForm_new.aspx", browser.Get("EnrollmentNoEntry.aspx").Path);
    }

    [Fact]
    public void AdministratorLooksUpAnEnrollmentNumberAndSeesItsApplication()
    {
        string mobile = Db.NewMobile();
        // This applicant chooses the back office post and leaves the ITI qualification at Select,
        // so the view hides the ITI row.
        using (var applicant = new Browser())
            Education.Save(applicant, PersonalDetails.Save(applicant, Applicant.SignIn(applicant, mobile), "Apprentice-BackOffice"),
                Education.Welder.Select(a => a.Item1 == "ddlQualDetailsITI" ? (a.Item1, "Select") : a).ToArray());

        using var browser = new Browser();
        var entry = AdminSignIn(browser, NewAdministrator());
        Assert.Equal("EnrollmentNoEntry.aspx", entry.Path);
        Assert.Equal("Enter Enrollment No", browser.Click(entry, "btnShow").Alerts.Single());
        Assert.Equal("Enrollment No Not Found", browser.Click(entry, "btnShow", ("txtEnrollmentNo", "999999")).Alerts.Single());
        // A value with letters in place of digits is reported as not found just like an unknown
        // number.
        Assert.Equal("Enrollment No Not Found", browser.Click(entry, "btnShow", ("txtEnrollmentNo", "23OO01")).Alerts.Single());

        var view = browser.Click(entry, "btnShow", ("txtEnrollmentNo", EnrollmentNo(mobile).ToString()));
        Assert.Equal("ApplicationFormView.aspx", view.Path);
        Assert.Equal("Apprentice - Back Office", view.Value("lblPostApplied"));
        Assert.False(view.Has("trITI"));
        Assert.True(view.Has("trDegree"));
        Assert.Equal("Not Uploaded", view.Value("lblAgeCertificate"));
    }

    [Fact]
    public void ViewSendsNoFileOutsideTheApplicantsFolder()
    {
        // The first applicant uploads documents, while the second stops after education.
        string first = Db.NewMobile(), second = Db.NewMobile();
        using (var applicant = new Browser())
            Documents.Complete(applicant, first);
        using (var applicant = new Browser())
            Education.Save(applicant, PersonalDetails.Save(applicant, Applicant.SignIn(applicant, second)));

        using var browser = new Browser();
        var entry = AdminSignIn(browser, NewAdministrator());
        var firstView = browser.Click(entry, "btnShow", ("txtEnrollmentNo", EnrollmentNo(first).ToString()));
        // This lookup replaces the applicant held in the session.
        browser.Click(entry, "btnShow", ("txtEnrollmentNo", EnrollmentNo(second).ToString()));

        // The session now holds the second applicant, so the first one's listed file lies outside its folder.
        var answer = browser.Fire(firstView, firstView.Links("gvAge").Single());
        // The response carries no attachment header and no PDF content.
        Assert.Null(answer.Header("Content-Disposition"));
        Assert.DoesNotContain("%PDF", answer.Html);
    }
}
