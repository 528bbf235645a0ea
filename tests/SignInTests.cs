/*
 * Checks the Administrator folder's guard. An anonymous visitor is sent to the login page. A wrong
 * password stays there with the failure message, and the administrator reaches the page.
 */
using Xunit;

public class SignInTests
{
    [Fact]
    public async Task OnlyAnAdministratorReachesTheAdministratorFolder()
    {
        var anonymous = new Browser();
        await anonymous.Open("/Administrator/Lecturer/AddNewLecturer.aspx");
        Assert.Contains("/Login.aspx?ReturnUrl=", anonymous.Url);

        var wrongPassword = await Browser.SignIn("admin", "wrong-password");
        Assert.Contains("/Login.aspx", wrongPassword.Url);
        Assert.Contains(Browser.LoginFailure, wrongPassword.Html);

        var admin = await Browser.SignIn("admin", Browser.AdministratorPassword);
        Assert.EndsWith("/AddNewLecturer.aspx", admin.Url);

        string nip = await admin.AddLecturer();
        var lecturer = await Browser.SignIn(nip, nip);
        Assert.DoesNotContain(Browser.LoginFailure, lecturer.Html);
        // The lecturer's credentials are accepted, yet the folder still sends it back to the login
        // page.
        Assert.Contains("/Login.aspx?ReturnUrl=", lecturer.Url);
    }
}
