/*
 * Builds the row template for a list on the multi-tab page. Each row is a cell that holds a
 * horizontal stack of three labels, each passed to WithTextBinding with one of the keys
 * description, effect and source.
 */
using ZALTARA.Models;
using ZALTARA.Services;
using Newtonsoft.Json;
using OneSignalSDK.Xamarin;
using WordPressPCL.Models;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALTARA.Views
{
    public partial class MultiTabPage : ContentPage
    {
		#region Methods

		/// <summary>
		/// Returns the data template for the list rows (description, effect and source)
		/// </summary>
		private DataTemplate LoadPhalitDataTemplate()
		{
			// The factory runs once for each row the template creates, so no two rows share label
			// instances.
			return new DataTemplate(() =>
			{
				// The first label is large, bold and black, and the last is pushed to the row's
				// end with its own margin.
				StackLayout stack = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Padding = new Thickness(0, 15, 5, 0),
					Children =
					{
						WithTextBinding(new Label
						{
							TextColor = Color.Black,
							HorizontalOptions = LayoutOptions.Center,
							FontSize = Device.GetNamedSize (NamedSize.Large, typeof (Label)),
							FontAttributes = FontAttributes.Bold
						}, "description"),
						WithTextBinding(new Label
						{
						}, "effect"),
						WithTextBinding(new Label
						{
							HorizontalOptions = LayoutOptions.End,
							Margin = new Thickness (0, 10, 20, 10)
						}, "source")
					}
				};
				Grid.SetRow(stack.Children[0], 1);
				Grid.SetRow(stack.Children[1], 2);
				Grid.SetRow(stack.Children[2], 3);
				// The stack is wrapped in a ViewCell so the list gets a cell rather than a bare
				// view.
				return new ViewCell { View = stack };
			});
		}

        #endregion

	}
}
