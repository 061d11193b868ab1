using CommonLib.Services.Interfaces;
using FileManagerLib.Models;

namespace FileManagerLib.Services.Interface;

/// <summary>
/// <para>Interface for the dialog service.</para>
/// <para>This interface is used to abstract the dialog service away from a concrete implementation to increase testability.</para>
/// </summary>
public interface IFileManagerDialogService : IDialogService
{
    /// <summary>
    /// Selects the first file filter item, or the list item at the defined index of the file filter list.
    /// </summary>
    public FileFilterItem FileFilterItem { get; set; }
}
