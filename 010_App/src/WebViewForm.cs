using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

public sealed partial class WebViewForm : Form
{
    private readonly ItemOptions _options;

    private string _lastUrl = string.Empty;

    public event EventHandler<CoreWebView2NavigationStartingEventArgs>? NavigationStarting;

    public event EventHandler<CoreWebView2WebMessageReceivedEventArgs>? WebMessageReceived;

    private IContainer? components;

    private WebView2 webView;

    private Label titleLabel;

    private Panel footerPanel;

    public WebViewForm(Uri source, ItemOptions options)
    {
        InitializeComponent();
        Resize += OnFormResize;
        ConfigureWindow();
        _options = options;
        webView.Source = source;
        // A blank or whitespace background setting falls back to white. The form and the WebView2
        // always share the same colour.
        webView.DefaultBackgroundColor = BackColor = !string.IsNullOrWhiteSpace(_options.GetBackgroundColor())
            ? ColorTranslator.FromHtml(_options.GetBackgroundColor())
            : Color.White;
        webView.NavigationStarting += OnNavigationStarting;
        webView.CoreWebView2InitializationCompleted += OnCoreWebView2InitializationCompleted;
        // The footer is shown only for the WithFooter layout, and any other layout hides it.
        footerPanel.Visible = options.GetLayout() == PageLayout.WithFooter;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
