/*
 * Tests the administrator's lecturer page, each test on a lecturer it has just added so none
 * depends on another's data. The tests check that the page shows the record and account, and
 * updates name, email and password in one post. They also cover withdrawing approval, where the
 * administrator's own box is disabled, unlocking a locked account, and Cancel. NotUpdated is
 * expected for a five-character password, and also for a valid one while the account is unapproved
 * or locked out.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class LecturerInformationTests
{
    const string Page = "/Administrator/Lecturer/LecturerInformation.aspx";
    // A new password that the account cannot take leaves the old one.
    const string NotUpdated = "Nothing was updated: a new password needs at least 7 characters";

    // Signs in as admin, adds a lecturer and opens its page.
    static async Task<(Browser Admin, string Nip)> OpenNewLecturer()
    {
        var admin = await Browser.SignIn("admin", Browser.AdministratorPassword);
        string nip = await admin.AddLecturer();
        await admin.Open(Page + "?user=" + nip);
        return (admin, nip);
    }

    [Fact]
    public async Task ShowsTheRecordAndTheAccount()
    {
        var (admin, nip) = await OpenNewLecturer();
        Assert.Contains($"<span id=\"NIP\">{nip}</span>", admin.Html);
        foreach (string value in new[] { "N" + nip, "Nadia", "Lee", "0812", "Kampus 1", nip + "@uni.test" })
            Assert.Contains($"value=\"{value}\"", admin.Html);
        string created = Regex.Match(admin.Html, "id=\"AccountCreated\">([^<]*)<").Groups[1].Value;
        // AddLecturer has just created the account, so its shown creation date, parsed in the
        // invariant culture, should be today.
        Assert.Equal(DateTime.Today, DateTime.Parse(created, CultureInfo.InvariantCulture));

        // With no user in the query, or a name with no account, the page sends the visitor back to
        // the list.
        await admin.Open(Page);
        Assert.EndsWith("/ViewLecturers.aspx", admin.Url);
        await admin.Open(Page + "?user=nobody");
        Assert.EndsWith("/ViewLecturers.aspx", admin.Url);
    }

    [Fact]
    public async Task UpdatesTheRecordTheEmailAndThePassword()
    {
        var (admin, nip) = await OpenNewLecturer();
        // "short" has five characters, under seven, so the NIP still works as the password
        // afterwards.
        await admin.Post(("NewPassword", "short"), ("UpdateUser", "Update"));
        Assert.Contains(NotUpdated, admin.Html);
        Assert.True(await Browser.SignsIn(nip, nip));
        await admin.Post(("FirstName", "Nora"), ("Email", "nora" + nip + "@uni.test"), ("NewPassword", "new-password"), ("UpdateUser", "Update"));
        Assert.Contains("The lecturer has been updated...", admin.Html);
        // Reopening the page proves the changes were stored, not only echoed back.
        await admin.Open(Page + "?user=" + nip);
        Assert.Contains("value=\"Nora\"", admin.Html);
        Assert.Contains($"value=\"nora{nip}@uni.test\"", admin.Html);
        Assert.True(await Browser.SignsIn(nip, "new-password"));
        Assert.False(await Browser.SignsIn(nip, nip));
    }

    [Fact]
    public async Task WithdrawsApprovalExceptFromOneself()
    {
        var (admin, nip) = await OpenNewLecturer();
        // Leaving IsApproved out of the form unchecks it, and naming it as __EVENTTARGET posts it
        // as its own postback would.
        await admin.Post(("IsApproved", null), ("__EVENTTARGET", "IsApproved"));
        Assert.Contains("The user's approved status has been updated.", admin.Html);
        Assert.False(await Browser.SignsIn(nip, nip));
        // Even a twelve-character password is refused while approval is withdrawn.
        await admin.Post(("NewPassword", "new-password"), ("UpdateUser", "Update"));
        Assert.Contains(NotUpdated, admin.Html);

        await admin.Open(Page + "?user=admin");
        Assert.Matches("<input id=\"IsApproved\"[^>]* disabled=", admin.Html);
    }

    [Fact]
    public async Task UnlocksALockedOutAccount()
    {
        var (admin, nip) = await OpenNewLecturer();
        // The account is locked straight in the database, since Sql runs any statement with @nip.
        Browser.Sql("UPDATE Users SET IsLockedOut = 1 WHERE Username = @nip", nip);
        Assert.False(await Browser.SignsIn(nip, nip));
        await admin.Open(Page + "?user=" + nip);
        Assert.Contains("This account is locked out.", admin.Html);
        Assert.Contains("id=\"UnlockUserButton\"", admin.Html);
        // A valid new password is still refused while the account is locked out.
        await admin.Post(("NewPassword", "new-password"), ("UpdateUser", "Update"));
        Assert.Contains(NotUpdated, admin.Html);
        await admin.Post(("UnlockUserButton", "Unlock"));
        Assert.Contains("The user account has been unlocked.", admin.Html);
        Assert.True(await Browser.SignsIn(nip, nip));
    }

    [Fact]
    public async Task CancelGoesBackToTheList()
    {
        var (admin, _) = await OpenNewLecturer();
        await admin.Post(("CancelUpdate", "Cancel"));
        Assert.EndsWith("/ViewLecturers.aspx", admin.Url);
    }
}
