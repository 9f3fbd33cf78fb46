/*
 * Registers a new account from four entries. It encodes the username, asks the API whether a
 * matching record exists, and posts the form as JSON if none does. It then stores the username and
 * the returned id in Preferences and swaps the app's main page to the login page.
 */
using ZALTARA.Classes;
using Newtonsoft.Json;
using System;
using System.Text;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Register_page : ContentPage
    {
        public Register_page()
        {
            InitializeComponent();
        }
        private void btnRegister_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Whitespace-only input passes this check and is trimmed to an empty string below.
                if (!string.IsNullOrEmpty(txtname.Text) && !string.IsNullOrEmpty(txtpass.Text) && !string.IsNullOrEmpty(txtphone.Text) && !string.IsNullOrEmpty(usernameEntry.Text))
                {
                    // data stays empty and is only handed to the lookup; dto carries the values
                    // that are posted.
                    var data = new asjloginnew();
                    var dto = new asjloginnew();
                    dto.web = "LANRERIAApp";
                    dto.timestamp = DateTime.Now.ToString();
                    dto.name = txtname.Text.Trim();
                    dto.phone = txtphone.Text.Trim();
                    dto.password = txtpass.Text.Trim();
                    dto.Username = usernameEntry.Text.Trim();
                    // Encoding.Unicode is UTF-16, so the username is encoded from its UTF-16 bytes
                    // before going into the query string.
                    string user = clsEncryptDecrypt.Convert_StringvalueToHexvalue(usernameEntry.Text.Trim(), System.Text.Encoding.Unicode);
                    var Url = "https://api.registration.example/api/Asjloginnews?username=" + user;
                    var item = API.getdatafromapi<asjloginnew>(Url, data);
                    // Any returned record counts as taken, and the page stays open for another
                    // try.
                    if (item.Count > 0)
                    {
                        availabilityLabel.Text = "Username already exist,Try other.";
                    }
                    else
                    {
                        string jsondata1 = JsonConvert.SerializeObject(dto);
                        string final2 = API.Insert_PostMethod("https://api.registration.example/api/Asjloginnews", jsondata1);
                        // The alert is not awaited, so the main page is replaced at once.
                        DisplayAlert("Success", "Your are registered successfully, You may sign in now", "OK");
                        Preferences.Set("Username", dto.Username);
                        // The id is read from the POST response; if that fails, the catch runs
                        // after Username is already saved.
                        Preferences.Set("ID", JsonConvert.DeserializeObject<asjloginnew>(final2).id);
                        Application.Current.MainPage = new Login_page();
                    }
                }
                else
                {
                    DisplayAlert("Failed", "All fields are required", "OK");
                }
            }
            catch
            {
                DisplayAlert("Failed", "Something went wrong. Please try again", "OK");
            }
        }
        private void btnLogin_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new Login_page();
        }
    }
}
