/*
 * Routes keyboard and mouse input on the menu list to the view model in DataContext: Return and
 * double-click trigger the selected item, and Escape hides the window.
 */
namespace App.Menus
{
	using System.Windows.Input;
	using CommonLib.ViewModels;
	using CommonLib.Views;

	public sealed class TelteVexMenuView : BaseMenuListView
	{
		public TelteVexMenuView()
			: base()
		{
		}

		/// <summary>
		/// Null when DataContext is not a GlobalMenuPanelViewModel, so each handler guards its
		/// call.
		/// </summary>
		private GlobalMenuPanelViewModel ViewModel => DataContext as GlobalMenuPanelViewModel;

		protected override void OnKeyUp(object sender, KeyEventArgs e)
		{
			switch (e.Key)
			{
				case Key.Return:
					((AbstractBaseMenuViewModel)ViewModel)?.TriggerSelectedItem();
					break;
				case Key.Escape:
					ViewModel?.HideWindow();
					break;
			}
		}

		protected override void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Space triggers only checkable items, so it works as a toggle.
			if (e.Key == Key.Space && ViewModel != null && ViewModel.IsCheckableItemSelected())
			{
				((AbstractBaseMenuViewModel)ViewModel)?.TriggerSelectedItem();
			}
		}

		protected override void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			((AbstractBaseMenuViewModel)ViewModel)?.TriggerSelectedItem();
		}
	}
}
