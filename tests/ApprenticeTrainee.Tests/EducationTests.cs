/*
 * Tests the education step that follows saved personal details. They cover how the
 * studied-within-10-km answer swaps school drop-downs for free text through AutoPostBack, the
 * order in which Save and Next checks its rules, how insert errors from the database keep the
 * applicant on the step while a good save opens the documents step, and how a returning applicant
 * sees saved values. Field values come from Education.Welder, a set that passes every rule, with
 * single fields changed to break one rule at a time.
 */
using Xunit;

namespace ApprenticeTrainee.Tests;

public class EducationTests
{
    [Fact]
    public void StudiedWithin10KmSwitchesBetweenSchoolListsAndFreeText()
    {
        using var browser = new Browser();
        var page = PersonalDetails.Save(browser, Applicant.SignIn(browser, Db.NewMobile()));
        // Fire posts the new choice with ddlStudy as event target, as the list's own AutoPostBack
        // would.
        page = browser.Fire(page, "ddlStudy", ("ddlStudy", "Yes"));
        Assert.True(page.Has("ddlUniversityHSLC"));
        Assert.False(page.Has("txtUniversityHSLC"));
        Assert.Null(page.Attribute("ddlSchool", "disabled"));
        Assert.Contains("1", page.Options("ddlSchool"));
        Assert.Contains("Township Higher Secondary School", page.Options("ddlUniversityHSLC"));
        // Each later list is fired on the page the previous post returned, so every post carries
        // the state of the choices before it.
        page = browser.Fire(page, "ddlUniversityHSLC", ("ddlUniversityHSLC", "Township Higher Secondary School"));
        page = browser.Fire(page, "ddlQualDetailsITI", ("ddlQualDetailsITI", "ITI-Fitter"));
        page = browser.Fire(page, "ddlQualDetailsDegree", ("ddlQualDetailsDegree", "Graduate"));
        Assert.Equal("Graduate", page.Value("ddlQualDetailsDegree"));

        page = browser.Fire(page, "ddlStudy", ("ddlStudy", "No"));
        Assert.False(page.Has("ddlUniversityHSLC"));
        Assert.True(page.Has("txtUniversityHSLC"));
        // A disabled list is not posted, but Value still reads its chosen option.
        Assert.Equal("disabled", page.Attribute("ddlSchool", "disabled"));
        Assert.Equal("0", page.Value("ddlSchool"));
    }

    [Fact]
    public void SaveAndNextChecksTheEducationRulesInOrder()
    {
        using var browser = new Browser();
        var page = PersonalDetails.Save(browser, Applicant.SignIn(browser, Db.NewMobile()));
        // Starts from the Welder values and swaps in the given changes, so each call breaks one
        // rule; changes to fields the page does not render are dropped by Post.
        string Alert(WebPage from, params (string Field, string Value)[] changes) =>
            browser.Click(from, "btnSAVENEXT2", Education.Welder.Where(a => changes.All(c => c.Field != a.Item1)).Concat(changes).ToArray()).Alerts.Single();

        // The assertions follow the order of the checks: each expected alert is the first rule the
        // changed values break.
        Assert.StartsWith("Please Select Have you studied", Alert(page));
        var yes = browser.Fire(page, "ddlStudy", ("ddlStudy", "Yes"));
        Assert.Equal("Please Select School", Alert(yes));
        Assert.Equal("Please Select University/Institute/Board Against HSLC", Alert(yes, ("ddlSchool", "1")));
        var no = browser.Fire(page, "ddlStudy", ("ddlStudy", "No"));
        Assert.Equal("Please Enter University/Institute/Board Against HSLC", Alert(no, ("txtUniversityHSLC", "")));
        Assert.Equal("Please Check HSLC Passing Year", Alert(no, ("txtYrPassHSLC", "2014")));
        // A letter in place of a digit must fail the same year check as a too-early year.
        Assert.Equal("Please Check HSLC Passing Year", Alert(no, ("txtYrPassHSLC", "20l6")));
        Assert.Equal("Please Enter All Data Against ITI", Alert(no, ("ddlQualDetailsITI", "Select")));
        Assert.Equal("Enter HSSLC % of Marks", Alert(no, ("txtPerMarksHSSLC", "")));
        Assert.Equal("Please Enter HSSLC Year of Passing Greater Year Than HSLC", Alert(no, ("txtYrPassHSSLC", "2015")));
        Assert.Equal("Please Enter HSSLC Year of Passing Greater Year Than HSLC", Alert(no, ("txtYrPassHSSLC", "20l8")));
        Assert.Equal("Please Enter Essential Qualification Year of Passing Greater Year Than HSSLC", Alert(no, ("txtYrPassDegree", "2017")));
        Assert.Equal("Please Enter Essential Qualification Year of Passing Greater Year Than HSSLC", Alert(no, ("txtYrPassDegree", "202l")));
        Assert.Equal("Please certify that you fulfil the Qualification Criteria", Alert(no, ("rbtnQualification", "N")));
        Assert.Equal("For Diploma holders pass out year of the qualifying examination should not be more than 3 years old i.e. 2021 to 2023",
            Alert(no, ("ddlQualDetailsDegree", "Diploma-Mechanical"), ("txtYrPassDegree", "2019")));
    }

