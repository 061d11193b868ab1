using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;
using CommonLib.Utils;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;
using FileManagerLib.Services.Interface;

namespace Program.Tests.FileManagerLib;

public sealed class FileManagerServiceTests : IDisposable
{
    private readonly string _root = Directory.CreateTempSubdirectory("fm-").FullName;
    private readonly IFileManagerService _service;

    public FileManagerServiceTests()
    {
        // The registration (which names view models and dialogs, WPF types) and the constructor (which builds the
        // WPF progress window) can't load on Linux, so the test takes the service without them, then starts the
        // folder watcher as the file manager screen does first.
        var type = typeof(IFileManagerService).Assembly.GetType("FileManagerLib.Services.FileManagerService")!;
        _service = (IFileManagerService)RuntimeHelpers.GetUninitializedObject(type);
        _service.InitializeFileWatcher(new DelegateCommand(_ => { }), _root);
    }

    public void Dispose() => Directory.Delete(_root, true);

    private string MakeFile(string relativePath, int size = 1)
    {
        var path = Path.Combine(_root, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllBytes(path, new byte[size]);
        return path;
    }

    [Fact]
    public void BrowsingListsNumberedFoldersThenFilesAndFiltersFilesByTheDialogFilter()
    {
        Directory.CreateDirectory(Path.Combine(_root, "02 - Docs"));
        Directory.CreateDirectory(Path.Combine(_root, "Plain"));
        MakeFile("01 - note.txt");
        MakeFile("03 - page.md");
        MakeFile("readme.txt");

        var entries = _service.CrawlFolder(_root).ToList();
        Assert.Equal(["02 - Docs", "01 - note.txt", "03 - page.md"], entries.Select(e => e.Name));
        Assert.Equal([SystemEntryType.Directory, SystemEntryType.File, SystemEntryType.File], entries.Select(e => e.Type));

        // The open and save dialogs list the folder through the chosen filter: folders stay, files must match.
        var markdown = new FileFilterItem("Markdown|*.md").SearchPattern;
        Assert.Equal(["02 - Docs", "03 - page.md"], _service.CrawlFolder(_root, markdown).Select(e => e.Name));

        Assert.Equal(_root, _service.GetParentPath(Path.Combine(_root, "02 - Docs")));
        Assert.Equal(string.Empty, _service.GetParentPath(Path.GetPathRoot(_root)!));
        Assert.Throws<InvalidOperationException>(() => _service.CrawlFolder(Path.Combine(_root, "missing")));
    }

    [Fact]
    public void SearchFindsMatchingNumberedFoldersAtAnyDepth()
    {
        Directory.CreateDirectory(Path.Combine(_root, "01 - Work", "02 - Tax 2024"));
        Directory.CreateDirectory(Path.Combine(_root, "Other", "03 - tax papers"));
        Directory.CreateDirectory(Path.Combine(_root, "04 - Photos"));
        MakeFile("05 - tax.txt");

        var found = _service.SearchFolder(_root, "tax", CancellationToken.None).Select(e => e.Name).Order();
        Assert.Equal(["02 - Tax 2024", "03 - tax papers"], found);
        Assert.Equal(["04 - Photos"], _service.SearchFolder(_root, "*photos", CancellationToken.None).Select(e => e.Name));
    }

    [Fact]
    public void NewFoldersAndCopiesGetNamesThatAreFree()
    {
        Assert.Equal(Path.Combine(_root, "New folder"), _service.CreateNewDirectory(_root));
        Assert.Equal(Path.Combine(_root, "New folder(1)"), _service.CreateNewDirectory(_root));
        Assert.Equal(Path.Combine(_root, "New folder(2)"), _service.CreateNewDirectory(_root));
        Assert.True(Directory.Exists(Path.Combine(_root, "New folder(2)")));
        Assert.Equal(string.Empty, _service.CreateNewDirectory(Path.Combine(_root, "missing")));

        var free = Path.Combine(_root, "a.txt");
        Assert.Equal(free, _service.GetUniqueName(free, true));
        MakeFile("a.txt");
        Assert.Equal(Path.Combine(_root, "a(1).txt"), _service.GetUniqueName(free, true));
        MakeFile("a(1).txt");
        Assert.Equal(Path.Combine(_root, "a(2).txt"), _service.GetUniqueName(free, true));
        // "a(2).txt" deleted and "a(3).txt" kept: the next copy doesn't write over "a(3).txt".
        MakeFile("a(3).txt");
        Assert.Equal(Path.Combine(_root, "a(4).txt"), _service.GetUniqueName(free, true));
        Assert.Equal(Path.Combine(_root, "New folder(3)"), _service.GetUniqueName(Path.Combine(_root, "New folder"), false));
        // "New folder(3)" to "(5)" deleted: the new folder is not the "(6)" that is still there.
        Directory.CreateDirectory(Path.Combine(_root, "New folder(6)"));
        Directory.CreateDirectory(Path.Combine(_root, "New folder(7)"));
        Assert.Equal(Path.Combine(_root, "New folder(8)"), _service.CreateNewDirectory(_root));
        // A file holds the next name, so no folder is made and none is reported.
        MakeFile("New folder(9)");
        Assert.Equal(string.Empty, _service.CreateNewDirectory(_root));
    }

    private async Task<double> Paste(string source, string target, PasteMode mode, long size = 1, Action<double>? progress = null)
    {
        // Each paste mode is followed through the managed copy that resolves a name clash.
        var copy = _service.GetType().GetMethod("CopyAsyncCore", BindingFlags.Instance | BindingFlags.NonPublic)!;
        var entry = new SystemEntry(File.Exists(source) ? new FileInfo(source) : new DirectoryInfo(source));
        return await (Task<double>)copy.Invoke(_service, [entry, target, mode, 0.0, size, progress, CancellationToken.None])!;
    }

    [Fact]
    public async Task PasteModesResolveANameClash()
    {
        var target = Path.Combine(_root, "target");
        File.WriteAllText(MakeFile("source/a.txt"), "new");
        File.WriteAllText(MakeFile("target/a.txt"), "old");
        MakeFile("source/dir/s.txt");
        File.WriteAllText(MakeFile("source/dir/both.txt"), "new");
        MakeFile("target/dir/t.txt");
        File.WriteAllText(MakeFile("target/dir/both.txt"), "old");

        await Paste(Path.Combine(_root, "source", "a.txt"), target, PasteMode.KeepBoth);
        Assert.Equal("old", File.ReadAllText(Path.Combine(target, "a.txt")));
        Assert.Equal("new", File.ReadAllText(Path.Combine(target, "a(1).txt")));

        // A file can't be merged: it is kept beside the other.
        await Paste(Path.Combine(_root, "source", "a.txt"), Path.Combine(_root, "source"), PasteMode.Merge);
        Assert.True(File.Exists(Path.Combine(_root, "source", "a(1).txt")));

        await Paste(Path.Combine(_root, "source", "a.txt"), target, PasteMode.Replace);
        Assert.Equal("new", File.ReadAllText(Path.Combine(target, "a.txt")));

        await Paste(Path.Combine(_root, "source", "dir"), target, PasteMode.Merge);
        Assert.Equal(["both.txt", "s.txt", "t.txt"], Directory.GetFiles(Path.Combine(target, "dir")).Select(Path.GetFileName).Order());
        Assert.Equal("new", File.ReadAllText(Path.Combine(target, "dir", "both.txt")));

        File.Delete(Path.Combine(target, "dir", "s.txt"));
        await Paste(Path.Combine(_root, "source", "dir"), target, PasteMode.Replace);
        Assert.Equal(["both.txt", "s.txt"], Directory.GetFiles(Path.Combine(target, "dir")).Select(Path.GetFileName).Order());

        await Paste(Path.Combine(_root, "source", "dir"), target, PasteMode.KeepBoth);
        Assert.Equal(2, Directory.GetFiles(Path.Combine(target, "dir(1)")).Length);

        // A file read in several buffers counts its share once: all of it copied to another folder is 80.
        Assert.Equal(80, await Paste(MakeFile("source/big.bin", 64 * 1024), target, PasteMode.KeepBoth, 64 * 1024, _ => { }), 6);
    }

    [Fact]
    public void DeletePermanentlyRemovesFilesAndWholeFolders()
    {
        var file = MakeFile("a.txt");
        MakeFile("dir/sub/b.txt");

        Assert.True(_service.DeleteFileSystemEntry(file, DeleteOption.PermanentlyDelete));
        Assert.True(_service.DeleteFileSystemEntry(Path.Combine(_root, "dir"), DeleteOption.PermanentlyDelete));
        Assert.False(File.Exists(file));
        Assert.False(Directory.Exists(Path.Combine(_root, "dir")));
        Assert.False(_service.DeleteFileSystemEntry(file, DeleteOption.PermanentlyDelete));
        // Before the file manager screen sets its folder watcher, deleting still deletes.
        var bare = (IFileManagerService)RuntimeHelpers.GetUninitializedObject(_service.GetType());
        Assert.True(bare.DeleteFileSystemEntry(MakeFile("b.txt"), DeleteOption.PermanentlyDelete));
    }

    [Fact]
    public async Task IsArchiveTellsZipFilesFromOthers()
    {
        // Compressing shows the WPF progress window first, so only the step that writes the archive and its check of
        // the result run here, on a service with no folder watcher set yet.
        var plain = MakeFile("src/a.txt");
        var archive = Path.Combine(_root, "pack.zip");
        var bare = RuntimeHelpers.GetUninitializedObject(_service.GetType());
        var run = bare.GetType().GetMethod("TaskRunInternalAsync", BindingFlags.Instance | BindingFlags.NonPublic)!;
        await (Task)run.Invoke(bare, [new Func<Task>(() => Task.Run(() => ZipFile.CreateFromDirectory(Path.Combine(_root, "src"), archive)))])!;

        Assert.True(_service.IsArchive(archive));
        Assert.False(_service.IsArchive(plain));
        Assert.False(_service.IsArchive(Path.Combine(_root, "missing.zip")));
    }

    [Fact]
    public void SizesAddUpTheWholeTree()
    {
        var file = MakeFile("dir/a.bin", 1024 * 1024);
        MakeFile("dir/sub/b.bin", 512 * 1024);

        Assert.Equal(1.5, _service.GetFolderSizeInMb(Path.Combine(_root, "dir")));
        Assert.Equal(1.0, _service.GetFileSizeInMb(file));
        Assert.Equal(0, _service.GetFolderSizeInMb(Path.Combine(_root, "missing")));
    }
}
