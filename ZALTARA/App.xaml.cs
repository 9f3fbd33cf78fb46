/*
 * Builds the app's first screen: registers the mock data store, starts push notifications and asks
 * for permission, then picks the main page from the saved "ID" preference.
 */
using ZALTARA.Services;
using ZALTARA.Views;
using OneSignalSDK.Xamarin;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALTARA
{
    public partial class App : Application
    {

        public App()
        {
            InitializeComponent();

            DependencyService.Register<MockDataStore>();
            MainPage = new Login_page();
            OneSignal.Default.Initialize("YOUR_ONESIGNAL_APP_ID");
            OneSignal.Default.PromptForPushNotificationsWithUserResponse();
            // With no saved "ID", Get returns 2, which leads to the startup page; any other stored
            // value opens Layout_page.
            int loginid = Preferences.Get("ID", 2);
            if (loginid != 2)
            {
                MainPage = new Layout_page();
            }
            else
            {
                MainPage = new NavigationPage(new Startup_Page());
            }

        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
