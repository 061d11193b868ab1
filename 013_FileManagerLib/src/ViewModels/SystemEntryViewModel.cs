/*
 * Wraps one file-system entry for a menu list and drives renaming it in place, with an editable
 * name, validation, conflict prompts and a lazily loaded icon. The edited name lives in
 * TextBoxContent, and the checks, the dialogs and RenameEntry all join it to the entry's current
 * parent directory. A caller sets TextBoxContent, may call IsExtensionDifferent or
 * IsSameNameInDirectory and the matching dialog, then calls RenameEntry, which updates Entry only
 * when the move succeeds. LoadIconImage loads on a worker thread and drops its result if Dispose
 * ran meanwhile. Equality and hashing follow the wrapped Entry.
 */
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using CommonLib.Utils;
using CommonLib.ViewModels;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;
using FileManagerLib.Services.Interface;
using FileManagerLib.Resources.Strings;
using System;
using System.Media;
using System.Text.RegularExpressions;
using Zaltaria.NLogger;

namespace FileManagerLib.ViewModels
{
    public class SystemEntryViewModel : AbstractBaseMenuItemViewModel, IDisposable
    {
        #region Field
        private const string NLOG_CATEGORY = nameof(SystemEntryViewModel);
        private readonly IFileManagerService _fileManagerService;
        private readonly IFileManagerDialogService _dialogService;
        /// <summary>
        /// Matches any of the characters Windows forbids in file names; a name with no separator
        /// cannot move the entry to another folder on rename.
        /// </summary>
        private readonly Regex _invalidCharactersRegex = new Regex(@"[\\/:*?""<>|]", RegexOptions.Compiled);

        /// <summary>
        /// Set by Dispose and passed by ref to GetEntryIcon, so the icon loader works with this
        /// field itself rather than a copy taken at call time.
        /// </summary>
        private bool _disposedValue;
        private bool _isCut;
        DelegateCommand _renameCommand;
        private string _textBoxContent;
        private SystemEntry _entry;
        private ImageSource _iconImage;
        #endregion Field


        #region Property
        public DelegateCommand RenameCommand
        {
            get { return _renameCommand; }
            set { _renameCommand = value; }
        }
        public bool IsCut
        {
            get { return _isCut; }
            set
            {
                _isCut = value;
                OnPropertyChanged(nameof(IsCut));
            }
        }

        public string TextBoxContent
        {
            get { return _textBoxContent; }
            set
            {
                if (_textBoxContent != value)
                {
                    // A rejected value is not stored and raises no change notification, so the
                    // field keeps its last accepted name: "b.txt" is stored, "a/b.txt" beeps,
                    // shows the error and leaves the old name.
                    if (_invalidCharactersRegex.IsMatch(value))
                    {
                        NLogger.Debug("Invalid characters found in: " + value, NLOG_CATEGORY);
                        SystemSounds.Beep.Play();
                        _dialogService.ShowGenericMessageBox(Strings.ErrorIllegalChar);
                    }
                    else
                    {
                        _textBoxContent = value;
                        OnPropertyChanged(nameof(TextBoxContent));
                    }
                }
            }
        }

        public SystemEntry Entry
        {
            get { return _entry; }
            set
            {
                _entry = value;
                OnPropertyChanged(nameof(Entry));
            }
        }

        public ImageSource IconImage
        {
            get => _iconImage;
            set
            {
                RaiseAndSetIfChanged(ref _iconImage, value);
            }
        }
        #endregion

        #region Methods
        #region Constructors

        public SystemEntryViewModel(SystemEntry entry, IFileManagerService fileManagerService, IFileManagerDialogService dialogService, ImageSource icon = null)
        {
            _entry = entry;
            IconImage = icon;
            // The title text comes from the entry, and its display string seeds the editable name.
            Title = _entry.ReadableString;

            // Written to the field directly, so the initial name skips the regex check and raises
            // no notification.
            _textBoxContent = Title.DisplayString;
            _fileManagerService = fileManagerService;
            _dialogService = dialogService;
        }


