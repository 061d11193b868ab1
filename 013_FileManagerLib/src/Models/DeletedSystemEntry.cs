/*
 * Extends SystemEntry with an OriginalPath string; the constructor passes the other four values to
 * the base unchanged.
 */
using FileManagerLib.Models.Enums;

namespace FileManagerLib.Models;

public class DeletedSystemEntry : SystemEntry
{
	public DeletedSystemEntry(string name, string fullPath, SystemEntryType type, DateTime? lastModified, string originalPath)
		: base(name, fullPath, type, lastModified)
		=> OriginalPath = originalPath;

	public string OriginalPath { get; set; }
}
