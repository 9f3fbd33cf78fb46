/*
 * Checks saving birth records on the home tabs and opening one. Save fills NewDataPage as a user
 * would; the app then looks up the place's latitude, longitude, country and timezone and posts the
 * record, and RecordsOnServer reads what the records API holds for the signed-in ID. Each test
 * first signs in a fresh user through AccountTests.SignIn, so records from other tests never reach
 * its list. Failures are detected through the printed alerts and by the shell remaining the same
 * page object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using ZALTARA;
using ZALTARA.Classes;
using ZALTARA.Views;

public class HoroTests
{
    /// <summary>
    /// This only works while a Layout_page is MainPage with the home tabs current; after a save
    /// replaces the shell, it reads the new one.
    /// </summary>
    static TabbedpPageContainer Home() => (TabbedpPageContainer)((Layout_page)Host.Shown).CurrentPage;

    // Fills NewDataPage as a user would and presses Save.
    internal static NewDataPage Save(string name, int day, int month, int year, TimeSpan time, string city)
    {
        var page = (NewDataPage)Home().Children[1];
        Host.Named<Entry>(page, "txtusername").Text = name;
        // Pickers are zero-based, so day 5 is index 4; day 0 gives -1, meaning no selection, which
        // the error test relies on.
        Host.Named<Picker>(page, "date0").SelectedIndex = day - 1;
        Host.Named<Picker>(page, "month0").SelectedIndex = month - 1;
        var years = Host.Named<Picker>(page, "year0");
        // Years are matched by their text; a year that is not listed gives -1, meaning nothing is
        // selected.
        years.SelectedIndex = years.Items.IndexOf(year.ToString());
        Host.Named<TimePicker>(page, "picktime").Time = time;
        Host.Named<Entry>(page, "txtcitycountry").Text = city;
        Host.Named<Button>(page, "btnSave").SendClicked();
        return page;
    }

    static List<Horo> RecordsOnServer() =>
        API.getdatafromapi("https://api.horoscope-records.example/api/hororecordsnews?userid=" + Preferences.Get("ID", 0), new Horo());

    [Fact]
    public void NewHoroscopeIsSavedForTheSignedInUser()
    {
        AccountTests.SignIn(AccountTests.NewUser(), "secret");
        var shell = Host.Shown;
        // The greeting on the new-record tab is built from the plain username that login stored.
        Assert.Contains("Welcome\n" + Preferences.Get("normalUsername", ""), Host.Named<Label>(Home().Children[1], "username").Text);
        int mark = Host.Mark();

        NewDataPage page = Save("Meera", 5, 3, 1990, new TimeSpan(14, 30, 0), "Kathmandu");

        // A successful save sets a new MainPage, so this waits until Shown is no longer the shell
        // read above.
        Host.WaitFor(() => Host.Shown != shell);
        Assert.IsType<Layout_page>(Host.Shown);
        Assert.Contains("ALERT Success: Meera की जन्मपत्री सुरक्षित हो गयी है!", Host.PrintedSince(mark));
        // These lookups are read from the page object the save started from, even though the shell
        // has since been replaced.
        Assert.Equal("27.7172", Host.Named<Label>(page, "txtlat").Text);
        Assert.Equal("85.324", Host.Named<Label>(page, "txtlon").Text);
        Assert.Equal("Nepal", Host.Named<Label>(page, "txtccode").Text);
        Assert.Equal("5.75", Host.Named<Label>(page, "txttimezone").Text);

        Horo saved = RecordsOnServer().Single();
        // dob is day-month-year, so day 5 and month 3 give "05-03-1990"; the timezone is the
        // looked-up offset, 5.75 hours for this place.
        Assert.Equal(("Meera", "05-03-1990", "14:30:00", "Nepal", "Kathmandu", 5.75), (saved.name, saved.dob, saved.time, saved.country, saved.city, saved.timezone));
    }

    [Fact]
    public void UnknownPlaceOrImpossibleDateSavesNothingAndSaysWhy()
    {
        AccountTests.SignIn(AccountTests.NewUser(), "secret");
        var shell = Host.Shown;
        int mark = Host.Mark();

        foreach (string city in new[] { "Atlantis", null })
        {
            Save("Meera", 5, 3, 1990, new TimeSpan(14, 30, 0), city);
            // EndsWith, with the loading line first, requires the dialog to be hidden before the
            // alert and nothing printed after it. The mark then moves so the next pass sees only
            // its own output.
            Host.WaitFor(() => Host.PrintedSince(mark).EndsWith("LOADING hidden\nALERT Error: Error getting Lat/Lon for gven address..  [Ok]\n"));
            mark = Host.Mark();
        }
        Save("Meera", 5, 3, 1990, new TimeSpan(14, 30, 0), "McMurdo Station");
        Host.WaitFor(() => Host.PrintedSince(mark).Contains("ALERT Error: Timezone not found for Antarctica"));
        // Day 0 selects no day, and day 30 with month 2 is 30 February; both must be refused.
        foreach (int day in new[] { 0, 30 })
        {
            mark = Host.Mark();
            Save("Meera", day, 2, 1990, new TimeSpan(14, 30, 0), "Delhi");
            Host.WaitFor(() => Host.PrintedSince(mark).Contains("ALERT Error: Please select a real date of birth"));
        }
        Assert.Same(shell, Host.Shown);
        Assert.Empty(RecordsOnServer());

        // A record with an impossible date, as the page saved them before, does not open.
        API.Insert_PostMethod("https://api.horoscope-records.example/api/hororecordsnews/", "{\"userid\":" + Preferences.Get("ID", 0) + ",\"name\":\"Meera\",\"dob\":\"30-02-1990\",\"time\":\"14:30:00\"}");
        Element row = Host.Named<CollectionView>(new SavedDataPage(), "stackalldata").LogicalChildren.Single();
        var stack = (StackLayout)row.FindByName("stack1");
        ((TapGestureRecognizer)stack.GestureRecognizers[0]).SendTapped(stack);
        // mark was last moved before the day-30 save, so this search spans that save's output too.
        // The alert is expected at once, without waiting.
        Assert.Contains("ALERT Error: Date of birth 30-02-1990 is not a real date", Host.PrintedSince(mark));
        Assert.Same(shell, Host.Shown);
    }

    [Fact]
    public void SavedHoroscopesListTheUsersRecordsAndOpenOne()
    {
        AccountTests.SignIn(AccountTests.NewUser(), "secret");
        Save("Other", 1, 1, 1980, new TimeSpan(6, 0, 0), "London");
        // The first user's save is awaited through its count label ending in 1, so the record is
        // on the server before the second user signs in.
        Host.WaitFor(() => ((Layout_page)Host.Shown).CurrentPage is TabbedpPageContainer home && Host.Named<Label>(home.Children[0], "horo").Text.EndsWith("1"));

        AccountTests.SignIn(AccountTests.NewUser(), "secret");
        var shell = Host.Shown;
        Save("Meera", 5, 3, 1990, new TimeSpan(14, 30, 0), "Delhi");
        Host.WaitFor(() => Host.Shown != shell);

        var saved = (SavedDataPage)Home().Children[0];
        // The second user's list must show only their own record, not the first user's.
        Assert.Equal("Total horoscope created = 1", Host.Named<Label>(saved, "horo").Text);
        Element row = Host.Named<CollectionView>(saved, "stackalldata").LogicalChildren.Single();
        Assert.Equal(new[] { "Meera", "05-03-1990", "14:30:00", "India", "Delhi" },
            new[] { "lblname", "lbldob", "lbltime", "lblcountry", "lblcity" }.Select(n => ((Label)row.FindByName(n)).Text));

        var stack = (StackLayout)row.FindByName("stack1");
        ((TapGestureRecognizer)stack.GestureRecognizers[0]).SendTapped(stack);

        Assert.IsType<MultiTabPage>(Host.Shown);
        // The tapped record's day-month date is stored month first: dob 05-03-1990 becomes
        // 03/05/1990, the form HoroscopeTests.Open stores.
        Assert.Equal("03/05/1990 14:30:00", Preferences.Get("store_birthdatetime", ""));
        Assert.Equal(("5.5", "28.6139", "77.209", "India", "Delhi"), (Preferences.Get("store_timezone", ""), Preferences.Get("store_lat", ""),
            Preferences.Get("store_lon", ""), Preferences.Get("store_country", ""), Preferences.Get("store_city", "")));
        Assert.Equal(("Meera", "05-03-1990", "14:30:00"), (Preferences.Get("UserName", ""), Preferences.Get("UserDob", ""), Preferences.Get("UserTime", "")));
    }
}
