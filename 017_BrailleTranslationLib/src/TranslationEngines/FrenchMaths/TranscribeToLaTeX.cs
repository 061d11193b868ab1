/*
 * Rewrites lines of Unicode braille text into an output notation using substitution tables,
 * bracket-group extraction and regex rewrites around operators. ParseBrailleLine drives one line.
 * AjouterParentheses frames the line and applies the tables, and GetBracketGroups then recursively
 * cuts innermost bracket groups into the shared _bracketsGroups array, leaving numbered markers
 * behind. RetirerParentheses cleans the stored groups, and ConvertLineInBrailleMathematique
 * rewrites each group from the highest slot down and then splices the groups back in through their
 * markers. _stackCount carries the top slot index between these steps and must be 0 when a line
 * starts; the normal path and both handled failures of ParseBrailleLine leave it at 0, so calls on
 * one instance must not interleave. VerifierLigneCasParticulier chooses between one line and two
 * multi-line layouts, which split their input on spaces and parse each piece.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using BrailleTranslationLib.TranslationEngines.FrenchMaths.TableProperties;
using LicensingLib;

namespace BrailleTranslationLib.TranslationEngines.FrenchMaths;

/// <summary>
/// Keeps per-line working state in two fields. The state survives between calls, so reusing one
/// instance across lines depends on each ParseBrailleLine run leaving _stackCount at 0.
/// </summary>
public class TranscribeToLaTeX
{
    /// <summary>
    /// Index of the current slot in _bracketsGroups. GetBracketGroups raises it by one per
    /// extracted group, so afterwards it points at the slot holding the remaining outer text.
    /// ConvertLineInBrailleMathematique counts it down to -1 and then clamps it back to 0.
    /// </summary>
    private int _stackCount;

    /// <summary>
    /// Slot k holds the text of group k, with any inner groups already replaced by their markers.
    /// The array has a fixed size of 100 and is never cleared, so slots above the current line's
    /// count can still hold text from earlier lines. A line needing more slots throws
    /// IndexOutOfRangeException inside GetBracketGroups, and ParseBrailleLine answers that with its
    /// fallback string.
    /// </summary>
    private readonly string[] _bracketsGroups = new string[100];

    /// <summary>
    /// Maps the input one character at a time. For each character it searches the table linearly
    /// and appends the value of the first entry whose key equals that character. Characters with no
    /// entry are dropped, so an empty or fully unmatched input gives an empty string. The cost is
    /// input length times table size.
    /// </summary>
    public string ConvertUnicode(string unicodeBraille)
    {
        var sb = new StringBuilder();

        foreach (var c in unicodeBraille)
        {
            foreach (var x in TableUnicode.unicodeList)
            {
                if (x.Key == c)
                {
                    sb.Append(x.Value);
                    // Stopping at the first hit means a later entry with the same key never
                    // applies.
                    break;
                }
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Applies every pair of the list in list order over the whole string, and string.Replace
    /// changes every ordinal occurrence. Each step sees the output of the earlier ones, so an
    /// earlier entry can consume text that a later key would otherwise have matched.
    /// </summary>
    private string ReplaceList(string unicodeBraille, List<UnicodeKeysList> list)
    {
        string newString = new StringBuilder(unicodeBraille).ToString();
        foreach (var x in list)
        {
            // An empty key (TableBraille1Caractere has two) replaces nothing; string.Replace throws on it.
            if (x.Key.Length == 0)
                continue;
            newString = newString.Replace(x.Key, x.Value);
        }

        return newString;
    }

    /// <summary>
    /// Swaps two operator strings for substitute strings. If either operator appears, each match of
    /// a Constants pattern is examined. When the match contains the second operator, every
    /// occurrence of that operator anywhere in s, not only inside the match, is replaced; otherwise
    /// the same is done for the first operator. RetirerParentheses later maps the second substitute
    /// back to its operator, but maps the first substitute to a different Constants string.
    /// </summary>
    private string RemoveFirstOperatorOfLigne(string s)
    {
        if (s.Contains(Constants.GetString(1572446423)) ||
            s.Contains(Constants.GetString(1572446371)))
        {
            var substr_regex = Constants.GetString(1572441594);
            MatchCollection matches = new Regex(substr_regex).Matches(s);
            foreach (Match match in matches)
            {
                GroupCollection groups = match.Groups;
                string groupNoValide = groups[0].Value;
                // The second operator is tested first, so a match holding both only triggers that
                // replacement in this pass; a later match can still trigger the other one.
                if (groupNoValide.Contains(Constants.GetString(1572446371)))
                {
                    // Regex.Replace reads the Constants string as a pattern, so any regex
                    // metacharacters in it take their regex meaning.
                    s = Regex.Replace(s, Constants.GetString(1572446371),
                        Constants.GetString(1572441480));
                }
                else if (groupNoValide.Contains(Constants.GetString(1572446423)))
                {
                    s = Regex.Replace(s, Constants.GetString(1572446423),
                        Constants.GetString(1572441495));
                }
            }
        }

        return s;
    }

    /// <summary>
    /// Prepares one line for grouping: it puts an opening Constants string before the text and a
    /// closing one after it, swaps the operator strings, and then runs the substitution tables.
    /// </summary>
    public string AjouterParentheses(string s)
    {
        string m = s;
        m = Constants.GetString(1572441191) + m;
        m += Constants.GetString(1572441214);

        // Runs before the tables, so the operator strings are matched in the form they have in the
        // input.
        m = RemoveFirstOperatorOfLigne(m);

        // The tables run in this order, each on the previous table's result, so an entry in an
        // earlier table wins over an overlapping key in a later one. Reordering these calls
        // changes the output.
        m = ReplaceList(m, TableBraille4Caractere.unicodeList);
        m = ReplaceList(m, TableBraille3Caractere.unicodeList);
        m = ReplaceList(m, TableBraille2Caractere.unicodeList);
        m = ReplaceList(m, TableBraille1Caractere.unicodeList);
        m = ReplaceList(m, TableBraille2.unicodeList);

        return m;
    }

    /// <summary>
    /// Counts every occurrence of c, including those next to '&amp;' that the bracket scanners
    /// skip; returns zero for an empty string.
    /// </summary>
    private int GetCharCountInString(string s, char c)
    {
        int length = s.Length;
        int countChar = 0;
        {
            for (int i = 0; i < length; i++)
            {
                if (s[i] == c)
                {
                    countChar++;
                }
            }
        }
        return countChar;
    }

    /// <summary>
    /// Removes surplus closing braces, and only acts when s has more '}' than '{'. It scans left to
    /// right, keeping a depth count of '{' not followed by '&amp;', and records each '}' not
    /// preceded by '&amp;' that arrives at depth 0. Example: in 'ab}{c}' the '}' at index 2 comes
    /// at depth 0 and is recorded, while the one at index 5 closes the '{' at index 3. The rebuild
    /// then puts a Constants string where each recorded brace was.
    /// </summary>
    private string RetirerAccoladeInBracket(string s)
    {
        int i;
        int count = 0;
        int[] accoladeToFind;
        int countForCrochetIndex;
        StringBuilder newString;
        int countAccoladeFound = 0;
        countForCrochetIndex = 0;
        int openBracketCount = GetCharCountInString(s, '{');
        int closeBracketCount = GetCharCountInString(s, '}');
        if (closeBracketCount > openBracketCount)
        {
            int arraySize = closeBracketCount - openBracketCount;
            accoladeToFind = new int[arraySize];

            // arraySize does not change inside the loop, so the scan always runs over the whole
            // string.
            for (; count < s.Length && arraySize > 0; count++)
            {
                // An '&' directly after '{' or directly before '}' keeps that brace out of the
                // depth count, although GetCharCountInString counted it.
                if (s[count] == '{' && s[count + 1] != '&')
                {
                    countForCrochetIndex++;
                }
                else if (s[count] == '}' && s[count - 1] != '&')
                {
                    if (countForCrochetIndex == 0)
                    {
                        accoladeToFind[countAccoladeFound] = count;
                        countAccoladeFound++;
                    }
                    else
                    {
                        countForCrochetIndex--;
                    }
                }
            }

            newString = new StringBuilder();
            // Each piece is copied from just after the previous recorded brace up to index p - 2,
            // where p is the current recorded position, and is followed by the Constants
            // replacement. After the last recorded brace, the rest of s is appended.
            for (i = 0; i < accoladeToFind.Length; i++)
            {
                if (i == 0)
                {
                    newString.Append(s.SubstringJava(0, accoladeToFind[i] - 2) +
                                     Constants.GetString(1572446989));
                }
                else
                {
                    newString.Append(s.SubstringJava(accoladeToFind[i - 1] + 1, accoladeToFind[i] - 2) +
                                     Constants.GetString(1572446989));
                }

                if (i == accoladeToFind.Length - 1)
                {
                    newString.Append(s.SubstringJava(accoladeToFind[i] + 1, s.Length));
                }
            }
            return newString.ToString();
        }

        // With no surplus of '}', the text comes back unchanged.
        return s;
    }

    /// <summary>
    /// Fills _bracketsGroups starting at slot _stackCount. Each call finds the first closing
    /// bracket that matches the type of the most recent opener before it, which is an innermost
    /// group, and stores that group in the current slot. It replaces every copy of the group in s
    /// with a marker holding the slot number and recurses on the result. When no group is left, the
    /// remaining text fills the current slot. Example, writing Mk for the marker of slot k:
    /// 'x(a(b))' gives slot 0 '(b)', slot 1 '(aM0)' and slot 2 'xM1'.
    /// </summary>
    private void GetBracketGroups(string s)
    {
        int count = 0;
        int bracketEnd;
        string groupString;
        int bracketStart;
        int countBracket = 1;
        char bracketType = '\0';
        bracketStart = 0;
        bracketEnd = 0;
        bool isFirstCharacterOfString = false;

        // Surplus '}' are repaired again at every recursion level, so the counts below are taken
        // on repaired text.
        s = RetirerAccoladeInBracket(s);

        int parenthesisCount = GetCharCountInString(s, '(');
        int parenthesisCloseCount = GetCharCountInString(s, ')');
        int accoladeCount = GetCharCountInString(s, '{');
        int accoladeCloseCount = GetCharCountInString(s, '}');

        // RemplacerTousLesCaracteresSpeciaux and RemplacerSystemeCaracteresSpeciaux undo these two
        // swaps by mapping the second strings back to the first.
        s = s.Replace(Constants.GetString(1572441205),
            Constants.GetString(1572441164));
        s = s.Replace(Constants.GetString(1572441155),
            Constants.GetString(1572441178));

        if (parenthesisCloseCount != parenthesisCount || accoladeCount != accoladeCloseCount)
        {
            _bracketsGroups[_stackCount] = Constants.GetString(1572441169);
        }

        // The scan stops at the first closing bracket that matches the type of the last opener,
        // and countBracket only serves as that stop flag. Each later opener resets bracketStart
        // and bracketType, which is why the group found is innermost.
        while (count < s.Length && countBracket > 0)
        {
            // A '(' followed by '&' is not treated as an opener, while '{' always is.
            if ((s[count] == '(' && s[count + 1] != '&') || s[count] == '{')
            {
                bracketType = s[count];
                if (count == 0)
                {
                    isFirstCharacterOfString = true;
                }

                bracketStart = count;
            }
            else if (s[count] == ')' && s[count - 1] != '&')
            {
                if (bracketType == '(')
                {
                    countBracket = 0;
                    bracketEnd = count;
                }
            }
            else if (s[count] == '}' && bracketType == '{')
            {
                // A '}' only closes when the last opener was '{', and a ')' only closes a '('
                // group, so brackets are never paired across the two types.
                countBracket = 0;
                bracketEnd = count;
            }

            count++;
        }

        // bracketStart is 0 both when no opener was seen and when the last opener sits at index 0;
        // isFirstCharacterOfString tells those cases apart in the next branch.
        if (bracketEnd != 0 && bracketStart != 0)
        {
            // The span runs from bracketStart to bracketEnd + 1, so the stored group keeps both of
            // its brackets.
            groupString = s.SubstringJava(bracketStart, bracketEnd + 1);
            _bracketsGroups[_stackCount] = groupString;
            // Replace swaps every identical copy of the group at once, so repeated identical
            // groups share one slot and one marker number.
            var newStringValue = s.Replace(groupString,
                Constants.GetString(1572441141) + _stackCount +
                Constants.GetString(1572441098));
            _stackCount++;
            // _stackCount was advanced first, so the next group lands in the next slot. The
            // recursion goes one level deeper per extracted group.
            GetBracketGroups(newStringValue);
        }
        else if (bracketStart == 0 && isFirstCharacterOfString && bracketEnd != 0)
        {
            groupString = s.SubstringJava(0, bracketEnd + 1);
            _bracketsGroups[_stackCount] = groupString;
            var newStringValue = s.Replace(groupString,
                Constants.GetString(1572441141) + _stackCount +
                Constants.GetString(1572441098));
            _stackCount++;
            GetBracketGroups(newStringValue);
        }
        else
        {
            // This is where the recursion stops: the rest of the line, carrying markers for every
            // extracted group, becomes the highest slot, and ConvertLineInBrailleMathematique
            // starts from it.
            _bracketsGroups[_stackCount] = s;
        }
    }

    /// <summary>
    /// Cleans each non-null slot: three Constants patterns are deleted by regex, and the two
    /// substitute strings from RemoveFirstOperatorOfLigne are mapped to their final strings. It
    /// must run after GetBracketGroups and before ConvertLineInBrailleMathematique. Because slots
    /// are never cleared, it also rewrites text that earlier lines left in higher slots.
    /// </summary>
    public void RetirerParentheses()
    {
        for (int i = 0; i < _bracketsGroups.Length; i++)
        {
            var value = _bracketsGroups[i];
            if (value != null)
            {
                value = Regex.Replace(value, Constants.GetString(1572441090), string.Empty);
                value = Regex.Replace(value, Constants.GetString(1572441112), string.Empty);

                value = Regex.Replace(value, Constants.GetString(1572441326), string.Empty);
                value = Regex.Replace(value, Constants.GetString(1572441480),
                    Constants.GetString(1572446371));
                value = Regex.Replace(value, Constants.GetString(1572441495),
                    Constants.GetString(1572441318));
                _bracketsGroups[i] = value;
            }
        }
    }

    /// <summary>
    /// Works on _bracketsGroups and _stackCount as left by GetBracketGroups and RetirerParentheses.
    /// The first loop rewrites each slot from _stackCount down to 0 and writes every stage back
    /// into the slot. The stages are slash division, the separator table, five operator rules, and
    /// three wrapping passes keyed on '_' and two Constants strings. Because inner groups sit in
    /// their own slots, these rules see only a marker where a nested group was. The second loop
    /// splices the groups back into the top slot and returns the expanded line.
    /// </summary>
    public string ConvertLineInBrailleMathematique(string s)
    {
        string toConvertString;
        bool isValid;
        int index_end, index_start, index_MathSymbol;
        string tmpConvertString;
        string partToCheck;
        int index;
        string symbol;
        int nbMathSymbol;
        string textExcludeSymbol;

        // Keeps the top slot index for the splice loop, because _stackCount is counted down to -1
        // by the first loop.
        var countBracket = _stackCount;

        while (_stackCount >= 0)
        {
            toConvertString = _bracketsGroups[_stackCount];

            #region Division

            // Division: the slot is split on '/' and rebuilt without the slashes. The first piece
            // has the text after a cut point wrapped in an opening Constants string and the shared
            // closing string. The last piece gets a Constants prefix and the closing string around
            // its leading part, and middle pieces get both wrappings. Example: 'a/b' gives pieces
            // 'a' and 'b', emitted in first-piece form and then in last-piece form.
            if (toConvertString.Contains(Constants.GetString(1572446351)))
            {
                symbol = toConvertString;
                partToCheck = string.Empty;
                // Split('/') is recomputed on every pass. A slot without '/' yields a single
                // piece, which takes only the first-piece path.
                for (index = 0; index < symbol.Split('/').Length; index++)
                {
                    toConvertString = symbol.Split('/')[index];
                    if (index == 0)
                    {
                        // index_MathSymbol starts at 2, 1 or 0 depending on which Constants prefix
                        // the piece begins with; a qualifying match below can move it.
                        if (toConvertString.StartsWith(Constants.GetString(1572441342)))
                        {
                            index_MathSymbol = 2;
                        }
                        else if (toConvertString.StartsWith(Constants.GetString(1572441333)))
                        {
                            index_MathSymbol = 1;
                        }
                        else
                        {
                            index_MathSymbol = 0;
                        }

                        MatchCollection matches =
                            new Regex(Constants.GetString(1572441293)).Matches(toConvertString);
                        // There is no break here, so the last qualifying match wins and the cut
                        // lands at the end of the rightmost accepted match.
                        foreach (Match match in matches)
                        {
                            // A group 1 match is accepted only if certain Constants strings are
                            // absent from windows ending at the match end: one starting ten
                            // characters back, one seven back and one two back. Windows that would
                            // start before index 0 are skipped, and matches ending before index 2
                            // are ignored. A group 2 match is always accepted, using its end
                            // position.
                            if (match.Groups[1].Success)
                            {
                                index_end = match.Groups[1].Index + match.Groups[1].Length;
                                if (index_end >= 10)
                                {
                                    if (!toConvertString.SubstringJava(index_end - 10, index_end)
                                            .Contains(Constants.GetString(1572441218)) && !toConvertString
                                            .SubstringJava(index_end - 7, index_end)
                                            .Contains(Constants.GetString(1572447169)) &&
                                        !toConvertString.SubstringJava(index_end - 2, index_end)
                                            .Contains(Constants.GetString(1572446159)) &&
                                        !toConvertString.SubstringJava(index_end - 2, index_end)
                                            .Contains(Constants.GetString(1572447148)))
                                    {
                                        index_MathSymbol = index_end;
                                    }
                                }
                                else if (index_end >= 7)
                                {
                                    if (!toConvertString.SubstringJava(index_end - 7, index_end)
                                            .Contains(Constants.GetString(1572447169)) &&
                                        !toConvertString.SubstringJava(index_end - 2, index_end)
                                            .Contains(Constants.GetString(1572446159)) &&
                                        !toConvertString.SubstringJava(index_end - 2, index_end)
                                            .Contains(Constants.GetString(1572447148)))
                                    {
                                        index_MathSymbol = index_end;
                                    }
                                }
                                else if (index_end >= 2 && !toConvertString.SubstringJava(index_end - 2, index_end)
                                             .Contains(Constants.GetString(1572446159)) &&
                                         !toConvertString.SubstringJava(index_end - 2, index_end)
                                             .Contains(Constants.GetString(1572447148)))
                                {
                                    index_MathSymbol = index_end;
                                }
                            }
                            else
                            {
                                index_MathSymbol = match.Groups[2].Index + match.Groups[2].Length;
                            }
                        }

                        // When the text at the cut starts with a given Constants string, the cut
                        // moves right by one, so one character of it stays on the left side.
                        if (toConvertString.SubstringJava(index_MathSymbol, toConvertString.Length)
                            .StartsWith(Constants.GetString(1572441234)))
                        {
                            index_MathSymbol++;
                        }

                        // First-piece output: the text before the cut, an opening Constants
                        // string, the text after the cut, and the shared closing string.
                        partToCheck = partToCheck +
                                      toConvertString.SubstringJava(0, index_MathSymbol) +
                                      Constants.GetString(1572441962) +
                                      toConvertString.SubstringJava(index_MathSymbol, toConvertString.Length) +
                                      Constants.GetString(1572441980);
                    }
                    else
                    {
                        int length = toConvertString.Length;
                        // Last piece: only the end of its leading part is needed here.
                        if (index == symbol.Split('/').Length - 1)
                        {
                            MatchCollection matches = new Regex(Constants.GetString(1572441293))
                                .Matches(toConvertString);
                            isValid = true;
                            // isValid turns false at the first qualifying match, and the check at
                            // the top of the next iteration ends the loop, so the first qualifying
                            // match sets length. With no qualifying match, length stays the whole
                            // piece.
                            foreach (Match match in matches)
                            {
                                if (isValid == false)
                                {
                                    break;
                                }

                                if (match.Groups[1].Success)
                                {
                                    // A group 1 match at index 0 is skipped, so a match at the
                                    // very start does not end the leading part. Later matches
                                    // qualify only if the excluded Constants strings are absent
                                    // from the six characters and the one character before them.
                                    if (match.Groups[1].Index != 0)
                                    {
                                        index_start = match.Groups[1].Index;
                                        if (index_start >= 6)
                                        {
                                            if (!toConvertString.SubstringJava(index_start - 6, index_start)
                                                    .Contains(Constants.GetString(1572447169)) &&
                                                !toConvertString.SubstringJava(index_start - 1, index_start)
                                                    .Contains(Constants.GetString(1572446159)) &&
                                                !toConvertString.SubstringJava(index_start - 1, index_start)
                                                    .Contains(Constants.GetString(1572447148)))
                                            {
                                                length = index_start;
                                                isValid = false;
                                            }
                                        }
                                        else if (index_start >= 1 && !toConvertString
                                                     .SubstringJava(index_start - 1, index_start)
                                                     .Contains(Constants.GetString(1572446159)) &&
                                                 !toConvertString.SubstringJava(index_start - 1, index_start)
                                                     .Contains(Constants.GetString(1572447148)))
                                        {
                                            length = index_start;
                                            isValid = false;
                                        }
                                    }
                                }
                                else
                                {
                                    length = match.Groups[2].Index;
                                    isValid = false;
                                }
                            }

                            // If the leading part ends with a certain Constants string, length
                            // drops by one, which moves that last character into the remainder.
                            if (toConvertString.SubstringJava(0, length)
                                .EndsWith(Constants.GetString(1572441972)))
                            {
                                length--;
                            }

                            // Last-piece output: a Constants prefix, the leading part, the closing
                            // string, and then the rest unchanged.
                            partToCheck = partToCheck + Constants.GetString(1572441333) +
                                          toConvertString.SubstringJava(0, length) +
                                          Constants.GetString(1572441980) +
                                          toConvertString.SubstringJava(length, toConvertString.Length);
                        }
                        else
                        {
                            // Middle piece: length is found by the last-piece rule, the cut is
                            // found by the first-piece rule, and both wrappings are emitted.
                            MatchCollection matches = new Regex(Constants.GetString(1572441293))
                                .Matches(toConvertString);
                            isValid = true;
                            foreach (Match match in matches)
                            {
                                if (isValid == false)
                                {
                                    break;
                                }

                                if (match.Groups[1].Success)
                                {
                                    if (match.Groups[1].Index != 0)
                                    {
                                        index_start = match.Groups[1].Index;
                                        if (index_start >= 6)
                                        {
                                            if (!toConvertString.SubstringJava(index_start - 6, index_start)
                                                    .Contains(Constants.GetString(1572447169)) &&
                                                !toConvertString.SubstringJava(index_start - 1, index_start)
                                                    .Contains(Constants.GetString(1572446159)) &&
                                                !toConvertString.SubstringJava(index_start - 1, index_start)
                                                    .Contains(Constants.GetString(1572447148)))
                                            {
                                                length = index_start;
                                                isValid = false;
                                            }
                                        }
                                        else if (index_start >= 1 && !toConvertString
                                                     .SubstringJava(index_start - 1, index_start)
                                                     .Contains(Constants.GetString(1572446159)) &&
                                                 !toConvertString.SubstringJava(index_start - 1, index_start)
                                                     .Contains(Constants.GetString(1572447148)))
                                        {
                                            length = index_start;
                                            isValid = false;
                                        }
                                    }
                                }
                                else
                                {
                                    length = match.Groups[2].Index;
                                    isValid = false;
                                }
                            }

                            // The cut starts at length; if no match in the second scan qualifies,
                            // the part between length and the cut is empty.
                            index_MathSymbol = length;

                            MatchCollection matches2 = new Regex(Constants.GetString(1572441293))
                                .Matches(toConvertString);
                            foreach (Match match in matches2)
                            {
                                if (match.Groups[1].Success)
                                {
                                    index_end = match.Groups[1].Index + match.Groups[1].Length;
                                    if (index_end >= 10)
                                    {
                                        if (!toConvertString.SubstringJava(index_end - 10, index_end)
                                                .Contains(Constants.GetString(1572441218)) &&
                                            !toConvertString.SubstringJava(index_end - 7, index_end)
                                                .Contains(Constants.GetString(1572447169)) &&
                                            !toConvertString.SubstringJava(index_end - 2, index_end)
                                                .Contains(Constants.GetString(1572446159)) &&
                                            !toConvertString.SubstringJava(index_end - 2, index_end)
                                                .Contains(Constants.GetString(1572447148)))
                                        {
                                            index_MathSymbol = index_end;
                                        }
                                    }
                                    else if (index_end >= 7)
                                    {
                                        if (!toConvertString.SubstringJava(index_end - 7, index_end)
                                                .Contains(Constants.GetString(1572447169)) &&
                                            !toConvertString.SubstringJava(index_end - 2, index_end)
                                                .Contains(Constants.GetString(1572446159)) &&
                                            !toConvertString.SubstringJava(index_end - 2, index_end)
                                                .Contains(Constants.GetString(1572447148)))
                                        {
                                            index_MathSymbol = index_end;
                                        }
                                    }
                                    else if (index_end >= 2 && !toConvertString.SubstringJava(index_end - 2, index_end)
                                                 .Contains(Constants.GetString(1572446159)) &&
                                             !toConvertString.SubstringJava(index_end - 2, index_end)
                                                 .Contains(Constants.GetString(1572447148)))
                                    {
                                        index_MathSymbol = index_end;
                                    }
                                }
                                else
                                {
                                    index_MathSymbol = match.Groups[2].Index + match.Groups[2].Length;
                                }
                            }

                            // Middle-piece output: prefix, leading part and closing string, then
                            // the middle text, then an opening string, the tail and the closing
                            // string.
                            partToCheck = partToCheck + Constants.GetString(1572441333) +
                                          toConvertString.SubstringJava(0, length) +
                                          Constants.GetString(1572441980) +
                                          toConvertString.SubstringJava(length, index_MathSymbol) +
                                          Constants.GetString(1572441962) +
                                          toConvertString.SubstringJava(index_MathSymbol, toConvertString.Length) +
                                          Constants.GetString(1572441980);
                        }
                    }
                }

                // The rebuilt text contains no slashes, only the added wrappers.
                toConvertString = partToCheck;
                _bracketsGroups[_stackCount] = toConvertString;
            }

            #endregion

            // The separator table runs on every slot after the division stage, whether or not the
            // slot had a slash.
            toConvertString = ReplaceList(toConvertString, Separateurs.unicodeList);
            _bracketsGroups[_stackCount] = toConvertString;

            #region OperatorSeparator

            // The five operator rules share one shape. When the slot contains the operator string,
            // each match of that rule's pattern has the operator inside it replaced by a new
            // Constants string, with a common suffix appended. The rewrite uses string.Replace on
            // the whole slot, so every copy of a matched text changes at once. A later match whose
            // text was already rewritten then finds nothing to replace.
            if (toConvertString.Contains(Constants.GetString(1572442446)))
            {
                MatchCollection matches =
                    new Regex(Constants.GetString(1572441932)).Matches(toConvertString);
                foreach (Match match in matches)
                {
                    symbol = match.Groups[0].Value;
                    toConvertString = toConvertString.Replace(symbol,
                        symbol.Replace(Constants.GetString(1572442446),
                            Constants.GetString(1572441918)) +
                        Constants.GetString(1572441868));
                }

                _bracketsGroups[_stackCount] = toConvertString;
            }

            if (toConvertString.Contains(Constants.GetString(1572442453)))
            {
                MatchCollection matches =
                    new Regex(Constants.GetString(1572441859)).Matches(toConvertString);
                foreach (Match match in matches)
                {
                    symbol = match.Groups[0].Value;
                    toConvertString = toConvertString.Replace(symbol,
                        symbol.Replace(Constants.GetString(1572442453),
                            Constants.GetString(1572442093)) +
                        Constants.GetString(1572441868));
                }

                _bracketsGroups[_stackCount] = toConvertString;
            }

            if (toConvertString.Contains(Constants.GetString(1572441447)))
            {
                MatchCollection matches =
                    new Regex(Constants.GetString(1572442111)).Matches(toConvertString);
                foreach (Match match in matches)
                {
                    symbol = match.Groups[0].Value;
                    toConvertString = toConvertString.Replace(symbol,
                        symbol.Replace(Constants.GetString(1572441447),
                            Constants.GetString(1572442049)) +
                        Constants.GetString(1572441868));
                }

                _bracketsGroups[_stackCount] = toConvertString;
            }

            if (toConvertString.Contains(Constants.GetString(1572442400)))
            {
                MatchCollection matches =
                    new Regex(Constants.GetString(1572442022)).Matches(toConvertString);
                foreach (Match match in matches)
                {
                    symbol = match.Groups[0].Value;
                    toConvertString = toConvertString.Replace(symbol,
                        symbol.Replace(Constants.GetString(1572442400),
                            Constants.GetString(1572442032)) +
                        Constants.GetString(1572441868));
                }

                _bracketsGroups[_stackCount] = toConvertString;
            }

            if (toConvertString.Contains(Constants.GetString(1572442379)))
            {
                MatchCollection matches =
                    new Regex(Constants.GetString(1572442005))
                        .Matches(toConvertString);
                foreach (Match match in matches)
                {
                    symbol = match.Groups[0].Value;
                    toConvertString = toConvertString.Replace(symbol,
                        symbol.Replace(Constants.GetString(1572442379),
                            Constants.GetString(1572441722)) +
                        Constants.GetString(1572441868));
                }

                _bracketsGroups[_stackCount] = toConvertString;
            }

            #endregion

            // Splits the slot on '_'. The first piece is copied unchanged. Each later piece is
            // emitted as an opening Constants string, its text up to index, the closing string,
            // and then the rest. The '_' characters are not written back.
            if (toConvertString.Contains(Constants.GetString(1572447148)))
            {
                partToCheck = toConvertString;
                tmpConvertString = string.Empty;

                for (int i = 0; i < partToCheck.Split('_').Length; i++)
                {
                    textExcludeSymbol = partToCheck.Split('_')[i];
                    if (i > 0)
                    {
                        // index defaults to the piece length, so a piece with no qualifying match
                        // is wrapped whole.
                        index = textExcludeSymbol.Length;
                        // A piece that starts with a group marker takes that whole marker as its
                        // wrapped part, because index lands at the end of the first marker match.
                        if (textExcludeSymbol.StartsWith(Constants.GetString(1572441141)))
                        {
                            var regex_String = Constants.GetString(1572441671);
                            MatchCollection matches = new Regex(regex_String).Matches(textExcludeSymbol);
                            isValid = true;
                            foreach (Match match in matches)
                            {
                                if (isValid == false)
                                {
                                    break;
                                }

                                index = match.Groups[0].Index + match.Groups[0].Length;
                                isValid = false;
                            }
                        }
                        else
                        {
                            // Otherwise, the first qualifying match of a Constants pattern ends
                            // the wrapped part. That is either a group 1 match not at index 0 and
                            // not directly preceded by either excluded Constants string, or any
                            // group 2 match, cut at its start.
                            var regex_String = Constants.GetString(1572441688);
                            MatchCollection matches = new Regex(regex_String).Matches(textExcludeSymbol);
                            isValid = true;
                            foreach (Match match in matches)
                            {
                                if (isValid == false)
                                {
                                    break;
                                }

                                if (match.Groups[1].Success)
                                {
                                    if (match.Groups[1].Index != 0)
                                    {
                                        index_start = match.Groups[1].Index;
                                        if (index_start >= 1 &&
                                            !textExcludeSymbol.SubstringJava(index_start - 1, index_start)
                                                .Contains(Constants.GetString(1572446159)) &&
                                            !textExcludeSymbol.SubstringJava(index_start - 1, index_start)
                                                .Contains(Constants.GetString(1572447148)))
                                        {
                                            index = index_start;
                                            isValid = false;
                                        }
                                    }
                                }
                                else if (match.Groups[2].Success)
                                {
                                    index = match.Groups[2].Index;
                                    isValid = false;
                                }
                            }

                            // If nothing qualified but the piece contains a marker, the cut moves
                            // to group 1 of a marker match, taking the last one because isValid
                            // never changes inside this loop. The move is skipped when the first
                            // marker lies past index 5 and a certain Constants string occurs
                            // before it, or when the character just before that marker is '^'.
                            if (isValid && textExcludeSymbol.Contains(Constants.GetString(1572441141)))
                            {
                                MatchCollection groupMatches = new Regex(Constants.GetString(1572441671))
                                    .Matches(textExcludeSymbol);
                                isValid = true;
                                foreach (Match match in groupMatches)
                                {
                                    if (isValid == false)
                                    {
                                        break;
                                    }

                                    var index2 =
                                        textExcludeSymbol.IndexOf(Constants.GetString(1572441141));
                                    if (index2 > 5 && textExcludeSymbol.SubstringJava(0, index2)
                                            .Contains(Constants.GetString(1572447169))) continue;
                                    if (index2 > 0)
                                    {
                                        if (textExcludeSymbol[
                                                textExcludeSymbol.IndexOf(
                                                    Constants.GetString(1572441141)) -
                                                1] != '^')
                                        {
                                            index = match.Groups[1].Index;
                                        }
                                    }
                                    else
                                    {
                                        index = match.Groups[1].Index;
                                    }
                                }
                            }
                        }

                        // The opening Constants string used here is specific to this pass; the
                        // closing string is the shared one.
                        tmpConvertString = tmpConvertString + Constants.GetString(1572441653) +
                                           textExcludeSymbol.SubstringJava(0, index) +
                                           Constants.GetString(1572441980) +
                                           textExcludeSymbol.SubstringJava(index, textExcludeSymbol.Length);
                    }
                    else
                    {
                        tmpConvertString += textExcludeSymbol;
                    }
                }

                toConvertString = tmpConvertString;
                _bracketsGroups[_stackCount] = toConvertString;
            }

            // Same scheme as the '_' pass, but the slot is tested for one Constants string and
            // split on another. The operand search adds more rules. A group 1 match must not be
            // preceded by one Constants string in the character before it, or by another within
            // the two characters before it. A group 3 match can also end the part.
            if (toConvertString.Contains(Constants.GetString(1572446159)))
            {
                partToCheck = toConvertString;
                tmpConvertString = string.Empty;

                for (int i = 0; i < partToCheck.Split(new[]
                                 {
                                     Constants.GetString(1572441612)
                                 }, StringSplitOptions.None)
                             .Length; i++)
                {
                    textExcludeSymbol = partToCheck.Split(new[]
                    {
                        Constants.GetString(1572441612)
                    }, StringSplitOptions.None)[i];

                    if (i > 0)
                    {
                        index = textExcludeSymbol.Length;

                        // For a piece starting with a marker, the cut goes to the end of group 1
                        // of this pass's own pattern, not of the marker pattern.
                        if (textExcludeSymbol.StartsWith(Constants.GetString(1572441141)))
                        {
                            var regex_String = Constants.GetString(1572441603);

                            MatchCollection matches = new Regex(regex_String).Matches(textExcludeSymbol);

                            isValid = true;
                            foreach (Match match in matches)
                            {
                                if (isValid == false)
                                {
                                    break;
                                }

                                index = match.Groups[1].Index + match.Groups[1].Length;
                                isValid = false;
                            }
                        }
                        else
                        {
                            var regex_String = Constants.GetString(1572441620);

                            MatchCollection matches = new Regex(regex_String).Matches(textExcludeSymbol);

                            isValid = true;
                            foreach (Match match in matches)
                            {
                                if (isValid == false)
                                {
                                    break;
                                }

                                if (match.Groups[1].Success)
                                {
                                    if (match.Groups[1].Index != 0)
                                    {
                                        index_start = match.Groups[1].Index;
                                        if (index_start >= 1)
                                        {
                                            if (!textExcludeSymbol.SubstringJava(index_start - 1, index_start)
                                                    .Contains(Constants.GetString(1572441333)))
                                            {
                                                if (index_start >= 2)
                                                {
                                                    if (!textExcludeSymbol.SubstringJava(index_start - 2,
                                                                index_start)
                                                            .Contains(Constants.GetString(1572447148)))
                                                    {
                                                        index = index_start;
                                                        isValid = false;
                                                    }
                                                }
                                                else
                                                {
                                                    index = index_start;
                                                    isValid = false;
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (match.Groups[2].Success)
                                {
                                    index = match.Groups[2].Index;
                                    isValid = false;
                                }
                                else if (match.Groups[3].Success)
                                {
                                    if (match.Groups[3].Index != 0)
                                    {
                                        index_start = match.Groups[3].Index;
                                        // A group 3 match at index 1 is rejected only when the
                                        // single character before it matches a Constants pattern,
                                        // ignoring case. Matches further in always end the part.
                                        if (match.Groups[3].Index != 1 ||
                                            !Regex.Match(
                                                    textExcludeSymbol.SubstringJava(index_start - 1,
                                                        index_start),
                                                    Constants.GetString(1572441822),
                                                    RegexOptions.IgnoreCase)
                                                .Success)
                                        {
                                            index = index_start;
                                            isValid = false;
                                        }
                                    }
                                }
                            }

                            // The same marker fallback as in the '_' pass, with the same '^' and
                            // Constants-string exceptions.
                            if (isValid && textExcludeSymbol.Contains(Constants.GetString(1572441141)))
                            {
                                MatchCollection groupMatches = new Regex(Constants.GetString(1572441671))
                                    .Matches(textExcludeSymbol);

                                isValid = true;
                                foreach (Match match in groupMatches)
                                {
                                    if (isValid == false)
                                    {
                                        break;
                                    }

                                    var index2 =
                                        textExcludeSymbol.IndexOf(Constants.GetString(1572441141));
                                    if (index2 > 5 && textExcludeSymbol.SubstringJava(0, index2)
                                            .Contains(Constants.GetString(1572447169))) continue;
                                    if (index2 > 0)
                                    {
                                        if (textExcludeSymbol[
                                                textExcludeSymbol.IndexOf(
                                                    Constants.GetString(1572441141)) -
                                                1] != '^')
                                        {
                                            index = match.Groups[1].Index;
                                        }
                                    }
                                    else
                                    {
                                        index = match.Groups[1].Index;
                                    }
                                }
                            }
                        }

                        tmpConvertString = tmpConvertString + Constants.GetString(1572441775) +
                                           textExcludeSymbol.SubstringJava(0, index) +
                                           Constants.GetString(1572441980) +
                                           textExcludeSymbol.SubstringJava(index, textExcludeSymbol.Length);
                    }
                    else
                    {
                        tmpConvertString += textExcludeSymbol;
                    }
                }

                toConvertString = tmpConvertString;
                _bracketsGroups[_stackCount] = toConvertString;
            }

            // Third wrapping pass: the slot is split on the same Constants string it tests for.
            // The search is like the '_' pass's non-marker search, with no marker fallback and its
            // own opening string.
            if (toConvertString.Contains(Constants.GetString(1572447169)))
            {
                partToCheck = toConvertString;
                tmpConvertString = string.Empty;

                for (int i = 0; i < partToCheck.Split(new[]
                                 {
                                     Constants.GetString(1572447169)
                                 }, StringSplitOptions.None)
                             .Length; i++)
                {
                    textExcludeSymbol = partToCheck.Split(new[]
                    {
                        Constants.GetString(1572447169)
                    }, StringSplitOptions.None)[i];

                    if (i > 0)
                    {
                        index = textExcludeSymbol.Length;

                        var regex_String = Constants.GetString(1572441766);

                        MatchCollection matches = new Regex(regex_String).Matches(textExcludeSymbol);
                        isValid = true;
                        foreach (Match match in matches)
                        {
                            if (isValid == false)
                            {
                                break;
                            }

                            if (match.Groups[1].Success)
                            {
                                if (match.Groups[1].Index != 0)
                                {
                                    index_start = match.Groups[1].Index;
                                    if (index_start >= 1 &&
                                        !textExcludeSymbol.SubstringJava(index_start - 1, index_start)
                                            .Contains(Constants.GetString(1572446159)) &&
                                        !textExcludeSymbol.SubstringJava(index_start - 1, index_start)
                                            .Contains(Constants.GetString(1572447148)))
                                    {
                                        index = index_start;
                                        isValid = false;
                                    }
                                }
                            }
                            else if (match.Groups[2].Success)
                            {
                                index = match.Groups[2].Index;
                                isValid = false;
                            }
                        }

                        tmpConvertString = tmpConvertString + Constants.GetString(1572441731) +
                                           textExcludeSymbol.SubstringJava(0, index) +
                                           Constants.GetString(1572441980) +
                                           textExcludeSymbol.SubstringJava(index, textExcludeSymbol.Length);
                    }
                    else
                    {
                        tmpConvertString += textExcludeSymbol;
                    }
                }

                toConvertString = tmpConvertString;
                _bracketsGroups[_stackCount] = toConvertString;
            }

            // Moves to the next lower slot; after slot 0 this leaves _stackCount at -1.
            _stackCount--;
        }

        // Splice: starts from the top slot and makes countBracket + 1 passes. Each pass replaces
        // the first occurrence of every marker found in the current text with its slot's text.
        // Markers brought in by a spliced group are found on the next pass, and nesting is never
        // deeper than the number of slots. Example: top 'xM1' with slot 1 '(aM0)' and slot 0 '(b)'
        // becomes 'x(aM0)' and then 'x(a(b))'.
        _stackCount = countBracket;
        toConvertString = _bracketsGroups[_stackCount];
        while (_stackCount >= 0)
        {
            if (_stackCount >= 0)
            {
                MatchCollection matches =
                    new Regex(Constants.GetString(1572441671)).Matches(toConvertString);
                foreach (Match match in matches)
                {
                    // The slot number is read by dropping the match's last character and the
                    // marker prefix. int.Parse throws if anything else remains, and
                    // ParseBrailleLine catches that.
                    textExcludeSymbol = match.Groups[0].Value.SubstringJava(0, match.Groups[0].Length - 1);
                    textExcludeSymbol = ReplaceAtIndex(textExcludeSymbol, Constants.GetString(1572441141),
                        string.Empty);
                    nbMathSymbol = int.Parse(textExcludeSymbol);
                    // Duplicate markers yield duplicate matches, and each call replaces the first
                    // one still present, so every copy gets expanded.
                    toConvertString = ReplaceAtIndex(toConvertString, match.Groups[0].Value, _bracketsGroups[nbMathSymbol]);
                }

                _stackCount--;
            }
        }

        // Clamps the -1 left by the splice loop to 0, so the next line starts filling at slot 0.
        _stackCount = Math.Max(_stackCount, 0);
        return toConvertString;
    }

    /// <summary>
    /// Replaces only the first occurrence of search, found by IndexOf. The callers pass text they
    /// have just matched; if search were absent, IndexOf would return -1 and Remove would throw.
    /// </summary>
    private string ReplaceAtIndex(string text, string search, string value)
    {
        var index = text.IndexOf(search);
        text = text.Remove(index, search.Length);
        text = text.Insert(index, value);

        return text;
    }

    /// <summary>
    /// Runs the single-line steps in their required order. A failure while grouping or while
    /// converting is written to Trace, _stackCount is reset to 0, and one of two distinct Constants
    /// strings is returned. Callers therefore get text instead of an exception from those two
    /// stages.
    /// </summary>
    public string ParseBrailleLine(string convertedTextToParse)
    {
        string s = AjouterParentheses(convertedTextToParse);

        try
        {
            GetBracketGroups(s);
        }
        catch (Exception e)
        {
            Trace.TraceError(e.ToString());
            _stackCount = 0;
            s = Constants.GetString(1572441749);
            return s;
        }

        // Placed between the two guarded calls because the conversion expects cleaned slots.
        RetirerParentheses();

        try
        {
            s = ConvertLineInBrailleMathematique(s);
        }
        catch (Exception e)
        {
            Trace.TraceError(e.ToString());
            _stackCount = 0;
            s = Constants.GetString(1572438392);
            return s;
        }

        return s;
    }

    /// <summary>
    /// Runs six string replacements in order, each on the previous result. The fourth and fifth
    /// undo the swaps GetBracketGroups makes before scanning, and the third and sixth map two
    /// different strings to the same result.
    /// </summary>
    public string RemplacerTousLesCaracteresSpeciaux(string s)
    {
        s = s.Replace(Constants.GetString(1572438363),
            Constants.GetString(1572438352));
        s = s.Replace(Constants.GetString(1572438309),
            Constants.GetString(1572438278));
        s = s.Replace(Constants.GetString(1572438301),
            Constants.GetString(1572438292));
        s = s.Replace(Constants.GetString(1572441164),
            Constants.GetString(1572441205));
        s = s.Replace(Constants.GetString(1572441178),
            Constants.GetString(1572441155));
        s = s.Replace(Constants.GetString(1572438508),
            Constants.GetString(1572438292));

        return s;
    }

    /// <summary>
    /// Performs the same six replacements as RemplacerTousLesCaracteresSpeciaux, then deletes the
    /// Constants prefix that the division rule checks for and maps one more string. It is static
    /// and touches no instance state.
    /// </summary>
    public static string RemplacerSystemeCaracteresSpeciaux(string s)
    {
        s = s.Replace(Constants.GetString(1572438363),
            Constants.GetString(1572438352));
        s = s.Replace(Constants.GetString(1572438309),
            Constants.GetString(1572438278));
        s = s.Replace(Constants.GetString(1572438301),
            Constants.GetString(1572438292));
        s = s.Replace(Constants.GetString(1572441164),
            Constants.GetString(1572441205));
        s = s.Replace(Constants.GetString(1572441178),
            Constants.GetString(1572441155));
        s = s.Replace(Constants.GetString(1572438508),
            Constants.GetString(1572438292));
        s = s.Replace(Constants.GetString(1572441342), string.Empty);
        s = s.Replace(Constants.GetString(1572447177),
            Constants.GetString(1572438499));

        return s;
    }

    /// <summary>
    /// Builds a multi-line formula. It deletes one Constants string and turns another into the
    /// terminator string, then splits on single spaces and parses each piece, appending the
    /// terminator after every piece. The result is framed by an opening and a closing Constants
    /// string and passed once more through RemplacerSystemeCaracteresSpeciaux, which also acts on
    /// the frames. Consecutive spaces give empty pieces, which are parsed like any other piece.
    /// </summary>
    private string FormaterFormulePlusieurLigne(string s)
    {
        s = s.Replace(Constants.GetString(1572438522), string.Empty);
        s = s.Replace(Constants.GetString(1572438512),
            Constants.GetString(1572438352));

        string latexString = Constants.GetString(1572438471);
        string[] lines = s.Split(' ');
        for (int i = 0; i < lines.Length; i++)
        {
            // ParseBrailleLine leaves _stackCount at 0, so each piece starts from slot 0 without a
            // reset here.
            latexString = latexString + RemplacerSystemeCaracteresSpeciaux(ParseBrailleLine(lines[i])) +
                          Constants.GetString(1572438352);
        }

        latexString += Constants.GetString(1572438482);
        latexString = RemplacerSystemeCaracteresSpeciaux(latexString);

        return latexString;
    }

    /// <summary>
    /// Formats a line containing delimited blocks. It picks the first of three Constants delimiter
    /// pairs found in the line, each with its own line-start string. A regex cuts every block body
    /// out and leaves a numbered marker in its place. Each space-separated piece of a body is
    /// converted separately, and the result is wrapped around the line-start string. The outer line
    /// is then parsed, and the blocks are put back in.
    /// </summary>
    private string FormaterBlocsPlusieurLigne(string s)
    {
        string beginLine;
        string latexString;
        string tmpString2;
        string tmpString;
        // Holds up to twenty converted blocks, indexed by the block count that also numbers the
        // markers.
        string[] tabStrings = new string[20];
        string begin;
        string end;

        if (s.Contains(Constants.GetString(1572438462)) &&
            s.Contains(Constants.GetString(1572438453)))
        {
            beginLine = Constants.GetString(1572438412);
            begin = Constants.GetString(1572438430);
            end = Constants.GetString(1572438420);
        }
        else if (s.Contains(Constants.GetString(1572447225)))
        {
            beginLine = Constants.GetString(1572438122);
            begin = Constants.GetString(1572447225);
            end = Constants.GetString(1572447225);
        }
        else if (s.Contains(Constants.GetString(1572438140)) &&
                 s.Contains(Constants.GetString(1572438131)))
        {
            beginLine = Constants.GetString(1572438090);
            begin = Constants.GetString(1572438140);
            end = Constants.GetString(1572438131);
        }
        else
        {
            // If no delimiter pair is found, the regex is built from the middle pattern alone.
            beginLine = string.Empty;
            begin = string.Empty;
            end = string.Empty;
        }

        var newString = s;

        // begin and end go into the regex without escaping, so any metacharacters in them act as
        // regex syntax.
        MatchCollection matches = new Regex(begin + Constants.GetString(1572438108) + end)
            .Matches(newString);
        int count = 0;
        foreach (Match match in matches)
        {
            string oldString = match.Groups[1].Value;
            // Replace swaps every copy of the body; a later identical body then finds nothing to
            // replace but still takes its own slot and number.
            newString = newString.Replace(oldString,
                Constants.GetString(1572438096) + count +
                Constants.GetString(1572438049));
            tmpString = string.Empty;

            // Delimiters of all three pairs are stripped from the body, whichever pair was chosen.
            tmpString2 = oldString.Replace(Constants.GetString(1572438430), string.Empty);
            tmpString2 = tmpString2.Replace(Constants.GetString(1572438420), string.Empty);
            tmpString2 = tmpString2.Replace(Constants.GetString(1572438140), string.Empty);
            tmpString2 = tmpString2.Replace(Constants.GetString(1572438131), string.Empty);
            tmpString2 = tmpString2.Replace(Constants.GetString(1572447225), string.Empty);

            string finalString = string.Empty;
            string[] lines = tmpString2.Split(' ');

            foreach (string item in lines)
            {
                var value = item;
                // Pieces containing the Constants string that routes a line here from
                // VerifierLigneCasParticulier are copied unchanged. Other pieces are parsed with
                // _stackCount reset first.
                if (!value.Contains(Constants.GetString(1572438512)))
                {
                    _stackCount = 0;

                    value = RemplacerSystemeCaracteresSpeciaux(ParseBrailleLine(value)) +
                            Constants.GetString(1572438352);
                    // Each converted piece gets the terminator, has one Constants string swapped
                    // for another, and is followed by a separator string.
                    finalString = finalString + value.Replace(
                            Constants.GetString(1572438278),
                            Constants.GetString(1572438301)) +
                        Constants.GetString(1572453438);
                }
                else
                {
                    finalString = finalString + value + Constants.GetString(1572453438);
                }
            }

            tmpString2 = finalString;

            // This chain depends on its order. The first step's output is rewritten again by the
            // second, so both originals end as the same string. The separator is turned into
            // another string before a different string is turned into the separator, so those two
            // steps do not cancel each other.
            tmpString2 = tmpString2.Replace(Constants.GetString(1572438072),
                Constants.GetString(1572438512));
            tmpString2 = tmpString2.Replace(Constants.GetString(1572438512),
                Constants.GetString(1572438309));
            tmpString2 = tmpString2.Replace(Constants.GetString(1572453438),
                Constants.GetString(1572438029));
            tmpString2 = tmpString2.Replace(Constants.GetString(1572438019),
                Constants.GetString(1572438309));
            tmpString2 = tmpString2.Replace(Constants.GetString(1572441342),
                string.Empty);
            tmpString2 = tmpString2.Replace(Constants.GetString(1572438240),
                Constants.GetString(1572453438));

            // Wraps the block between a begin and an end string, both built around beginLine and
            // the shared closing string.
            tmpString = Constants.GetString(1572438263) + beginLine +
                        Constants.GetString(1572441980);
            tmpString += tmpString2;
            tmpString = tmpString + Constants.GetString(1572438216) + beginLine +
                        Constants.GetString(1572441980);

            tmpString = tmpString.Replace(Constants.GetString(1572438235),
                Constants.GetString(1572438189));

            tabStrings[count] = tmpString;
            count++;
        }

        _stackCount = 0;
        // The outer line, with markers where the blocks were, is parsed like a plain line.
        latexString = RemplacerSystemeCaracteresSpeciaux(ParseBrailleLine(newString));

        // Each marker present is replaced by its stored block, placed between the closing and
        // opening strings that also frame the returned value, so the block text sits outside those
        // frames.
        for (int i = 0; i < tabStrings.Length - 1; i++)
        {
            latexString = latexString.Replace(
                Constants.GetString(1572438096) + i +
                Constants.GetString(1572438049),
                Constants.GetString(1572441980) + tabStrings[i] +
                Constants.GetString(1572438177));
        }

        // Terminator strings are removed only here, after the blocks are back in place.
        latexString = latexString.Replace(Constants.GetString(1572438352), string.Empty);
        return Constants.GetString(1572438177) + latexString + Constants.GetString(1572441980);
    }

    /// <summary>
    /// Chooses the layout. If both Constants strings are present, the line is a multi-line formula.
    /// If only the second is present, it uses the block layout. Anything else is parsed as one
    /// line. The formula test has to come first because its condition includes the block condition.
    /// </summary>
    public string VerifierLigneCasParticulier(string s)
    {
        if (s.Contains(Constants.GetString(1572445269)) &&
            s.Contains(Constants.GetString(1572438512)))
        {
            return FormaterFormulePlusieurLigne(s);
        }

        if (s.Contains(Constants.GetString(1572438512)))
        {
            return FormaterBlocsPlusieurLigne(s);
        }

        return ParseBrailleLine(s);
    }
}
