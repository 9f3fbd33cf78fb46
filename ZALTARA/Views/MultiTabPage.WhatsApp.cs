/*
 * Builds a WhatsApp send link whose message carries the user's stored name and reference ID plus
 * the page's birth date, time zone, place and coordinates, then opens it when the image button is
 * clicked.
 */
using System;
using System.Net.Http;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ZALTARA.Models;

using Xamarin.Essentials;
using ZALTARA.Services;
using Acr.UserDialogs;
using Newtonsoft.Json;

namespace ZALTARA.Views
{
    public partial class MultiTabPage : ContentPage
    {
        private void ImageButton_Clicked_2(object sender, EventArgs e)
        {
            // A missing stored name yields an empty name, and a missing ID yields 0.
            string url = "https://api.whatsapp.com/send?phone="+ "910000000000" +"&text=Hello " +
                "sir,\n\nMy name is "+ Preferences.Get("UserName","")+
                "\nBelow are my horoscope details" +
                "\nDate - "+ birthdatetime +timezone+
                "\nPlace - "+ country+","+city+
                "\nLatitude -"+ lat +
                "\nLongitude -"+ lon +
                "\nMy Ref ID - "+Preferences.Get("ID",0);
            
            // The platform launcher opens the link in whatever app handles it.
            Launcher.OpenAsync (url);
        }
    }
}
