/// <summary>
/// Holds the WebViewForm passed at construction; nothing here reads it.
/// </summary>
public sealed class ShellHolder
{
    private WebViewForm _webViewForm;

    public ShellHolder(WebViewForm webViewForm)
    {
        _webViewForm = webViewForm;
    }
}
