/*
 * Drives the add-lecturer form as the administrator and checks both the page's message and the
 * database through Browser.Sql. A new account takes its NIP as both user name and password, gets
 * the Lecturer role and a Lecturer row. The form refuses a NIP with surrounding spaces, and a NIP
 * or email already in use.
 */
using Xunit;

public class AddNewLecturerTests
{
    [Fact]
    public async Task AddsTheAccountItsRoleAndTheLecturerRecord()
    {
        var admin = await Browser.SignIn("admin", Browser.AdministratorPassword);
        string nip = await admin.AddLecturer();
        Assert.Contains("The lecturer was successfully added!", admin.Html);
        Assert.True(await Browser.SignsIn(nip, nip));
        Assert.Equal("Lecturer", Browser.Sql("SELECT Rolename FROM UsersInRoles WHERE Username = @nip", nip));
        // NIDN is "N" plus the NIP, and the other columns are AddLecturer's defaults, joined with
        // '|' by Sql.
        Assert.Equal($"N{nip}|Nadia|Lee|0812|Kampus 1", Browser.Sql(
            "SELECT NIDN, FirstName, LastName, Phone, Address FROM Lecturer JOIN Users ON pId = UserId WHERE Username = @nip", nip));
    }

    [Fact]
    public async Task RefusesSpacesAroundTheNipAndANipOrEmailInUse()
    {
        var admin = await Browser.SignIn("admin", Browser.AdministratorPassword);
        string nip = Browser.NewNip();
        await admin.AddLecturer(nip: nip + " ", email: nip + "@uni.test");
        Assert.Contains("The NIP cannot contain leading or trailing spaces.", admin.Html);
        // Comparing trimmed user names proves nothing was stored, with or without the trailing
        // space.
        Assert.Null(Browser.Sql("SELECT * FROM Users WHERE trim(Username) = @nip", nip));

        await admin.AddLecturer(nip: nip);
        // The email differs here, so only the repeated NIP can cause the refusal.
        await admin.AddLecturer(nip: nip, email: "other" + nip + "@uni.test");
        Assert.Contains("There already exists a lecturer with this NIP.", admin.Html);
        // A fresh NIP with the first lecturer's email isolates the email check.
        await admin.AddLecturer(email: nip + "@uni.test");
        Assert.Contains("There already exists a NIP with this email address.", admin.Html);
    }
}
