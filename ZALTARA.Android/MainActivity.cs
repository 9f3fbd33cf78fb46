// Stands where the Android head's MainActivity stood. It does the host's part (Forms.Init(), new App()) and, in
// place of a screen, prints the page that the app shows; the stand-ins print what else a device would show.
using System;
using Xamarin.Forms;

namespace ZALTARA.Droid
{
    public class MainActivity
    {
        static void Main()
        {
            // Forms.Init runs before new App(), since the app's pages are built with Forms.
            Forms.Init();
            var app = new App();
            Show(app.MainPage);
        }

        /// <summary>
        /// Prints depth-first through LogicalChildren. A null title or label text prints nothing,
        /// while a null entry text prints "  []".
        /// </summary>
        static void Show(Element element)
        {
            if (element is Page page && page.Title != null)
                Console.WriteLine("PAGE " + page.Title);
            if (element is Label label && label.Text != null)
                Console.WriteLine("  " + label.Text);
            if (element is Entry entry)
                Console.WriteLine("  [" + entry.Text + "]");
            if (element is Button button)
                Console.WriteLine("  (" + button.Text + ")");
            foreach (Element child in element.LogicalChildren)
                Show(child);
        }
    }
}
