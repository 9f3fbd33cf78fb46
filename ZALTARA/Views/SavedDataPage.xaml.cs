/*
 * Fetches the signed-in user's saved horoscope records from a remote API, lists them, and turns a
 * tapped record into stored birth details before switching the app to MultiTabPage. The
 * constructor loads the list once, and a repeating two-second timer switches between the list and
 * a no-internet panel. Tapping copies the record's labels into Preferences under fixed keys.
 * GetAPIData stores the same store_* keys but takes timezone and coordinates from a city lookup
 * instead of the record.
 */
using ZALTARA.Classes;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SavedDataPage : ContentPage
    {
        /// <summary>
        /// Static, so it holds the count from the most recently constructed page.
        /// </summary>
        public static int noOfHoro;
        public SavedDataPage()
        {
            InitializeComponent();
            // An empty default means a missing username leaves the greeting label unchanged.
            if (Preferences.Get("normalUsername", "") != "")
            {
                username.Text = "Welcome " + Preferences.Get("normalUsername", "");
            }


            // Returning true keeps the timer firing every two seconds; nothing here stops it.
            Device.StartTimer(TimeSpan.FromSeconds(2), () =>
            {
                // Indicate if there is a network connection
                var accessType = Connectivity.NetworkAccess;

                // Indicate how this device is currently connected to the network
                var profiles = Connectivity.ConnectionProfiles;

                if (accessType == NetworkAccess.Internet)
                {
                    stackalldata.IsVisible = true;
                    stackinternet.IsVisible = false;

                }
                else
                {
                    stackalldata.IsVisible = false;
                    stackinternet.IsVisible = true;
                }

                return true;
            });
            // With no stored ID this is 0, and the request is still sent with userid=0.
            int userid = Preferences.Get("ID", 0);
            
            Horo horoobj = new Horo();
            try
            {
                // Any failure in the request or count ends in the catch, which shows an alert and
                // leaves the list unset.
                var result = API.getdatafromapi<Horo>("https://api.astro-records.example/api/hororecordsNews?userid=" + userid.ToString(), horoobj);

                noOfHoro = result.Count();

                horo.Text = "Total horoscope created = " + noOfHoro.ToString();
                stackalldata.ItemsSource = result;
            }
            catch (Exception)
            {
                DisplayAlert("Failed", "Something went wrong. Please try again", "OK");
            }
        }



        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Assumes the tapped element is a StackLayout whose name scope holds labels with these
            // names.
            StackLayout w = sender as StackLayout;
            var lblname = (Label)w.FindByName("lblname");
            Preferences.Set("UserName", lblname.Text);

            var lbldob = (Label)w.FindByName("lbldob");
            Preferences.Set("UserDob", lbldob.Text);
            // Expects e.g. "05-03-1990" (5 March); on failure UserName and UserDob are already
            // saved when it returns.
            if (!DateTime.TryParseExact(lbldob.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateTime))
            {
                DisplayAlert("Error", "Date of birth " + lbldob.Text + " is not a real date", "Ok");
                return;
            }

            var lbltime = (Label)w.FindByName("lbltime");
            Preferences.Set("UserTime", lbltime.Text);

            var lblcountry = (Label)w.FindByName("lblcountry");
            var lblcity = (Label)w.FindByName("lblcity");
            var lbllat = (Label)w.FindByName("lbllat");
            var lbllon = (Label)w.FindByName("lbllon");
            var lbltimezone = (Label)w.FindByName("lbltimezone");

            // Reorders to month first: "05-03-1990" becomes "03/05/1990", then the time is
            // appended, e.g. "03/05/1990 14:30".
            string calculationdate = dateTime.ToString("MM/dd/yyyy");
            string inputdate = calculationdate + " " + lbltime.Text;

            Preferences.Set("store_birthdatetime", inputdate);
            Preferences.Set("store_timezone", lbltimezone.Text);
            Preferences.Set("store_lat", lbllat.Text);
            Preferences.Set("store_lon", lbllon.Text);
            Preferences.Set("store_country", lblcountry.Text);
            Preferences.Set("store_city", lblcity.Text);


            // Replacing the main page comes last so every preference is written first.
            Application.Current.MainPage = new MultiTabPage();





        }





        public async void GetAPIData(String inputdate, string country, string city)
        {
            // Country and city are concatenated into the query as given.
            string url = "https://api.astro-records.example/api/citylocation?country=" + country + "&city=" + city;

            var client = new HttpClient();

            var response = await client.GetAsync(url);

            string contactsJson = await response.Content.ReadAsStringAsync();

            CityLocation selectedcity = JsonConvert.DeserializeObject<CityLocation>(contactsJson);

            // inputdate is stored unchanged, so callers pass it in the same form the tap handler
            // builds.
            Preferences.Set("store_birthdatetime", inputdate);
            Preferences.Set("store_timezone", selectedcity.timezone);
            Preferences.Set("store_lat", selectedcity.latitude);
            Preferences.Set("store_lon", selectedcity.longitude);
            Preferences.Set("store_country", selectedcity.country);
            Preferences.Set("store_city", selectedcity.city);

            Application.Current.MainPage = new MultiTabPage();



        }
    }
}
