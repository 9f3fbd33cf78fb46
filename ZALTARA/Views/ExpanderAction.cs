using Xamarin.Forms;

namespace ZALTARA.Views
{
    // The trigger action of MultiTabPage.xaml's "Animation" style: a cell whose options open grows to its new size.
    public class ExpanderAction : TriggerAction<ViewCell>
    {
        protected override void Invoke(ViewCell sender)
        {
            // Without this the ViewCell keeps its first measured height.
            sender.ForceUpdateSize();
        }
    }
}
