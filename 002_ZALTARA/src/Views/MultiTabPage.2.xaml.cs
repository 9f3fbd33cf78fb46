using ZALTARA.Entities;
using ZALTARA.Views;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiTabPage : ContentPage
    {
    }
}
