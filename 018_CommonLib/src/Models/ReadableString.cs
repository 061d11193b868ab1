/*
 * Pairs the text shown on screen with the TtsString variant. A source string containing the
 * separator is split into the display part before it and the TtsString part after it, e.g. "5
 * min║five minutes"; otherwise both get the whole string.
 */
using System.Diagnostics.CodeAnalysis;

namespace CommonLib.Models;
public class ReadableString
{
    public const char Separator = '║';
    public ReadableString(string sourceString)
    {
        if (sourceString.Contains(Separator)) 
        {
            // With more than one separator, parts after the second are dropped.
            string[] result = sourceString.Split(Separator);
            DisplayString = result[0];
            TtsString = result[1];
            return;
        }

        DisplayString = TtsString = sourceString;
    }

    public ReadableString(string displayString, string ttsString)
    {
        DisplayString = displayString;
        TtsString = ttsString;
    }

    public string? DisplayString { get; set; }
    public string? TtsString { get; set; }

    [return: NotNullIfNotNull(nameof(value))]
    public static implicit operator ReadableString?(string? value)
        => value == null ? null : new ReadableString(value);

}
