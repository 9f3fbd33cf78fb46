using ZALTARA.Views.News;
using ZALTARA.Views.Calendar;
using ZALTARA.Views.Test;
using ZALTARA.Dictionary;
using Acr.UserDialogs;
using ZALTARA.Views.IndividualProgram;
using ZALTARA.Localization;
using ZALTARA.Tools.AppSettings;
using ZALTARA.Tools;
using ZALTARA.Views.Radio;
using ZALTARA.Tools.ImplementsSingleton;
using ZALTARA.OneSignal;
using ZALTARA.ImplementsSingleton;

using ZALTARA.Share.Radio;
using ZALTARA.Tools.ImplementsPenyimpanan;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZALTARA.Services;

namespace ZALTARA.Views 
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiTabPage : ContentPage 
    {

    }
}
