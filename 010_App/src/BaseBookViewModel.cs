using CommonLib.Models.Navigations.Regions;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Microsoft.Extensions.DependencyInjection;
using System;
using CommonLib.Services.Interfaces;
using CommonLib.Helpers;
using System.Windows;

/// <summary>
/// Base class for book screens. It starts with no book or issue, an empty title and path, and the
/// BokNavi format.
/// </summary>
public abstract class BaseBookViewModel : NavigationAwareViewModel
{
    #region Attribute

    /// <summary>
    /// File manager dialog.
    /// </summary>
    protected readonly IFileManagerDialogService fileManagerDialogService;

    /// <summary>
    /// The currently processed book/issue object.
    /// </summary>
    protected Book? CurrentBook;
    /// <summary>
    /// Both start null and nothing here sets them, so derived screens must check before use.
    /// </summary>
    protected Issue? CurrentIssue;

    protected string title;

    protected string path;

    /// <summary>
    /// the loading file format.
    /// </summary>
    public FileFormatType FileFormat;

    #endregion

    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    protected BaseBookViewModel(INavigationService presenterManager, IFileManagerDialogService fileManagerDialogService) : base(presenterManager)
    {
        this.fileManagerDialogService = fileManagerDialogService;
        // Title and path start empty rather than null, so they can be read before a book is
        // loaded.
        title = string.Empty;
        path = string.Empty;
        // BokNavi stays the format unless a derived screen sets another.
        FileFormat = FileFormatType.BokNavi;
    }

    #endregion

    /// <summary>
    /// The title of the book open on screen, which the program's window takes as its own; empty
    /// once the book closes.
    /// </summary>
    public static void SetActiveBookTitle(string bookTitle)
    {
        DispatcherHelper.Dispatcher.Invoke(() =>
        {
            if (Application.Current?.MainWindow != null)
            {
                Application.Current.MainWindow.Title = bookTitle;
            }
        });
    }

    protected static void SetTitle(string bookTitle) => SetActiveBookTitle(bookTitle);
}
