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
using System.Windows.Markup;
using CommonLib.Utils;
namespace PowerMenu;

public sealed partial class ImageVisibilityView : UserControl
{
	public ImageVisibilityView()
	{
		InitializeComponent();
		DataContextChanged += HandleDataContextChanged;
		Unloaded += HandleUnloaded;
	}

	private FolderMenuItem ViewModel => base.DataContext as FolderMenuItem;

	private void HandleUnloaded(object sender, RoutedEventArgs e)
	{
		PreviewImage.IsVisibleChanged -= PreviewImage_IsVisibleChanged;
	}

	private void HandleDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		if (ViewModel != null)
		{
			PreviewImage.IsVisibleChanged -= PreviewImage_IsVisibleChanged;
			PreviewImage.IsVisibleChanged += PreviewImage_IsVisibleChanged;
		}
	}

	private void PreviewImage_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		if (ViewModel != null && PreviewImage.IsVisible)
		{
			ViewModel.LoadIconAsync();
		}
	}
}