        #endregion

        #region Public

        public override void TriggerItem()
        {
            // Only files are opened; directories and every other type do nothing here.
            if (_entry.Type == SystemEntryType.File)
            {
                _fileManagerService.OpenFile(_entry);
            }
        }

        /// <summary>
        /// It tries to Rename the Entry and returns whether the operation was successful
        /// </summary>
        /// <returns></returns>
        public bool RenameEntry()
        {
            string parentFullPath = Path.GetDirectoryName(_entry.FullPath);
            // The entry stays in its folder, for example "C:\docs\a.txt" with TextBoxContent
            // "b.txt" gives "C:\docs\b.txt".
            string newFullPath = Path.Combine(parentFullPath, TextBoxContent);

            switch (_entry.Type)
            {
                case SystemEntryType.File:

                    try
                    {
                        _fileManagerService.MoveFile(_entry.FullPath, newFullPath);
                    }
                    catch(Exception e)
                    {
                        NLogger.Error("ERROR in renaming File: " + _entry.FullPath + " into " + newFullPath, e, NLOG_CATEGORY);
                        _dialogService.ShowGenericMessageBox(Strings.ErrorRenameFile);
                        return false;
                    }

                    break;

                case SystemEntryType.Directory:
                    try
                    {
                        _fileManagerService.MoveDirectory(_entry.FullPath, newFullPath);
                    }
                    catch(Exception e)
                    {
                        NLogger.Error("ERROR in renaming Directory: " + _entry.FullPath + " into " + newFullPath, e, NLOG_CATEGORY);

                        _dialogService.ShowGenericMessageBox(Strings.ErrorRenameDirectory);
                        return false;
                    }
                   

                    break;
                // Types other than File and Directory throw rather than returning false.
                default:
                    throw new InvalidOperationException("RenameElement: It's not a file or a Directory");
            }

            // Reached only after a successful move; the fields are set on the same object, so the
            // Entry setter and its notification do not run.
            _entry.FullPath = newFullPath;
            _entry.Name = Path.GetFileName(newFullPath);
            return true;
        }

