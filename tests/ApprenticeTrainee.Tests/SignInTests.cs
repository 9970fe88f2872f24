/*
 * Covers the sign-in panel of the landing form. It checks the redirect for a direct visit to the
 * form page and the new and existing user switch. The OTP request is checked for field validation,
 * the OTP it stores and the resend option. Proceed is checked against missing fields, a wrong
 * captcha and a wrong OTP. A last test moves the advertisement's publish and close times to lock
 * or disable sign-in, then restores them in finally so other tests see an open advertisement.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace ApprenticeTrainee.Tests;

public class SignInTests
{
    [Fact]
    public void DirectVisitGoesBackToTheLandingPageAndUserSwitchesSwapTheSteps()
    {
        using var browser = new Browser();
        // A direct visit to the form page without a session lands on the entry page.
        Assert.Equal("AppForm_new.aspx", browser.Get("ApplicationForm_new.aspx").Path);

        var newUser = Applicant.OpenForm(browser);
        Assert.True(newUser.Has("divsignin"));
        Assert.False(newUser.Has("divlogin"));
        Assert.True(newUser.Has("btnExistingUser"));

        var existingUser = browser.Click(newUser, "btnExistingUser");
        Assert.True(existingUser.Has("divlogin"));
        Assert.False(existingUser.Has("divsignin"));
        Assert.True(existingUser.Has("btnNewUser"));
        Assert.False(existingUser.Has("btnExistingUser"));
    }

    [Fact]
    public void SendOtpChecksMobileAndEmailThenStoresAnOtpAndOffersResend()
    {
        using var browser = new Browser();
        string mobile = Db.NewMobile();
        var form = Applicant.OpenForm(browser);
        Assert.Equal("Enter Mobile Number..!!", browser.Click(form, "btnSendOTP", ("txtEmail", "a@example.com")).Alerts.Single());
        Assert.Equal("Enter Email ID..!!", browser.Click(form, "btnSendOTP", ("txtMobile", mobile)).Alerts.Single());
        Assert.Equal("Please Enter Valid Mobile No.", browser.Click(form, "btnSendOTP", ("txtMobile", "98765"), ("txtEmail", "a@example.com")).Alerts.Single());
        // Both a 5-digit and an 11-digit number are refused before any OTP is stored.
        Assert.Equal("Please Enter Valid Mobile No.", browser.Click(form, "btnSendOTP", ("txtMobile", mobile + "1"), ("txtEmail", "a@example.com")).Alerts.Single());
        Assert.Null(Db.LatestOtp(mobile));

        var sent = browser.Click(form, "btnSendOTP", ("txtMobile", mobile), ("txtEmail", "a@example.com"));
        Assert.Contains("OTP has been sent", sent.Alerts.Single());
        string first = Db.LatestOtp(mobile);
        // The stored OTP has six digits and never starts with zero.
        Assert.Matches("^[1-9][0-9]{5}$", first);
        Assert.False(sent.Has("btnSendOTP"));

        var resent = browser.Click(sent, "btnResendOTP");
        Assert.Contains("OTP has been sent", resent.Alerts.Single());
        // Resending stores a second OTP row instead of replacing the first. count(*) yields a
        // 64-bit value, hence 2L.
        Assert.Equal(2L, Db.Scalar("SELECT count(*) FROM login_otp WHERE mobileno = @m", ("m", mobile)));
    }

    [Fact]
    public void ExistingUserWithoutAnApplicationIsRefusedAnOtp()
    {
        using var browser = new Browser();
        string mobile = Db.NewMobile();
        // As an existing user, a mobile with no application gets no OTP.
        var form = Applicant.OpenForm(browser, "btnExistingUser");
        var refused = browser.Click(form, "btnSendOTP", ("txtMobile", mobile), ("txtEmail", "a@example.com"));
        Assert.Contains("No registration exists", refused.Alerts.Single());
        Assert.Null(Db.LatestOtp(mobile));
    }

    [Fact]
    public void NewApplicantSignsInWithCaptchaAndOtpAndReachesPersonalDetails()
    {
        using var browser = new Browser();
        string mobile = Db.NewMobile();
        var page = Applicant.SignIn(browser, mobile);
        Assert.Empty(page.Alerts);
        Assert.Equal(mobile, page.Value("txtAddressCorresMobileNo"));
        Assert.Equal(mobile + "@example.com", page.Value("txtEmailID"));
        Assert.Equal("INCOMPLETED", page.Value("txtAppStatus"));
        Assert.True(page.Has("btnSAVENEXT1"));
        Assert.Contains("Apprentice-Welder", page.Options("ddlPostApplied"));
    }

    [Fact]
    public void ProceedRefusesMissingFieldsWrongCaptchaAndWrongOtp()
    {
        using var browser = new Browser();
        string mobile = Db.NewMobile();
        var form = Applicant.OpenForm(browser);
        var sent = browser.Click(form, "btnSendOTP", ("txtMobile", mobile), ("txtEmail", "a@example.com"));
        Assert.Equal("Enter OTP..!!", browser.Click(sent, "btnProceed").Alerts.Single());
        // An empty captcha is refused even though the OTP is correct.
        Assert.Equal("Invallid Captcha.Please Check Again..!!", browser.Click(sent, "btnProceed", ("txtOTP", Db.LatestOtp(mobile)), ("txtCaptcha", "")).Alerts.Single());

        string captcha = browser.SolveCaptcha(sent);
        // The solved captcha is numeric, so adding one always gives a wrong answer.
        var wrongCaptcha = browser.Click(sent, "btnProceed", ("txtOTP", Db.LatestOtp(mobile)), ("txtCaptcha", (int.Parse(captcha) + 1).ToString()));
        Assert.Equal("Invallid Captcha.Please Check Again..!!", wrongCaptcha.Alerts.Single());
        Assert.True(wrongCaptcha.Has("txtOTP"));

        // Chooses a six-digit value that cannot equal the stored OTP, whatever that OTP is.
        string wrongOtp = Db.LatestOtp(mobile) == "111111" ? "222222" : "111111";
        var refused = browser.Click(wrongCaptcha, "btnProceed", ("txtOTP", wrongOtp), ("txtCaptcha", browser.SolveCaptcha(wrongCaptcha)));
        Assert.Equal("Invalid OTP", refused.Alerts.Single());
        // A refused OTP must not open the personal details step.
        Assert.False(refused.Has("txtFirstName"));
    }

    [Fact]
    public void AdvertisementNotYetPublishedLocksTheStepsAndAClosedOneDisablesSignIn()
    {
        using var browser = new Browser();
        try
        {
            // Moving publication into the future makes the advertisement not yet published.
            Db.Scalar("UPDATE advertisement SET publish_at = now() + interval '1 day' WHERE advertisementno = 'AT/2023D'");
            var hidden = Applicant.OpenForm(browser);
            // Enabled = false adds a second disabled attribute to the one every request adds.
            Assert.Equal(2, Regex.Matches(hidden.Tag("btnSignin"), "disabled=").Count);
            // Publication is now in the past and closing is also in the past, so the advertisement
            // counts as closed.
            Db.Scalar("UPDATE advertisement SET publish_at = '2023-11-01', close_at = now() - interval '1 day' WHERE advertisementno = 'AT/2023D'");
            var closed = Applicant.OpenForm(browser);
            // Only the per-request disabled attribute remains, and closing disables the OTP
            // controls and alerts instead.
            Assert.Single(Regex.Matches(closed.Tag("btnSignin"), "disabled="));
            Assert.Contains("closed", closed.Alerts.Single());
            Assert.Equal("disabled", closed.Attribute("btnSendOTP", "disabled"));
            Assert.Equal("disabled", closed.Attribute("txtOTP", "disabled"));
            Assert.Equal("disabled", closed.Attribute("btnProceed", "disabled"));
        }
        finally
        {
            // Restores an open advertisement whatever the assertions did, since other tests sign
            // in against it.
            Db.Scalar("UPDATE advertisement SET publish_at = '2023-11-01', close_at = '2099-12-31 23:59:59' WHERE advertisementno = 'AT/2023D'");
        }
    }
}
