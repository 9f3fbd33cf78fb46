/*
 * Shows a biography page by fetching one WordPress post as JSON when the page is built, then
 * filling its image, title and content controls. The constructor starts the load and returns at
 * once, so the page appears before the text arrives.
 */
using Newtonsoft.Json;
using WordPressPCL.Models;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WordPressPCL;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Biography : ContentPage
    {
        public Biography()
        {
            InitializeComponent();
            // Called after InitializeComponent so the named controls exist before the load writes
            // to them; it is not awaited.
            Getwpmedia();
        }
        public async void Getwpmedia()
        {
            try
            {
                var url = "https://site.example/wp-json/wp/v2/posts/1028";
                HttpClient client = new HttpClient();
                var response = await client.GetAsync(url);
                string ContactsJson = await response.Content.ReadAsStringAsync();
                var Postsdata = JsonConvert.DeserializeObject<WordPressPCL.Models.Post>(ContactsJson);

                Imgbio.Source = "https://www.site.example/wp-content/uploads/2017/11/Img_3_2-300x300.jpg";
                Titlebio.Text = Postsdata.Title.Rendered;
                Contentbio.Text = Postsdata.Content.Rendered;
            }
            catch (Exception)
            {
                // Failures in the request, the JSON parsing or a missing title or content all end
                // here and show one generic alert.
                await DisplayAlert("Failed", "Something went wrong. Please try again", "OK");
            }
        }
    }
}