        /// <summary>
        /// It checks if the extension of the entry is different than the one we are trying to set
        /// </summary>
        public bool IsExtensionDifferent()
        {
            string parentFullPath = Path.GetDirectoryName(_entry.FullPath);
            string newPath = Path.Combine(parentFullPath, TextBoxContent);

            string currentExtension = Path.GetExtension(_entry.FullPath);//From the current name of the entry
            string newExtension = Path.GetExtension(newPath);

            // Case is ignored, so "a.TXT" to "a.txt" counts as unchanged, while "a" to "a.txt"
            // compares "" with ".txt" and counts as different.
            return !newExtension.Equals(currentExtension, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks if a file of the same name across the same directory
        /// </summary>
        public bool IsSameNameInDirectory()
        {
            string parentFullPath = Path.GetDirectoryName(_entry.FullPath);
            string newPath = Path.Combine(parentFullPath, TextBoxContent);
            // The file flag is passed along with the path because the same check serves files and
            // directories.
            return _fileManagerService.AlreadyExistsInDirectory(newPath, IsEntryAFile());
        }
          public bool IsEntryAFile() //little useless method for readability	
        {
            return _entry.Type == SystemEntryType.File;
        }

        /// <summary>
        /// It shows a Yes/No Message Box to warn the User that its going to change the extension
        /// We return the result of the Message Box: if the user has confirmed or not
        /// </summary>
        /// <param name="changingNameAction"></param>
        public bool ShowFileExtensionWarning(Action changingNameAction, Action cancelAction)
        {
            var fileExtensionMessage = Strings.FileExtensionChangeMessage;
            var fileExtensionTitle = Strings.FileExtensionWarningTitle;
            return _dialogService.ShowYesNoDialog(fileExtensionMessage, fileExtensionTitle, changingNameAction, cancelAction, MessageBoxImage.Warning);
        }


        /// <summary>
        /// We show a message box with "Yes" and "No" to inform the user of a possible duplication
        /// </summary>
        /// <param name="changingNameAction"></param>
        /// <param name="cancelAction"></param>
        /// <returns></returns>
        public bool ShowSameNameYesNoMessageBox(Action changingNameAction, Action cancelAction)
        {
            string parentFullPath = Path.GetDirectoryName(_entry.FullPath);
            string newPath = Path.Combine(parentFullPath, TextBoxContent);
            // The alternative name is worked out before the dialog opens, from the same
            // parent-plus-TextBoxContent path.
            var duplicateName = _fileManagerService.GetDuplicateNameForRename(newPath, IsEntryAFile());
            //Yes, we save the change action and nameDuplication
            Action nameDuplication = () =>
            {
                // Written to the field, bypassing the setter's check and notification, then
                // changingNameAction runs with the replacement name already in place.
                _textBoxContent = duplicateName;
                changingNameAction();//Finish saving the name content
            };

            // The type name is lowercased, so SystemEntryType.File appears as "file" and Directory
            // as "directory".
            string message = string.Format(Strings.SameNameMessage, Entry.Name, duplicateName, Entry.Type.ToString().ToLower());
            var title = string.Format(Strings.SameNameTitle, Entry.Type.ToString().ToLower());


            return _dialogService.ShowYesNoDialog(message, title, nameDuplication, cancelAction);
        }

        /// <summary>
        /// It asynchronously returns an ImageSource for the current SystemEntry or
        /// null in case of an error
        /// </summary>
        /// <returns></returns>
        public async Task<ImageSource> LoadIconImage()
        {
            // Entries of type None get no icon.
            if (_entry.Type == SystemEntryType.None)//Back Arrow
            {
                return null;
            }

            // A cached icon is returned at once; an icon loaded below is only returned, not stored
            // in IconImage.
            if (IconImage != null)
                return IconImage;

            //Task
            ImageSource icon = null;
            await Task.Run(() =>
            {
                try
                {
                    icon = _fileManagerService.GetEntryIcon(Entry.FullPath, ref _disposedValue);
                    //Lazy Image's loading could take long, therefore we need to check whenever the task is done to see if the operation is cancelled too
                    if (_disposedValue)
                    {
                        icon = null;
                        return;
                    }
                    // Freezing lets a WPF image built on this worker thread be used from the UI
                    // thread; any exception is logged and leaves icon null.
                    if (icon?.CanFreeze ?? false)
                        icon.Freeze();
                }
                catch (Exception ex)
                {
                    NLogger.Error("ERROR when loading image for: " + Entry.FullPath, ex, NLOG_CATEGORY);
                }
            });
            return icon;
        }

        #endregion
        #region Public static
        public static bool operator ==(SystemEntryViewModel a, SystemEntryViewModel b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a is null || b is null)
            {
                return false;
            }
            // Two view models are equal when SystemEntry's own == says their entries are equal, so
            // separate wrappers of the same entry compare equal.
            return a.Entry == b.Entry;
        }

        public static bool operator !=(SystemEntryViewModel a, SystemEntryViewModel b)
        {
            return !(a == b);
        }
        #endregion Public static

        public override bool Equals(object obj)
        {
            // Delegates to ==, so Equals and the operators agree.
            return obj is SystemEntryViewModel model && model == this;
        }

        public override int GetHashCode()
        {
            // Hashes by Entry, giving 0 when Entry is null.
            return Entry?.GetHashCode() ?? default;
        }


        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #region Private
        private void Dispose(bool disposing)
        {
            // Repeat calls do nothing; setting the flag also makes any pending LoadIconImage
            // discard its result.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    // dispose managed state (managed objects)
                    RenameCommand = null;
                }
                _disposedValue = true;
            }
        }
        #endregion Private
        #endregion
    }
}
