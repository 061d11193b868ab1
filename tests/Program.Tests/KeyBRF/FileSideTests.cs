using App.Shell;
using BrailleReaderLib.Models;
using BrailleReaderLib.Services.Interface;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using Checksum = BrailleReaderLib.Services.BrailleDocumentService;

namespace Program.Tests.KeyBRF;

// DataContext keeps its options in a static field, so these tests share the document store's collection.
[Collection(nameof(BrailleReaderLib.DocumentStoreTests))]
public sealed class FileSideTests : KeyBrfServices
{
    [Fact]
    public async Task AFileHandedToTheStartAddsItsRecordAndOpensTheEditorWithIt()
    {
        string path = WriteFile("story.brf", "AB C\n");

        await Get<IStorageService>().OpenAsync(path);

        var document = EditorDocument(_shown.Single());
        Assert.Equal(path, document.FilePath);
        Assert.Equal(Checksum.GetDocumentChecksumByContent("⠁⠃ ⠉\n"), document.CheckSum);
        Assert.Equal(document.DocumentId, Assert.Single(await Get<IBrailleDocumentRepository>().GetDocumentsByLastOpenedAsync(10)).DocumentId);

        await Get<IStorageService>().OpenAsync(Path.Combine(_dir, "missing.brf"));
        Assert.Single(_shown);
    }

    [Fact]
    public void TheNewDocumentItemOpensTheEditorOnABlankDocument()
    {
        new NavigateToDocumentMenuItem(Get<IBrailleDocumentRepository2>(), Get<INavigationService>()).TriggerItem();

        var document = EditorDocument(_shown.Single());
        Assert.Equal(string.Empty, document.FilePath);
        Assert.Equal(0, document.DocumentId);
        Assert.Equal(string.Empty, Get<BrailleEditorViewModel>().NativeBrailleContent);
    }

    [Fact]
    public async Task ARecentDocumentIsStampedAndOpenedAndTheLastOneChangedEmptiesTheList()
    {
        var navigation = Get<INavigationService>();
        var documents = Get<IBrailleDocumentRepository2>();
        var document = (await documents.OpenAsync(WriteFile("notes.brf", "A")))!;
        document.LastOpened = new DateTime(2020, 1, 1);
        await Get<IBrailleDocumentRepository>().UpdateDocumentAsync(document);
        // The file menu fills its list through WPF's dispatcher: the translator picker stands for the screen before.
        navigation.NavigateTo(typeof(TranslatorMenuViewModel));
        var opened = new TaskCompletionSource<NavigationContext>();
        navigation.OnNavigationEvent += (_, context) => opened.TrySetResult(context);
        var item = new OpenDocumentMenuItem(document, navigation, Get<IBrailleDocumentRepository>(), documents, null);

        item.TriggerItem();

        Assert.Same(document, EditorDocument(await opened.Task.WaitAsync(TimeSpan.FromSeconds(30))));
        Assert.Equal(2, _shown.Count);
        var stored = Assert.Single(await documents.ListDocumentsAsync());
        Assert.True(stored.LastOpened > new DateTime(2020, 1, 1));
        Assert.Equal(Checksum.GetDocumentChecksumByContent("⠁"), document.CheckSum);

        // A missing file's item deletes its record and then tells the menu, which goes back once its last entry goes.
        var menu = Get<BrailleDocumentMenuViewModel>();
        menu.AddItem(item);
        documents.RaiseDocumentChanged(document);
        Assert.Empty(menu.ListItems);
        Assert.IsType<TranslatorMenuViewModel>(_shown[^1].ViewModel);
        Assert.Equal(NavigationType.BACKWARD, _shown[^1].NavigationType);
    }

    [Fact]
    public async Task ABrfDocumentIsWrittenAsAsciiBrailleWithItsUnicodeChecksumAndItsRecordKeptUpToDate()
    {
        var documents = Get<IBrailleDocumentRepository2>();
        var records = Get<IBrailleDocumentRepository>();
        string path = WriteFile("new.brf", string.Empty);
        var document = new BrailleDocument(path);

        Assert.True(await documents.SaveToFileAsync(document, "⠁⠃ ⠉"));
        Assert.Equal("AB C", File.ReadAllText(path));
        Assert.Equal(Checksum.GetDocumentChecksumByContent("⠁⠃ ⠉"), document.CheckSum);
        Assert.NotEqual(0, document.DocumentId);

        Assert.True(await documents.SaveToFileAsync(document, "⠉"));
        Assert.Equal("C", File.ReadAllText(path));
        Assert.Equal(Checksum.GetDocumentChecksumByContent("⠉"), Assert.Single(await records.GetDocumentsByLastOpenedAsync(10)).CheckSum);

        // Other files are written as they are and get no record.
        string text = WriteFile("plain.txt", string.Empty);
        Assert.True(await documents.SaveToFileAsync(new BrailleDocument(text), "⠁b"));
        Assert.Equal("⠁b", File.ReadAllText(text));
        Assert.Single(await documents.ListDocumentsAsync());

        Assert.True(await documents.DeleteAsync(document));
        Assert.Empty(await documents.ListDocumentsAsync());
    }

    [Fact]
    public async Task TheRecentListHoldsTheTenNewest()
    {
        var documents = Get<IBrailleDocumentRepository2>();
        for (int i = 0; i < 12; i++)
        {
            var document = (await documents.OpenAsync(WriteFile($"{i:00}.brf", new string('A', i + 1))))!;
            document.LastOpened = new DateTime(2020, 1, 1).AddDays(i);
            await Get<IBrailleDocumentRepository>().UpdateDocumentAsync(document);
        }

        var recent = await documents.ListDocumentsAsync();

        Assert.Equal(Enumerable.Range(2, 10).Reverse().Select(i => $"{i:00}.brf"), recent.Select(d => d.FileName));
    }
}
