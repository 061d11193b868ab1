using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

public sealed partial class WebViewForm
{
    /// <summary>
    /// The page of the last navigation, with its query: the sign-in reads its authorization code
    /// from it.
    /// </summary>
    public string GetUrl() => _lastUrl;

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        webView = new WebView2 { Dock = DockStyle.Fill };
        titleLabel = new Label { Dock = DockStyle.Top, AutoSize = true };
        footerPanel = new Panel { Dock = DockStyle.Bottom, Height = 40 };
        Controls.Add(webView);
        Controls.Add(titleLabel);
        Controls.Add(footerPanel);
    }

    private void ConfigureWindow()
    {
        StartPosition = FormStartPosition.CenterScreen;
        Size = new Size(800, 600);
        titleLabel.Text = Text;
    }

    private void OnFormResize(object sender, EventArgs e)
    {
        titleLabel.MaximumSize = new Size(ClientSize.Width, 0);
    }

    private void OnNavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
    {
        _lastUrl = e.Uri;
        NavigationStarting?.Invoke(this, e);
    }

    private void OnCoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
    {
        if (e.IsSuccess)
        {
            webView.CoreWebView2.WebMessageReceived += (_, message) => WebMessageReceived?.Invoke(this, message);
        }
    }
}
