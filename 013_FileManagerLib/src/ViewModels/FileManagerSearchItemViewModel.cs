/*
 * Gives the file manager its own search item view model type. It passes the navigation service and
 * the file manager dialog service to SearchItemViewModel and adds no members of its own.
 */
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using FileManagerLib.Properties;
using FileManagerLib.Resources.Strings;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;

namespace FileManagerLib.ViewModels
{
    public class FileManagerSearchItemViewModel : SearchItemViewModel
    {
        public FileManagerSearchItemViewModel(INavigationService navigationService, IFileManagerDialogService dialogService) : base(navigationService, dialogService)
        {
        }
    }
}
