/*
 * Code-behind for a caption user control; its only work is loading the XAML layout in the
 * constructor.
 */
using CommonLib.Views;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Markup;

#nullable disable
namespace App.GraphSettings;

public sealed partial class
  CaptionControl : UserControl
{
    public  CaptionControl() => InitializeComponent();
}
