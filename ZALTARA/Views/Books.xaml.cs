/*
 * Shows a page that, when built, downloads the posts of one category from a WordPress REST
 * endpoint and copies each post's rendered title and content into WordpressPosts objects. The
 * constructor starts the download without awaiting it, so the page appears before the request
 * ends, and any failure shows an alert instead of throwing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using WordPressPCL;
using WordPressPCL.Models;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Books : ContentPage
    {
        public Books()
        {
            InitializeComponent();

            // Being async void, this runs only until its first await and then returns, so its
            // exceptions are handled inside it, not here.
            Getwpmedia();
        }



        public async void Getwpmedia()
        {

            Xamarin.Forms.Image bookimage = new Xamarin.Forms.Image
            {
                Source = "book1.jpg"
            };
            Xamarin.Forms.Image bookimage1 = new Xamarin.Forms.Image
            {
                Source = "book2.jpeg"
            };
            Xamarin.Forms.Image bookimage3 = new Xamarin.Forms.Image
            {
                Source = "book3.jpeg"
            };
            try
            {
                string url = "https://www.books-site.example/wp-json/wp/v2/posts?categories=296";       
                HttpClient client = new HttpClient();
                // GetAsync does not throw on an error status, but a body that is not a JSON list
                // then fails to deserialize and reaches the alert.
                var response = await client.GetAsync(url);
                var contactsJson = await response.Content.ReadAsStringAsync();
                List<WordPressPCL.Models.Post> Postsdata = JsonConvert.DeserializeObject<List<Post>>(contactsJson);

                List<WordpressPosts> Books = new List<WordpressPosts>();
                for (int i= 0; i< Postsdata.Count; i++) 
                { 
            
                Books.Add(new WordpressPosts { title= Postsdata[i].Title.Rendered, content = Postsdata[i].Content.Rendered });
                }
            }
            catch (Exception)
            {
                await DisplayAlert("Failed", "Something went wrong. Please try again", "OK");
            }
        }
    }
}
