/*
 * Deletes the signed-in account: it shows a loader, sends a delete for the stored user ID, and
 * judges success by the stored "Delete" value. On success it wipes all preferences and opens
 * registration, while "no" returns to the layout page.
 */
using Acr.UserDialogs;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALTARA.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Delete_page : ContentPage
	{
		public Delete_page()
		{
			InitializeComponent();
		}
		async void dlt_Clicked(object sender, EventArgs e)
		{
			UserDialogs.Instance.ShowLoading("Deleting account...");
			await Task.Delay(5000);
			// Defaults to 0 when no ID was saved.
			int userId = Preferences.Get("ID", 0);
			API.Delete("https://api.portal.example/api/LoginNews/" + userId);
			string result = Preferences.Get("Delete", "");
			// An empty value means failure; the loader is hidden first so the alert is not
			// covered.
			if (result == "")
			{
				UserDialogs.Instance.HideLoading();
				await DisplayAlert("Failed", "Something went wrong. Please try again", "OK");
				return;
			}
			Preferences.Set("ID", "");
			Preferences.Set("UserName", "");
			UserDialogs.Instance.ShowLoading("Deleting account Successful");
			await Task.Delay(5000);
			Preferences.Clear();
			UserDialogs.Instance.HideLoading();

            Xamarin.Forms.Application.Current.MainPage = new Register_page();
			
		}
		private void no_Clicked(object sender, EventArgs e)
		{
			Xamarin.Forms.Application.Current.MainPage = new Layout_page();
		}
	}
}
