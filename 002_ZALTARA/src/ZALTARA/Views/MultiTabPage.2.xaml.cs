using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;
using Xamarin.Forms.Xaml;
namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiTabPage : ContentPage
    {
    }
}
