/*
 * Checks that starting the app with no saved login shows the startup page inside a navigation
 * page, and that its buttons push the login and register pages.
 */
using Xamarin.Forms;
using Xunit;
using ZALTARA.Views;

public class StartTests
{
    [Fact]
    public void NoSavedLoginShowsStartupPageWhoseButtonsPushLoginAndRegister()
    {
        Host.Reset();
        var navigation = Assert.IsType<NavigationPage>(Host.Start());
        var startup = Assert.IsType<Startup_Page>(navigation.CurrentPage);
        Assert.Equal("Star Chart Studio", startup.Title);

        Host.ButtonOf(startup, "Sign in").SendClicked();
        Assert.IsType<Login_page>(navigation.CurrentPage);

        Host.ButtonOf(startup, "Register").SendClicked();
        Assert.IsType<Register_page>(navigation.CurrentPage);
        // Register is pushed on top of Login without popping it, so the stack holds Startup, Login
        // and Register.
        Assert.Equal(3, navigation.NavigationStack.Count);
    }
}
