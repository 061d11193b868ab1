using System.Windows;
using System.Windows.Media;
using CommonLib.Extensions;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;

namespace CommonLib.ViewModels;

/// <summary>
/// Generic dialog view model. Displays a configurable message in a modal dialog.
/// Can be used as-is without inheritance, or subclassed for a specific use.
/// </summary>
public class GenericDialogViewModel : AbstractBaseViewModel, INavigationAware
{
    /// <summary>
    /// Navigation parameter key for the dialog window title text.
    /// </summary>
    public const string TitleParam = "title-param";
    /// <summary>
    /// Navigation parameter key for the message text content.
    /// </summary>
    public const string MessageParam = "message-param";
    /// <summary>
    /// Navigation parameter key for the icon displayed alongside the message.
    /// </summary>
    public const string MessageBoxImageParam = "message-box-image-param";

    /// <summary>
    /// Gets the command triggered when the OK button is pressed.
    /// Closes the dialog.
    /// </summary>
    public DelegateCommand OkButtonCommand { get; set; }

    /// <summary>
    /// The image displayed alongside the message content.
    /// </summary>
    private ImageSource? _messageImage;

    /// <summary>
    /// Gets or sets the image displayed alongside the message content. Notifies on change.
    /// </summary>
    public ImageSource? MessageImage
    {
        get => _messageImage;
        set => RaiseAndSetIfChanged(ref _messageImage, value);
    }

    /// <summary>
    /// The message text displayed in the dialog body.
    /// </summary>
    private string _message;

    /// <summary>
    /// Gets or sets the message text displayed in the dialog. Notifies on change.
    /// </summary>
    public string Message
    {
        get => _message;
        set => RaiseAndSetIfChanged(ref _message, value);
    }

    /// <summary>
    /// Has no public property. It is used only as the argument to CloseDialog when OK is pressed.
    /// </summary>
    private string _title;

    /// <summary>
    /// Initializes the dialog view model with required services.
    /// </summary>
    public GenericDialogViewModel(IDialogService dialogService)
    {
        // Defaults apply when a navigation parameter is missing: no icon, an empty message and an
        // empty title.
        _messageImage = null;
        _message = string.Empty;
        _title = string.Empty;

        OkButtonCommand = new DelegateCommand(() =>
        {
            // Reads _title when OK is pressed, so the value set in OnNavigatedTo is the one
            // passed.
            dialogService.CloseDialog(_title);
        });
    }

    /// <summary>
    /// Called when the dialog is navigated to. Reads the title, message, and icon from navigation parameters.
    /// </summary>
    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // A missing, null or empty value keeps the current one. When there are no parameters at
        // all, all three checks are skipped.
        if (navigationContext.NavigationParameters?.TryGetValue(TitleParam, out string? title) == true
            && !string.IsNullOrEmpty(title))
        {
            // Assigned to the field directly, so no change notification is raised.
            _title = title;
        }

        if (navigationContext.NavigationParameters?.TryGetValue(MessageParam, out string? message) == true
            && !string.IsNullOrEmpty(message))
        {
            // Goes through the property so the view is notified.
            Message = message;
        }

        // None is treated like no icon, so MessageImage keeps its previous value.
        if (navigationContext.NavigationParameters?.TryGetValue(MessageBoxImageParam, out MessageBoxImage? messageBoxImage) == true
            && messageBoxImage is not null and not MessageBoxImage.None)
        {
            var icon = IconLocator.MessageBoxImageToIcon(messageBoxImage.Value);
            // If no icon is found for the image type, MessageImage is set to null.
            MessageImage = icon?.ToImageSource();
        }
    }

    /// <summary>
    /// Called when navigating away from the dialog window.
    /// </summary>
    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }
}
