using CommonLib.Utils;
using CommonLib.ViewModels;

namespace Program.Tests.CommonLib;

/// <summary>
/// The symbol browser hands the chosen symbol to the command the expression editor gives it. The editor's own call names
/// WPF types that this runtime can't load, and the browser's list reads the registry: both stay out, and the test fills
/// the list as the browser does.
/// </summary>
public class SymbolBrowserTests
{
    [Fact]
    public void TheChosenSymbolReachesTheEditorsCommandAndAHeadingHandsNothingOn()
    {
        var handed = new List<object?>();
        var browser = new SymbolBrowserViewModel(null!, null!) { GetBrailleSymbolCommand = new DelegateCommand(handed.Add) };
        browser.AddItem(new SymbolLineViewModel("Operations"));
        browser.AddItem(new SymbolLineViewModel("plus\u00A0⠐⠖"));
        // No dialog service: closing the browser fails after the symbol is handed on.
        var posted = new PostedErrors();
        var previous = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(posted);
        try
        {
            browser.SelectedItem = browser.ListItems[0];
            browser.TriggerSelectedItem();
            Assert.Empty(handed);
            Assert.Empty(posted.Errors);

            browser.SelectedItem = browser.ListItems[1];
            browser.TriggerSelectedItem();
            Assert.Equal("⠐⠖", Assert.Single(handed));
            Assert.IsType<NullReferenceException>(Assert.Single(posted.Errors));
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(previous);
        }
    }
}
