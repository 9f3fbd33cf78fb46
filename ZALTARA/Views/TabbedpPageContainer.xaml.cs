/*
 * Tabbed page with no logic of its own; its constructor only builds the content declared in
 * markup.
 */
using ZALTARA.Models;
using ZALTARA.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALTARA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedpPageContainer : TabbedPage
    {
        public TabbedpPageContainer()
        {
            InitializeComponent();
        }
    }
}
