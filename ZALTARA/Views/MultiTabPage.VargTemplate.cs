/*
 * Builds in code a pink bordered frame around a stack holding one grid of ten labels, each bound
 * to a property of the binding context; the stack is registered by name in the frame's own scope,
 * and the frame is returned as the root.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ZALTARA.Views
{

    public partial class MultiTabPage : ContentPage
    {
        private object LoadVargDataTemplate() {
            // Each label binds its text to the given path and sits in grid row 1 at the given
            // column, so the ten labels form one row across columns 0 to 9.
            Label CreateLabel(string path, int column)
            {
                var label = new Label { TextColor = Color.FromRgb(39, 60, 102), };
                label.SetBinding(Label.TextProperty, path);
                Grid.SetRow(label, 1);
                Grid.SetColumn(label, column);
                return label;
            }

            var stack1 = new StackLayout {
                StyleId = "stack1",
                Children =
                {
                    new Grid
                    {
                        Children =
                        {
                            CreateLabel("id", 0),
                            CreateLabel("sun", 1),
                            CreateLabel("moon", 2),
                            CreateLabel("mars", 3),
                            CreateLabel("mer", 4),
                            CreateLabel("jup", 5),
                            CreateLabel("ven", 6),
                            CreateLabel("sat", 7),
                            CreateLabel("rahu", 8),
                            CreateLabel("ketu", 9),
                        }

                    }
                }
            };
            var frame = new Frame {
                BorderColor = Color.FromRgb(39, 60, 102),
                BackgroundColor = Color.Pink,
                Content = stack1
            };
            // Giving the frame its own scope lets the stack be found by name within this tree
            // alone.
            INameScope nameScope = new NameScope();
            NameScope.SetNameScope(frame, nameScope);
            nameScope.RegisterName("stack1", stack1);
            return frame;
        }
    }
}
