/*
 * Builds the visual layout for one data item in code. A pink frame wraps a stack layout, which
 * holds a grid with ten small bold labels in a single row. Each label's text is bound to a
 * differently named property of the item. The helper at the bottom attaches that binding and hands
 * the same label back, so each label can be created, styled and bound inside the grid's collection
 * initializer.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ZALTARA.Views
{
    public partial class MultiTabPage : ContentPage
    {
        /// <summary>
        /// Each call builds a fresh, unshared tree of views, so every caller gets its own frame and
        /// labels. The result is typed as object, so callers must cast it to Frame or View to use
        /// it as one.
        /// </summary>
        internal object LoadMaitreeDataTemplate()
        {
            // Only the frame is given a border and background colour here. The stack and the grid
            // inherit no explicit styling from this code apart from the labels' own settings.
            return new Frame()
            {
                BorderColor = Color.FromRgb(39, 60, 102),
                BackgroundColor = Color.Pink,
                Content = new StackLayout()
                {
                    StyleId = "stack1",
                    Children =
                    {
                        new Grid()
                        {
                            // Each entry is (view, left, top), which means column first and row
                            // second. The ten labels fill row 0 from column 0 ("planet") to column
                            // 9 ("ketu"). Adding another field means giving it the next column
                            // index, 10. Reusing an index would put two labels in the same cell.
                            Children =
                            {
                                { WithTextBinding(new Label(){
                                     FontSize=Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                                     FontAttributes=FontAttributes.Bold,
                                     TextColor=Color.FromRgb(39, 60, 102)
                                    }, "planet"), 0, 0 },
                                { WithTextBinding(new Label(){
                                     FontSize=Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                                     FontAttributes=FontAttributes.Bold,
                                     TextColor=Color.FromRgb(39, 60, 102)
                                    }, "sun"), 1, 0 },
                                 { WithTextBinding(new Label(){
                                     FontSize=Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                                     FontAttributes=FontAttributes.Bold,
                                     TextColor=Color.FromRgb(39, 60, 102)
                                    }, "moon"), 2, 0 },
                                  { WithTextBinding(new Label(){
                                     FontSize=Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                                     FontAttributes=FontAttributes.Bold,
                                     TextColor=Color.FromRgb(39, 60, 102)
                                    }, "mars"), 3, 0 },
                                  { WithTextBinding(new Label(){
                                     FontSize=Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                                     FontAttributes=FontAttributes.Bold,
                                     TextColor=Color.FromRgb(39, 60, 102)
                                    }, "mercury"), 4, 0 },
                                  { WithTextBinding(new Label(){
                                     FontSize=Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                                     FontAttributes=FontAttributes.Bold,
                                     TextColor=Color.FromRgb(39, 60, 102)
                                    }, "jupiter"), 5, 0 },
                                  { WithTextBinding(new Label(){
                                     FontSize=Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                                     FontAttributes=FontAttributes.Bold,
                                     TextColor=Color.FromRgb(39, 60, 102)
                                    }, "venus"), 6, 0 },
                                    { WithTextBinding(new Label(){
                                     FontSize=Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                                     FontAttributes=FontAttributes.Bold,
                                     TextColor=Color.FromRgb(39, 60, 102)
                                    }, "saturn"), 7, 0 },
                                    { WithTextBinding(new Label(){
                                     FontSize=Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                                     FontAttributes=FontAttributes.Bold,
                                     TextColor=Color.FromRgb(39, 60, 102)
                                    }, "rahu"), 8, 0 },
                                    { WithTextBinding(new Label(){
                                     FontSize=Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                                     FontAttributes=FontAttributes.Bold,
                                     TextColor=Color.FromRgb(39, 60, 102)
                                    }, "ketu"), 9, 0 },
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Exists so a binding can be attached inside an object initializer, which cannot call
        /// SetBinding directly.
        /// </summary>
        private static Label WithTextBinding(Label label, string path)
        {
            // The path is resolved against the BindingContext the label inherits from its parents.
            // Nothing is read until that context is set.
            label.SetBinding(Label.TextProperty, path);
            // Returns the same instance it received, now bound, so the grid entry holds exactly
            // the styled label built by the caller.
            return label;
        }
    }
}
