using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Xunit;

// The tests share one site and its database.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the tests need of a browser: cookies, redirects, and the form posts of ASP.NET's postbacks.
public sealed class Browser
{
    public const string AdministratorPassword = "admin123";
    public const string LoginFailure = "Your login attempt was not successful.";
    static readonly string Site = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:18080";
    static long lastNip = DateTime.UtcNow.Ticks / 100000 % 10000000000;
    readonly HttpClient client = new HttpClient { BaseAddress = new Uri(Site) };

    public string Url { get; private set; }
    public string Html { get; private set; }

    public async Task Open(string path) => await Read(await client.GetAsync(path));

    // Sends the page's form back with its hidden fields and inputs, each of fields set, or left out where null.
    public async Task Post(params (string Name, string Value)[] fields)
    {
        var form = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
        {
            var attributes = Regex.Matches(input.Value, "(\\w+)=\"([^\"]*)\"").ToDictionary(a => a.Groups[1].Value, a => WebUtility.HtmlDecode(a.Groups[2].Value));
            string type = attributes["type"];
            if (attributes.ContainsKey("name") && type != "submit" && (type != "checkbox" || attributes.ContainsKey("checked")))
                form[attributes["name"]] = attributes.GetValueOrDefault("value", type == "checkbox" ? "on" : "");
        }
        foreach (var (name, value) in fields)
            if (value == null) form.Remove(name); else form[name] = value;
        await Read(await client.PostAsync(Url, new FormUrlEncodedContent(form)));
    }

    // Follows the first link button whose text is given, as its __doPostBack does.
    public Task Click(string text) =>
        Post(("__EVENTTARGET", Regex.Match(WebUtility.HtmlDecode(Html), "__doPostBack\\('([^']+)',''\\)\"[^>]*>" + text + "<").Groups[1].Value));

    async Task Read(HttpResponseMessage response)
    {
        Url = response.RequestMessage.RequestUri.ToString();
        Html = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, Url + "\n" + Html);
    }

    // Signs in where the Administrator folder sends a visitor, and so comes back to AddNewLecturer.aspx or not.
    public static async Task<Browser> SignIn(string userName, string password)
    {
        var browser = new Browser();
        await browser.Open("/Administrator/Lecturer/AddNewLecturer.aspx");
        await browser.Post(("Login$UserName", userName), ("Login$Password", password), ("Login$LoginButton", "Log In"));
        return browser;
    }

    public static async Task<bool> SignsIn(string userName, string password) => !(await SignIn(userName, password)).Html.Contains(LoginFailure);

    public static string NewNip() => Interlocked.Increment(ref lastNip).ToString();

    // Adds a lecturer through AddNewLecturer.aspx and returns its NIP.
    public async Task<string> AddLecturer(string firstName = "Nadia", string nip = null, string email = null)
    {
        nip ??= NewNip();
        await Open("/Administrator/Lecturer/AddNewLecturer.aspx");
        await Post(("NIP", nip), ("Email", email ?? nip + "@uni.test"), ("NIDN", "N" + nip), ("FirstName", firstName),
            ("LastName", "Lee"), ("Phone", "0812"), ("Address", "Kampus 1"), ("SubmitButton", "Add"));
        return nip;
    }

    // Runs SQL with @nip on the test site's database; returns the first row's columns joined with '|'.
    public static string Sql(string sql, string nip)
    {
        using var connection = new SqliteConnection("Data Source=" + Environment.GetEnvironmentVariable("DB"));
        connection.Open();
        using var command = new SqliteCommand(sql, connection);
        command.Parameters.AddWithValue("@nip", nip);
        using var reader = command.ExecuteReader();
        return reader.Read() ? string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)) : null;
    }
}
