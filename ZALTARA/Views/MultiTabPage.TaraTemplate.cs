/*
 * Builds, in code, a vertical stack of nine label pairs, each a fixed Hindi heading followed by a
 * bold value label bound to a named property path. The helpers create each label and pass any
 * given row and column to a shared routine that sets the Grid attached properties. The values
 * appear once a binding context reaches the stack.
 */
using ZALTARA.Models;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALTARA.Views
{
    public partial class MultiTabPage : ContentPage
    {
        /// <summary>
        /// Each call builds a new label tree, so no label is shared between the views it returns;
        /// the labels stack top to bottom in the order they are added.
        /// </summary>
        private static View CreateTaraItemView()
        {
            var stack1 = new StackLayout
            {
                StyleId = "stack1",
                Padding = new Thickness(25, 50, 0, 20)
            };

            stack1.Children.Add(CreateTaraHeading("जन्म"));
            // This first pair gets no row or column, so SetGridPosition leaves both unset for it.
            stack1.Children.Add(CreateTaraValue("janm"));
            stack1.Children.Add(CreateTaraHeading("सम्पत", 1, 0));
            stack1.Children.Add(CreateTaraValue("sampat", 1, 3));
            stack1.Children.Add(CreateTaraHeading("विपत", 2, 0));
            stack1.Children.Add(CreateTaraValue("vipat", 2, 2));
            stack1.Children.Add(CreateTaraHeading("क्षेम", 3, 0));
            stack1.Children.Add(CreateTaraValue("kshem", 3, 2));
            stack1.Children.Add(CreateTaraHeading("प्रत्यरि", 4, 0));
            stack1.Children.Add(CreateTaraValue("pratyari", 4, 2));
            stack1.Children.Add(CreateTaraHeading("साधक", 5, 0));
            stack1.Children.Add(CreateTaraValue("saadhak", 5, 2));
            stack1.Children.Add(CreateTaraHeading("वध", 6, 0));
            stack1.Children.Add(CreateTaraValue("vadh", 6, 2));
            stack1.Children.Add(CreateTaraHeading("मित्र", 7, 0));
            stack1.Children.Add(CreateTaraValue("mitra", 7, 2));
            stack1.Children.Add(CreateTaraHeading("अतिमित्र", 8, 0));
            stack1.Children.Add(CreateTaraValue("atimitra", 8, 2));

            return stack1;
        }

        private static Label CreateTaraHeading(string text, int? row = null, int? column = null)
        {
            var label = new Label
            {
                Text = text,
                TextColor = Color.Blue,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            SetGridPosition(label, row, column);
            return label;
        }

        private static Label CreateTaraValue(string path, int? row = null, int? column = null)
        {
            var label = new Label
            {
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.FromRgb(39, 60, 102),
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            // The path is resolved against the label's BindingContext, which it inherits from the
            // stack; for example, "janm" shows the janm property of the bound object.
            label.SetBinding(Label.TextProperty, path);
            SetGridPosition(label, row, column);
            return label;
        }

        /// <summary>
        /// Each value is applied on its own: (1, null) sets only the row to 1 and leaves the column
        /// at its default.
        /// </summary>
        private static void SetGridPosition(BindableObject view, int? row, int? column)
        {
            if (row.HasValue)
                Grid.SetRow(view, row.Value);
            if (column.HasValue)
                Grid.SetColumn(view, column.Value);
        }
    }
}
