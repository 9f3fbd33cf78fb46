/*
 * Checks MultiTabPage, which reads birth data from Preferences, loads the chart and shows it
 * across many lists, images and labels. Open writes those Preferences as a tapped saved record
 * would, makes the page MainPage and waits for the loading dialog to close. Each test then reads
 * the page's items sources and rows, or the static Mahadashas list it fills. The dasha tests
 * recompute the first mahadasha from the Moon's nakshatra, and the conjunction test compares the
 * page's list with the chart kept in Application.Current.Properties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using ZALTARA.Classes;
using ZALTARA.Models;
using ZALTARA.Views;

public class HoroscopeTests
{
    // Stores the birth data as SavedDataPage does when a record is tapped, and opens the horoscope the same way.
    static MultiTabPage Open(string birthdatetime, out int mark)
    {
        Host.Reset();
        // Start creates the App, so Application.Current exists for the MainPage assignment below.
        Host.Start();
        Preferences.Set("ID", 5);
        Preferences.Set("UserName", "Meera");
        Preferences.Set("UserDob", "05-03-1990");
        Preferences.Set("UserTime", "14:30:00");
        Preferences.Set("store_birthdatetime", birthdatetime);
        Preferences.Set("store_timezone", "5.5");
        Preferences.Set("store_lat", "28.6139");
        Preferences.Set("store_lon", "77.209");
        Preferences.Set("store_country", "India");
        Preferences.Set("store_city", "Delhi");
        mark = Host.Mark();
        var page = new MultiTabPage();
        Application.Current.MainPage = page;
        // A lambda cannot capture an out parameter, so the mark is copied into a local first.
        int since = mark;
        // The no-time error test also goes through this wait, so the page is expected to hide its
        // dialog after a failed load too.
        Host.WaitFor(() => Host.PrintedSince(since).Contains("LOADING hidden"));
        return page;
    }

    static List<Element> Rows(Element page, string list) => Host.Named<ItemsView>(page, list).LogicalChildren.ToList();

    static IEnumerable<string> Texts(Element row) => Host.All(row).OfType<Label>().Select(l => l.Text);

    /// <summary>
    /// First stops at the first match, but any earlier button whose source is not a file makes the
    /// cast throw.
    /// </summary>
    static ImageButton Icon(Element page, string file) => Host.All(page).OfType<ImageButton>().First(b => ((FileImageSource)b.Source).File == file);

    [Fact]
    public void TheHoroscopeFills()
    {
        MultiTabPage page = Open("03/05/1990 14:30:00", out int mark);

        Assert.DoesNotContain("ALERT", Host.PrintedSince(mark));
        // Expectations are taken from the page's own items source rather than hard-coded chart
        // values.
        var planets = (List<swetestData_new>)Host.Named<ItemsView>(page, "collection_grahspasht").ItemsSource;
        Assert.Equal(new[] { planets[0].planethindi, planets[0].sign, planets[0].rashi_name }, Texts(Rows(page, "collection_grahspasht")[0]));
        List<string> basics = Texts(Rows(page, "list_basic").Single()).ToList();
        // Subset allows other labels in the row; the rashi names of planets 0, 1 and 7 must all
        // appear among them.
        Assert.Subset(basics.ToHashSet(), new HashSet<string> { "Meera", "05-03-1990", "14:30:00", "Delhi,India", "(28.6139,77.209)",
            planets[0].rashi_name, planets[1].rashi_name, planets[7].rashi_name });
        Assert.DoesNotContain(null, basics);
        foreach (string image in new[] { "imgD1", "imgD2", "imgD3", "imgD4", "imgD7", "imgD9", "imgD10", "imgD12", "imgD16", "imgD20", "imgD24",
            "imgD27", "imgD30", "imgD40", "imgD45", "imgD60", "imgtrnsit", "imgMoon", "imgChalit", "imgKark", "imgSwans" })
            Assert.Equal("api.horoscope-service.example", ((UriImageSource)Host.Named<Image>(page, image).Source).Uri.Host);
        Assert.Equal(9, Rows(page, "list_mahadasha").Count);
        // The stored "03/05/1990" is read month first, so the first mahadasha starts on 5 March
        // 1990 at 14:30.
        Assert.Equal(new DateTime(1990, 3, 5, 14, 30, 0), MultiTabPage.Mahadashas[0].mahadasha_start);
        foreach (string list in new[] { "list_chalit", "list_karkansha", "Shodash_Varg", "Naisargik_Maitree", "Tatkalik_Maitree", "Panchadhaa_Maitree",
            "Paarijaat_Maitree", "Ashtak_Varg", "List_Taara_Chakra", "ListplanetHouse", "ListplanetHouseM", "ListplanetHouseB" })
        {
            Assert.NotEmpty(Rows(page, list));
            Assert.All(Rows(page, list), row => Assert.Contains(Texts(row), t => !string.IsNullOrEmpty(t)));
        }
        foreach (string label in new[] { "lblankfalit", "lbllagan", "lblhealth", "lblphysic", "lblpersonality" })
            Assert.False(string.IsNullOrEmpty(Host.Named<Label>(page, label).Text));
    }

    [Fact]
    public void TappingAMahadashaShowsItsAntardashas()
    {
        MultiTabPage page = Open("03/05/1990 14:30:00", out _);
        var row = (StackLayout)Rows(page, "list_mahadasha")[2];
        ((TapGestureRecognizer)row.GestureRecognizers[0]).SendTapped(row);

        var popup = Assert.IsType<MyPopup>(NavigationExtensions.ShownPopup);
        mahadasha_base mahadasha = MultiTabPage.Mahadashas[2];
        var antardashas = (List<antardasha_data>)Host.Named<ItemsView>(popup, "list_antardasha").ItemsSource;
        Assert.Equal(9, Host.Named<ItemsView>(popup, "list_antardasha").LogicalChildren.Count());
        // The first antardasha belongs to the mahadasha's own planet, and the last one ends when
        // the mahadasha ends.
        Assert.Equal(mahadasha.mahadashaplanet, antardashas[0].antardashaplanet);
        Assert.Equal(mahadasha.mahadasha_end, antardashas[8].antardasha_end);
        Button close = Host.Named<Button>(popup, "btnclose");
        Assert.Equal(mahadasha.mahadashaplanet + " की महादशा - Go Back", close.Text);

        close.SendClicked();
        Assert.Null(NavigationExtensions.ShownPopup);
    }

    [Fact]
    public void TheHoroscopesButtons()
    {
        MultiTabPage page = Open("03/05/1990 14:30:00", out int mark);

        Icon(page, "whatsapp.png").SendClicked();
        Assert.Contains("OPEN https://api.whatsapp.com/send?phone=910000000000&text=Hello sir,\n\nMy name is Meera\nBelow are my horoscope details" +
            "\nDate - 03/05/1990 14:30:005.5\nPlace - India,Delhi\nLatitude -28.6139\nLongitude -77.209\nMy Ref ID - 5", Host.PrintedSince(mark));

        Icon(page, "email.png").SendClicked();
        var feedback = Assert.IsType<FeedbackPage>(Host.Shown);
        Assert.Equal("https://feedback.example/contactus.aspx", ((UrlWebViewSource)Host.All(feedback).OfType<WebView>().Single().Source).Url);

        Icon(page, "home.png").SendClicked();
        Assert.IsType<Layout_page>(Host.Shown);

        // The go-back icon signs out: Login_page is shown and ID is gone, so Get returns its
        // default of 0.
        Icon(page, "goback.png").SendClicked();
        Assert.IsType<Login_page>(Host.Shown);
        Assert.Equal(0, Preferences.Get("ID", 0));
    }

    [Fact]
    public void ABirthDateWithNoTimeShowsTheError()
    {
        Open("03/05/1990", out int mark);
        Assert.Contains("ALERT Error - : जन्मपत्री बनने में कोई समस्या हुई", Host.PrintedSince(mark));
    }

    // The birth mahadasha is the lord of the Moon's nakshatra; it ends when the Moon would leave that nakshatra.
    [Theory]
    [InlineData("03/02/1990 20:00:00", "1990-03-02 20:00")]
    [InlineData("01-04-1990 12:00:00 PM", "1990-01-04 12:00")]
    [InlineData("03/05/1990 02:30:00 PM", "1990-03-05 14:30")]
    [InlineData("03-05-1990 12:15:00 AM", "1990-03-05 00:15")]
    public void BirthMahadashaRunsFromBirthToTheMoonsNextNakshatra(string stored, string birth)
    {
        // Each case stores the date in a different form alongside the birth instant it should
        // give. Slash and dash dates are both read month first, and 12-hour times convert, so
        // "01-04-1990 12:00:00 PM" is noon on 4 January and "12:15:00 AM" is 00:15.
        MultiTabPage page = Open(stored, out _);
        swetestData_new moon = ((List<swetestData_new>)Host.Named<ItemsView>(page, "collection_grahspasht").ItemsSource)[1];
        // Nakshatra numbers are zero-based here and the lords repeat every nine, so nakshatra 9
        // has lord 0, the first name in the list below.
        int lord = moon.nakshatra_no % 9;
        DateTime born = DateTime.Parse(birth, CultureInfo.InvariantCulture);
        // Each nakshatra spans 360/27, about 13.33 degrees, so (nakshatra_no + 1) × 360/27 is the
        // longitude where the Moon's nakshatra ends. For example, nakshatra 0 with the Moon at 10
        // degrees leaves 3.33 degrees, a quarter of the span, so the first mahadasha lasts a
        // quarter of mahadasha_period[0] years.
        double years = ((moon.nakshatra_no + 1) * 360.0 / 27 - moon.final_long) * MultiTabPage.mahadasha_period[lord] / 13.33;

        mahadasha_base first = MultiTabPage.Mahadashas[0];
        Assert.Equal("केतु शुक्र सूर्य चन्द्र मंगल राहू गुरु शनि बुध".Split(' ')[lord], first.mahadashaplanet);
        Assert.Equal(born, first.mahadasha_start);
        // Years become days at 365 a year; the 1.5-day tolerance absorbs that rounding and the use
        // of 13.33 in place of 360/27.
        Assert.InRange((first.mahadasha_end - born.AddDays(years * 365)).TotalDays, -1.5, 1.5);
    }

    [Fact]
    public void ConjunctionsAreTheHousesWithMoreThanOnePlanet()
    {
        MultiTabPage page = Open("03/05/1990 14:30:00", out _);
        var chart = (Root)Application.Current.Properties["DX"];
        // A null planetsinbhava counts as an empty house. The three excluded names never count
        // toward a conjunction, and sorting makes the comparison independent of order.
        var houses = chart.data[0].Varg.Select(h => (h.planetsinbhava ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Except(new[] { "राहू", "केतु", "लग्न" }).OrderBy(p => p).ToList()).ToList();
        var rows = Host.Named<ListView>(page, "Listplanetconjuctions").LogicalChildren
            .Select(cell => Texts(cell).First().Replace(" युति", "").Split(' ').OrderBy(p => p).ToList()).ToList();

        Assert.NotEmpty(rows);
        // Every row must match some house exactly, but only houses holding exactly two planets are
        // required to appear, so a house of three or more need not be listed.
        Assert.All(rows, row => Assert.Contains(houses, h => h.SequenceEqual(row)));
        Assert.All(houses.Where(h => h.Count == 2), h => Assert.Contains(rows, r => r.SequenceEqual(h)));
    }
}
