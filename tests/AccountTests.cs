/*
 * Drives the app's account screens end to end: each test types into Entry views found by x:Name,
 * presses buttons or menu items, then checks the printed alerts, the Preferences the app writes
 * and, through UsersOnServer, what the login API returns. Every test starts from cleared
 * Preferences, either by Host.Reset or through SignIn, and uses a username from NewUser, so
 * accounts from earlier runs against the same server never collide. SignIn and NewUser are also
 * used by HoroTests, which need a freshly signed-in user.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using ZALTARA;
using ZALTARA.Classes;
using ZALTARA.Views;

public class AccountTests
{
    /// <summary>
    /// Eight hex digits of a new GUID give each test its own account, so the duplicate-name refusal
    /// only happens where a test registers the same name twice on purpose.
    /// </summary>
    internal static string NewUser() => "user" + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Encoding.Unicode is UTF-16; this is the form SignInOpensLayoutPageAndKeepsTheUser expects
    /// the app to store under "UserName" after login.
    /// </summary>
    static string Hex(string text) => clsEncryptDecrypt.Convert_StringvalueToHexvalue(text, Encoding.Unicode);

    static int UsersOnServer(string username, string password)
    {
        // Counts the records the login query returns for these credentials: 1 means the account
        // exists with that password, 0 that it does not.
        return API.getdatafromapi("https://api.astro-portal.example/api/Asjloginnews?username=" + Hex(username) + "&password=" + Hex(password), new asjloginnew()).Count;
    }

    internal static void Register(Page page, string name, string phone, string password, string username)
    {
        Host.Named<Entry>(page, "txtname").Text = name;
        Host.Named<Entry>(page, "txtphone").Text = phone;
        Host.Named<Entry>(page, "txtpass").Text = password;
        Host.Named<Entry>(page, "usernameEntry").Text = username;
        Host.Named<Button>(page, "btnRegister").SendClicked();
    }

    // Registers through the app's Register page and signs in through its Login page; the app is then on Layout_page.
    internal static Layout_page SignIn(string username, string password)
    {
        Host.Reset();
        Host.Start();
        // The Register_page is never shown; its fields are found by name on the object itself.
        // After registering, the app shows Login_page, which Login then casts from Host.Shown.
        Register(new Register_page(), "Asha", "9000000000", password, username);
        Login(username, password);
        // Login finishes asynchronously, so this polls until the shell replaces the login page.
        Host.WaitFor(() => Host.Shown is Layout_page);
        return (Layout_page)Host.Shown;
    }

    static void Login(string username, string password)
    {
        var login = (Login_page)Host.Shown;
        Host.Named<Entry>(login, "txtuser").Text = username;
        Host.Named<Entry>(login, "txtpass").Text = password;
        Host.Named<Button>(login, "btnLogin").SendClicked();
    }

    [Fact]
    public void RegisterStoresTheUserAndShowsLogin()
    {
        Host.Reset();
        var navigation = (NavigationPage)Host.Start();
        // With no ID saved the app starts on a NavigationPage, and its Register button makes
        // CurrentPage the page that Register fills.
        Host.ButtonOf(navigation.CurrentPage, "Register").SendClicked();
        string username = NewUser();
        int mark = Host.Mark();

        Register(navigation.CurrentPage, "Asha", "9000000000", "secret", username);

        Assert.Contains("ALERT Success: Your are registered successfully", Host.PrintedSince(mark));
        // The key is "Username", which is distinct from the "UserName" key that login writes.
        Assert.Equal(username, Preferences.Get("Username", ""));
        var login = Assert.IsType<Login_page>(Host.Shown);
        Assert.Equal(username, Host.Named<Entry>(login, "txtuser").Text);
        Assert.Equal(1, UsersOnServer(username, "secret"));
    }

    [Fact]
    public void RegisterRefusesEmptyFieldsAndTakenNames()
    {
        Host.Reset();
        var page = new Register_page();
        int mark = Host.Mark();
        Register(page, "Asha", "", "secret", NewUser());
        Assert.Contains("ALERT Failed: All fields are required", Host.PrintedSince(mark));

        string username = NewUser();
        Register(new Register_page(), "Asha", "9000000000", "secret", username);
        page = new Register_page();
        // Registering the same name again under a new password must be refused, leaving the server
        // with no record for that password.
        Register(page, "Ravi", "9111111111", "other", username);
        Assert.Equal("Username already exist,Try other.", Host.Named<Label>(page, "availabilityLabel").Text);
        Assert.Equal(0, UsersOnServer(username, "other"));
    }

    [Fact]
    public void SignInOpensLayoutPageAndKeepsTheUser()
    {
        string username = NewUser();
        SignIn(username, "secret");

        // Default 0 means a missing key, so a non-zero value shows that login stored an id.
        Assert.NotEqual(0, Preferences.Get("ID", 0));
        Assert.Equal(Hex(username), Preferences.Get("UserName", ""));
        Assert.Equal(username, Preferences.Get("normalUsername", ""));
    }

    [Fact]
    public void SignInShowsWhyItFailed()
    {
        string username = NewUser();
        Register(new Register_page(), "Asha", "9000000000", "secret", username);
        int mark = Host.Mark();

        // An empty password is refused before any request, so its alert is checked at once; the
        // wrong password needs a server reply, hence the WaitFor.
        Login(username, "");
        Assert.Contains("ALERT Fail: Username or password missing", Host.PrintedSince(mark));

        Login(username, "wrong");
        Host.WaitFor(() => Host.PrintedSince(mark).Contains("ALERT Fail: Login failed"));

        // DefaultProxy is process-wide: pointing it at local port 9, where nothing is expected to
        // listen, makes the login request fail. The finally block restores it so later tests reach
        // the server.
        IWebProxy proxy = HttpClient.DefaultProxy;
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
        try
        {
            Login(username, "secret");
            Host.WaitFor(() => Host.PrintedSince(mark).Contains("ALERT No Internet: Device must have active internet connection"));
        }
        finally
        {
            HttpClient.DefaultProxy = proxy;
        }
        Assert.IsType<Login_page>(Host.Shown);
    }

    [Fact]
    public void SavedLoginOpensLayoutPageWithHomeTabs()
    {
        Host.Reset();
        // A stored ID counts as a saved login, so App starts straight on Layout_page.
        Preferences.Set("ID", 7);
        var shell = Assert.IsType<Layout_page>(Host.Start());
        var home = Assert.IsType<TabbedpPageContainer>(shell.CurrentPage);
        Assert.IsType<SavedDataPage>(home.Children[0]);
        Assert.IsType<NewDataPage>(home.Children[1]);
    }

    [Fact]
    public void DeleteAccountRemovesTheUserOrGoesBack()
    {
        string username = NewUser();
        Layout_page shell = SignIn(username, "secret");
        shell.CurrentItem = shell.Items.OfType<FlyoutItem>().First(i => i.Title == "Delete Account");
        Host.Named<Button>(shell.CurrentPage, "no").SendClicked();
        Assert.IsType<Layout_page>(Host.Shown);

        // With no ID stored nobody's account is deleted, and the app says it failed.
        int id = Preferences.Get("ID", 0);
        // An empty string replaces the int ID, and the app must treat this as having no ID.
        Preferences.Set("ID", "");
        // Host.Shown is read again because pressing "no" may have set a new Layout_page as
        // MainPage.
        shell = (Layout_page)Host.Shown;
        shell.CurrentItem = shell.Items.OfType<FlyoutItem>().First(i => i.Title == "Delete Account");
        int mark = Host.Mark();
        Host.Named<Button>(shell.CurrentPage, "dlt").SendClicked();
        Host.WaitFor(() => Host.PrintedSince(mark).Contains("ALERT Failed: Something went wrong"));
        Assert.Same(shell, Host.Shown);
        Assert.Equal(1, UsersOnServer(username, "secret"));

        Preferences.Set("ID", id);
        // The Delete Account page is still current after the failure, so its button is pressed
        // again, this time with the real ID.
        Host.Named<Button>(shell.CurrentPage, "dlt").SendClicked();
        Host.WaitFor(() => Host.Shown is Register_page);

        Assert.Equal(0, UsersOnServer(username, "secret"));
        // Get with default 2 returns 2 only when the key is missing, so this shows that the app
        // removed ID after deleting the account.
        Assert.Equal(2, Preferences.Get("ID", 2));
    }

    [Fact]
    public void LogoutClearsPreferencesAndShowsLogin()
    {
        Layout_page shell = SignIn(NewUser(), "secret");
        shell.Items.OfType<MenuItem>().First(m => m.Text == "Logout").Activate();

        Assert.IsType<Login_page>(Host.Shown);
        Assert.Equal("", Preferences.Get("normalUsername", ""));
    }
}
