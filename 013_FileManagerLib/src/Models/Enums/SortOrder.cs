/*
 * Values start at 3, so default(SortOrder), zero, matches no member.
 */
namespace FileManagerLib.Models.Enums;

public enum SortOrder
{
    Ascending = 3,
    Descending = 4,
}
