/*
 * Console output is redirected once into a shared buffer. A test takes Mark, the buffer's current
 * length, before acting and reads PrintedSince that offset afterwards, while WaitFor polls
 * conditions that depend on asynchronous app work. The buffer, Preferences and Application.Current
 * are process-wide, which is why parallel test runs are disabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using ZALTARA;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the phone does for the tests: starts the app, reads what the stand-ins print, finds views on the page shown.
static class Host
{
    static readonly StringWriter output = new StringWriter();

    static Host()
    {
        Console.SetOut(TextWriter.Synchronized(output));
    }

    public static Page Start()
    {
        return new App().MainPage;
    }

    public static Page Shown => Application.Current.MainPage;

    public static int Mark() => Printed.Length;

    public static string Printed
    {
        get { lock (output) return output.ToString(); }
    }

    public static string PrintedSince(int mark) => Printed.Substring(mark);

    /// <summary>
    /// Polls every 50 ms and fails with all printed output once the time runs out.
    /// </summary>
    public static void WaitFor(Func<bool> condition, int seconds = 30)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition())
        {
            Assert.True(DateTime.Now < end, "timed out; printed:\n" + Printed);
            Thread.Sleep(50);
        }
    }

    public static IEnumerable<Element> All(Element root) => new[] { root }.Concat(root.LogicalChildren.SelectMany(All));

    public static T Named<T>(Element page, string name) => (T)page.FindByName(name);

    public static Button ButtonOf(Element page, string text) => All(page).OfType<Button>().First(b => b.Text == text);

    public static void Reset()
    {
        Preferences.Clear();
    }
}
