/*
 * Fills the page's carousel with blog posts that match a search term. The constructor starts an
 * async fetch from the WordPress posts endpoint, then maps each post's rendered title and content
 * into a WordpressPosts item and sets the list as carouseltestimonials' ItemsSource. Any failure
 * shows an alert instead.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Testimonials : ContentPage
    {
        public Testimonials()
        {
            InitializeComponent();
            Getwpmedia();
        }

        /// <summary>
        /// Because this is async void, the constructor returns before the posts arrive, and every
        /// exception has to be caught here. Until then the carousel stays empty.
        /// </summary>
        public async void Getwpmedia()
        {
            try
            {
                string url = "https://www.blog.example/wp-json/wp/v2/posts?search=Testimonials";
                var client = new System.Net.Http.HttpClient();
                var response = await client.GetAsync(url);
                string contactsJson = await response.Content.ReadAsStringAsync();
                var Postsdata = JsonConvert.DeserializeObject<List<WordPressPCL.Models.Post>>(contactsJson);

                var Testimonials = new List<WordpressPosts>();
                for (int i = 0; i < Postsdata.Count; i++)
                {
                    Testimonials.Add(new WordpressPosts() { title = Postsdata[i].Title.Rendered, content = Postsdata[i].Content.Rendered });
                }
                carouseltestimonials.ItemsSource = Testimonials;
            }
            catch (Exception)
            {
                await DisplayAlert("Failed", "Something went wrong. Please try again", "OK");
            }
        }
    }
}
