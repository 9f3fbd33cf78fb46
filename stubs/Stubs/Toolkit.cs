// Stands in for Xamarin.CommunityToolkit (Popup, TabView, TabViewItem, ShowPopup, IconTintColorEffect): a shown
// popup is printed and kept until it is dismissed; no drawing.
using System;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    [ContentProperty("Content")]
    public class Popup : VisualElement
    {
        View content;
        public View Content { get => content; set { content = value; value.Parent = this; } }
        public override IEnumerable<Element> LogicalChildren => new[] { content };

        /// <summary>
        /// The result is ignored here; in the toolkit, Dismiss completes the popup's Result task
        /// with it.
        /// </summary>
        public void Dismiss(object result)
        {
            Console.WriteLine("POPUP dismissed " + GetType().Name);
            Extensions.NavigationExtensions.ShownPopup = null;
        }
    }

    [ContentProperty("TabItems")]
    public class TabView : View
    {
        public TabView() { TabItems = new ElementCollection<TabViewItem>(this); }
        public IList<TabViewItem> TabItems { get; }
        public override IEnumerable<Element> LogicalChildren => TabItems;
    }

    [ContentProperty("Content")]
    public class TabViewItem : ContentView
    {
        public string Text { get; set; }
    }
}

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class NavigationExtensions
    {
        public static Popup ShownPopup { get; internal set; }

        public static void ShowPopup(this INavigation navigation, Popup popup)
        {
            Console.WriteLine("POPUP " + popup.GetType().Name);
            ShownPopup = popup;
        }
    }
}

namespace Xamarin.CommunityToolkit.Effects
{
    public static class IconTintColorEffect { }
}
