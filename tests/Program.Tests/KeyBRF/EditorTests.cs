using System.Reflection;
using App.Shell;
using BrailleReaderLib.Models;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using static BrailleReaderLib.ViewModels.FindReplaceDialogViewModel;

namespace Program.Tests.KeyBRF;

// DataContext keeps its options in a static field, so these tests share the document store's collection.
[Collection(nameof(BrailleReaderLib.DocumentStoreTests))]
public sealed class EditorTests : KeyBrfServices
{
    private readonly List<(int Index, int Length)> _selected = [];

    private BrailleEditorViewModel Editor => Get<BrailleEditorViewModel>();

    /// <summary>
    /// Opens the editor as the open and import items do: a document, or the imported text, under their key.
    /// </summary>
    private BrailleEditorViewModel Open(object documentOrText)
    {
        Get<INavigationService>().NavigateTo(typeof(BrailleEditorViewModel),
            new NavigationParameters { { CommonResources.Parameters.BrailleDocument, documentOrText } });
        Editor.FindMatchCallback += (index, length) => _selected.Add((index, length));
        return Editor;
    }

    [Fact]
    public async Task OpeningABrfDocumentGivesUnicodeBrailleItsCursorAndItsRecord()
    {
        var document = (await Get<IBrailleDocumentRepository2>().OpenAsync(WriteFile("story.brf", "AB C\r\nD")))!;
        document.CursorPosition = 3;

        var editor = Open(document);

        Assert.Equal($"⠁⠃ ⠉{Environment.NewLine}⠙", editor.NativeBrailleContent);
        Assert.Equal(3, editor.CursorPosition);
        Assert.False(editor.IsReadOnly);
        Assert.Same(document, EditorDocument(_shown.Single()));
        Assert.NotEqual(0, document.DocumentId);

        // A .brl file isn't read: the editor goes back instead of letting the failure reach the dispatcher.
        var posted = new PostedErrors();
        var previous = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(posted);
        try { Open(new BrailleDocument(WriteFile("story.brl", "⠁"))); }
        finally { SynchronizationContext.SetSynchronizationContext(previous); }
        Assert.Empty(posted.Errors);
    }

    [Fact]
    public void AnImportedTextIsDirtyAndTheRefusedLicenceLetsTheWindowCloseWithoutSaving()
    {
        var editor = Open("⠁⠃");

        Assert.Equal("⠁⠃", editor.NativeBrailleContent);
        Assert.Equal(0, editor.CursorPosition);
        Assert.True(editor.IsDirty);
        // The licence check runs on the pool; the stand-in refuses.
        Assert.True(SpinWait.SpinUntil(() => editor.ForceClose, TimeSpan.FromSeconds(30)));
    }

    [Fact]
    public void FindNextAndPreviousSelectEachMatchFromTheSelection()
    {
        var editor = Open("⠁⠃⠁⠃⠁");

        editor.FindNext("⠃⠁");
        editor.FindFrom(true, 1, 2);
        editor.FindFrom(false, 3, 2);
        editor.FindPrevious("⠁");

        Assert.Equal([(1, 2), (3, 2), (1, 2), (2, 1)], _selected);
    }

    [Fact]
    public void ReplaceAndFindReplacesTheMatchAndSelectsTheNextOne()
    {
        var editor = Open("⠁⠃⠁⠃⠁");
        // What the replace dialog's find-next button runs (the dialog is a WPF window).
        typeof(BrailleEditorViewModel).GetMethod("ReplaceNextCallback", BindingFlags.NonPublic | BindingFlags.Instance)!
            .Invoke(editor, [new FindReplaceTerms("⠃", "⠉")]);
        Assert.True(editor.IsReplacePending);

        editor.ReplaceAndFind(true, 1, 1);

        Assert.Equal("⠁⠉⠁⠃⠁", editor.NativeBrailleContent);
        Assert.Equal([(1, 1), (1, 1), (3, 1)], _selected);
        Assert.True(editor.IsReplacePending);
    }
}
