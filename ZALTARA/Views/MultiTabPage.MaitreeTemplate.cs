using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ZALTARA.Views
{
    public partial class MultiTabPage : ContentPage
    {
        internal object LoadDataTemplate()
        {
            return new Frame()
            {
                BorderColor = (Color)Xamarin.Forms.Color.FromRgba(39, 60, 102, 255),
                BackgroundColor = Color.Pink,
                Content = new StackLayout()
                {
                    StyleId = "stack1",
                    Children =
                    {
                        new Grid()
                        {
                            Children =
                            {
                                { WithTextBinding(new Label(){
                                     FontSize=(double)new FontSizeConverter().ConvertFromInvariantString("Micro"),
                                     FontAttributes=(FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                                     TextColor=Xamarin.Forms.Color.FromRgba(39, 60, 102, 255)
                                    }, "planet"), 0, 0 },
                                { WithTextBinding(new Label(){
                                     FontSize=(double)new FontSizeConverter().ConvertFromInvariantString("Micro"),
                                     FontAttributes=(FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                                     TextColor=Xamarin.Forms.Color.FromRgba(39, 60, 102, 255)
                                    }, "sun"), 1, 0 },
                                 { WithTextBinding(new Label(){
                                     FontSize=(double)new FontSizeConverter().ConvertFromInvariantString("Micro"),
                                     FontAttributes=(FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                                     TextColor=Xamarin.Forms.Color.FromRgba(39, 60, 102, 255)
                                    }, "moon"), 2, 0 },
                                  { WithTextBinding(new Label(){
                                     FontSize=(double)new FontSizeConverter().ConvertFromInvariantString("Micro"),
                                     FontAttributes=(FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                                     TextColor=Xamarin.Forms.Color.FromRgba(39, 60, 102, 255)
                                    }, "mars"), 3, 0 },
                                  { WithTextBinding(new Label(){
                                     FontSize=(double)new FontSizeConverter().ConvertFromInvariantString("Micro"),
                                     FontAttributes=(FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                                     TextColor=Xamarin.Forms.Color.FromRgba(39, 60, 102, 255)
                                    }, "mercury"), 4, 0 },
                                  { WithTextBinding(new Label(){
                                     FontSize=(double)new FontSizeConverter().ConvertFromInvariantString("Micro"),
                                     FontAttributes=(FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                                     TextColor=Xamarin.Forms.Color.FromRgba(39, 60, 102, 255)
                                    }, "jupiter"), 5, 0 },
                                  { WithTextBinding(new Label(){
                                     FontSize=(double)new FontSizeConverter().ConvertFromInvariantString("Micro"),
                                     FontAttributes=(FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                                     TextColor=Xamarin.Forms.Color.FromRgba(39, 60, 102, 255)
                                    }, "venus"), 6, 0 },
                                    { WithTextBinding(new Label(){
                                     FontSize=(double)new FontSizeConverter().ConvertFromInvariantString("Micro"),
                                     FontAttributes=(FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                                     TextColor=Xamarin.Forms.Color.FromRgba(39, 60, 102, 255)
                                    }, "saturn"), 7, 0 },
                                    { WithTextBinding(new Label(){
                                     FontSize=(double)new FontSizeConverter().ConvertFromInvariantString("Micro"),
                                     FontAttributes=(FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                                     TextColor=Xamarin.Forms.Color.FromRgba(39, 60, 102, 255)
                                    }, "rahu"), 8, 0 },
                                    { WithTextBinding(new Label(){
                                     FontSize=(double)new FontSizeConverter().ConvertFromInvariantString("Micro"),
                                     FontAttributes=(FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                                     TextColor=Xamarin.Forms.Color.FromRgba(39, 60, 102, 255)
                                    }, "ketu"), 9, 0 },
                            }
                        }
                    }
                }
            };
        }

        private static Label WithTextBinding(Label label, string path)
        {
            label.SetBinding(Label.TextProperty, path);
            return label;
        }
    }
}
