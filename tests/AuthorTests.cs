/*
 * Checks the founder section reached from a saved login: the About our Founder menu, the pages its
 * tiles open, the content those pages load from their servers, and the menu items that open links
 * or share. Content arrives asynchronously, so each test waits with Host.WaitFor until a list or
 * label is filled before asserting. PagesSayWhenTheirServerCannotBeReached builds the same pages
 * with the network cut off and counts the failure alerts they print.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using BellaTix.Views;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using ZALTARA.Views;

public class AuthorTests
{
    static Layout_page Layout()
    {
        Host.Reset();
        // Any stored ID makes App open Layout_page directly, which the cast below relies on.
        Preferences.Set("ID", 3);
        return (Layout_page)Host.Start();
    }

    static MainMenu Founder(Layout_page shell)
    {
        shell.CurrentItem = shell.Items.OfType<FlyoutItem>().First(i => i.Title == "About our Founder");
        return (MainMenu)shell.CurrentPage;
    }

    /// <summary>
    /// Remote images give their URI and local ones their file name; any other source type makes the
    /// cast throw.
    /// </summary>
    static string Source(Image image) => image.Source is UriImageSource uri ? uri.Uri.ToString() : ((FileImageSource)image.Source).File;

    [Fact]
    public void FounderMenuShowsMediaAndTilesThatOpenTheirPages()
    {
        Layout_page shell = Layout();
        MainMenu menu = Founder(shell);
        var carousel = Host.Named<CarouselView>(menu, "CarouselImage");
        // Rows appear only after the page's load finishes, so asserting earlier would see an empty
        // carousel.
        Host.WaitFor(() => carousel.LogicalChildren.Any());
        Assert.All(carousel.LogicalChildren, row => Assert.Contains(Host.All(row).OfType<Image>(), i => Source(i).StartsWith("https://")));
        // ToLower makes the match on "sample" case-insensitive, and only one row needs to contain
        // it.
        Assert.Contains(carousel.LogicalChildren, row => Host.All(row).OfType<Label>().Any(l => l.Text.ToLower().Contains("sample")));

        var tiles = Host.Named<CollectionView>(menu, "collectionMenus").LogicalChildren.ToList();
        Assert.Equal(new[] { "Biography", "Books", "Poetry", "Articles", "Horoscope", "Testimonials" },
            tiles.Select(t => ((Label)t.FindByName("lblpage")).Text));
        // Indexes line up with the tile labels above, so the Horoscope tile must open
        // Startup_Page. Each tap replaces shell.CurrentPage before the next check.
        var pages = new[] { typeof(Biography), typeof(Books), typeof(Poetry), typeof(Articles), typeof(Startup_Page), typeof(Testimonials) };
        for (int i = 0; i < tiles.Count; i++)
        {
            var stack = (StackLayout)tiles[i].FindByName("stack1");
            ((TapGestureRecognizer)stack.GestureRecognizers[0]).SendTapped(stack);
            Assert.IsType(pages[i], shell.CurrentPage);
        }
    }

    [Fact]
    public void BiographyShowsPost1028()
    {
        var page = new Biography();
        // Contentbio stays null until the post arrives, and that is what this waits for.
        Host.WaitFor(() => Host.Named<Label>(page, "Contentbio").Text != null);
        Assert.Equal("Biography", Host.Named<Label>(page, "Titlebio").Text);
        Assert.Contains("founder of Star Almanac", Host.Named<Label>(page, "Contentbio").Text);
        Assert.StartsWith("https://www.site.example/", Source(Host.Named<Image>(page, "Imgbio")));
    }

    [Fact]
    public void PoetryShowsCategory296()
    {
        var page = new Poetry();
        var carousel = Host.Named<CarouselView>(page, "caroselpoetry");
        Host.WaitFor(() => carousel.LogicalChildren.Any());
        var titles = carousel.LogicalChildren.Select(row => Host.All(row).OfType<Label>().First().Text).ToList();
        // Only the first two titles are compared, in order; further rows may follow.
        Assert.Equal(new[] { "सुबह की धूप", "तारों की बात" }, titles.Take(2));
    }

    [Fact]
    public void ArticlesShowCategory177WithTheirImages()
    {
        var page = new Articles();
        var list = Host.Named<CollectionView>(page, "Collwordpress");
        Host.WaitFor(() => list.LogicalChildren.Any());
        Assert.Equal(2, list.LogicalChildren.Count());
        // Single makes a row with no image or with two images fail, as well as a non-https source.
        Assert.All(list.LogicalChildren, row => Assert.StartsWith("https://", Source(Host.All(row).OfType<Image>().Single())));
    }

    [Fact]
    public void BooksShowThreeTabs()
    {
        var page = new Books();
        var tabs = Host.All(page).OfType<TabView>().Single().TabItems;
        Assert.Equal(new[] { "Book-1", "Book-2", "book-3" }, tabs.Select(t => t.Text));
        Assert.Equal(new[] { "book1.jpg", "book2.jpeg", "book3.jpeg" }, tabs.Select(t => Source(Host.All(t).OfType<Image>().Single())));
    }

    [Fact]
    public void TestimonialsShowWhatTheSearchFinds()
    {
        var page = new Testimonials();
        var carousel = Host.Named<CarouselView>(page, "carouseltestimonials");
        Host.WaitFor(() => carousel.LogicalChildren.Any());
        Assert.All(carousel.LogicalChildren, row => Assert.Contains("Testimonials", Host.All(row).OfType<Label>().First().Text));
    }

    [Fact]
    public void PagesSayWhenTheirServerCannotBeReached()
    {
        Host.Reset();
        Preferences.Set("ID", 3);
        int mark = Host.Mark();
        IWebProxy proxy = HttpClient.DefaultProxy;
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
        try
        {
            Assert.IsType<Layout_page>(Host.Start());
            // The pages are built only so that their constructors start loading; the array itself
            // is discarded.
            _ = new Page[] { new MainMenu(), new Biography(), new Books(), new Poetry(), new Articles(), new Testimonials() };
            // Splitting on the message gives one more piece than the number of times it occurs, so
            // 8 means seven alerts in all from starting the app and building the pages above.
            // Because the condition is equality, an eighth alert makes this wait time out.
            Host.WaitFor(() => Host.PrintedSince(mark).Split("ALERT Failed: Something went wrong. Please try again").Length == 8);
        }
        finally
        {
            HttpClient.DefaultProxy = proxy;
        }
    }

    [Fact]
    public void MenuLinksOpenInTheBrowserAndShare()
    {
        Layout_page shell = Layout();
        int mark = Host.Mark();
        foreach (string item in new[] { "Blog", "Facebook", "Youtube", "Share" })
            shell.Items.OfType<MenuItem>().First(m => m.Text == item).Activate();
        Host.Named<ImageButton>(new RedirectMenu(), "btn3go").SendClicked();

        // Link and share actions print OPEN and SHARE lines, so one read of the output covers all
        // five actions.
        string printed = Host.PrintedSince(mark);
        Assert.Contains("OPEN https://staralmanac-blog.example/", printed);
        Assert.Contains("OPEN https://www.facebook.com/FACEBOOK_PAGE_ID/", printed);
        Assert.Contains("OPEN https://www.youtube.com/channel/YOUTUBE_CHANNEL_ID", printed);
        Assert.Contains("SHARE Star Almanac\nDownload App\nhttps://play.google.com/store/apps/details?id=APP_PACKAGE_ID", printed);
        Assert.Contains("OPEN http://blog.example/", printed);
    }
}
