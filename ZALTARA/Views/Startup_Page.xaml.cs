/*
 * Startup screen whose two click handlers each push a new login or registration page, leaving this
 * page beneath for back navigation.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Startup_Page : ContentPage
    {
        public Startup_Page()
        {
            InitializeComponent();
        }

        async void btnlogin_Clicked(object sender, EventArgs e)
        {
            // PushAsync needs this page to be hosted inside a NavigationPage.
            await Navigation.PushAsync(new Login_page());

        }
        async void btnregister_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Register_page());

        }
    }
}
