// Stands in for Xamarin.Forms (the UI framework and its renderer): the types and members this project uses,
// no drawing. What a device would show to a person is written as one line to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property)]
    public sealed class TypeConverterAttribute : Attribute
    {
        public TypeConverterAttribute(Type type) { ConverterType = type; }
        public Type ConverterType { get; }
    }

    public abstract class TypeConverter
    {
        public abstract object ConvertFromInvariantString(string value);
    }

    public class BindableProperty
    {
        internal BindableProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; }
    }

    public abstract class BindingBase
    {
        public string StringFormat { get; set; }
    }

    public class Binding : BindingBase
    {
        public Binding() { }
        public Binding(string path) { Path = path; }
        public string Path { get; set; }
    }

    public class BindableObject
    {
        readonly Dictionary<string, Binding> bindings = new Dictionary<string, Binding>();
        object bindingContext;
        bool hasOwnContext;
        internal INameScope nameScope;

        public object BindingContext
        {
            get { return hasOwnContext ? bindingContext : (this as Element)?.Parent?.BindingContext; }
            set { bindingContext = value; hasOwnContext = true; ApplyBindings(); }
        }

        /// <summary>
        /// Unlike Xamarin.Forms, this stub does not watch the source for PropertyChanged, so the
        /// target gets its value only when the binding is set, the BindingContext changes or the
        /// Parent changes.
        /// </summary>
        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            bindings[targetProperty.PropertyName] = (Binding)binding;
            ApplyBinding(targetProperty.PropertyName, (Binding)binding);
        }

        internal void ApplyBindings()
        {
            foreach (var binding in bindings)
                ApplyBinding(binding.Key, binding.Value);
            if (this is Element element)
                foreach (Element child in element.LogicalChildren)
                    if (!child.hasOwnContext)
                        child.ApplyBindings();
        }

        void ApplyBinding(string name, Binding binding)
        {
            object source = BindingContext;
            if (source == null)
                return;
            object value = source;
            if (binding.Path != ".")
            {
                // A path naming no property throws here; Xamarin.Forms instead logs a binding
                // warning and leaves the target unchanged.
                PropertyInfo path = source.GetType().GetProperty(binding.Path)
                    ?? throw new InvalidOperationException("Binding: " + source.GetType().Name + " has no property " + binding.Path);
                value = path.GetValue(source);
            }
            if (binding.StringFormat != null)
                value = string.Format(binding.StringFormat, value);
            PropertyInfo target = GetType().GetProperty(name);
            target.SetValue(this, Xaml.XamlLoader.ConvertValue(value, target));
        }
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path)
        {
            self.SetBinding(targetProperty, new Binding(path));
        }
    }

    public class Element : BindableObject
    {
        Element parent;

        public Element Parent
        {
            get { return parent; }
            set { parent = value; ApplyBindings(); }
        }

        public string StyleId { get; set; }

        public virtual IEnumerable<Element> LogicalChildren => Enumerable.Empty<Element>();

        public object FindByName(string name)
        {
            for (Element element = this; element != null; element = element.Parent)
                if (element.nameScope != null)
                    return element.nameScope.FindByName(name);
            return null;
        }
    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name) => (T)element.FindByName(name);
    }

    public class ElementCollection<T> : Collection<T> where T : Element
    {
        readonly Element owner;

        public ElementCollection(Element owner) { this.owner = owner; }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.Parent = owner;
        }
    }

    public class ResourceDictionary : Dictionary<string, object> { }

    public class VisualElement : Element
    {
        public bool IsVisible { get; set; } = true;
        public Color BackgroundColor { get; set; }
        public double HeightRequest { get; set; } = -1;
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();
        public event EventHandler<FocusEventArgs> Unfocused;

        public void Unfocus() => Unfocused?.Invoke(this, new FocusEventArgs());
    }

    public class FocusEventArgs : EventArgs { }

    public class View : VisualElement
    {
        public Thickness Margin { get; set; }
        public LayoutOptions HorizontalOptions { get; set; }
        public IList<GestureRecognizer> GestureRecognizers { get; }

        public View() { GestureRecognizers = new ElementCollection<GestureRecognizer>(this); }
    }

    public class GestureRecognizer : Element { }

    public class TapGestureRecognizer : GestureRecognizer
    {
        public event EventHandler Tapped;

        public void SendTapped(View sender) => Tapped?.Invoke(sender, EventArgs.Empty);
    }

    public abstract class Layout : View
    {
        public Thickness Padding { get; set; }
    }

    [ContentProperty("Children")]
    public abstract class Layout<T> : Layout where T : View
    {
        protected Layout() { Children = new ElementCollection<T>(this); }
        public IList<T> Children { get; }
        public override IEnumerable<Element> LogicalChildren => Children;
    }

    public enum StackOrientation { Vertical, Horizontal }

    public class StackLayout : Layout<View>
    {
        public StackOrientation Orientation { get; set; }
    }

    public class RowDefinition { }

    public class ColumnDefinition { }

    [ContentProperty("Children")]
    public class Grid : Layout
    {
        public class GridChildren : ElementCollection<View>
        {
            public GridChildren(Element owner) : base(owner) { }
            /// <summary>
            /// In this stub both Add overloads ignore the position arguments; in Xamarin.Forms they
            /// set the view's Grid row and column (and spans).
            /// </summary>
            public void Add(View view, int left, int top) => Add(view);
            public void Add(View view, int left, int right, int top, int bottom) => Add(view);
        }

        public Grid() { Children = new GridChildren(this); }
        public GridChildren Children { get; }
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
        public override IEnumerable<Element> LogicalChildren => Children;

        // Rows and columns only place views on a screen, which this stand-in does not draw.
        public static void SetRow(BindableObject bindable, int value) { }
        public static void SetColumn(BindableObject bindable, int value) { }
        public static void SetColumnSpan(BindableObject bindable, int value) { }
    }

    [ContentProperty("Content")]
    public class ContentView : Layout
    {
        View content;
        public View Content { get => content; set { content = value; value.Parent = this; } }
        public override IEnumerable<Element> LogicalChildren => content == null ? Enumerable.Empty<Element>() : new[] { content };
    }

    public class Frame : ContentView
    {
        public Color BorderColor { get; set; }
    }

    public class ScrollView : ContentView { }

    public class Label : View
    {
        public static readonly BindableProperty TextProperty = new BindableProperty("Text");
        public string Text { get; set; }
        public Color TextColor { get; set; }
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public Thickness Padding { get; set; }
    }

    public class Entry : View
    {
        public string Text { get; set; }
    }

    public class Button : View
    {
        public string Text { get; set; }
        public event EventHandler Clicked;

        public void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public class ImageButton : View
    {
        public ImageSource Source { get; set; }
        public event EventHandler Clicked;

        public void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public class Image : View
    {
        public ImageSource Source { get; set; }
    }

    public class BoxView : View { }

    public class IndicatorView : View { }

    public class Picker : View
    {
        public IList<string> Items { get; } = new List<string>();
        public int SelectedIndex { get; set; } = -1;
        public object SelectedItem => SelectedIndex < 0 ? null : Items[SelectedIndex];
    }

    public class TimePicker : View
    {
        public TimeSpan Time { get; set; }
    }

    public class WebView : View
    {
        public WebViewSource Source { get; set; }
    }

    public abstract class WebViewSource
    {
        public static implicit operator WebViewSource(string url) => new UrlWebViewSource { Url = url };
    }

    public class UrlWebViewSource : WebViewSource
    {
        public string Url { get; set; }
    }

    public abstract class ImageSource : Element
    {
        public static implicit operator ImageSource(string source)
        {
            if (Uri.TryCreate(source, UriKind.Absolute, out Uri uri) && uri.Scheme != "file")
                return new UriImageSource { Uri = uri };
            return new FileImageSource { File = source };
        }
    }

    public class UriImageSource : ImageSource
    {
        public Uri Uri { get; set; }
    }

    public class FileImageSource : ImageSource
    {
        public string File { get; set; }
    }

    // CollectionView, CarouselView and ListView make one view per item from the ItemTemplate, with the item as
    // its BindingContext, so that the host can show and tap the rows (LogicalChildren).
    public class ItemsView : View
    {
        IEnumerable itemsSource;
        DataTemplate itemTemplate;
        readonly List<Element> rows = new List<Element>();

        public object Header { get; set; }
        public IEnumerable ItemsSource { get => itemsSource; set { itemsSource = value; MakeRows(); } }
        public DataTemplate ItemTemplate { get => itemTemplate; set { itemTemplate = value; MakeRows(); } }
        public override IEnumerable<Element> LogicalChildren => rows;

        /// <summary>
        /// Rows are built again only when ItemsSource or ItemTemplate is assigned; unlike
        /// Xamarin.Forms, this stub does not follow INotifyCollectionChanged, so adding to an
        /// ObservableCollection after assignment makes no row.
        /// </summary>
        void MakeRows()
        {
            rows.Clear();
            if (itemsSource == null || itemTemplate == null)
                return;
            foreach (object item in itemsSource)
            {
                var row = (Element)itemTemplate.CreateContent();
                row.Parent = this;
                row.BindingContext = item;
                rows.Add(row);
            }
        }
    }

    public class CollectionView : ItemsView { }

    public class CarouselView : ItemsView
    {
        public int Position { get; set; }
    }

    public class ListView : ItemsView { }

    public abstract class Cell : Element { }

    [ContentProperty("View")]
    public class ViewCell : Cell
    {
        View view;
        public View View { get => view; set { view = value; value.Parent = this; } }
        public override IEnumerable<Element> LogicalChildren => new[] { view };

        /// <summary>
        /// Empty in this stub; in Xamarin.Forms it asks the list to measure the cell again.
        /// </summary>
        public void ForceUpdateSize() { }
    }

    public class TableSection : List<Cell> { }

    public class TableRoot : List<TableSection> { }

    [ContentProperty("Root")]
    public class TableView : View
    {
        TableRoot root;
        public TableRoot Root { get => root; set { root = value; foreach (Cell cell in value.SelectMany(s => s)) cell.Parent = this; } }
        public override IEnumerable<Element> LogicalChildren => root.SelectMany(s => s);
    }

    public class DataTemplate
    {
        readonly Func<object> loadTemplate;

        public DataTemplate(Func<object> loadTemplate) { this.loadTemplate = loadTemplate; }
        public DataTemplate(Type type) { loadTemplate = () => Activator.CreateInstance(type); }

        public object CreateContent() => loadTemplate();
    }

    [ContentProperty("Setters")]
    public class Style
    {
        public Type TargetType { get; set; }
        public List<Setter> Setters { get; } = new List<Setter>();
        public List<TriggerBase> Triggers { get; } = new List<TriggerBase>();
    }

    [ContentProperty("Value")]
    public class Setter
    {
        public string Property { get; set; }
        public object Value { get; set; }
    }

    public class VisualStateGroupList : List<VisualStateGroup> { }

    [ContentProperty("States")]
    public class VisualStateGroup
    {
        public List<VisualState> States { get; } = new List<VisualState>();
    }

    public class VisualState
    {
        public List<Setter> Setters { get; } = new List<Setter>();
    }

    public abstract class TriggerBase
    {
        public List<TriggerAction> EnterActions { get; } = new List<TriggerAction>();
    }

    public class DataTrigger : TriggerBase
    {
        public Type TargetType { get; set; }
        public BindingBase Binding { get; set; }
        public object Value { get; set; }
    }

    public abstract class TriggerAction { }

    public abstract class TriggerAction<T> : TriggerAction
    {
        protected abstract void Invoke(T sender);
    }

    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }
        Task PushAsync(Page page);
    }

    class NavigationProxy : INavigation
    {
        readonly Page page;

        public NavigationProxy(Page page) { this.page = page; }

        INavigation Owner()
        {
            for (Element element = page; element != null; element = element.Parent)
                if (element is NavigationPage || element is Shell)
                    return (INavigation)element;
            throw new InvalidOperationException("PushAsync is not supported globally, please use a NavigationPage.");
        }

        public IReadOnlyList<Page> NavigationStack => Owner().NavigationStack;
        public Task PushAsync(Page page) => Owner().PushAsync(page);
    }

    public class Page : VisualElement
    {
        public string Title { get; set; }
        public INavigation Navigation => new NavigationProxy(this);

        /// <summary>
        /// The returned task is already complete, whereas in Xamarin.Forms it completes only when
        /// the person dismisses the alert.
        /// </summary>
        public Task DisplayAlert(string title, string message, string cancel)
        {
            Console.WriteLine("ALERT " + title + ": " + message + " [" + cancel + "]");
            return Task.CompletedTask;
        }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        View content;
        public View Content { get => content; set { content = value; value.Parent = this; } }
        public override IEnumerable<Element> LogicalChildren => content == null ? Enumerable.Empty<Element>() : new[] { content };
    }

    public class NavigationPage : Page, INavigation
    {
        readonly List<Page> stack = new List<Page>();

        public NavigationPage(Page root) { PushAsync(root); }

        public Page CurrentPage => stack[stack.Count - 1];
        public IReadOnlyList<Page> NavigationStack => stack;
        public override IEnumerable<Element> LogicalChildren => new[] { CurrentPage };

        public Task PushAsync(Page page)
        {
            stack.Add(page);
            page.Parent = this;
            return Task.CompletedTask;
        }
    }

    [ContentProperty("Children")]
    public class TabbedPage : Page
    {
        public TabbedPage() { Children = new ElementCollection<Page>(this); }
        public IList<Page> Children { get; }
        public override IEnumerable<Element> LogicalChildren => Children;
    }

    public class MenuItem : Element
    {
        public string Text { get; set; }
        public event EventHandler Clicked;

        public void Activate() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public class ShellContent : Element
    {
        public DataTemplate ContentTemplate { get; set; }
        public Page Content { get; set; }
    }

    [ContentProperty("Items")]
    public class ShellItem : Element
    {
        public ShellItem() { Items = new ElementCollection<ShellContent>(this); }
        public string Title { get; set; }
        public IList<ShellContent> Items { get; }
    }

    public class FlyoutItem : ShellItem { }

    // The flyout's items and menu items; selecting an item (CurrentItem) shows the page of its first ShellContent.
    [ContentProperty("Items")]
    public class Shell : Page, INavigation
    {
        readonly List<Page> stack = new List<Page>();
        ShellItem currentItem;

        public Shell() { Items = new ElementCollection<Element>(this); }

        public IList<Element> Items { get; }
        public ShellItem CurrentItem { get => currentItem ?? Items.OfType<ShellItem>().First(); set { currentItem = value; stack.Clear(); } }
        public IReadOnlyList<Page> NavigationStack => stack;
        public override IEnumerable<Element> LogicalChildren => new[] { CurrentPage };

        public Page CurrentPage
        {
            get
            {
                if (stack.Count > 0)
                    return stack[stack.Count - 1];
                ShellContent content = CurrentItem.Items[0];
                if (content.Content == null)
                {
                    content.Content = (Page)content.ContentTemplate.CreateContent();
                    content.Content.Parent = this;
                }
                return content.Content;
            }
        }

        public Task PushAsync(Page page)
        {
            stack.Add(page);
            page.Parent = this;
            return Task.CompletedTask;
        }
    }

    public class Application : Element
    {
        Page mainPage;

        public Application() { Current = this; }

        public static Application Current { get; set; }
        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        public Page MainPage
        {
            get { return mainPage; }
            set { mainPage = value; value.Parent = this; }
        }

        /// <summary>
        /// In this stub nothing calls these hooks; in Xamarin.Forms the platform calls them as the
        /// app starts, goes to the background and comes back.
        /// </summary>
        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }
    }

    public static class Forms
    {
        /// <summary>
        /// Empty here; in Xamarin.Forms Init sets up the platform and must run before any page is
        /// created.
        /// </summary>
        public static void Init() { }
    }

    public static class DependencyService
    {
        static readonly List<Type> registered = new List<Type>();

        public static void Register<T>() where T : class => registered.Add(typeof(T));
    }

    public enum NamedSize { Default, Micro, Small, Medium, Large, Body }

    public static class Device
    {
        static readonly List<Timer> timers = new List<Timer>();

        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            // In this stub the callback runs on a thread-pool thread of System.Threading.Timer,
            // not on the UI thread as in Xamarin.Forms.
            timer = new Timer(_ => { if (!callback()) timer.Dispose(); }, null, interval, interval);
            lock (timers)
                timers.Add(timer);
        }

        /// <summary>
        /// This stub returns the same fixed sizes for every platform and ignores targetElementType,
        /// whereas Xamarin.Forms picks sizes by platform and element type.
        /// </summary>
        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 16;
            }
        }
    }

    [Flags]
    public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }

    public class FontSizeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            if (double.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out double size))
                return size;
            return Device.GetNamedSize((NamedSize)Enum.Parse(typeof(NamedSize), value), typeof(Label));
        }
    }

    [TypeConverter(typeof(ThicknessTypeConverter))]
    public struct Thickness
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize) { }
        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }
    }

    public class ThicknessTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            double[] v = value.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return v.Length == 1 ? new Thickness(v[0]) : v.Length == 2 ? new Thickness(v[0], v[1]) : new Thickness(v[0], v[1], v[2], v[3]);
        }
    }

    [TypeConverter(typeof(LayoutOptionsConverter))]
    public struct LayoutOptions
    {
        readonly string name;

        LayoutOptions(string name) { this.name = name; }

        public static readonly LayoutOptions Center = new LayoutOptions("Center");
        public static readonly LayoutOptions End = new LayoutOptions("End");
        public static readonly LayoutOptions Fill = new LayoutOptions("Fill");
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions("CenterAndExpand");
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions("FillAndExpand");

        public override string ToString() => name;
    }

    public class LayoutOptionsConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) => typeof(LayoutOptions).GetField(value).GetValue(null);
    }

    [TypeConverter(typeof(ColorTypeConverter))]
    public struct Color
    {
        public Color(double r, double g, double b) : this(r, g, b, 1) { }
        public Color(double r, double g, double b, double a) { R = r; G = g; B = b; A = a; }
        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }

        public static Color FromRgb(int r, int g, int b) => FromRgba(r, g, b, 255);
        public static Color FromRgba(int r, int g, int b, int a) => new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0);

        /// <summary>
        /// This stub reads three- and four-digit forms as plain numbers, so "#FFF" gives a dark
        /// blue; Xamarin.Forms expands each digit, so "#FFF" is white.
        /// </summary>
        public static Color FromHex(string hex)
        {
            uint v = uint.Parse(hex.TrimStart('#'), NumberStyles.HexNumber);
            int alpha = hex.Length > 7 ? (int)(v >> 24) : 255;
            return FromRgba((int)(v >> 16) & 255, (int)(v >> 8) & 255, (int)v & 255, alpha);
        }

        public static readonly Color Transparent = new Color(1, 1, 1, 0);
        public static readonly Color Black = FromHex("#000000");
        public static readonly Color White = FromHex("#FFFFFF");
        public static readonly Color Pink = FromHex("#FFC0CB");
        public static readonly Color LightPink = FromHex("#FFB6C1");
        public static readonly Color Red = FromHex("#FF0000");
        public static readonly Color Orange = FromHex("#FFA500");
        public static readonly Color OrangeRed = FromHex("#FF4500");
        public static readonly Color Green = FromHex("#008000");
        public static readonly Color Blue = FromHex("#0000FF");
        public static readonly Color AliceBlue = FromHex("#F0F8FF");
        public static readonly Color DarkGray = FromHex("#A9A9A9");
    }

    public class ColorTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            // This stub knows only hex strings and the colour fields declared above, and any other
            // name finds no field and fails; Xamarin.Forms also accepts every named colour and
            // forms such as rgb() and hsl().
            return value.StartsWith("#") ? Color.FromHex(value) : typeof(Color).GetField(value).GetValue(null);
        }
    }
}

namespace Xamarin.Forms.Internals
{
    public interface INameScope
    {
        object FindByName(string name);
        void RegisterName(string name, object scopedElement);
    }

    public class NameScope : INameScope
    {
        readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public object FindByName(string name) => names.TryGetValue(name, out object found) ? found : null;
        public void RegisterName(string name, object scopedElement) => names.Add(name, scopedElement);

        public static INameScope GetNameScope(BindableObject bindable) => bindable.nameScope;
        public static void SetNameScope(BindableObject bindable, INameScope value) => bindable.nameScope = value;
    }
}

namespace Xamarin.Forms.PlatformConfiguration
{
    public sealed class Tizen { }
}
