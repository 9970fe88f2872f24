/*
 * Drives a submitted application back through its steps in read-only mode. A first browser
 * completes every step and is disposed, so a second browser signs in as an existing user. It then
 * checks that the saved values appear while the save buttons and upload controls do not. Back
 * buttons walk to earlier steps, and the last check uses a fresh browser with no session.
 */
using Xunit;

namespace ApprenticeTrainee.Tests;

public class NavigationTests
{
    [Fact]
    public void SubmittedApplicantMovesThroughTheStepsReadOnly()
    {
        // The completing browser is disposed before the check starts, so the sign-in below opens
        // its own session.
        string mobile = Db.NewMobile();
        using (var first = new Browser())
            Documents.Complete(first, mobile);

        using var browser = new Browser();
        var personal = Applicant.SignIn(browser, mobile, "btnExistingUser");
        Assert.Equal("COMPLETED", personal.Value("txtAppStatus"));
        // The database formats the stored submission time itself, so the page must show exactly
        // that text.
        Assert.Equal(Db.Scalar("SELECT to_char(date_of_submission, 'DD-MM-YYYY HH24:MI:SS') FROM applicant WHERE mobileno = @m", ("m", mobile)),
            personal.Value("txtDateofSubmission"));
        Assert.False(personal.Has("btnSAVENEXT1"));

        var education = browser.Click(personal, "btnNext1");
        Assert.Equal("SEBA", education.Value("txtUniversityHSLC"));
        Assert.False(education.Has("btnSAVENEXT2"));

        var documents = browser.Click(education, "btnNext2");
        Assert.True(documents.Has("btnViewApplication"));
        Assert.False(documents.Has("btnCR"));
        Assert.False(documents.Has("FUAge"));
        Assert.Single(documents.Links("gvAddressProof"));
        Assert.StartsWith("data:image/jpg;base64,", documents.Attribute("ImgSig", "src"));
        Assert.Equal("Y", documents.Value("rbDeclare"));
        Assert.Equal("( Asha K Das )", documents.Value("lblFullName"));

        var back = browser.Click(documents, "btnBack3");
        Assert.True(back.Has("btnNext2"));
        var personalAgain = browser.Click(back, "btnBack2");
        Assert.Equal("Asha", personalAgain.Value("txtFirstName"));
        Assert.True(personalAgain.Has("btnNext1"));

        // This browser has no session, so posting the other browser's page draws the expiry alert
        // instead of a step.
        using var expired = new Browser();
        Assert.Contains("Session has been expired.Now page will be redirect to Login Page", expired.Click(back, "btnBack2").Alerts);
    }
}
