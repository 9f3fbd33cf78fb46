/*
 * A Xamarin.Forms page that collects a person's name, birth date, birth time and a typed place,
 * then saves a horoscope record for the stored user. The constructor fills the day, month and year
 * pickers, shows a welcome line, and starts a two-second timer that switches between the form and
 * the no-internet panel. It also restores timezone, latitude, longitude and country code from
 * saved application properties. On save, the place is geocoded, then reverse-geocoded to a country
 * name, and gettimezone looks that country up. The record is sent only if a timezone is found and
 * the date is a real one; the app then replaces its main page.
 */
using ZALTARA.Classes;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewDataPage : ContentPage
    {
        /// <summary>
        /// Replaced on every gettimezone call with the full list returned by the location endpoint.
        /// </summary>
        List<countries> Listcountry = new List<countries>();

        List<cities> listcities = new List<cities>();

        List<ZALTARA.Classes.GeoApi.Datum> listcountry = new List<ZALTARA.Classes.GeoApi.Datum>();

        ObservableCollection<string> list2 = new ObservableCollection<string>();

        ObservableCollection<string> list3 = new ObservableCollection<string>();

        ObservableCollection<string> list4 = new ObservableCollection<string>();

        public double set_lat = 0;

        public double set_lon = 0;

        public double set_timezone = 0;

        /// <summary>
        /// Set by the save flow to the place text exactly as typed, not to a geocoded locality.
        /// </summary>
        public string city = "";

        public string dob = "";

        public string time = "";

        /// <summary>
        /// Set from the reverse-geocoded country name, and by gettimezone when a match is found.
        /// </summary>
        public string Country = "";

        public string lbllat = "";

        public string lbllon = "";

        public NewDataPage()
        {
            InitializeComponent();

            Call_Date();

            // Preferences.Get returns the empty default when no username was stored, so the
            // welcome text is only set for a saved user.
            if (Xamarin.Essentials.Preferences.Get("normalUsername", "") != "")
            {
                username.Text = "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t Welcome" + "\n" + Xamarin.Essentials.Preferences.Get("normalUsername", "") + ", here you can fill details & create horoscope. " + "\n ";
            }



            // The callback returns true, so the timer keeps firing every two seconds and the
            // visible panel follows the current network state.
            Device.StartTimer(TimeSpan.FromSeconds(2), () =>
            {
                var current = Connectivity.NetworkAccess;
                var profiles = Connectivity.ConnectionProfiles;

                if (current == NetworkAccess.Internet)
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

            // Saved values are only read when store_timezone exists, and the other keys are then
            // read by indexer alongside it.
            if (!Application.Current.Properties.ContainsKey("store_timezone"))
            {

            }
            else
            {
                var timezone_get = Application.Current.Properties["store_timezone"];

                Double time = Convert.ToDouble(timezone_get) * 60 * 60;

                var ccode_get = Application.Current.Properties["store_ccode"];

                var store_country = Application.Current.Properties["store_country"];

                var store_city = Application.Current.Properties["store_city"];

                var store_lat = Application.Current.Properties["store_lat"];

                var store_lon = Application.Current.Properties["store_lon"];

                txttimezone.Text = timezone_get.ToString();

                txtlat.Text = store_lat.ToString();

                txtlon.Text = store_lon.ToString();

                txtccode.Text = ccode_get.ToString();
            }

        }




        /// <summary>
        /// Fetches the whole country list, picks the first entry whose country equals the argument
        /// exactly, and writes its timezone to the static timezone field and to txttimezone.
        /// </summary>
        public async Task gettimezone(string country)
        {
            HttpClient client = new HttpClient();

            HttpResponseMessage response = await client.GetAsync("https://api.horoscope-records.example/api/citylocation");

            string contactsJson = await response.Content.ReadAsStringAsync();

            Listcountry = JsonConvert.DeserializeObject<List<countries>>(contactsJson);

            countries found = Listcountry.Find(x => x.country == country);

            // An empty txttimezone is how btnSave_Clicked learns that no timezone matched, so it
            // must be cleared here instead of keeping an older value.
            if (found == null)
            {
                txttimezone.Text = "";
                return;
            }

            // timezone is static, so its value is shared by every instance of this page.
            timezone = found.timezone;

            txttimezone.Text = timezone.ToString();

            Country = country;

        }

        #region Experimental


        // Get lat & lon .....

        public async Task GetCityCountry(string url)
        {
            try

            {
                // Geocodes the typed text; the url argument is not used here.
                var locations = await Geocoding.GetLocationsAsync(txtcitycountry.Text);

                var location = locations?.FirstOrDefault();


                if (location != null)
                {
                    Console.WriteLine($"Latitude: {location.Latitude}, Longitude: {location.Longitude}, Altitude: {location.Altitude}");
                }


                var lat = location.Latitude;

                var lon = location.Longitude;

            }

            catch (FeatureNotSupportedException fnsEx)

            {

                // Handle not supported on device exception

            }

            catch (Exception ex)

            {

                // Handle exception that may have occurred in geocoding

                await DisplayAlert("Error", "Error getting Lat/Lon for gven address.. ", "Ok");
            }

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
        }

        // When some editor entered done ...

        private async void btnSave_Clicked(object sender, EventArgs e)
        {
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading city data...");

            // Declared outside the try so the steps after the catch blocks can tell whether
            // geocoding succeeded.
            Location location = null;

            try

            {
                var locations = await Geocoding.GetLocationsAsync(txtcitycountry.Text.Trim());

                location = locations?.FirstOrDefault();

                // If no location comes back, reading Latitude throws, the general catch shows the
                // error, and location stays null, so every later step is skipped.
                var lat = location.Latitude;

                var lon = location.Longitude;




            }

            catch (FeatureNotSupportedException fnsEx)

            {
                // Handle not supported on device exception

                Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                await DisplayAlert("Error", "Device Error! Please try again... ", "Ok");

            }

            catch (Exception ex)

            {
                // Handle exception that may have occurred in geocoding

                Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                await DisplayAlert("Error", "Error getting Lat/Lon for gven address.. ", "Ok");

            }

            if (location != null)
            {
                // Reverse geocoding supplies the country name; if no placemark is found, Country
                // keeps its previous value.
                var placemarks = await Geocoding.GetPlacemarksAsync(location.Latitude, location.Longitude);

                var placemark = placemarks?.FirstOrDefault();

                if (placemark != null)
                {
                    Country = placemark.CountryName;
                }


                txtlat.Text = location.Latitude.ToString();

                txtlon.Text = location.Longitude.ToString();

                city = txtcitycountry.Text;

                // Must run before the empty-text check below, because it sets or clears
                // txttimezone.
                await gettimezone(Country);

                // The country-code box receives the country name.
                txtccode.Text = Country;

                await Task.Delay(2000);

                Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                // Stops before building the record, so nothing is posted when the country has no
                // timezone.
                if (txttimezone.Text == "")
                {
                    await DisplayAlert("Error", "Timezone not found for " + Country, "Ok");
                    return;
                }

                Horo hororecord = new Horo();
                int userID = Xamarin.Essentials.Preferences.Get("ID", 0);
                hororecord.userid = userID;

                hororecord.name = txtusername.Text;

                CultureInfo provider = CultureInfo.InvariantCulture;


                // SelectedIndex is zero-based and follows the order the months were added, so
                // index 2 ("March") gives "03". With nothing selected the index is -1, which gives
                // "00", and the date check below then fails.
                var monthno = (month0.SelectedIndex + 1).ToString();

                if (month0.SelectedIndex + 1 < 10)
                {
                    monthno = "0" + (month0.SelectedIndex + 1).ToString();
                }


                // For example day "05", month "03" and year "1990" give "05-03-1990", which
                // matches the dd-MM-yyyy pattern.
                var selecteddate = date0.SelectedItem + "-" + monthno + "-" + year0.SelectedItem;

                // This rejects dates that cannot exist, such as "31-02-1990", even though each
                // picker allows them.
                if (!DateTime.TryParseExact(selecteddate, "dd-MM-yyyy", provider, DateTimeStyles.None, out _))
                {
                    await DisplayAlert("Error", "Please select a real date of birth", "Ok");
                    return;
                }

                hororecord.dob = selecteddate;

                // A TimeSpan prints as hh:mm:ss, for example "14:30:00".
                hororecord.time = picktime.Time.ToString();

                hororecord.country = Country;

                hororecord.city = city;

                hororecord.lat = location.Latitude;

                hororecord.lon = location.Longitude;

                // The text was written with timezone.ToString() in the same culture, so it
                // converts back to the same number.
                hororecord.timezone = Convert.ToDouble(txttimezone.Text);

                var json = JsonConvert.SerializeObject(hororecord);

                // Call the first api for insert new data...

                var insertoutput_content = API.Insert_PostMethod("https://api.horoscope-records.example/api/hororecordsnews/", json);

                var outputobject = JsonConvert.DeserializeObject<Horo>(insertoutput_content);

                await DisplayAlert("Success", txtusername.Text + " की जन्मपत्री सुरक्षित हो गयी है! ", "Ok");

                // Replacing MainPage leaves this form entirely instead of pushing onto a
                // navigation stack.
                Application.Current.MainPage = new Layout_page();

            }
        }

        // Get lat/lon from city/country written...
        private async void btncitycountry_Clicked(object sender, EventArgs e)
        {
            var url = "https://api.weatherapi.com/v1/current.json?key=YOUR_WEATHERAPI_KEY&q=" + txtcitycountry.Text + "&aqi=no";
            await GetCityCountry(url);
        }
        #endregion Experimental



        public static RootWeather myDeserializedClass = new RootWeather();

        protected void Call_Date()
        {

            // Days are zero-padded so that every picked value fits the two-digit dd part of the
            // date pattern.
            for (int a = 1; a <= 31; a++)
            {
                if (a < 10)
                {
                    date0.Items.Add("0" + a.ToString());
                }
                else
                {
                    date0.Items.Add(a.ToString());
                }
            }


            // The order of these entries sets the month number that btnSave_Clicked derives from
            // SelectedIndex.
            month0.Items.Add("Jan");
            month0.Items.Add("Feb");
            month0.Items.Add("March");
            month0.Items.Add("April");
            month0.Items.Add("May");
            month0.Items.Add("June");
            month0.Items.Add("July");
            month0.Items.Add("Aug");
            month0.Items.Add("Sep");
            month0.Items.Add("Oct");
            month0.Items.Add("Nov");
            month0.Items.Add("Dec");

            // Years are listed from the current year down to 1900, so the most recent years appear
            // first.
            for (int a = DateTime.Now.Year; a >= 1900; a--)
            {
                year0.Items.Add(a.ToString());
            }
        }

        public static double timezone = 0;
    }
}
