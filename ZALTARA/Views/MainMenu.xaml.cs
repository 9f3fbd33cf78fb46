/*
 * Shows a carousel of images fetched from a WordPress media search endpoint and a grid of menu
 * entries that each open another page. The constructor starts the fetch without awaiting it, then
 * starts an eight-second timer that advances the carousel only once its item source holds fetched
 * media. Tapping a menu entry reads that entry's label text and pushes the matching page.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Acr.UserDialogs;
using Newtonsoft.Json;
using WordPressPCL.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Xamarin.Essentials.Permissions;
using static Xamarin.Essentials.Permissions.CalendarRead;
using Permissions = Xamarin.Essentials.Permissions;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMenu : ContentPage
    {
        public MainMenu()
        {
            InitializeComponent();
            // Getwpmedia is async void, so the constructor carries on before the request finishes
            // and the carousel stays empty until the response arrives.
            Getwpmedia();
            List<Slider> Imagecol1 = new List<Slider>
            {
                new Slider{ImageUrl="https://image.shutterstock.com/image-photo/beautiful-abstract-grunge-decorative-navy-260nw-539880832.jpg"},
                new Slider{ImageUrl="https://upload.wikimedia.org/wikipedia/commons/thumb/f/fc/Papio_anubis_%28Serengeti%2C_2009%29.jpg/200px-Papio_anubis_%28Serengeti%2C_2009%29.jpg"},
                new Slider{ImageUrl="https://upload.wikimedia.org/wikipedia/commons/thumb/f/fc/Papio_anubis_%28Serengeti%2C_2009%29.jpg/200px-Papio_anubis_%28Serengeti%2C_2009%29.jpg"},
                new Slider{ImageUrl="https://upload.wikimedia.org/wikipedia/commons/thumb/f/fc/Papio_anubis_%28Serengeti%2C_2009%29.jpg/200px-Papio_anubis_%28Serengeti%2C_2009%29.jpg"}
            };

            // Set up a timer to cycle through the images
            Device.StartTimer(TimeSpan.FromSeconds(8), () =>
            {
                // The pattern check skips advancing while ItemsSource is null, not a list of
                // Wordpress, or empty; the modulo wraps around, e.g. position 2 with 3 items goes
                // to 0.
                if (CarouselImage.ItemsSource is List<Wordpress> media && media.Count > 0)
                    CarouselImage.Position = (CarouselImage.Position + 1) % media.Count;

                // Returning true keeps the timer firing every eight seconds for as long as the app
                // runs.
                return true; // Continue the timer
            });
            // Each page string must match a case in TapGestureRecognizer_Tapped exactly, or
            // tapping that entry does nothing.
            List<Menus> _dasboard1 = new List<Menus>
            {

                new Menus {page = "Biography"},
               new Menus {page = "Books"},
                new Menus {page = "Poetry"},
                new Menus {page = "Articles"},
                new Menus {page = "Horoscope"},
                new Menus {page = "Testimonials"}
            };

            collectionMenus.ItemsSource = _dasboard1;
        }


        public async void Getwpmedia()
        {
            try
            {
                string url = "https://wp-site.example/wp-json/wp/v2/media?search=sample";
                var client = new HttpClient();
                HttpResponseMessage response = await client.GetAsync(url);
                string contactsJson = await response.Content.ReadAsStringAsync();

                // Json.NET fills only source_url and alt_text from each array element and ignores
                // the other fields.
                List<Wordpress> _post1 = JsonConvert.DeserializeObject<List<Wordpress>>(contactsJson);
                CarouselImage.ItemsSource = _post1;
            }
            catch (Exception)
            {
                // A failure in the request, the read or the parsing all end here; the carousel
                // keeps whatever source it had.
                await DisplayAlert("Failed", "Something went wrong. Please try again", "OK");
            }
        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            StackLayout stack = sender as StackLayout;
            // Assumes the tapped element is a StackLayout whose scope contains a Label named
            // lblpage.
            Label lb = stack.FindByName("lblpage") as Label;

            string selectedPage = lb.Text;
            switch (selectedPage)
            {
                case "Biography":
                    await Navigation.PushAsync(new Biography());
                    break;
                case "Books":
                    await Navigation.PushAsync(new Books());
                    break;
                case "Poetry":
                    await Navigation.PushAsync(new Poetry());
                    break;
                case "Articles":
                    await Navigation.PushAsync(new Articles());
                    break;
                case "Horoscope":
                    // The Horoscope entry opens Startup_Page, not a page of the same name.
                    await Navigation.PushAsync(new Startup_Page());
                    break;
                case "Testimonials":
                    await Navigation.PushAsync(new Testimonials());
                    break;
            }
        }
    }
    /// <summary>
    /// Property names match the JSON field names exactly, so Json.NET binds them without
    /// attributes.
    /// </summary>
    class Wordpress
    {
        public string source_url { get; set; }
        public string alt_text { get; set; }
    }
    class Menus
    {
        public string page { get; set; }
    }
    class Slider
    {
        public string ImageUrl { get; set; }
    }
}
