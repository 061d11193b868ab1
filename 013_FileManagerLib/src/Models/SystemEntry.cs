using CommonLib.Models;

using FileManagerLib.Models.Enums;

using FileManagerLibResources = FileManagerLib.Resources.Strings.Strings;

namespace FileManagerLib.Models;

public class SystemEntry
{
	public SystemEntry(string name, string fullPath, SystemEntryType type, DateTime? lastModified = default)
	{
		Name = name;
		FullPath = fullPath;
		Extension = Path.GetExtension(fullPath);
		// A missing date becomes DateTime.MinValue, so such entries come first in an ascending
		// date sort.
		LastModified = lastModified ?? DateTime.MinValue;
		Type = type;

		// Folder labels are built from the FolderName format string; other entries use the plain
		// name.
		ReadableString = type == SystemEntryType.Directory || type == SystemEntryType.NewDirectory
			? new ReadableString(string.Format(FileManagerLibResources.FolderName, name))
			: new ReadableString(name);
	}

	/// <summary>
	/// An entry for a file or folder on disk, named and dated as the file system has it.
	/// </summary>
	public SystemEntry(FileSystemInfo info)
		: this(info.Name, info.FullName, info is DirectoryInfo ? SystemEntryType.Directory : SystemEntryType.File, info.LastWriteTime)
	{
	}

	public string Name { get; set; }

	public string FullPath { get; set; }

	public string Extension { get; set; }

	public DateTime LastModified { get; set; }

	public SystemEntryType Type { get; set; }

	public bool IsEntryFavorite { get; set; }

	public ReadableString ReadableString { get; set; }

	public long? TotalBytesSize { get; set; }

	/// <summary>
	/// A folder's files and subfolders, read from disk on each enumeration; other entries hold none.
	/// </summary>
	public IEnumerable<SystemEntry> Entries => Type == SystemEntryType.Directory
		? new DirectoryInfo(FullPath).EnumerateFileSystemInfos().Select(info => new SystemEntry(info))
		: Enumerable.Empty<SystemEntry>();

	/// <summary>
	/// The folder that holds this entry, or null at a root.
	/// </summary>
	public SystemEntry ParentSystemEntry => Path.GetDirectoryName(FullPath) is { Length: > 0 } parent
		? new SystemEntry(new DirectoryInfo(parent))
		: null;

	public bool IsNavigable => Type is
			SystemEntryType.Directory or
			SystemEntryType.Drive or
			SystemEntryType.Library or
			SystemEntryType.Site or
			SystemEntryType.RecycleBin;

	public static bool operator ==(SystemEntry a, SystemEntry b) => a.Name == b.Name && a.FullPath == b.FullPath && a.Type == b.Type;

	public static bool operator !=(SystemEntry a, SystemEntry b) => a.Name != b.Name || a.FullPath != b.FullPath || a.Type != b.Type;

	public override bool Equals(object obj) => obj is SystemEntry entry && entry == this;

	/// <summary>
	/// Equal entries share FullPath, so hashes agree; paths differing only in case share a hash but
	/// stay unequal.
	/// </summary>
	public override int GetHashCode() => FullPath?.ToLowerInvariant().GetHashCode() ?? 0;
}
