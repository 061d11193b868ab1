using BrailleReaderLib.DataTransferObjects;
using BrailleReaderLib.DI;
using BrailleReaderLib.Resources.Shortcuts;
using BrailleReaderLib.Resources.Strings;
using BrailleReaderLib.Services.Interface;
using BrailleReaderLib.ViewModels;
using CommonLib.Models;
using CommonLib.Utils;
using Microsoft.Extensions.DependencyInjection;
using static BrailleReaderLib.ViewModels.FindReplaceDialogViewModel;

namespace Program.Tests.BrailleReaderLib;

public class FindTests
{
    private readonly IFindService _find = new ServiceCollection().RegisterBrailleReaderLibServices()
        .BuildServiceProvider().GetRequiredService<IFindService>();

    [Fact]
    public void FindNextSearchesForwardAndGivesNothingPastTheLastMatch()
    {
        const string text = "⠁⠃⠉ ⠁⠃⠉";
        Assert.Equal(new FindMatch(4, 2), _find.FindNext(text, "⠁⠃", 1));
        Assert.Null(_find.FindNext(text, "⠁⠃", 5));
        // Callers wrap by searching again from the start.
        Assert.Equal(new FindMatch(0, 2), _find.FindNext(text, "⠁⠃", -3));
        Assert.Null(_find.FindNext(text, "⠿", 0));
        Assert.Null(_find.FindNext(text, "", 0));
    }

    [Fact]
    public void FindPreviousTakesTheLastMatchEndingAtTheStart()
    {
        Assert.Equal(new FindMatch(1, 2), _find.FindPrevious("abcabc", "bc", 4));
        Assert.Equal(new FindMatch(4, 2), _find.FindPrevious("abcabc", "bc", 99));
        Assert.Null(_find.FindPrevious("abcabc", "bc", 1));
        Assert.Null(_find.FindPrevious("abcabc", "bc", -1));
    }

    [Fact]
    public void ReplaceAllIsOrdinalAndLeavesTextWithoutASearchTerm()
    {
        Assert.Equal("⠿b⠿B", _find.ReplaceAll("abaB", "a", "⠿"));
        Assert.Equal("ab", _find.ReplaceAll("ab", "", "x"));
    }

    [Fact]
    public void DialogLoadsItsParametersAndAUserEditLeavesSelectionReplace()
    {
        var dialog = new FindReplaceDialogViewModel(null!, null!);
        dialog.OnNavigatedTo(new NavigationContext
        {
            NavigationParameters = new NavigationParameters
            {
                { StateParam, FindReplaceState.SelectionReplace },
                { SelectionTextParam, "⠁⠃" },
            }
        });
        Assert.Equal("⠁⠃", dialog.FindText);
        Assert.True(dialog.ShowReplaceAndFindButtons);

        dialog.FindText = "⠁⠃";
        Assert.Equal(FindReplaceState.SelectionReplace, dialog.State);
        dialog.FindText = "⠉";
        Assert.Equal(FindReplaceState.EmptyReplace, dialog.State);
        Assert.True(dialog.ShowFindButtons);

        Assert.Equal("Find Next", FindNextLabel);
        Assert.Equal("Ctrl+PageDown", QwertyShortcuts.FindNextShortcut);
        Assert.Equal("The document does not contain matches for ⠿.", string.Format(Strings.FindNoMatch, "⠿"));
    }

    [Fact]
    public void DialogCommandsHandTheTermsToTheEditorsCommandsThatRunTheSearch()
    {
        const string text = "⠁⠃⠉ ⠁⠃⠉";
        FindMatch? found = null;
        string? replaced = null;
        var parameters = new NavigationParameters
        {
            { FindNextCommandParam, new DelegateCommand(t => found = _find.FindNext(text, ((FindReplaceTerms)t!).FindText, 1)) },
            { ReplaceAllCommandParam, new DelegateCommand(t => replaced = _find.ReplaceAll(text, ((FindReplaceTerms)t!).FindText, ((FindReplaceTerms)t!).ReplaceText)) },
            { ReplaceTextParam, "⠿" },
        };
        // No dialog service: closing the dialog throws, and the code still hands the terms on
        // first and lets the failure surface afterwards.
        var dialog = new FindReplaceDialogViewModel(null!, null!);
        dialog.OnNavigatedTo(new NavigationContext { NavigationParameters = parameters });
        var posted = new PostedErrors();
        var previous = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(posted);
        try
        {
            dialog.FindNextCommand.Execute(null);
            Assert.Null(found);
            Assert.Empty(posted.Errors);

            dialog.FindText = "⠁⠃";
            dialog.FindNextCommand.Execute(null);
            dialog.ReplaceAllCommand.Execute(null);
            dialog.FindPreviousCommand.Execute(null);
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(previous);
        }

        Assert.Equal(new FindMatch(4, 2), found);
        Assert.Equal("⠿⠉ ⠿⠉", replaced);
        Assert.Equal(2, posted.Errors.Count);
    }
}
