/*
 * Tests the landing page: the advertisements it lists and downloads, the new-user button, a
 * download whose view state path is changed, and the cache and version headers. Repository finds
 * the checkout root from which expected files are read.
 */
using System.Net;
using Xunit;

namespace ApprenticeTrainee.Tests;

public class LandingPageTests
{
    [Fact]
    public void ListsBothAdvertisementsAndDownloadsOneWithItsBytes()
    {
        using var browser = new Browser();
        var page = browser.Get("AppForm_new.aspx");
        Assert.Contains(">APPRENTICEADVERTISE_2023D.pdf</a>", page.Html);
        Assert.Contains(">Extension_2023A.pdf</a>", page.Html);

        // The single link in the extension grid downloads the file, compared byte for byte with
        // the copy under data.
        var file = browser.Fire(page, page.Links("gvAdvertisementExt").Single());
        Assert.Equal("attachment; filename=Extension_2023A.pdf", file.Header("Content-Disposition"));
        Assert.Equal(File.ReadAllBytes(Path.Combine(Repository.Root, "data", "Extension_2023A.pdf")), file.Body);
    }

    [Fact]
    public void NewUserOpensTheApplicationFormAsNewUser()
    {
        using var browser = new Browser();
        var form = browser.Click(browser.Get("AppForm_new.aspx"), "btnNewUser");
        Assert.Equal("ApplicationForm_new.aspx", form.Path);
        Assert.True(form.Has("btnExistingUser"));
        Assert.False(form.Has("btnNewUser"));
    }

    [Fact]
    public void ForgedDownloadPathOutsideTheFolderSendsNoFile()
    {
        using var browser = new Browser();
        var page = browser.Get("AppForm_new.aspx");
        string viewState = page.Value("__VIEWSTATE");
        byte[] state = Convert.FromBase64String(viewState);
        byte[] listed = System.Text.Encoding.ASCII.GetBytes("D:/APPRENTICESHIPADVERTISEMENT//Extension_2023A.pdf");
        // "/etc/hostname" is left-padded with slashes to the listed path's length and written over
        // it in place, so the view state keeps its size; at > 0 shows the path was found.
        byte[] forged = System.Text.Encoding.ASCII.GetBytes("/etc/hostname".PadLeft(listed.Length, '/'));
        int at = state.AsSpan().IndexOf(listed);
        Assert.True(at > 0);
        forged.CopyTo(state, at);

        // No file must come back: no attachment header and none of the host's name in the page.
        var answer = browser.Fire(page, page.Links("gvAdvertisementExt").Single(), ("__VIEWSTATE", Convert.ToBase64String(state)));
        Assert.Null(answer.Header("Content-Disposition"));
        Assert.DoesNotContain(File.ReadAllText("/etc/hostname").Trim(), answer.Html);
    }

    [Fact]
    public void EveryResponseForbidsCachingAndHidesTheFrameworkVersion()
    {
        using var browser = new Browser();
        var page = browser.Get("AppForm_new.aspx");
        Assert.Equal(HttpStatusCode.OK, page.Status);
        Assert.Contains("no-cache", page.Header("Cache-Control"));
        Assert.Contains("no-store", page.Header("Cache-Control"));
        Assert.Null(page.Header("X-AspNet-Version"));
    }
}

static class Repository
{
    /// <summary>
    /// Computed once, on first use.
    /// </summary>
    public static readonly string Root = FindRoot();

    static string FindRoot()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "run.sh"))) dir = dir.Parent;
        return dir.FullName;
    }
}
