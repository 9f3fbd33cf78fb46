/*
 * Page whose code only loads its layout through InitializeComponent; it holds no state and loads
 * no data.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Essentials;
using Newtonsoft.Json;
using RestSharp;
using System.Net.Http.Headers;
using System.Net.Http;
using Acr.UserDialogs;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Blog : ContentPage
    {
        public Blog()
        {
            InitializeComponent();
        }
    }
}
