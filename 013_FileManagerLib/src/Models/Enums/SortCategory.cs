/*
 * Lists the fields by which entries can be sorted, name first.
 */
namespace FileManagerLib.Models.Enums;

public enum SortCategory
{
    Name,
    DateModified,
    ExtensionType
}
