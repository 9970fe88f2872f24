/*
 * Tests the documents step of the application form. Each test starts a new applicant from a random
 * mobile number, saves personal and education details through shared helpers, then posts files
 * with Browser.Upload and checks the alert the site answers with, the links in the document grid,
 * the applicant_document rows and the upload folder. A clean PDF is listed and downloads
 * unchanged, an infected or invalid file is refused with nothing stored, and Submit keeps refusing
 * until every item is in, then locks the application.
 */
using System.Text;
using Xunit;

namespace ApprenticeTrainee.Tests;

public class DocumentTests
{
    static readonly byte[] Pdf = Documents.Pdf, Jpeg = Documents.Jpeg;

    // The anti-virus test string, put together here so that this file itself holds no copy of it.
    static readonly string Eicar = "X5O!P%@AP[4\\PZX54(P^)7CC)7}$" + "EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*";

    /// <summary>
    /// Order matters: the submit test uploads in this order, pressing Submit before each. Done
    /// texts are compared exactly, spelling included.
    /// </summary>
    static readonly (string Upload, string Button, string Grid, string Done)[] PdfDocuments =
    {
        ("FUAge", "btnAge", "gvAge", "Age Proof Successfully Uploaded."),
        ("FUEducation", "btnEducation", "gvEducation", "Education Qualification Certificate Successfully Uploaded."),
        ("FUMarksheet", "btnMarksheet", "gvMarksheet", "Final Marksheet Succesfully Uploaded."),
        ("FURegdCertificate", "btnRegdCertificate", "gvRegdCertificate", "Apprentice Registration certificate Succesfully Uploaded."),
        ("FUAddressProof", "btnAddressProof", "gvAddressProof", "Address Proof Succesfully Uploaded."),
        ("FUCaste", "btnCaste", "gvCaste", "Caste Certificate Succesfully Uploaded."),
    };

    /// <summary>A signed-in applicant with saved personal and education details, on the documents step.</summary>
    static WebPage DocumentsStep(Browser browser, string mobile, string category = "General") =>
        Education.Save(browser, PersonalDetails.Save(browser, Applicant.SignIn(browser, mobile), category: category));

    /// <summary>
    /// Throws when the applicant has no row; the number prefixes stored file names, e.g. 1234 gives
    /// 1234AGE.pdf.
    /// </summary>
    static int EnrollmentNo(string mobile) => (int)Db.Scalar("SELECT enrollmentno FROM applicant WHERE mobileno = @m", ("m", mobile));

    [Fact]
    public void CleanPdfPassesTheScanIsListedRecordedAndDownloadsWithItsBytes()
    {
        using var browser = new Browser();
        string mobile = Db.NewMobile();
        var page = browser.Upload(DocumentsStep(browser, mobile), "FUAge", "age.pdf", Pdf, "btnAge");
        Assert.Equal("Age Proof Successfully Uploaded.", page.Alerts.Single());
        int number = EnrollmentNo(mobile);
        Assert.Contains($">{number}AGE.pdf</a>", page.Html);
        Assert.Equal(1L, Db.Scalar("SELECT count(*) FROM applicant_document WHERE enrollmentno = @n AND doctype = 'AGE'", ("n", number)));

        // The grid's single LinkButton downloads the file; its bytes must equal those uploaded.
        var file = browser.Fire(page, page.Links("gvAge").Single());
        Assert.Equal($"attachment; filename={number}AGE.pdf", file.Header("Content-Disposition"));
        Assert.Equal(Pdf, file.Body);
    }

    [Fact]
    public void InfectedPdfIsRefusedAndNotStored()
    {
        using var browser = new Browser();
        string mobile = Db.NewMobile();
        // The string goes into a PDF comment line after the first 100 bytes, so the file still
        // begins like the clean PDF and only the scan can refuse it.
        var infected = Pdf.Take(100).Concat(Encoding.ASCII.GetBytes("\n% " + Eicar + "\n")).Concat(Pdf.Skip(100)).ToArray();
        var page = browser.Upload(DocumentsStep(browser, mobile), "FUMarksheet", "marks.pdf", infected, "btnMarksheet");
        Assert.Equal("Unable to upload. Virus infected file", page.Alerts.Single());
        Assert.Empty(page.Links("gvMarksheet"));
        // Counts every document type of the applicant, so nothing at all was stored.
        Assert.Equal(0L, Db.Scalar("SELECT count(*) FROM applicant_document WHERE enrollmentno = @n", ("n", EnrollmentNo(mobile))));
    }

