/*
 * Loads the posts of one WordPress category over HTTP, then requests each post's featured media
 * record to get its image URL. It builds one display item per post and binds the list to
 * Collwordpress. The constructor starts the load without awaiting it, and any exception during
 * fetching or parsing shows an alert instead.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WordPressPCL;
using WordPressPCL.Models;
using System.Net.Http;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Articles : ContentPage
    {
        public Articles()
        {
            InitializeComponent();
            // Not awaited, so the constructor returns before any data arrives and the list fills
            // in later.
            Getwpmedia();    
            
            
        
    }
        public async void Getwpmedia()
        {
            try
            {
                var url = "https://news.example/wp-json/wp/v2/posts?categories=177";


                var client = new HttpClient();
                HttpResponseMessage response = await client.GetAsync(url);

                string contactsJson = await response.Content.ReadAsStringAsync();
                var Postsdata  = JsonConvert.DeserializeObject<List<Post>>(contactsJson);

                var articles = new List<WordpressArticle>();
                for (int i = 0; i < Postsdata.Count; i++)
                {
                    // Each post costs one extra request, made one after another; a null
                    // FeaturedMedia makes Value throw, which sends the whole load to the alert.
                    var image = Postsdata[i].FeaturedMedia.Value.ToString();
                    var response1 = await client.GetAsync("https://news.example/wp-json/wp/v2/media/" + image);
                    string contactsJson1 = await response1.Content.ReadAsStringAsync();
                    var Postsdata1 = JsonConvert.DeserializeObject<MediaItem>(contactsJson1);
                    string featuredimg = Postsdata1.SourceUrl;

                    articles.Add(new WordpressArticle()
                    {

                        title = Postsdata[i].Title.Rendered,
                        featuredImage = featuredimg,
                        content = Postsdata[i].Content.Rendered,
                        id = Postsdata[i].Id

                    });
                }
                // Set only after every post and image has resolved, so a partial list never shows.
                Collwordpress.ItemsSource = articles;
            }
            catch (Exception)
            {
                await DisplayAlert("Failed", "Something went wrong. Please try again", "OK");
            }
        }


    }
    class WordpressArticle
    {
        public int id { get; set; }
        public string title { get; set; }
        public string featuredImage { get; set; }
        public string content { get; set; }
    }
}
