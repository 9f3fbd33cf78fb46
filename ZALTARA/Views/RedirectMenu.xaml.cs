/*
 * Shows a page whose button opens a fixed web address through the platform launcher.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BellaTix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RedirectMenu : ContentPage
    {
        public RedirectMenu()
        {
            InitializeComponent();
        }

        private void btn3go_Clicked(object sender, EventArgs e)
        {
            // Not awaited, so the handler returns before the launch finishes.
            Launcher.OpenAsync("http://blog.example/");
        }
    }
}
