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
using CommonLib.Views;
namespace PowerMenu;

public sealed partial class BatteryIndicatorView : UserControl
{
	public BatteryIndicatorView()
	{
		InitializeComponent();
	}
}
