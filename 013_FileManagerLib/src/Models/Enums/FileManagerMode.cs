/*
 * Names three modes a file manager view can run in.
 */
namespace FileManagerLib.Models.Enums;

public enum FileManagerMode
{
    FileManager,
    OpenDialog,
    SaveDialog,
}
