using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Bookshelf;
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;

public sealed partial class FileImportMenuItem : CommonLib.ViewModels.AbstractBaseMenuItemViewModel
{
    private readonly INavigationService _navigationService;

    private readonly IFileManagerDialogService _fileManagerDialogservice;

    private readonly IDolphinBookshelfService _bookshelfService;

    /// <summary>
    /// These are matched case-insensitively against the result of Path.GetExtension, so entries
    /// must be written in that form.
    /// </summary>
    private readonly HashSet<string> _supportedExtensions = new HashSet<string>
    {
        StringDecoder.Decode(21331123),
        StringDecoder.Decode(21331128),
        StringDecoder.Decode(21331108),
        StringDecoder.Decode(21331281),
        StringDecoder.Decode(21331293)
    };

    public FileImportMenuItem(INavigationService navigationService, IFileManagerDialogService fileManagerDialogservice, IDolphinBookshelfService bookshelfService)
    {
        _navigationService = navigationService;
        _fileManagerDialogservice = fileManagerDialogservice;
        _bookshelfService = bookshelfService;
        Title = new ReadableString(UiStrings.ImportTitle);
    }

    public override async void TriggerItem()
    {
        var initialDirectory = GetInitialDirectory();
        var path = await ((IDialogService)_fileManagerDialogservice).ShowFilePickerDialog(initialDirectory, GetFileFilter(), 0, Title.DisplayString);
        // A cancelled picker returns null or empty. In that case nothing is logged and no folder
        // is saved.
        if (string.IsNullOrEmpty(path))
        {
            return;
        }

        NLogger.Info(StringDecoder.Decode(21331035) + path);
        // The folder is saved before any format check, so the next picker opens there even when
        // this file is rejected.
        SaveInitialDirectory(path);

        var extension = Path.GetExtension(path) ?? string.Empty;
        // This one extension is rejected early with its own unsupported-format message instead of
        // the invalid-book message.
        if (extension.Equals(StringDecoder.Decode(21331136), StringComparison.OrdinalIgnoreCase))
        {
            NLogger.Debug(StringDecoder.Decode(21331149));
            ((IDialogService)_fileManagerDialogservice).ShowGenericMessageBox(UiStrings.UnsupportedFileFormat);
            return;
        }

        // The extension test runs first, so IsValidBook is only asked about files with an accepted
        // extension.
        if (_supportedExtensions.Any(supported => supported.Equals(extension, StringComparison.OrdinalIgnoreCase)) && _bookshelfService.IsValidBook(path))
        {
            var parameters = new NavigationParameters();
            parameters.Add(StringDecoder.Decode(21318449), path);
            _navigationService.NavigateTo(typeof(ImportBookViewModel), parameters, null, NavigationType.NEW, default(RegionType));
            return;
        }

        NLogger.Info(StringDecoder.Decode(21331093));
        ((IDialogService)_fileManagerDialogservice).ShowGenericMessageBox(UiStrings.InvalidBookFile);
    }

    /// <summary>
    /// The folder a book was last imported from, or the documents folder.
    /// </summary>
    private static string GetInitialDirectory()
    {
        string lastUsedDirectory = VictorReader.Properties.Settings.GetInstance().LastUsedDirectory;
        return Directory.Exists(lastUsedDirectory) ? lastUsedDirectory : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
    }

    private static void SaveInitialDirectory(string path)
    {
        VictorReader.Properties.Settings.GetInstance().LastUsedDirectory = Path.GetDirectoryName(path);
        VictorReader.Properties.Settings.GetInstance().Save();
    }

    /// <summary>
    /// The book files the import takes, by their extensions.
    /// </summary>
    private string GetFileFilter() => $"{UiStrings.ImportTitle}|{string.Join(";", _supportedExtensions.Select(extension => "*" + extension))}";
}
