/*
 * Represents a menu entry for a file, folder or application, holding its path, icon path, kind,
 * attributes and optional children. The file-system constructor collapses a folder that holds
 * exactly one file into that file. Any other folder becomes a Folder item whose children are its
 * non-hidden files. The display name comes from the Windows Shell, falling back to the file name.
 * Equality and hashing use the path case-insensitively, so duplicates collapse in sets and
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonLib.Models;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using PowerMenu;

public sealed class ShellItem : TextHolder
{
    private string sourceFileName;
    private string iconPath;
    private AppItemKind? kind;
    private FileAttributes fileAttributes;
    /// <summary>
    /// Defaults to empty, so files and applications report no children.
    /// </summary>
    public IEnumerable<ShellItem> Children = Array.Empty<ShellItem>();

    public ShellItem()
    {
    }

    public ShellItem(FileSystemInfo fileSystemInfo)
    {
        var fileIsDirectory = false;
        if (fileSystemInfo is DirectoryInfo directoryInfo)
        {
            // Only the folder's direct files count, and subfolders are ignored. The count includes
            // hidden files, so a folder with one visible and one hidden file still becomes a
            // Folder with one child.
            var files = directoryInfo.GetFiles();
            if (files.Length == 1)
                fileSystemInfo = files.First();
            else
            {
                // Select is deferred, so child items are built anew each time Children is
                // enumerated.
                Children = files
                    .Where(item => (item.Attributes & System.IO.FileAttributes.Hidden) != System.IO.FileAttributes.Hidden)
                    .Select(item => new ShellItem(item));
                fileIsDirectory = true;
            }
        }

        // Uses the single file's path when the folder was collapsed.
        SourceFileName(fileSystemInfo.FullName);
        IconPath(fileSystemInfo.FullName);
        FileAttributes(fileSystemInfo.Attributes);
        try
        {
            // Shell parsing can throw for paths it cannot resolve, which leads to the fallback
            // below.
            using var shellObject = ShellObject.FromParsingName(SourceFileName());
            Name = shellObject.Name;
        }
        catch (Exception)
        {
            // For example, a path ending in "Notes.lnk" gives the name "Notes".
            Name = Path.GetFileNameWithoutExtension(SourceFileName());
        }

        Kind(fileIsDirectory ? AppItemKind.Folder : AppItemKind.File);
    }

    /// <summary>
    /// For entries without a file-system source: the name and icon are supplied directly, and the
    /// kind defaults to Application.
    /// </summary>
    public ShellItem(string sourceFileName, string name, string iconPath,
        AppItemKind? kind = AppItemKind.Application)
    {
        SourceFileName(sourceFileName);
        Name = name;
        IconPath(iconPath);
        Kind(kind);
    }

    /// <summary>
    /// A directory path given here is wrapped as a FileInfo, so it never takes the folder branch.
    /// </summary>
    public ShellItem(string sourceFileName) : this(new FileInfo(sourceFileName))
    {
    }

    public string IconPath()
    {
        return iconPath;
    }

    public void IconPath(string value)
    {
        iconPath = value;
    }

    public string SourceFileName()
    {
        return sourceFileName;
    }

    public void SourceFileName(string value)
    {
        sourceFileName = value;
    }

    public AppItemKind? Kind()
    {
        return kind;
    }

    private void Kind(AppItemKind? value)
    {
        kind = value;
    }

    public FileAttributes FileAttributes()
    {
        return fileAttributes;
    }

    public void FileAttributes(FileAttributes value)
    {
        fileAttributes = value;
    }

    /// <summary>
    /// Files and folders are checked on disk by their path; Store apps and other kinds are not.
    /// </summary>
    public PinnedPathKind GetPathKind()
    {
        return Kind() switch
        {
            AppItemKind.File => PinnedPathKind.File,
            AppItemKind.Folder => PinnedPathKind.Directory,
            _ => PinnedPathKind.Other,
        };
    }

    public bool HasChildren()
    {
        return Children.Any();
    }

    public override ReadableString GetReadableText()
    {
        // Folders are shown through a localized format string that wraps the name.
        if (HasChildren()) return new ReadableString(string.Format(StatusResources.LocalizedText12(), Name));
        return new ReadableString(Name);
    }

    public static bool operator !=(ShellItem left, ShellItem right)
    {
        return !(left == right);
    }

    public static bool operator ==(ShellItem left, ShellItem right)
    {
        // Also covers both operands being null.
        if (ReferenceEquals(left, right)) return true;
        if (left is null || right is null) return false;
        return left.Equals(right);
    }

    public override bool Equals(object? obj)
    {
        return obj is ShellItem other && string.Equals(SourceFileName(), other.SourceFileName(),
            StringComparison.OrdinalIgnoreCase);
    }

    public override int GetHashCode()
    {
        // Lowercasing keeps the hash consistent with case-insensitive equality, and a null path
        // hashes to 0.
        return SourceFileName()?.ToLowerInvariant().GetHashCode() ?? 0;
    }
}
