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

public sealed class
  CaptionControl : UserControl, IComponentConnector
{
    internal TextBlock Caption;
    private bool _contentLoaded;

    public  CaptionControl() => InitializeComponent();

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "10.0.11.0")]
    public void InitializeComponent()
    {
        if (_contentLoaded)
            return;
        _contentLoaded = true;
        Uri resourceLocator =
            new Uri(ResourceStrings.GetString(-1188426505), UriKind.Relative);
        Application.LoadComponent(this, resourceLocator);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "10.0.11.0")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IComponentConnector.Connect(int connectionId, object target)
    {
        if (connectionId == 1)
        {
            Caption = (TextBlock) target;
        }
        else
        {
            _contentLoaded = true;
        }
    }
}
