/*
 * Fetches posts of one WordPress category over HTTP, keeps each post's rendered title and content,
 * and shows them in the page's carousel. The constructor starts the fetch once the XAML controls
 * exist, and any failure along the way ends in an alert.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WordPressPCL.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Poetry : ContentPage
    {
        public Poetry()
        {
            InitializeComponent();
            // Not awaited, so the page is built before the posts arrive and the carousel fills in
            // later.
            Getwpmedia();

        }

        public async void Getwpmedia()
        {
            try
            {
                string url = "https://www.blog.example/wp-json/wp/v2/posts?categories=296";
                var client = new System.Net.Http.HttpClient();

                var response = await client.GetAsync(url);
                string contactsJson = await response.Content.ReadAsStringAsync();
                var Postsdata = JsonConvert.DeserializeObject<List<WordPressPCL.Models.Post>>(contactsJson);

                var Poetry = new List<WordpressPosts>();
                for (int i = 0; i < Postsdata.Count; i++)
                {
                    // Only the rendered HTML strings are kept. The WordpressPosts property names
                    // are what the carousel items can bind to.
                    Poetry.Add(new WordpressPosts() { title = Postsdata[i].Title.Rendered, content = Postsdata[i].Content.Rendered });
                }
                caroselpoetry.ItemsSource = Poetry;
            }
            catch (Exception)
            {
                // A failed request or a bad JSON response lands here.
                await DisplayAlert("Failed", "Something went wrong. Please try again", "OK");
            }
        }



    }
    class WordpressPosts
    {
        public string title { get; set; }
        public string content { get; set; }
    }
}