    [Fact]
    public void SaveAndNextStoresTheQualificationsAndOpensTheDocuments()
    {
        using var browser = new Browser();
        string mobile = Db.NewMobile();
        var personal = PersonalDetails.Save(browser, Applicant.SignIn(browser, mobile));
        (string, string)[] With(string field, string value) => Education.Welder.Select(a => a.Item1 == field ? (field, value) : a).ToArray();

        // "65.5%" is refused with an insert error, and the page stays on the education step
        // without the Submit button.
        var percent = Education.Save(browser, personal, With("txtPerMarksHSSLC", "65.5%"));
        Assert.StartsWith("Insert Error:", percent.Alerts.Single());
        Assert.True(percent.Has("btnSAVENEXT2"));
        Assert.False(percent.Has("btnCR"));
        WebPage refused;
        try
        {
            // A CHECK constraint makes the next save fail inside the database; finally drops it
            // even if the save throws, since all tests share one database.
            Db.Scalar("ALTER TABLE qualification ADD CONSTRAINT refuse_board CHECK (university <> 'Refused Board')");
            refused = Education.Save(browser, personal, With("txtUniversityHSLC", "Refused Board"));
        }
        finally
        {
            Db.Scalar("ALTER TABLE qualification DROP CONSTRAINT refuse_board");
        }
        Assert.StartsWith("Insert Error:", refused.Alerts.Single());
        Assert.False(refused.Has("btnCR"));

        var page = Education.Save(browser, personal);
        Assert.StartsWith("Qualification details saved", page.Alerts.Single());
        Assert.True(page.Has("btnCR"));
        // The stored percentage is read back as a double and compared with 65.5.
        Assert.Equal(65.5, Db.Scalar("SELECT percentage FROM qualification q JOIN applicant a USING (enrollmentno) WHERE a.mobileno = @m AND kind = 'HSSLC'", ("m", mobile)));
    }

    [Fact]
    public void ExistingApplicantSigningInAgainSeesWhatWasSaved()
    {
        // The first session saves both steps; a second Browser, with its own session, then signs
        // in as the existing user.
        string mobile = Db.NewMobile();
        using (var first = new Browser())
            Education.Save(first, PersonalDetails.Save(first, Applicant.SignIn(first, mobile)));

        using var browser = new Browser();
        var page = Applicant.SignIn(browser, mobile, "btnExistingUser");
        Assert.Equal("Asha", page.Value("txtFirstName"));
        Assert.Equal("Apprentice-Welder", page.Value("ddlPostApplied"));
        Assert.Equal("Plant", page.Value("ddlAppliedSeatLocation"));
        Assert.Matches("^15[-/]03[-/]2000$", page.Value("lblDoB"));
        Assert.Equal("Female", page.Value("rbGender"));
        Assert.Equal("N", page.Value("rbforSameAddress"));
        Assert.Equal("Nalbari", page.Value("txtPermanentAddCity"));
        string number = page.Value("lblenrno");
        Assert.Matches("^[0-9]+$", number);

        // The education step is reached again from the saved applicant; its alert carries the
        // enrollment number shown on the first step.
        var education = browser.Click(page, "btnSAVENEXT1", ("rbtnCriteria", "Y"), ("rbtnCaste", "Y"));
        Assert.Contains(number, education.Alerts.Single());
        Assert.Equal("No", education.Value("ddlStudy"));
        Assert.Equal("SEBA", education.Value("txtUniversityHSLC"));
        Assert.Equal("65.5", education.Value("txtPerMarksHSSLC"));
        Assert.Equal("ITI-Welder", education.Value("ddlQualDetailsITI"));
        Assert.Equal("Graduate", education.Value("ddlQualDetailsDegree"));
        // Signing in again must not add a second applicant row for the number.
        Assert.Equal(1L, Db.Scalar("SELECT count(*) FROM applicant WHERE mobileno = @m", ("m", mobile)));

        // A fresh Browser has no session cookie, so posting the old page from it meets an expired
        // session; Contains allows other alerts beside it.
        using var expired = new Browser();
        var saved = expired.Click(education, "btnSAVENEXT2", ("rbtnQualification", "Y"));
        Assert.Contains("Session has been expired.Now page will be redirect to Login Page", saved.Alerts);
    }
}
