// Stand-in for the WebView2 DevTools protocol extension, which no registry serves. It hands out a
// helper over one CoreWebView2.
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core.DevToolsProtocolExtension;

public static class DevToolsExtension
{
    public static DevToolsProtocolHelper GetDevToolsProtocolHelper(this CoreWebView2 coreWebView2)
    {
        return new DevToolsProtocolHelper(coreWebView2);
    }
}
