/*
 * Builds a reusable item template that shows one record as a pink card with a bordered frame.
 * Inside the card is a six-row grid. Each row pairs a fixed Devanagari caption in column 0 with a
 * bold value label that is bound to one property of the item, so the same tree can show any
 * record. The nesting is frame, then stack, then grid, and the frame is what the template returns.
 */
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Acr.UserDialogs;


namespace ZALTARA.Views
{
    public partial class MultiTabPage : ContentPage
    {
        /// <summary>
        /// The caller gets a DataTemplate rather than a view, and the visual tree is only created
        /// later, when a list or similar control asks for it.
        /// </summary>
        private DataTemplate CreatePlanetDetailsTemplate()
        {
            // The framework runs this factory once for each item it displays, so every item gets
            // its own controls. Each card's bindings resolve against that item's BindingContext.
            return new DataTemplate(() =>
            {
                var stack1 = new StackLayout();
                var layout = new Grid();
                // The frame holds stack1 before the grid is added to the stack. The grid is added
                // at the end of the factory, and it still shows because the frame keeps a
                // reference to the same stack.
                Frame frame = new Frame
                {
                    BackgroundColor = Color.Pink,
                    BorderColor = Color.FromRgb(39, 60, 102),
                    Content = stack1
                };
                // The 60-unit left inset moves every row of captions and values right inside the
                // card. Top, right and bottom padding are zero.
                layout.Padding = new Thickness(60, 0, 0, 0);


                Label RashiLabel1 = new Label
                {
                    Text = "ग्रह",
                    TextColor = Color.Black,
                };
                // Row and column are attached properties read by the grid when it lays out.
                // Setting them before the label is added to Children works just as well as setting
                // them after.
                Grid.SetRow(RashiLabel1, 0);
                Grid.SetColumn(RashiLabel1, 0);

                layout.Children.Add(RashiLabel1);



                Label RashiLabelValue1 = new Label
                {
                    Padding = new Thickness(2, 0, 0, 0),
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.FromRgb(39, 60, 102)
                };
                Grid.SetRow(RashiLabelValue1, 0);
                Grid.SetColumn(RashiLabelValue1, 1);
                // Every value label spans columns 1 and 2, so each row occupies three columns: the
                // caption plus a two-column value area.
                Grid.SetColumnSpan(RashiLabelValue1, 2);
                // The path is resolved against the item at runtime. If the item has no property by
                // this name, the label stays blank and no exception is thrown.
                RashiLabelValue1.SetBinding(Label.TextProperty, new Binding("planet"));
                layout.Children.Add(RashiLabelValue1);


                Label RashiLabel2 = new Label
                {
                    Text = "स्वराशि",
                    TextColor = Color.Black,
                };
                Grid.SetRow(RashiLabel2, 1);
                Grid.SetColumn(RashiLabel2, 0);

                layout.Children.Add(RashiLabel2);



                Label RashiLabelValue2 = new Label
                {
                    Padding = new Thickness(2, 0, 0, 0),
                    TextColor = Color.FromRgb(39, 60, 102),
                    FontAttributes = FontAttributes.Bold
                };
                Grid.SetRow(RashiLabelValue2, 1);
                Grid.SetColumn(RashiLabelValue2, 1);
                Grid.SetColumnSpan(RashiLabelValue2, 2);
                RashiLabelValue2.SetBinding(Label.TextProperty, new Binding("ownrashi"));
                layout.Children.Add(RashiLabelValue2);

                Label RashiLabel4 = new Label
                {
                    Text = "उच्चराशी",
                    TextColor = Color.Black,
                };
                Grid.SetRow(RashiLabel4, 2);
                Grid.SetColumn(RashiLabel4, 0);

                layout.Children.Add(RashiLabel4);



                Label RashiLabelValue4 = new Label
                {
                    Padding = new Thickness(2, 0, 0, 0),
                    TextColor = Color.FromRgb(39, 60, 102),
                    FontAttributes = FontAttributes.Bold
                };
                Grid.SetRow(RashiLabelValue4, 2);
                Grid.SetColumn(RashiLabelValue4, 1);
                Grid.SetColumnSpan(RashiLabelValue4, 2);
                RashiLabelValue4.SetBinding(Label.TextProperty, new Binding("uchchrashi"));
                layout.Children.Add(RashiLabelValue4);






                // Grid rows come from SetRow, not from the number in the variable name. This
                // caption, numbered 5, sits in row 3.
                Label RashiLabel5 = new Label
                {
                    Text = "अतिमित्र राशि",
                    TextColor = Color.Black,
                };
                Grid.SetRow(RashiLabel5, 3);
                Grid.SetColumn(RashiLabel5, 0);

                layout.Children.Add(RashiLabel5);



                Label RashiLabelValue5 = new Label
                {
                    Padding=new Thickness(0, 0, 0, 0),
                    TextColor = Color.FromRgb(39, 60, 102),
                    FontAttributes = FontAttributes.Bold
                };
                Grid.SetRow(RashiLabelValue5, 3);
                Grid.SetColumn(RashiLabelValue5, 1);
                Grid.SetColumnSpan(RashiLabelValue5, 2);
                RashiLabelValue5.SetBinding(Label.TextProperty, new Binding("atimitrarashi"));
                layout.Children.Add(RashiLabelValue5);




                Label RashiLabel6 = new Label
                {
                    Text = "वर्गेक्य",
                    TextColor = Color.Black,
                };
                Grid.SetRow(RashiLabel6, 4);
                Grid.SetColumn(RashiLabel6, 0);

                layout.Children.Add(RashiLabel6);



                Label RashiLabelValue6 = new Label
                {
                    Padding = new Thickness(2, 0, 0, 0),
                    TextColor = Color.FromRgb(39, 60, 102),
                    FontAttributes = FontAttributes.Bold
                };
                Grid.SetRow(RashiLabelValue6, 4);
                Grid.SetColumn(RashiLabelValue6, 1);
                Grid.SetColumnSpan(RashiLabelValue6, 2);
                // Binding paths are case-sensitive, so this capitalised name must match the item's
                // property exactly, unlike the lower-case paths in the other rows.
                RashiLabelValue6.SetBinding(Label.TextProperty, new Binding("Vargekya"));
                layout.Children.Add(RashiLabelValue6);


                Label RashiLabel3 = new Label
                {
                    Text = "योगविशेष",
                    TextColor = Color.Black,
                };
                // Row 5 is the last row, even though this caption's number is 3.
                Grid.SetRow(RashiLabel3, 5);
                Grid.SetColumn(RashiLabel3, 0);
                layout.Children.Add(RashiLabel3);



                Label RashiLabelValue3 = new Label
                {

                    Padding=new Thickness(2, 0, 0, 0),
                    TextColor = Color.FromRgb(39, 60, 102),
                    FontAttributes = FontAttributes.Bold
                };
                Grid.SetRow(RashiLabelValue3, 5);
                Grid.SetColumn(RashiLabelValue3, 1);
                Grid.SetColumnSpan(RashiLabelValue3, 2);
                RashiLabelValue3.SetBinding(Label.TextProperty, new Binding("yogvishesh"));
                layout.Children.Add(RashiLabelValue3);





                // Attaching the finished grid completes the frame, stack and grid nesting.
                stack1.Children.Add(layout);
                // The frame, not the grid, is the template's root view.
                return frame;
            });
        }
    }
}
