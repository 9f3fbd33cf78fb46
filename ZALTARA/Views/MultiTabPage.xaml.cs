/*
 * Sets up a page of several list views. The constructor builds each list's row layout in code: a
 * grid of labels, each bound to a named property of the row object. It then reads saved birth
 * details from Preferences into public fields and passes them to GetAPIData. The templates are
 * assigned before that call, so rows that arrive later are drawn with them. The static Mahadashas
 * list and mahadasha_period table are shared by every instance of the page.
 */
using System;
using System.Collections.Generic;
using ZALTARA.Classes;
using ZALTARA.Models;
using System.Timers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiTabPage : ContentPage
    {
        public MultiTabPage()
        {
            // This must run first, because it creates the XAML-named list controls whose
            // ItemTemplate properties are set below; before it those fields are null.
            InitializeComponent();
            ActicateTapGesture();
            // Each planet row is one grid with three labels in columns 0, 1 and 2 of row 0, bound
            // to planethindi, sign and rashi_name.
            collection_grahspasht.ItemTemplate = new DataTemplate(() =>
            {
                Grid grid = new Grid {
                    Padding = new Thickness(30,8,0,0),
                };
                Label planetLabel = new Label
                {
                     Padding = new Thickness(20,0,0,0),
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black
                };
                planetLabel.SetBinding(Label.TextProperty, "planethindi");
                grid.Children.Add(planetLabel,0,0);
                Label signLabel = new Label {
                    Padding = new Thickness(20,0,0,0),
                    TextColor = Color.Black
                };
                signLabel.SetBinding(Label.TextProperty, "sign");
                grid.Children.Add(signLabel, 1, 0);
                Label rashiLabel = new Label
                {
                    Padding = new Thickness(30,0,0,5),
                    TextColor = Color.Black
                };
                rashiLabel.SetBinding(Label.TextProperty, "rashi_name");
                grid.Children.Add(rashiLabel,2,0);
                return grid;

            });
            // Each label spans two columns through Add(view, left, right, top, bottom), where
            // right is exclusive: columns 0–1, 2–3 and 4–5. The grid sits in a StackLayout inside
            // a bordered pink Frame.
            list_chalit.ItemTemplate = new DataTemplate(() =>
            {
                Grid grid = new Grid();
                Label startLabel = new Label
                {
                    Margin = new Thickness(20, 0, 0, 0),
                    TextColor=Color.FromRgb(39, 60, 102)
                };
                startLabel.SetBinding(Label.TextProperty, "bhavaarambh");
                grid.Children.Add(startLabel, 0, 2, 0, 1);
                Label middleLabel = new Label
                {
                    Margin = new Thickness(25,0,0,0),
                    TextColor = Color.FromRgb(39, 60, 102)
                };
                middleLabel.SetBinding(Label.TextProperty, "bhavmadhy");
                grid.Children.Add(middleLabel, 2, 4, 0, 1);
                Label planetsLabel = new Label
                {
                    Margin = new Thickness(34, 0, 0, 0),
                    TextColor = Color.FromRgb(39, 60, 102)
                };
                planetsLabel.SetBinding(Label.TextProperty, "planetsinbhava");
                grid.Children.Add(planetsLabel, 4, 6, 0, 1);
                StackLayout stackLayout = new StackLayout();
                stackLayout.Children.Add(grid);
                Frame frame = new Frame
                {
                    Content = stackLayout,
                    BorderColor=Color.FromRgb(39,60,102),
                    BackgroundColor=Color.Pink
                };
                // Every generated row gets its own NameScope, so each row can register "stack1"
                // without clashing with the other rows. Registering the same name twice in one
                // scope throws.
                NameScope nameScope = new NameScope();
                NameScope.SetNameScope(frame, nameScope);
                ((INameScope)nameScope).RegisterName("stack1", stackLayout);
                return frame;
            });
            // Uses the same two-column-span frame layout as the chalit rows, bound to planet_name,
            // kaarka and bhavrashi.
            list_karkansha.ItemTemplate = new DataTemplate(() =>
            {
                Grid grid = new Grid();
                Label planetLabel = new Label
                {
                    Margin = new Thickness(40, 0, 0, 0),
                    TextColor = Color.FromRgb(39, 60, 102)
                };
                planetLabel.SetBinding(Label.TextProperty, "planet_name");
                grid.Children.Add(planetLabel, 0, 2, 0, 1);
                Label kaarkaLabel = new Label
                {
                    Margin = new Thickness(40, 0, 0, 0),
                    TextColor = Color.FromRgb(39, 60, 102)
                };
                kaarkaLabel.SetBinding(Label.TextProperty, "kaarka");
                grid.Children.Add(kaarkaLabel, 2, 4, 0, 1);
                Label rashiLabel = new Label
                {
                    Margin = new Thickness(60,0,0,0),
                    TextColor = Color.FromRgb(39, 60, 102)
                };
                rashiLabel.SetBinding(Label.TextProperty, "bhavrashi");
                grid.Children.Add(rashiLabel, 4, 6, 0, 1);
                StackLayout stackLayout = new StackLayout();
                stackLayout.Children.Add(grid);
                Frame frame = new Frame
                {
                    Content = stackLayout,
                    BorderColor = Color.FromRgb(39, 60, 102),
                    BackgroundColor = Color.Pink
                };
                NameScope nameScope = new NameScope();
                NameScope.SetNameScope(frame, nameScope);
                ((INameScope)nameScope).RegisterName("stack1", stackLayout);
                return frame;
            });
            // Two lists get a factory method that the DataTemplate calls once per row. The others
            // get a template returned by a helper. The two phalit lists each call the helper, so
            // each holds its own DataTemplate instance.
            List_Taara_Chakra.ItemTemplate = new DataTemplate(CreateTaraItemView);
            Panchadhaa_Maitree.ItemTemplate = new DataTemplate(LoadMaitreeDataTemplate);
            Shodash_Varg.ItemTemplate = new DataTemplate(LoadVargDataTemplate);
            Paarijaat_Maitree.ItemTemplate = CreatePlanetDetailsTemplate();
            Ashtak_Varg.ItemTemplate = CreateSignPointsTemplate();
            ListplanetHouseB.ItemTemplate = LoadPhalitDataTemplate();
            Listplanetconjuctions.ItemTemplate = LoadPhalitDataTemplate();

            // With "" as the default, a key that was never stored gives an empty string rather
            // than null.
            birthdatetime = Preferences.Get("store_birthdatetime", "");
            timezone = Preferences.Get("store_timezone", "");
            lat = Preferences.Get("store_lat", "");
            lon = Preferences.Get("store_lon", "");
            city = Preferences.Get("store_city", "");
            country = Preferences.Get("store_country", "");
            GetAPIData(birthdatetime, lat, lon, Convert.ToDouble(timezone) * 60 * 60);
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these empty defaults are
        /// overwritten by the Preferences reads above.
        /// </summary>
        public string birthdatetime = "";
        public string lat = "";
        public string lon = "";
        public string timezone = "";
        public string city = "";
        public string country = "";

        /// <summary>
        /// Because this is static, its contents persist across page instances for the life of the
        /// process.
        /// </summary>
        public static List<mahadasha_base> Mahadashas = new List<mahadasha_base>();

        /// <summary>
        /// Nine entries summing to 120. Being a static array, any change to an element is seen by
        /// every user of the page.
        /// </summary>
        public static int[] mahadasha_period = { 7, 20, 6, 10, 7, 18, 16, 19, 17 };

        /// <summary>
        /// Called once from the constructor, after InitializeComponent. It runs no statements.
        /// </summary>
        void ActicateTapGesture()
        {
            // The mahadasha rows' tap is wired in MultiTabPage.xaml (TapGestureRecognizer_Tapped).
        }
    }
}
