using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiTabPage : ContentPage
    {
        public MultiTabPage()
        {
            InitializeComponent();
        }
    }
}
