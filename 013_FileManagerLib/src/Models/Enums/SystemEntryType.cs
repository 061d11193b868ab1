/*
 * Entry kinds; None is zero, so it is the default value.
 */
namespace FileManagerLib.Models.Enums;

public enum SystemEntryType
{
    None,
    File,
    Directory,
    NewDirectory,
    RecycleBin,
    Drive,
    CloudDrive,
    Library,
    Site,
}
