/*
 * Builds a birth-chart screen by calling a series of horoscope web endpoints with the given date,
 * coordinates and timezone, and binding each deserialized result to a named control on the page.
 * The requests run one after another, and later sections reuse earlier results. The planet list
 * (entries 0, 1 and 7) and the panchang list fill the basics card. The moon entry sets the dasha
 * start date, panchang values feed the numerology query, and the first chart's house contents
 * drive the conjunction queries. The other handlers replace the root page, open the sub-period
 * popup after saving the tapped planet name, or clear preferences on logout.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using ZALTARA.Models;
using RestSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using ZALTARA.Classes;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit.Extensions;


namespace ZALTARA.Views
{
    public partial class MultiTabPage : ContentPage
    {
        /// <summary>
        /// This is async void, so callers cannot await it or see its errors, and every failure ends
        /// in one of the catch blocks below. inputdate must be "date time" or "date time AM/PM"
        /// separated by spaces, as parsed in the dasha section. lat, lon and timezone_seconds are
        /// appended as text to most queries.
        /// </summary>
        public async void GetAPIData(string inputdate, string lat, string lon, double timezone_seconds)
        {
            // The loading dialog stays up until a HideLoading call; every catch block below also
            // hides it.
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("श्री गणेशाय नमः || आप की जन्मपत्री बन रही है | ");
            try
            {
                // Most endpoints below take these same four query values. The planet list fetched
                // here is the base for several later lookups by index.
                string url = "https://api.horoscope-service.example/api/AllPlanetsV2?inputdate=" + inputdate + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "";
                // Each section creates its own HttpClient and awaits it before moving on, so the
                // requests run strictly one after another.
                var client = new HttpClient();
                var response = await client.GetAsync(@url);
                string contactsJson = await response.Content.ReadAsStringAsync();
                // If the body is not a JSON array, deserialization throws or yields null. The
                // indexing further down then throws into the outer catch, which stops every later
                // section.
                List<swetestData_new> AllPlanets = Newtonsoft.Json.JsonConvert.DeserializeObject<List<swetestData_new>>(contactsJson);
                collection_grahspasht.ItemsSource = AllPlanets;

                #region set Horo basics
                string url6 = "https://api.horoscope-service.example/api/Gethorobasic?inputdate=" + inputdate + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "";
                var client6 = new HttpClient();
                var response6 = await client6.GetAsync(@url6);
                string contactsJson6 = await response6.Content.ReadAsStringAsync();
                List<ASJhorobasics> List_basics = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ASJhorobasics>>(contactsJson6);
                // Only the first entry is filled in. Name, date and time come from stored
                // preferences, not from the API, and default to empty strings when absent.
                List_basics[0].name = Preferences.Get("UserName", "");
                List_basics[0].date = Preferences.Get("UserDob", "");
                List_basics[0].time = Preferences.Get("UserTime", "");
                // city and country are page members set outside this method. The coordinates are
                // shown as "(lat,lon)" using the strings passed in.
                List_basics[0].city = city + "," + country;
                List_basics[0].latlon = "(" + lat + "," + lon + ")";

                #endregion

                #region set Horo Panchang
                string url7 = "https://api.horoscope-service.example/api/PanchangamV2?inputdate=" + inputdate + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "";
                var client7 = new HttpClient();
                var response7 = await client7.GetAsync(@url7);
                string contactsJson7 = await response7.Content.ReadAsStringAsync();
                // The panchang list must hold at least four entries. Entry 0 supplies month,
                // paksh, tithi, samvat, ayan, gola, ritu and sun times, while entries 1, 2 and 3
                // supply only the names for Nakshatra, yog and karan.
                List<panchangcomp_today_V2> List_Panchang = Newtonsoft.Json.JsonConvert.DeserializeObject<List<panchangcomp_today_V2>>(contactsJson7);

                List_basics[0].month = List_Panchang[0].month_name;
                List_basics[0].paksh = List_Panchang[0].paksh;
                List_basics[0].tithi = List_Panchang[0].name;
                // Joins year and name in the form year(name).
                List_basics[0].sambat = List_Panchang[0].samvat_year + "(" + List_Panchang[0].samvat_name + ")";
                List_basics[0].Nakshatra = List_Panchang[1].name;
                List_basics[0].yog = List_Panchang[2].name;
                List_basics[0].karan = List_Panchang[3].name;
                List_basics[0].ayan = List_Panchang[0].suryaayan;
                List_basics[0].gola = List_Panchang[0].suryagola;
                List_basics[0].ritu = List_Panchang[0].ritu;
                // Sunrise and sunset use a 24-hour pattern, so a sunset at 6:05 PM shows as
                // 18:05:00.
                List_basics[0].sunrise = List_Panchang[0].sunrise.ToString("HH:mm:ss");
                List_basics[0].sunset = List_Panchang[0].sunset.ToString("HH:mm:ss");
                // The planet list is read by position: entry 0 for the sun sign, 1 for the moon
                // sign and 7 for the lagna. It must therefore have at least eight entries in that
                // order, and entries 1 and 7 are read again in the dasha and lagna phalit
                // sections.
                List_basics[0].sunsign = AllPlanets[0].rashi_name;
                List_basics[0].moonsign = AllPlanets[1].rashi_name;
                List_basics[0].lagna = AllPlanets[7].rashi_name;
                // The basics list is bound only after all its fields are set.
                list_basic.ItemsSource = List_basics;

                #endregion
                #region navansha chakra

                string url1 = "https://api.horoscope-service.example/api/navanshachakra?inputdate=" + inputdate + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "";
                var client1 = new HttpClient();
                var response1 = await client1.GetAsync(@url1);
                string contactsJson1 = await response1.Content.ReadAsStringAsync();
                // Root holds data, a list of chart entries read by fixed position. At least 18
                // entries are needed because index 17 is used.
                Root DX = Newtonsoft.Json.JsonConvert.DeserializeObject<Root>(contactsJson1);
                // Stored in the application property dictionary under "DX" so code outside this
                // method can read the same object later.
                Application.Current.Properties["DX"] = DX;

                #region Set Varg Charts
                // The index-to-image mapping is not in numeric order; for example, D10 is entry 2,
                // D4 is entry 10, transit is 16 and the moon chart is 17. A change in the
                // service's order means changing these lines. Entry 0 is also the source of house
                // contents in the conjunction section.
                imgD1.Source = DX.data[0].charturl;
                imgD9.Source = DX.data[1].charturl;
                imgtrnsit.Source = DX.data[16].charturl;
                imgD2.Source = DX.data[3].charturl;
                imgD3.Source = DX.data[4].charturl;
                imgD4.Source = DX.data[10].charturl;
                imgD7.Source = DX.data[5].charturl;
                imgD10.Source = DX.data[2].charturl;
                imgD12.Source = DX.data[6].charturl;
                imgD16.Source = DX.data[7].charturl;
                imgD20.Source = DX.data[11].charturl;
                imgD24.Source = DX.data[12].charturl;
                imgD27.Source = DX.data[13].charturl;
                imgD30.Source = DX.data[8].charturl;
                imgD40.Source = DX.data[14].charturl;
                imgD45.Source = DX.data[15].charturl;
                imgD60.Source = DX.data[9].charturl;
                imgMoon.Source = DX.data[17].charturl;
                #endregion
                #region young pages
                #region chalit chakra
                string url3 = "https://api.horoscope-service.example/api/chalitchakra?inputdate=" + inputdate + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "";
                var client3 = new HttpClient();
                var response3 = await client3.GetAsync(@url3);
                string contactsJson3 = await response3.Content.ReadAsStringAsync();
                RootChalit ChalitVarga = Newtonsoft.Json.JsonConvert.DeserializeObject<RootChalit>(contactsJson3);
                // Entry 0 supplies both the chart image and the Varg list shown under it.
                imgChalit.Source = ChalitVarga.dataChalit[0].charturl;
                List<vargasChalit> List_Chalit = ChalitVarga.dataChalit[0].Varg;
                list_chalit.ItemsSource = List_Chalit;
                #endregion

                #region Karkans & Swansh
                string url4 = "https://api.horoscope-service.example/api/KarkanshSwansh?inputdate=" + inputdate + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "";
                var client4 = new HttpClient();
                var response4 = await client4.GetAsync(@url4);
                string contactsJson4 = await response4.Content.ReadAsStringAsync();
                RootKS KSVarga = Newtonsoft.Json.JsonConvert.DeserializeObject<RootKS>(contactsJson4);
                // Entries 0 and 2 are images and entry 1 supplies the karaka list, so the response
                // needs at least three entries.
                imgKark.Source = KSVarga.dataKS[0].charturl;
                imgSwans.Source = KSVarga.dataKS[2].charturl;
                List<karkansh> karkansha_karaka = KSVarga.dataKS[1].Varg;
                list_karkansha.ItemsSource = karkansha_karaka;
                #endregion

                #region Mahadasha cycle

                //convert given birthdate
                CultureInfo culture_enus = new CultureInfo("es-US", true);

                // Splitting on spaces gives the date part, the time part and an optional AM/PM
                // marker; "07:30 PM" after the date yields time "07:30" and marker "PM". If there
                // is no space, datetime[1] throws into the outer catch.
                string[] datetime = inputdate.Split(' ');
                string[] hourminute = datetime[1].Split(':');

                // Only hour and minute are read; any seconds part is ignored.
                Int32 hour = Convert.ToInt32(hourminute[0]);
                Int32 min = Convert.ToInt32(hourminute[1]);

                string dateformat1 = "MM-dd-yyyy";
                string dateformat2 = "MM/dd/yyyy";
                string dateformat = "";

                // A slash in the date part selects MM/dd/yyyy, otherwise MM-dd-yyyy is used. Any
                // other layout makes ParseExact throw into the outer catch.
                if (datetime[0].Contains('/')) { dateformat = dateformat2; } else { dateformat = dateformat1; }
                DateTime birthdaetime = DateTime.ParseExact(datetime[0], dateformat, culture_enus);

                // Twelve-hour conversion: "07:30 PM" becomes 19:30, "12:10 AM" becomes 00:10 and
                // "12:10 PM" stays 12:10. Without a marker, the hour is taken as given.
                if (datetime.Length > 2)
                {
                    if (datetime[2] == "PM" && hour < 12) { hour = hour + 12; }
                    if (datetime[2] == "AM" && hour == 12) { hour = 0; }
                }

                // The date was parsed at 00:00, so adding hours and minutes gives the local birth
                // time. No timezone shift is applied here.
                birthdaetime = birthdaetime.AddHours(hour).AddMinutes(min);

                //get current moon degree, nakshatra & next nakshtra
                double cur_moon = AllPlanets[1].final_long;
                // Moon data comes from planet entry 1: final_long in degrees and nakshatra_no.
                int cur_nakshatra_no = AllPlanets[1].nakshatra_no;
                // (27 + n) % 9 gives an index from 0 to 8 into mahadasha_period for any
                // non-negative n. For n = 10 it is 37 % 9 = 1.
                int curnakshara_seq = (27 + cur_nakshatra_no) % 9;
                int birth_mahadasha_period = mahadasha_period[curnakshara_seq];
                int next_nakshatra = cur_nakshatra_no + 1;
                // The end boundary of the current nakshatra, in steps of 360/27 degrees. For
                // example, n = 3 gives 4 × 360 / 27 ≈ 53.33.
                double next_nakshatra_deg = (next_nakshatra * 360.0) / 27;
                double cur_mahadasha_max_diff = (next_nakshatra_deg - cur_moon);
                // The remaining years scale the period by the degrees left, divided by 13.33,
                // which is close to the 360/27 step. Example: a moon at 45.0 with n = 3 leaves
                // 8.33 degrees, so a period of 20 gives 8.33 × 20 / 13.33 ≈ 12.5 years. The end
                // time adds years × 365 days to the birth time. The start subtracts the whole
                // period in calendar years from that end, landing before birth; in the example,
                // about 7.5 years before.
                double cur_mahadasha_years = (cur_mahadasha_max_diff * Convert.ToDouble(birth_mahadasha_period)) / 13.33;

                //current nakshatra ka mahadasha khatm hone kca time nikalo 
                DateTime birth_mahadasha_endtime = birthdaetime.AddDays((cur_mahadasha_years) * 365);

                //cur mahadasha ke end date se cura mahadasha ke punji varsh ko minus karke start date nikalnge birth mahadasha start date nikalna hai 
                DateTime birth_mahadasha_starttime = birth_mahadasha_endtime.AddYears(-birth_mahadasha_period);

                //Get mahadasha list api
                string url5 = "https://api.horoscope-service.example/api/NextMahadasha?startdate=" + birth_mahadasha_starttime.ToString("MM-dd-yyyy") + "&nakshatra_no=" + cur_nakshatra_no + "";
                var client5 = new HttpClient();
                var response5 = await client5.GetAsync(@url5);
                string contactsJson5 = await response5.Content.ReadAsStringAsync();
                // Mahadashas is a page member, not a local. The first entry's start is then
                // replaced with the birth time, so the first row shows birth instead of the
                // earlier start sent as startdate.
                Mahadashas = Newtonsoft.Json.JsonConvert.DeserializeObject<List<mahadasha_base>>(contactsJson5);
                Mahadashas[0].mahadasha_start = birthdaetime;

                list_mahadasha.ItemsSource = Mahadashas;
                // The height works out to Count × 60 (50 per row plus 10), so nine rows give 540.
                list_mahadasha.HeightRequest = Mahadashas.Count * 50 + (Mahadashas.Count * 2) * 5;

                #endregion
                #region shodash varga

                // The response list is bound directly without further processing.
                string url8 = "https://api.horoscope-service.example/api/RashiVargList?inputdate=" + inputdate + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "&mobile=app";
                var client8 = new HttpClient();
                var response8 = await client8.GetAsync(@url8);
                string contactsJson8 = await response8.Content.ReadAsStringAsync();
                List<RashiVargClass> List_shodashvarg = Newtonsoft.Json.JsonConvert.DeserializeObject<List<RashiVargClass>>(contactsJson8);
                Shodash_Varg.ItemsSource = List_shodashvarg;

                #endregion
                #region naisargik
                // This request carries no birth data, only mobile=app.
                string url9 = "https://api.horoscope-service.example/api/Naisargik?mobile=app";
                var client9 = new HttpClient();
                var response9 = await client9.GetAsync(@url9);
                string contactsJson9 = await response9.Content.ReadAsStringAsync();
                List<NaisargikData> list_naisargik = Newtonsoft.Json.JsonConvert.DeserializeObject<List<NaisargikData>>(contactsJson9);
                Naisargik_Maitree.ItemsSource = list_naisargik;
                #endregion

                #region Tatkalik Mitrata
                string url10 = "https://api.horoscope-service.example/api/TatkalikMaitree?inputdate=" + inputdate + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "&mobile=app";
                var client10 = new HttpClient();
                var response10 = await client10.GetAsync(@url10);
                string contactsJson10 = await response10.Content.ReadAsStringAsync();
                // The Naisargik, Tatkalik and Panchadha results all deserialize into
                // NaisargikData.
                List<NaisargikData> list_tatkalik = Newtonsoft.Json.JsonConvert.DeserializeObject<List<NaisargikData>>(contactsJson10);
                Tatkalik_Maitree.ItemsSource = list_tatkalik;
                #endregion

                #region Panchadha Mitrata
                string url11 = "https://api.horoscope-service.example/api/PanchadhaMainree?inputdate=" + inputdate + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "&mobile=app";
                var client11 = new HttpClient();
                var response11 = await client11.GetAsync(@url11);
                string contactsJson11 = await response11.Content.ReadAsStringAsync();
                List<NaisargikData> list_panchaddha = Newtonsoft.Json.JsonConvert.DeserializeObject<List<NaisargikData>>(contactsJson11);
                Panchadhaa_Maitree.ItemsSource = list_panchaddha;
                #endregion

                #region Tara chakra
                string url13 = "https://api.horoscope-service.example/api/AshtakVarga?inputdate=" + inputdate + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "&mobile=app";
                var client13 = new HttpClient();
                var response13 = await client13.GetAsync(@url13);
                string contactsJson13 = await response13.Content.ReadAsStringAsync();
                List<ashtakvarg> list_ashtakvarg = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ashtakvarg>>(contactsJson13);
                Ashtak_Varg.ItemsSource = list_ashtakvarg;

                // Reuses paksh and suryaayan from panchang entry 0, so this depends on the
                // panchang request above.
                string url16 = "https://api.horoscope-service.example/api/AnkJyotish?inputdate=" + inputdate + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "&paksha=" + List_Panchang[0].paksh + "&ayan=" + List_Panchang[0].suryaayan + "&mobile=app";
                var client16 = new HttpClient();
                var response16 = await client16.GetAsync(@url16);
                string contactsJson16 = await response16.Content.ReadAsStringAsync();
                // The body is a JSON string literal, deserialized to a plain string for the label.
                string ank_phalit = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(contactsJson16);
                lblankfalit.Text = ank_phalit;

                string url14 = "https://api.horoscope-service.example/api/taara?inputdate=" + inputdate + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "";
                var client14 = new HttpClient();
                var response14 = await client14.GetAsync(@url14);
                string contactsJson14 = await response14.Content.ReadAsStringAsync();
                List<TaaraChakra> listtaara = Newtonsoft.Json.JsonConvert.DeserializeObject<List<TaaraChakra>>(contactsJson14);
                List_Taara_Chakra.ItemsSource = listtaara;

                #endregion
                #region lagan phalit
                // This block and the next four each have their own try/catch. A failure shows the
                // alert, hides the loader, and then execution continues with the next section. A
                // failure anywhere else skips everything after it.
                try
                {
                    // The lagna's rashi_no from planet entry 7 is sent one higher, so rashi_no 0
                    // is sent as lagn=1. Only the first returned entry is shown.
                    int lagn = AllPlanets[7].rashi_no + 1;
                    string url15 = "https://api.horoscope-service.example/api/basicphalit?lagn=" + lagn + "";
                    var client15 = new HttpClient();
                    var response15 = await client15.GetAsync(@url15);
                    string contactsJson15 = await response15.Content.ReadAsStringAsync();
                    List<lagnaphalit> lagnphalit_obj = Newtonsoft.Json.JsonConvert.DeserializeObject<List<lagnaphalit>>(contactsJson15);
                    lbllagan.Text = lagnphalit_obj[0].lagn;
                    lblhealth.Text = lagnphalit_obj[0].health;
                    lblphysic.Text = lagnphalit_obj[0].physic;
                    lblpersonality.Text = lagnphalit_obj[0].personality;
                }
                catch (Exception ex)
                {
                    // The loader is hidden here while later sections still run, so they load
                    // without the loading dialog.
                    await DisplayAlert("Error - ", "जन्मपत्री बनने में कोई समस्या हुई, कृपया इस मेसेज का स्क्रीनशॉट लेलें - " + ex.Message, "OK");
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                }
                #endregion
                #region Saravali
                try
                {
                    // The date sent here is the page member birthdatetime rather than inputdate.
                    // The book parameter picks which text set this endpoint returns.
                    string urlPlanetHouse = "https://api.horoscope-service.example/api/basicphalit?inputdate=" + birthdatetime + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "&book=Saravali";
                    var clientPlanetHouse = new HttpClient();
                    var responsePlanetHouse = await clientPlanetHouse.GetAsync(@urlPlanetHouse);
                    string contactsJsonPlanetHouse = await responsePlanetHouse.Content.ReadAsStringAsync();
                    List<RootPlanetHouse> planetHouse_Obj = Newtonsoft.Json.JsonConvert.DeserializeObject<List<RootPlanetHouse>>(contactsJsonPlanetHouse);
                    List<SubPlanetHouse> listSub = new List<SubPlanetHouse>();
                    // Flattens every group's data entries into one list in order, copying only
                    // description, effect, source and rule. A group whose data is null throws into
                    // this block's catch.
                    for (int i = 0; i < planetHouse_Obj.Count; i++)
                    {
                        for (int j = 0; j < planetHouse_Obj[i].data.Count; j++)
                        {
                            listSub.Add(new SubPlanetHouse
                            {
                                description = planetHouse_Obj[i].data[j].description,
                                effect = planetHouse_Obj[i].data[j].effect,
                                source = planetHouse_Obj[i].data[j].source,
                                rule = planetHouse_Obj[i].data[j].rule
                            });
                        }
                    }
                    ListplanetHouse.ItemsSource = listSub;
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error - ", "जन्मपत्री बनने में कोई समस्या हुई, कृपया इस मेसेज का स्क्रीनशॉट लेलें - " + ex.Message, "OK");
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                }
                #endregion
                #region Mantreswar
                try
                {
                    string urlPlanetHouse1 = "https://api.horoscope-service.example/api/basicphalit?inputdate=" + birthdatetime + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "&book=Mantreswar";
                    var clientPlanetHouse1 = new HttpClient();
                    var responsePlanetHouse1 = await clientPlanetHouse1.GetAsync(@urlPlanetHouse1);
                    string contactsJsonPlanetHouse1 = await responsePlanetHouse1.Content.ReadAsStringAsync();
                    List<RootPlanetHouse> planetHouse_Obj1 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<RootPlanetHouse>>(contactsJsonPlanetHouse1);
                    List<SubPlanetHouse> listSub1 = new List<SubPlanetHouse>();
                    for (int i = 0; i < planetHouse_Obj1.Count; i++)
                    {
                        // Same flattening as the Saravali block, bound to ListplanetHouseM.
                        for (int j = 0; j < planetHouse_Obj1[i].data.Count(); j++)
                        {
                            listSub1.Add(new SubPlanetHouse
                            {
                                description = planetHouse_Obj1[i].data[j].description,
                                effect = planetHouse_Obj1[i].data[j].effect,
                                source = planetHouse_Obj1[i].data[j].source,
                                rule = planetHouse_Obj1[i].data[j].rule
                            });
                        }
                    }
                    ListplanetHouseM.ItemsSource = listSub1;
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error - ", "जन्मपत्री बनने में कोई समस्या हुई, कृपया इस मेसेज का स्क्रीनशॉट लेलें - " + ex.Message, "OK");
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                }
                #endregion
                #region Lordship of planets in Bhava
                try
                {
                    // Uses the advancephalit endpoint with book=Lordship; the output is flattened
                    // the same way.
                    string urlPlanetHouse2 = "https://api.horoscope-service.example/api/advancephalit?inputdate=" + birthdatetime + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "&book=Lordship";
                    var clientPlanetHouse2 = new HttpClient();
                    var responsePlanetHouse2 = await clientPlanetHouse2.GetAsync(@urlPlanetHouse2);
                    string contactsJsonPlanetHouse2 = await responsePlanetHouse2.Content.ReadAsStringAsync();
                    List<RootPlanetHouse> planetHouse_Obj2 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<RootPlanetHouse>>(contactsJsonPlanetHouse2);
                    List<SubPlanetHouse> listSub2 = new List<SubPlanetHouse>();
                    for (int i = 0; i < planetHouse_Obj2.Count; i++)
                    {
                        for (int j = 0; j < planetHouse_Obj2[i].data.Count(); j++)
                        {
                            listSub2.Add(new SubPlanetHouse
                            {
                                description = planetHouse_Obj2[i].data[j].description,
                                effect = planetHouse_Obj2[i].data[j].effect,
                                source = planetHouse_Obj2[i].data[j].source,
                                rule = planetHouse_Obj2[i].data[j].rule
                            });
                        }
                    }
                    ListplanetHouseB.ItemsSource = listSub2;
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error - ", "जन्मपत्री बनने में कोई समस्या हुई, कृपया इस मेसेज का स्क्रीनशॉट लेलें - " + ex.Message, "OK");
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                }
                #endregion

                #region Planets in conjunction
                try
                {
                    List<SubPlanetHouse> listSub3 = new List<SubPlanetHouse>();
                    SubPlanetHouse planetHouse_Obj2 = new SubPlanetHouse();
                    string planetsinbhava = "";
                    // Walks the first 12 houses of chart entry 0 (DX.data[0].Varg), so that list
                    // needs at least 12 entries.
                    for (int i = 0; i < 12; i++)
                    {

                        // A house is skipped when its text is null, a single space, or equal to
                        // the previous kept value. That value is stored after stripping and
                        // trimming, so the skip applies only when the raw text matches that
                        // processed form.
                        if (DX.data[0].Varg[i].planetsinbhava != null && DX.data[0].Varg[i].planetsinbhava != " " && DX.data[0].Varg[i].planetsinbhava != planetsinbhava)
                        {
                            planetsinbhava = DX.data[0].Varg[i].planetsinbhava;
                            // Removes three space-prefixed names so they never count toward a
                            // conjunction. Trim then drops any leading or trailing spaces left
                            // behind.
                            planetsinbhava = planetsinbhava.Replace(" राहू", "");
                            planetsinbhava = planetsinbhava.Replace(" केतु", "");
                            planetsinbhava = planetsinbhava.Replace(" लग्न", "");
                            planetsinbhava = planetsinbhava.Trim();

                            var planetarray = planetsinbhava.Split(' ');
                            // Only houses with two or more remaining parts are queried: "A B"
                            // splits into two and is sent, while "A" alone is not. Repeated inner
                            // spaces create empty parts that also count.
                            if (planetarray.Length > 1)
                            {
                                string urlPlanetHouse2 = "https://api.horoscope-service.example/api/advancephalit?planetinhouse=" + planetsinbhava.TrimStart() + "&conjuction=xx";
                                var clientPlanetHouse2 = new HttpClient();
                                var responsePlanetHouse2 = await clientPlanetHouse2.GetAsync(@urlPlanetHouse2);
                                string contactsJsonPlanetHouse2 = await responsePlanetHouse2.Content.ReadAsStringAsync();
                                // An empty body or the literal "null" means no text for that
                                // combination, and the house adds nothing.
                                if (!String.IsNullOrEmpty(contactsJsonPlanetHouse2) && contactsJsonPlanetHouse2 != "null")
                                {
                                    // The response is a single object. Its four fields are copied
                                    // into a new entry, so each list item is separate from
                                    // planetHouse_Obj2, which is reused on every house.
                                    planetHouse_Obj2 = Newtonsoft.Json.JsonConvert.DeserializeObject<SubPlanetHouse>(contactsJsonPlanetHouse2);
                                    listSub3.Add(new SubPlanetHouse
                                    {
                                        description = planetHouse_Obj2.description,
                                        effect = planetHouse_Obj2.effect,
                                        source = planetHouse_Obj2.source,
                                        rule = planetHouse_Obj2.rule
                                    });
                                }
                            }
                        }

                    }
                    Listplanetconjuctions.ItemsSource = listSub3;
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error - ", "जन्मपत्री बनने में कोई समस्या हुई, कृपया इस मेसेज का स्क्रीनशॉट लेलें - " + ex.Message, "OK");
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                }
                #endregion
                #region Planets Friendship
                // This runs outside the inner try blocks, so a failure here goes to the outer
                // catch.
                string url12 = "https://api.horoscope-service.example/api/ParijatSangya?inputdate=" + inputdate + "&lat=" + lat + "&lon=" + lon + "&timezone_double=" + timezone_seconds + "&mobile=app";
                var client12 = new HttpClient();
                var response12 = await client12.GetAsync(@url12);
                string contactsJson12 = await response12.Content.ReadAsStringAsync();
                List<parijaat> list_parijaat = Newtonsoft.Json.JsonConvert.DeserializeObject<List<parijaat>>(contactsJson12);
                Paarijaat_Maitree.ItemsSource = list_parijaat;
                #endregion
                #endregion
                #endregion
                // Reached only when no exception escaped to the outer catch.
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
                // Any failure outside the guarded sections lands here, leaving every control after
                // the failing step unbound.
                await DisplayAlert("Error - ", "जन्मपत्री बनने में कोई समस्या हुई, कृपया इस मेसेज का स्क्रीनशॉट लेलें - " + ex.Message, "OK");
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Replaces the application's root page instead of pushing onto the navigation stack, so
        /// this page is no longer shown.
        /// </summary>
        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new Layout_page();
        }

        /// <summary>
        /// Same root replacement as above, this time with the feedback page.
        /// </summary>
        private void ImageButton_Clicked_1(object sender, EventArgs e)
        {
            Application.Current.MainPage = new FeedbackPage();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            //Antardashsa on Mahadasha List tapped
            var stack = sender as StackLayout;
            // sender must be the StackLayout carrying the gesture; any other sender makes stack
            // null and this line throws. The label is found by its name "lblplanet" and cast to
            // Label.
            var lblplanetname = (Label)stack.FindByName("lblplanet");
            var lblplanet = lblplanetname.Text;
            // The planet name is saved under "selectedplanet" before the popup is created, so it
            // is already stored when MyPopup opens.
            Preferences.Set("selectedplanet", lblplanet);
            Navigation.ShowPopup(new MyPopup());
        }

        private async void OnLogout_Clicked(object sender, EventArgs e)
        {
            try
            {
                Preferences.Set("UserId", "");
                Preferences.Set("UserName", "");
                // Clear removes every stored key, including the two just set and the UserName,
                // UserDob and UserTime values read in GetAPIData. The root page is then replaced
                // by the login page.
                Preferences.Clear();
                Application.Current.MainPage = new Login_page();
            }
            catch
            {
                // Any exception from the preference calls or page creation is caught and reported
                // only by this alert.
                await DisplayAlert("Logout", "Logout Error", "OK");
            }
        }

    }


}
