/*
 * Shows a popup listing the antardasha periods of the mahadasha whose planet is stored under the
 * "selectedplanet" preference, taken from MultiTabPage.Mahadashas. The constructor looks up that
 * mahadasha, sets the end of its last antardasha to the mahadasha's end, and binds the list. It
 * also copies the stored birth date, timezone and coordinates into public fields. The close button
 * dismisses the popup.
 */
using System;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;

using RestSharp;
using Newtonsoft.Json;
using ZALTARA.Classes;

namespace ZALTARA.Views
{
    /// <summary>
    /// These property-only classes nest as Root holding Data entries, each holding vargas rows;
    /// RootPlanetHouse groups SubPlanetHouse entries under one planet.
    /// </summary>
    public class vargas
    {
        public int bhavno { get; set; }
        public int bhavrashi { get; set; }
        public string bhavname { get; set; }
        public string planetsinbhava { get; set; }
    }
    public class Data
    {
        public List<vargas> Varg { get; set; }
        public string Varganame { get; set; }

        public string charturl { get; set; }
    }
    public class Root
    {
        public string message { get; set; }
        public List<Data> data { get; set; }
        public string vargname { get; set; }
    }

    public class SubPlanetHouse
    {
        public string description { get; set; }
        public string effect { get; set; }
        public string rule { get; set; }
        public string highervargas { get; set; }
        public string source { get; set; }
        public string group { get; set; }
    }
    public class RootPlanetHouse
    {
        public string planet { get; set; }
        public List<SubPlanetHouse> data { get; set; }
    }

    public partial class MyPopup : Popup
    {

        /// <summary>
        /// Filled from preferences in the constructor, or empty when nothing is stored.
        /// </summary>
        public string birthdatetime = "";
        public string lat = "";
        public string timezone = "";
        public string lon = "";

        public MyPopup()
        {

            InitializeComponent();

            List<mahadasha_base> m = MultiTabPage.Mahadashas;

            string p = Preferences.Get("selectedplanet", "");
            // FindIndex returns -1 when no mahadasha matches, and indexing with -1 then throws.
            var index = m.FindIndex(a => a.mahadashaplanet == p);
            List<antardasha_data> pt = m[index].GetAntardasha_Datas;
            // The list must hold at least one antardasha.
            pt[pt.Count - 1].antardasha_end = m[index].mahadasha_end;
            list_antardasha.ItemsSource = pt;

            birthdatetime = Preferences.Get("store_birthdatetime", "");
            timezone = Preferences.Get("store_timezone", "");
            lat = Preferences.Get("store_lat", "");
            lon = Preferences.Get("store_lon", "");

            btnclose.Text = p + " की महादशा - Go Back";
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            // Closes the popup with no result value.
            Dismiss(null);
        }

    }
}