    [Fact]
    public void UploadsAreRefusedWithoutAFileOrWhenTooBigOfTheWrongContentOrExtension()
    {
        using var browser = new Browser();
        string mobile = Db.NewMobile();
        var page = DocumentsStep(browser, mobile);
        // The same page is posted each time; Post copies its fields, so earlier posts leave it
        // untouched.
        Assert.Equal("No files selected to Upload.", browser.Click(page, "btnMarksheet").Alerts.Single());
        Assert.Equal("No files selected to Upload.", browser.Click(page, "btnAge").Alerts.Single());
        Assert.Equal("No files selected to Upload.", browser.Click(page, "btnEducation").Alerts.Single());
        // Padded with spaces to 100001 bytes, one past 100000; the sample PDF must be shorter than
        // that.
        var big = Pdf.Concat(Enumerable.Repeat((byte)' ', 100001 - Pdf.Length)).ToArray();
        Assert.Equal("Max upload file size is 100 Kb", browser.Upload(page, "FUMarksheet", "marks.pdf", big, "btnMarksheet").Alerts.Single());
        Assert.Equal("Please Upload PDF Only", browser.Upload(page, "FUMarksheet", "marks.pdf", Jpeg, "btnMarksheet").Alerts.Single());
        Assert.Equal("Please Upload PDF Only", browser.Upload(page, "FUMarksheet", "marks.txt", Pdf, "btnMarksheet").Alerts.Single());
        // Photo and signature limits are checked with zero-filled buffers one byte over 40000 and
        // 20000.
        Assert.Equal("Max file size is 40 Kb", browser.Upload(page, "FUPhoto", "photo.jpg", new byte[40001], "btnPhoto").Alerts.Single());
        // The photo takes only the .jpg extension, so .jpeg is refused although the bytes are a
        // JPEG.
        Assert.Equal("Please Upload .jpg Only", browser.Upload(page, "FUPhoto", "photo.jpeg", Jpeg, "btnPhoto").Alerts.Single());
        Assert.Equal("Max file size is 20 Kb", browser.Upload(page, "FUSignature", "sign.jpg", new byte[20001], "btnSignature").Alerts.Single());
        // A .jpg name on PDF bytes is refused, so the content is checked, not just the name.
        Assert.Equal("Please Upload jpg Only", browser.Upload(page, "FUSignature", "sign.jpg", Pdf, "btnSignature").Alerts.Single());
        Assert.Equal(0L, Db.Scalar("SELECT count(*) FROM applicant_document WHERE enrollmentno = @n", ("n", EnrollmentNo(mobile))));
        // GetFiles throws if the applicant's folder is missing, so the folder must exist and be
        // empty.
        Assert.Empty(Directory.GetFiles(Path.Combine(Repository.Root, ".run", "D:", "APPRENTICESHIP2023D", EnrollmentNo(mobile).ToString())));
    }

    [Fact]
    public void SubmitAsksForEachMissingDocumentInOrderThenLocksTheApplication()
    {
        using var browser = new Browser();
        string mobile = Db.NewMobile();
        // This category makes the caste certificate, last in PdfDocuments, one of the documents
        // the site requires.
        var page = DocumentsStep(browser, mobile, "Scheduled Caste");
        foreach (var (upload, button, grid, done) in PdfDocuments)
        {
            // Before each upload Submit still refuses with an "Upload ..." alert.
            Assert.StartsWith("Upload ", browser.Click(page, "btnCR").Alerts.Single());
            page = browser.Upload(page, upload, "document.pdf", Pdf, button);
            Assert.Equal(done, page.Alerts.Single());
            Assert.Single(page.Links(grid));
        }
        Assert.Equal("Upload Your Photo.", browser.Click(page, "btnCR").Alerts.Single());
        page = browser.Upload(page, "FUPhoto", "photo.jpg", Jpeg, "btnPhoto");
        Assert.Equal("Photo Succesfully Uploaded.", page.Alerts.Single());
        // The photo is shown inline as a data URI of exactly the uploaded bytes.
        Assert.Equal("data:image/jpg;base64," + Convert.ToBase64String(Jpeg), page.Attribute("ImgPhoto", "src"));
        Assert.Equal("Upload Your Signature.", browser.Click(page, "btnCR").Alerts.Single());
        page = browser.Upload(page, "FUSignature", "sign.jpg", Jpeg, "btnSignature");
        Assert.Equal("Signature Succesfully Uploaded.", page.Alerts.Single());
        Assert.StartsWith("data:image/jpg;base64,", page.Attribute("ImgSig", "src"));

        // Posting the declaration as N with the click is refused; Fire then posts Y as an
        // AutoPostBack, after which the label shows the full name.
        Assert.Equal("Select Yes under I agree to my above declaration", browser.Click(page, "btnCR", ("rbDeclare", "N")).Alerts.Single());
        page = browser.Fire(page, "rbDeclare", ("rbDeclare", "Y"));
        Assert.Equal("( Asha K Das )", page.Value("lblFullName"));

        var submitted = browser.Click(page, "btnCR");
        Assert.Contains("submitted", submitted.Alerts.Single());
        // After submit the view button replaces Submit and the upload controls are no longer
        // rendered.
        Assert.True(submitted.Has("btnViewApplication"));
        Assert.False(submitted.Has("btnCR"));
        Assert.False(submitted.Has("FUAge"));
        Assert.False(submitted.Has("btnSignature"));
        Assert.Equal("COMPLETED", Db.Scalar("SELECT status FROM applicant WHERE mobileno = @m", ("m", mobile)));

        // The documents step still open from before the submit is refused as well.
        Assert.Equal("Cannot Upload. Application Already Submitted;", browser.Upload(page, "FUAge", "age.pdf", Pdf, "btnAge").Alerts.Single());
    }
}
