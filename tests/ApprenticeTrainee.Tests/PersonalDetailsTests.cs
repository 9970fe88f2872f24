/*
 * Exercises the personal details step after a fresh sign-in. Postbacks fired through Browser.Fire
 * check how the step fills its dependent fields: seat locations per post, the Hindi proficiency
 * block, the age labels, the disability list and the copied permanent address. Browser.Click on
 * Save and Next then checks that validation stops at the first bad answer and stores nothing. One
 * test forces an insert failure with a temporary check constraint before a normal save. That
 * normal save must issue an enrollment number and open the education step.
 */
using Xunit;

namespace ApprenticeTrainee.Tests;

public class PersonalDetailsTests
{
    [Fact]
    public void PostFillsItsSeatLocationsAndOnlyTheHindiPostAsksForHindi()
    {
        using var browser = new Browser();
        var page = Applicant.SignIn(browser, Db.NewMobile());
        // Each post brings its own seat list, starting with a blank entry. The Hindi block appears
        // only for the Hindi post.
        page = browser.Fire(page, "ddlPostApplied", ("ddlPostApplied", "Apprentice-Welder"));
        Assert.Equal(new[] { "", "Plant", "Plant Workshop" }, page.Options("ddlAppliedSeatLocation"));
        Assert.False(page.Has("divProficiency"));

        page = browser.Fire(page, "ddlPostApplied", ("ddlPostApplied", "Back office(Hindi) -Apprentice"));
        Assert.Equal(new[] { "", "Head Office" }, page.Options("ddlAppliedSeatLocation"));
        Assert.True(page.Has("divProficiency"));
    }

    [Fact]
    public void BirthDateGivesTheAgeOnFirstDecember2023AndRejectsImpossibleDates()
    {
        using var browser = new Browser();
        var page = Applicant.SignIn(browser, Db.NewMobile());
        // Changing the year fires the postback that recomputes the age from all three dropdowns.
        page = browser.Fire(page, "ddlYYYY", ("ddlDD", "15"), ("ddlMM", "3"), ("ddlYYYY", "2000"));
        Assert.Matches("^15[-/]03[-/]2000$", page.Value("lblDoB"));
        // Age is counted up to the reference day named in the test. 15-03-2000 plus 23 years and 8
        // months reaches 15 November, and 16 more days reach the reference day.
        Assert.Equal("23 Years ", page.Value("lblYears"));
        Assert.Equal("8 Months ", page.Value("lblMonths"));
        Assert.Equal("16 Days.", page.Value("lblDays"));

        // 31 February cannot exist, so an error replaces the age and clears the years label.
        page = browser.Fire(page, "ddlDD", ("ddlDD", "31"), ("ddlMM", "2"));
        Assert.Equal("Date and Month combination is not correct!", page.Value("lblErrMsg"));
        Assert.Equal("", page.Value("lblYears"));
    }

    [Fact]
    public void PhysicallyChallengedAndSameAddressSwitchTheirFields()
    {
        using var browser = new Browser();
        var page = Applicant.SignIn(browser, Db.NewMobile());
        // YES fills and enables the disability list. NO leaves only the placeholder and disables
        // the list.
        page = browser.Fire(page, "rbPhysicallychallenged", ("rbPhysicallychallenged", "YES"));
        Assert.Equal(new[] { "-Select-", "Below 40", "Above 40" }, page.Options("ddlphydisability"));
        Assert.Null(page.Attribute("ddlphydisability", "disabled"));
        page = browser.Fire(page, "rbPhysicallychallenged", ("rbPhysicallychallenged", "NO"));
        Assert.Equal(new[] { "-Select-" }, page.Options("ddlphydisability"));
        Assert.Equal("disabled", page.Attribute("ddlphydisability", "disabled"));

        // Choosing Y copies the correspondence address into the permanent fields in the same
        // postback and locks them. The permanent state list then holds only the copied state.
        page = browser.Fire(page, "rbforSameAddress", ("rbforSameAddress", "Y"), ("txtAddressCorres1", "House 1"),
            ("txtAddressCorresCity", "Guwahati"), ("ddlStateUT", "Assam"), ("txtPincodeCorres", "781001"));
        Assert.Equal("House 1", page.Value("txtPermanentAdd1"));
        Assert.Equal("781001", page.Value("txtPinCodePerm"));
        Assert.Equal(new[] { "Assam" }, page.Options("ddlStateUTPermanent"));
        Assert.Equal("disabled", page.Attribute("txtPermanentAddCity", "disabled"));

        // N empties and unlocks the permanent fields and resets the state to its placeholder.
        page = browser.Fire(page, "rbforSameAddress", ("rbforSameAddress", "N"));
        Assert.Equal("", page.Value("txtPermanentAdd1"));
        Assert.Null(page.Attribute("txtPermanentAddCity", "disabled"));
        Assert.Equal("-Select State/UT-", page.Value("ddlStateUTPermanent"));
    }

