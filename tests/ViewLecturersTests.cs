/*
 * Tests the lecturer list through its link buttons. The list shows ten rows a page with First,
 * Prev, Next and Last links, and filters by a name's first letter. A letter with no users gives a
 * message. Delete only runs after a browser confirm prompt.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

public class ViewLecturersTests
{
    /// <summary>
    /// Rows are counted by the _NIPLabel_ in each row's ids. The first page has no First or Prev
    /// link, and the last has no Next or Last.
    /// </summary>
    static void AssertPage(Browser list, int rows, bool first, bool last)
    {
        Assert.Equal(rows, Regex.Matches(list.Html, "_NIPLabel_").Count);
        Assert.Equal(!first, list.Html.Contains("id=\"lnkFirst\"") && list.Html.Contains("id=\"lnkPrev\""));
        Assert.Equal(!last, list.Html.Contains("id=\"lnkNext\"") && list.Html.Contains("id=\"lnkLast\""));
    }

    [Fact]
    public async Task PagesTheLecturersOfALetterTenAtATime()
    {
        var admin = await Browser.SignIn("admin", Browser.AdministratorPassword);
        // Twelve lecturers named Quinn are meant to split the Q list into ten rows, then two.
        for (int i = 0; i < 12; i++)
            await admin.AddLecturer("Quinn");
        await admin.Open("/Administrator/Lecturer/ViewLecturers.aspx");
        AssertPage(admin, 10, first: true, last: false);
        // Leaving the first page before choosing Q shows that a letter starts again at its first
        // page.
        await admin.Click("Next");
        await admin.Click("Q");
        AssertPage(admin, 10, first: true, last: false);
        await admin.Click("Next");
        AssertPage(admin, 2, first: false, last: true);
        await admin.Click("First");
        AssertPage(admin, 10, first: true, last: false);
        await admin.Click("Last");
        AssertPage(admin, 2, first: false, last: true);
        await admin.Click("Z");
        Assert.Contains("There's no user started with <b>Z</b>", admin.Html);
    }

    [Fact]
    public async Task DeletesALecturerAfterTheBrowserAsks()
    {
        var admin = await Browser.SignIn("admin", Browser.AdministratorPassword);
        string nip = await admin.AddLecturer("Delia");
        await admin.Open("/Administrator/Lecturer/ViewLecturers.aspx");
        await admin.Click("D");
        Assert.Contains("return confirm('Are you sure you want to delete this user ?')", WebUtility.HtmlDecode(admin.Html));
        // Click posts the delete directly, as a confirmed click would, so no prompt is involved.
        await admin.Click("Delete");
        Assert.Contains("The user was successfully deleted!", admin.Html);
        Assert.DoesNotContain(">" + nip + "<", admin.Html);
        Assert.False(await Browser.SignsIn(nip, nip));
    }
}
