// Stand-in for the WebView2 DevTools protocol extension, which no registry serves. The DevTools
// Runtime domain: Runtime.enable is sent through CallDevToolsProtocolMethodAsync, and each
// Runtime.consoleAPICalled event the page raises comes back as ConsoleAPICalled with its arguments.
using System.Text.Json;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core.DevToolsProtocolExtension;

public sealed class Runtime
{
    private readonly CoreWebView2 _coreWebView2;

    public Runtime(CoreWebView2 coreWebView2)
    {
        _coreWebView2 = coreWebView2;
        _coreWebView2.GetDevToolsProtocolEventReceiver("Runtime.consoleAPICalled").DevToolsProtocolEventReceived += OnConsoleAPICalled;
    }

    public event EventHandler<ConsoleAPICalledEventArgs> ConsoleAPICalled;

    public async Task EnableAsync()
    {
        await _coreWebView2.CallDevToolsProtocolMethodAsync("Runtime.enable", "{}");
    }

    private void OnConsoleAPICalled(object sender, CoreWebView2DevToolsProtocolEventReceivedEventArgs e)
    {
        using JsonDocument document = JsonDocument.Parse(e.ParameterObjectAsJson);
        JsonElement root = document.RootElement;
        var args = new List<RemoteObject>();
        if (root.TryGetProperty("args", out JsonElement argsElement))
        {
            foreach (JsonElement arg in argsElement.EnumerateArray())
            {
                args.Add(new RemoteObject
                {
                    Type = arg.TryGetProperty("type", out JsonElement type) ? type.GetString() : null,
                    Value = arg.TryGetProperty("value", out JsonElement value) ? new RemoteValue(value.Clone()) : null,
                });
            }
        }

        ConsoleAPICalled?.Invoke(this, new ConsoleAPICalledEventArgs
        {
            Type = root.TryGetProperty("type", out JsonElement kind) ? kind.GetString() : null,
            Args = args.ToArray(),
        });
    }

    public sealed class ConsoleAPICalledEventArgs : EventArgs
    {
        /// <summary>The console call: log, debug, info, error, warning...</summary>
        public string Type { get; set; }

        public RemoteObject[] Args { get; set; }
    }

    public sealed class RemoteObject
    {
        public string Type { get; set; }

        /// <summary>Null for an argument the page passed by reference (an object with no value).</summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// A primitive value from the page: Convert gives a string as it is and any other value as its JSON text.
    /// </summary>
    public sealed class RemoteValue
    {
        private readonly JsonElement _element;

        public RemoteValue(JsonElement element)
        {
            _element = element;
        }

        public string Convert()
        {
            return _element.ValueKind == JsonValueKind.String ? _element.GetString() : _element.GetRawText();
        }
    }
}