    [Fact]
    public void SaveAndNextStopsAtTheFirstMissingOrWrongAnswer()
    {
        using var browser = new Browser();
        var page = Applicant.SignIn(browser, Db.NewMobile());
        // Each call posts the unchanged page with only the given fields set, so each assertion
        // adds one more correct answer and expects the next missing one.
        string Alert(params (string, string)[] set) => browser.Click(page, "btnSAVENEXT1", set).Alerts.Single();

        Assert.Equal("Please certify that you fulfill eligibility Criteria", Alert());
        Assert.Equal("Select Post Applied", Alert(("rbtnCriteria", "Y")));
        // The seat location check only applies after a post is chosen, which needs this postback
        // to fill the seat list.
        page = browser.Fire(page, "ddlPostApplied", ("ddlPostApplied", "Back office(Hindi) -Apprentice"));
        Assert.Equal("Applied Seat Location", Alert(("rbtnCriteria", "Y")));
        Assert.Equal("Select Proficiency in reading/typing/ translation of Hindi language", Alert(("rbtnCriteria", "Y"), ("ddlAppliedSeatLocation", "Head Office")));
        Assert.Equal("Please certify Caste mentioned in the application is correct",
            Alert(("rbtnCriteria", "Y"), ("ddlAppliedSeatLocation", "Head Office"), ("ddlProficiencyHindi", "Y")));
        Assert.Equal("Select Date Of Birth", Alert(("rbtnCriteria", "Y"), ("ddlAppliedSeatLocation", "Head Office"), ("ddlProficiencyHindi", "Y"), ("rbtnCaste", "Y")));

        // Months of 31 days are not in February, so the date check fails even with every earlier
        // answer right.
        var impossible = browser.Fire(page, "ddlYYYY", ("ddlDD", "31"), ("ddlMM", "2"), ("ddlYYYY", "2000"));
        Assert.Equal("Date and Month combination is not correct!",
            browser.Click(impossible, "btnSAVENEXT1", ("rbtnCriteria", "Y"), ("ddlAppliedSeatLocation", "Head Office"), ("ddlProficiencyHindi", "Y"), ("rbtnCaste", "Y")).Alerts.Single());

        // 2-12-2005 turns 18 one day after the reference day, so the age is 17 years and below the
        // 18 to 50 range.
        page = browser.Fire(page, "ddlYYYY", ("ddlDD", "2"), ("ddlMM", "12"), ("ddlYYYY", "2005"));
        Assert.Equal("17 Years ", page.Value("lblYears"));
        Assert.Equal("Date of Birth Cannot be less than 18 Years and greater than 50 Years",
            Alert(("rbtnCriteria", "Y"), ("ddlAppliedSeatLocation", "Head Office"), ("ddlProficiencyHindi", "Y"), ("rbtnCaste", "Y")));
        // None of the refused saves may have created an application with an enrollment number.
        Assert.Null(Db.Scalar("SELECT enrollmentno FROM applicant WHERE mobileno = @m", ("m", page.Value("txtAddressCorresMobileNo"))));
    }

    [Fact]
    public void SaveAndNextIssuesTheEnrollmentNumberAndOpensEducation()
    {
        using var browser = new Browser();
        string mobile = Db.NewMobile();
        var signedIn = Applicant.SignIn(browser, mobile);
        WebPage refused;
        try
        {
            // The check constraint makes the insert for this one post fail, so the save shows its
            // insert error.
            Db.Scalar("ALTER TABLE applicant ADD CONSTRAINT refuse_legal CHECK (postapplied <> 'Apprentice-Legal')");
            refused = PersonalDetails.Save(browser, signedIn, "Apprentice-Legal");
        }
        finally
        {
            // Dropping the constraint in finally keeps it from outliving the test even when the
            // save throws.
            Db.Scalar("ALTER TABLE applicant DROP CONSTRAINT refuse_legal");
        }
        // A refused insert keeps the applicant on the personal step with its save button and no
        // education fields.
        Assert.StartsWith("Insert Error:", refused.Value("lblSubmitMessage"));
        Assert.True(refused.Has("btnSAVENEXT1"));
        Assert.False(refused.Has("ddlStudy"));

        var page = PersonalDetails.Save(browser, signedIn);
        int number = (int)Db.Scalar("SELECT enrollmentno FROM applicant WHERE mobileno = @m", ("m", mobile));
        Assert.Contains(number.ToString(), page.Alerts.Single());
        Assert.True(page.Has("ddlStudy"));
        Assert.Equal("Apprentice-Welder", Db.Scalar("SELECT postapplied FROM applicant WHERE enrollmentno = @n", ("n", number)));
        // The saved row also records the requesting IP address, here the loopback one.
        Assert.Equal("127.0.0.1", Db.Scalar("SELECT ipaddress FROM applicant WHERE enrollmentno = @n", ("n", number)));
        // The login row gets the same enrollment number that the applicant row received.
        Assert.Equal(number, Db.Scalar("SELECT enrollmentno FROM applicant_login WHERE mobileno = @m", ("m", mobile)));
    }
}
