/*
 * A BaseContextMenu that adds an eject flag and an entry type.
 */
using CommonLib.Views;

using FileManagerLib.Models.Enums;

namespace FileManagerLib.Models;

internal class DriveManagerContextMenu : BaseContextMenu
{
	public bool AllowEjecting { get; set; }

	public SystemEntryType EntryType { get; set; }
}
