/*
 * Code-behind that turns a double-click anywhere on the control into TriggerItem on its bound
 * ProcessItemViewModel.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Menus;

/// <summary>
/// Interaction logic for KeyboardLayoutMenuView.xaml
/// </summary>
public sealed partial class KeyboardLayoutMenuView : UserControl
{
	public KeyboardLayoutMenuView()
	{
		this.InitializeComponent();
		this.MouseDoubleClick += this.OnMouseDoubleClick;
	}

	/// <summary>
	/// Null when DataContext is unset or another type, so the double-click then does nothing.
	/// </summary>
	private ProcessItemViewModel? ViewModel => this.DataContext as ProcessItemViewModel;
	
	private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
	{
		this.ViewModel?.TriggerItem();
	}
}
