/*
 * A BaseContextMenu holding a nullable entry type and a mode set from the constructor.
 */
using CommonLib.Views;

using FileManagerLib.Models.Enums;

namespace FileManagerLib.Models;

internal class FileManagerContextMenu(FileManagerMode? mode) : BaseContextMenu
{
	public SystemEntryType? EntryType { get; set; }

	public FileManagerMode? Mode { get; set; } = mode;
}
