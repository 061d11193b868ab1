/*
 * Source-generated regex that captures non-empty text between double quotes in group 1.
 */
using System.Text.RegularExpressions;

internal static partial class StringRegEx
{
    [GeneratedRegex("\"([^\"]+)\"")]
    public static partial Regex GetQuoteTextRegex();
}
