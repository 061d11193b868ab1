using CommonLib.Services.Interfaces;

namespace FileManagerLib.Services.Interface;

/// <summary>
/// <para>Interface for the dialog service for application with dialogs that needs to set a parent dialog.</para>
/// <para>This interface is used to abstract the dialog service away from a concrete implementation to increase testability.</para>
/// </summary>
public interface IOfficeDialogService : IFileManagerDialogService, IDialogService
{
    /// <summary>
    /// <para>The handle for the parent window of a dialog</para>
    /// </summary>
    IntPtr ParentWindowHandle { get; set; }

    /// <summary>
    /// <para>Returns the window handle for the dialog window that was opened last or DesktopWindow.</para>
    /// </summary>
    IntPtr? GetLastDialogWindowHandle();
}
