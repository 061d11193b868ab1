/*
 * Shows the file manager's own Save As, Open and Yes/No dialogs through the base
 * DialogService.ShowDialog. Each method fills NavigationParameters with the dialog's settings and
 * an Action callback. The callback writes the user's answer into a local variable, and the method
 * reads that local after ShowDialog returns. If the callback never ran, the local keeps its
 * initial value.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using CommonLib.Models;
using CommonLib.Resources;
using CommonLib.Services;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using FileManagerLib.ViewModels;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;
using FileManagerLib.Services.Interface;

namespace FileManagerLib.Services
{
    public class FileManagerDialogService(Func<Type, AbstractBaseViewModel> viewModelFactory, INavigationService navigationService) : DialogService(viewModelFactory, navigationService), IFileManagerDialogService
    {
        public FileFilterItem FileFilterItem { get; set; }

        public override string ShowSaveFileDialog(string origin, string defaultName, string filter, int filterIndex = 0)
        {
            // This stays empty unless the dialog reports a path, so a dialog closed without
            // choosing returns "".
            var res = string.Empty;
            var viewModelType = typeof(OpenSaveAsDialogViewModel);
            var title = strings.SaveAs;
            NavigationParameters parameters = [];
            parameters.Add(OpenSaveAsDialogViewModel.GetPathParam, new Action<string>(filePath => res = filePath));
            parameters.Add(OpenSaveAsDialogViewModel.DefaultFolderParam, origin);
            parameters.Add(OpenSaveAsDialogViewModel.FileManagerModeParam, FileManagerMode.SaveDialog);
            parameters.Add(OpenSaveAsDialogViewModel.FileFilterParam, filter);
            parameters.Add(OpenSaveAsDialogViewModel.FileFilterIndexParam, filterIndex);
            parameters.Add(OpenSaveAsDialogViewModel.FileNameParam, defaultName);
            // The title comes from the shared strings resources.
            this.ShowDialog(viewModelType, title, parameters);
            return res;
        }

        /// <summary>
        /// The title falls back to the localized "Open" string only when it is null. An empty title
        /// is kept as it is.
        /// </summary>
        public override Task<string> ShowFilePickerDialog(string origin, string filter, int filterIndex = 0, string title = null)
        {
            var res = string.Empty;
            var viewModelType = typeof(OpenSaveAsDialogViewModel);
            title ??= strings.Open;
            NavigationParameters parameters = [];
            parameters.Add(OpenSaveAsDialogViewModel.GetPathParam, new Action<string>(filePath => res = filePath));
            parameters.Add(OpenSaveAsDialogViewModel.DefaultFolderParam, origin);
            parameters.Add(OpenSaveAsDialogViewModel.FileManagerModeParam, FileManagerMode.OpenDialog);
            parameters.Add(OpenSaveAsDialogViewModel.FileFilterParam, filter);
            this.ShowDialog(viewModelType, title, parameters);
            // The dialog has already closed by this point, so the result is returned as a task
            // that is already complete.
            return Task.FromResult(res);
        }

        public override bool ShowYesNoDialog(string message, string title, Action? onYes = null, Action? onNo = null, MessageBoxImage image = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.Yes)
        {
            // Only Yes or No may be the preselected answer.
            if (defaultResult != MessageBoxResult.Yes && defaultResult != MessageBoxResult.No)
            {
                throw new ArgumentException($"Default result must be {nameof(MessageBoxResult.Yes)} or {nameof(MessageBoxResult.No)}", nameof(defaultResult));
            }

            // The local starts as Yes, so if the callback is never invoked, the answer counts as
            // Yes and onYes runs.
            var res = MessageBoxResult.Yes;

            var viewModelType = typeof(YesNoDialogViewModel);
            NavigationParameters parameters = [];
            parameters.Add(YesNoDialogViewModel.MessageParam, message);
            parameters.Add(YesNoDialogViewModel.TitleParam, title);
            parameters.Add(YesNoDialogViewModel.MessageBoxImageParam, image);
            parameters.Add(YesNoDialogViewModel.MessageBoxDefaultResult, defaultResult);
            parameters.Add(YesNoDialogViewModel.GetMessageBoxResultParam, new Action<MessageBoxResult>(result => res = result));
            // The window sizes itself to its content and opens centred on its owner.
            this.ShowDialog(viewModelType, title, parameters, SizeToContent.WidthAndHeight, WindowStartupLocation.CenterOwner);

            if (res == MessageBoxResult.Yes)
            {
                onYes?.Invoke();
                return true;
            }
            // Any result other than Yes or No calls neither callback, and the method still returns
            // false.
            if (res == MessageBoxResult.No)
            {
                onNo?.Invoke();
            }
            return false;
        }

    }
}
