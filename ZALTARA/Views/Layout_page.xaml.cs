/*
 * Serves as the Shell layout's code-behind. It wires up the menu actions: logout, sharing a
 * download message, and opening external web pages. Logout wipes stored preferences and replaces
 * the application's root page with the login page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Layout_page : Shell
    {
        /// <summary>
        /// Any exception during the reset or page swap is caught and shown as an alert instead.
        /// </summary>
        private async void OnLogout_Clicked(object sender, EventArgs e)
        {
            try
            {
                Xamarin.Essentials.Preferences.Set("ID", "");
                Xamarin.Essentials.Preferences.Set("UserName", "");
                // Clear removes every stored preference, including the ID and UserName entries
                // blanked just above.
                Xamarin.Essentials.Preferences.Clear();
                // Replacing MainPage discards this shell and its navigation stack, so back
                // navigation cannot return to it.
                Application.Current.MainPage = new Login_page();
            }
            catch
            {
                await DisplayAlert("Logout", "Logout Error", "OK");
            }
        }
        public Layout_page()
        {
            InitializeComponent();
        }

        private async void share_Clicked(object sender, EventArgs e)
        {
            // Opens the platform share sheet with fixed text.
            await Xamarin.Essentials.Share.RequestAsync(new Xamarin.Essentials.ShareTextRequest
            {
                Text = "Star Almanac\nDownload App\nhttps://play.google.com/store/apps/details?id=APP_PACKAGE_ID"
            });
        }

        private void youtube_Clicked(object sender, EventArgs e)
        {
            // Launcher hands the URL to whatever app or browser the system registers for it.
            Xamarin.Essentials.Launcher.OpenAsync("https://www.youtube.com/channel/YOUTUBE_CHANNEL_ID");
        }

        private void facebook_Clicked(object sender, EventArgs e)
        {
            Xamarin.Essentials.Launcher.OpenAsync("https://www.facebook.com/FACEBOOK_PAGE_ID/");
        }

        private void btnblog_Clicked(object sender, EventArgs e)
        {
            Xamarin.Essentials.Launcher.OpenAsync("https://staralmanac-blog.example/");
        }
    }
}
