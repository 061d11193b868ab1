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

public sealed partial class ImageVisibilityView : UserControl, IComponentConnector
{
	internal Image PreviewImage;

	private bool _contentLoaded;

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

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "10.0.11.0")]
	public void InitializeComponent()
	{
		if (_contentLoaded)
		{
			return;
		}
		_contentLoaded = true;
		Uri resourceLocator = new Uri(ResourceStringLoader.GetString(668610531), UriKind.Relative);
		Application.LoadComponent(this, resourceLocator);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "10.0.11.0")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	void IComponentConnector.Connect(int connectionId, object target)
	{
		if (connectionId == 1)
		{
			PreviewImage = (Image)target;
		}
		else
		{
			_contentLoaded = true;
		}
	}
}
