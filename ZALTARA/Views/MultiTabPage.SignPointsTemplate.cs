/*
 * Builds the item template for a list of sign points: each item is a pink bordered frame holding a
 * stack with one grid row of bold labels, each bound to an item property.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ZALTARA.Views
{
	public partial class MultiTabPage : ContentPage
	{
		private static readonly Color SignRowTextColor = Color.FromRgb(39, 60, 102);

		private static DataTemplate CreateSignPointsTemplate()
		{
			// The factory lambda runs once per templated item, so every item gets its own frame,
			// stack, grid and labels.
			return new DataTemplate(() =>
			{
				var grid = new Grid();
				// This label spans columns 0 and 1, so the sign labels start at column 2 and end
				// with "total" at column 14.
				AddSignPointsLabel(grid, "sarvashtak", 0, 2);
				AddSignPointsLabel(grid, "mesh", 2, 1);
				AddSignPointsLabel(grid, "vrish", 3, 1);
				AddSignPointsLabel(grid, "mithun", 4, 1);
				AddSignPointsLabel(grid, "kark", 5, 1);
				AddSignPointsLabel(grid, "singh", 6, 1);
				AddSignPointsLabel(grid, "kanya", 7, 1);
				AddSignPointsLabel(grid, "tula", 8, 1);
				AddSignPointsLabel(grid, "vrishchik", 9, 1);
				AddSignPointsLabel(grid, "dhanu", 10, 1);
				AddSignPointsLabel(grid, "makar", 11, 1);
				AddSignPointsLabel(grid, "kumbh", 12, 1);
				AddSignPointsLabel(grid, "meen", 13, 1);
				AddSignPointsLabel(grid, "total", 14, 1);

				var stack1 = new StackLayout { StyleId = "stack1" };
				stack1.Children.Add(grid);

				var frame = new Frame
				{
					BorderColor = SignRowTextColor,
					BackgroundColor = Color.Pink,
					Content = stack1
				};

				// The scope set on the frame lets a lookup of "stack1" within one item find that
				// item's stack.
				var nameScope = new NameScope();
				NameScope.SetNameScope(frame, nameScope);
				((INameScope)nameScope).RegisterName("stack1", stack1);

				return frame;
			});
		}

		private static void AddSignPointsLabel(Grid grid, string path, int column, int columnSpan)
		{
			var label = new Label
			{
				TextColor = SignRowTextColor,
				FontAttributes = FontAttributes.Bold,
				FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
			};
			// The path is resolved against each item's BindingContext.
			label.SetBinding(Label.TextProperty, path);
			Grid.SetRow(label, 0);
			Grid.SetColumn(label, column);
			if (columnSpan > 1)
				Grid.SetColumnSpan(label, columnSpan);
			grid.Children.Add(label);
		}
	}
}
