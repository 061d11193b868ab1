using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Baml2006;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using CommonLib.Utils;
using CommonLib.ViewModels;
using CommonLib.Views;
namespace PowerMenu;

public sealed partial class PowerOptionsView : UserControl
{
	public PowerOptionsView()
	{
		InitializeComponent();
		DataContextChanged += HandleDataContextChanged;
		KeyDown += HandleKeyDown;
	}

	private PowerOptionsMenuViewModel ViewModel => base.DataContext as PowerOptionsMenuViewModel;

	private void HandleKeyDown(object sender, KeyEventArgs e)
	{
		if (e.Key == Key.Enter)
		{
			TogglePopup(null);
		}
	}

	private void HandleDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		if (ViewModel != null)
		{
			MenuList.MouseDoubleClick -= MenuList_MouseDoubleClick;
			MenuList.KeyDown -= MenuList_KeyDown;
			MenuList.MouseDoubleClick += MenuList_MouseDoubleClick;
			MenuList.KeyDown += MenuList_KeyDown;
			ViewModel.PowerOptionsCommand = new DelegateCommand(TogglePopup);
			ViewModel.ButtonFocusCommand = new DelegateCommand(FocusPowerButton);
			AutomationProperties.SetName(PowerButton, StatusResources.LocalizedText25());
		}
	}

	private void MenuList_KeyDown(object sender, KeyEventArgs e)
	{
		switch (e.Key)
		{
		case Key.Enter:
			ViewModel?.TriggerSelectedItem();
			break;
		case Key.Escape:
			OptionsPopup.IsOpen = false;
			PowerButton.Focus();
			break;
		}
	}

	private void TogglePopup(object parameter)
	{
		if (parameter is bool)
		{
			bool isOpen = (bool)parameter;
			OptionsPopup.IsOpen = isOpen;
		}
		else
		{
			OptionsPopup.IsOpen = !OptionsPopup.IsOpen;
		}
	}

	private void MenuList_MouseDoubleClick(object source, MouseButtonEventArgs e)
	{
		ViewModel?.TriggerSelectedItem();
	}

	private void FocusPowerButton()
	{
		PowerButton.Focus();
	}
}
