// Stand-in for the WebView2 DevTools protocol extension, which no registry serves. Only the
// Runtime domain is here, the one domain its callers use.
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core.DevToolsProtocolExtension;

public sealed class DevToolsProtocolHelper
{
    public DevToolsProtocolHelper(CoreWebView2 coreWebView2)
    {
        Runtime = new Runtime(coreWebView2);
    }

    public Runtime Runtime { get; }
}
