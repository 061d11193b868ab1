/*
 * Lists two ways a delete can be done: recycle bin or permanent.
 */
namespace FileManagerLib.Models.Enums;

public enum DeleteOption
{
    MoveToRecycleBin,
    PermanentlyDelete,
}
