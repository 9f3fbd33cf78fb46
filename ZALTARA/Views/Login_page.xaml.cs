/*
 * Login screen: it checks that both fields are filled, converts the trimmed credentials with
 * clsEncryptDecrypt, and sends them as query values to a remote login endpoint through
 * API.getdatafromapi. A single matching record stores the user's id and names in Preferences and
 * replaces the app's main page with Layout_page. Any other result, or any exception, leaves the
 * user here with an alert. The register button swaps the main page for Register_page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ZALTARA.Classes;

using Xamarin.Essentials;
using Acr.UserDialogs;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login_page : ContentPage
    {
        public Login_page()
        {
            InitializeComponent();


            
            // Preferences.Get returns the "" default when the "Username" key is absent, so the
            // field is only prefilled when a non-empty value is stored under that exact key.
            if (Preferences.Get("Username", "") != "")
            {
                txtuser.Text= Preferences.Get("Username", "");
            }
           

        }

        private async void btnLogin_Clicked(object sender, EventArgs e)
        {
            try
            {
                // No request is made unless both fields hold text; otherwise only the
                // missing-field alert is shown.
                if (!string.IsNullOrEmpty(txtuser.Text) && !string.IsNullOrEmpty(txtpass.Text))
                {
                    UserDialogs.Instance.ShowLoading("Logging in...");
                    await Task.Delay(5000);
                    // Each value is trimmed and converted using UTF-16 (Encoding.Unicode) before
                    // going into the query string; the converted username is also what gets stored
                    // under "UserName".
                    string dec_username = clsEncryptDecrypt.Convert_StringvalueToHexvalue(txtuser.Text.Trim(), Encoding.Unicode);
                    string dec_password = clsEncryptDecrypt.Convert_StringvalueToHexvalue(txtpass.Text.Trim(), Encoding.Unicode);

                    asjloginnew singleobject = new asjloginnew();


                    string url = "https://api.astro-portal.example/api/Asjloginnews?username=" + dec_username + "&password=" + dec_password;

                    List<asjloginnew> singledata = API.getdatafromapi<asjloginnew>(url, singleobject);
                    // Only exactly one returned record counts as success; zero records and
                    // duplicates both reach the failure alert.
                    if (singledata.Count > 0 && singledata.Count < 2)
                    {
                        Preferences.Set("ID", singledata[0].id);
                        Preferences.Set("UserName", dec_username);
                        Preferences.Set("normalUsername", txtuser.Text);
                        Application.Current.MainPage = new Layout_page();
                        await Task.Delay(5000);
                        UserDialogs.Instance.HideLoading();
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        await DisplayAlert("Fail", "Login failed, Possibly you have registered more than once with same username", "OK");
                    }
                }
                else
                {
                    await DisplayAlert("Fail", "Username or password missing", "OK");

                }
            }
            catch (Exception)
            {
                // Every exception type lands here, not only network errors, so the loading dialog
                // is hidden in case it is still showing.
                UserDialogs.Instance.HideLoading();
                await DisplayAlert("No Internet", "Device must have active internet connection", "OK");

            }

        }

        private void btnregister_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new Register_page();
        }
    }
}
