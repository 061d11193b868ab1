/*
 * Translates input text into math code by mapping it character by character through one of three
 * string-to-string tables, chosen by a case-insensitive table name. The constructor fills all
 * three tables once, and afterwards they are only read. The string overload of Convert translates
 * a single input. The list overload wraps each non-null item's translation in opening, per-item
 * and closing values that are looked up in the same table. Every translator returns a fixed result
 * for null or sentinel input, can turn a leading prefix into a header, and passes each remaining
 * character through Lookup.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class MathCodeConverter
{
    #region Fields
    /// <summary>
    /// Each table maps single characters and a few structural keys (opening, vertex prefix,
    /// per-vertex suffix, closing) to output strings; none of them is replaced after construction.
    /// </summary>
    private Dictionary<string, string> firstTable;
    private Dictionary<string, string> secondTable;
    private Dictionary<string, string> defaultTable;
    #endregion

    #region Constructor

    /// <summary>
    /// The dictionaries must exist before the Fill methods run, since those call Add on them; Add
    /// throws if a table receives the same key twice, so every key resource within one table must
    /// resolve to a distinct string.
    /// </summary>
    public MathCodeConverter()
    {
        firstTable = new Dictionary<string, string>();
        secondTable = new Dictionary<string, string>();
        defaultTable = new Dictionary<string, string>();
        FillFirstTable();
        FillSecondTable();
        FillDefaultTable();
    }
    #endregion

    #region Public methods
    /// <summary>
    /// convert input to liblouis math code.
    /// </summary>
    /// <param name="tableName">Table used for convertion</param>
    /// <param name="input">The input</param>
    /// <returns>The input in liblouis code</returns>
    public string Convert(string tableName, string input)
    {
        // A null table name yields an empty result, and the input is then never examined.
        if (tableName == null)
        {
            return string.Empty;
        }
        // Names are matched with ordinal, case-insensitive comparison, so differently cased
        // spellings pick the same table.
        if (tableName.Equals(ResourceStrings.GetString(-1188423927), StringComparison.OrdinalIgnoreCase))
        {
            return TranslateWithFirstTable(input);
        }
        if (tableName.Equals(ResourceStrings.GetString(-1188423910), StringComparison.OrdinalIgnoreCase))
        {
            return TranslateWithSecondTable(input);
        }
        // Any name that matches neither resource, including an empty string, falls through to the
        // default table.
        return TranslateWithDefaultTable(input);
    }

    /// <summary>
    /// The list must not be null, because ConvertVertices enumerates it directly; null elements are
    /// allowed and skipped.
    /// </summary>
    public string Convert(string tableName, List<object> vertices)
    {
        return ConvertVertices(vertices, tableName);
    }

    #endregion

    #region Private methods
    /// <summary>
    /// convert input to liblouis math code.
    /// </summary>
    /// <param name="vertices">The vertice list to convert</param>
    /// <param name="tableName">Table used for convertion</param>
    /// <returns>The input in liblouis code</returns>
    private string ConvertVertices(List<object> vertices, string tableName)
    {
        // Same null rule as the string overload: no table means an empty result.
        if (tableName == null)
        {
            return string.Empty;
        }

        string result;
        Dictionary<string, string> table;
        // the table to use.
        if (tableName.Equals(ResourceStrings.GetString(-1188423927), StringComparison.OrdinalIgnoreCase))
        {
            table = firstTable;
        }
        else if (tableName.Equals(ResourceStrings.GetString(-1188423910), StringComparison.OrdinalIgnoreCase))
        {
            table = secondTable;
        }
        else
        {
            table = defaultTable;
        }

        // The opening value comes from the chosen table, so each table supplies its own framing
        // for the vertex list.
        result = Lookup(ResourceStrings.GetString(-1188423904), table);
        string translated;
        string vertexPrefix;
        // Each non-null vertex is turned into text with ToString and translated by the translator
        // that matches the table, so vertices go through the same null, sentinel and header
        // handling as a single Convert call.
        foreach (var vertice in vertices)
        {
            if (vertice != null)
            {
                // The prefix is looked up on every pass even though it does not vary between
                // vertices.
                vertexPrefix = Lookup(ResourceStrings.GetString(-1188423895), table);
                if (tableName.Equals(ResourceStrings.GetString(-1188423927), StringComparison.OrdinalIgnoreCase))
                {
                    translated = TranslateWithFirstTable(vertice.ToString());
                }
                else if (tableName.Equals(ResourceStrings.GetString(-1188423910), StringComparison.OrdinalIgnoreCase))
                {
                    translated = TranslateWithSecondTable(vertice.ToString());
                }
                else
                {
                    // The default branch clears the prefix after translating, so default-table
                    // output never prefixes vertices, even though defaultTable holds a mapping for
                    // the prefix key.
                    translated = TranslateWithDefaultTable(vertice.ToString());
                    vertexPrefix = string.Empty;
                }

                // Each vertex becomes separator + prefix + translation + suffix, where the
                // separator is the key that every table maps to itself. After the loop, the final
                // character is trimmed: with at least one non-null vertex this is the last
                // character of the final suffix, and with none it is the last character of the
                // opening value. The built string must be non-empty at that point or Substring
                // throws.
                result = result + ResourceStrings.GetString(-1188423873) + vertexPrefix + translated +
                    Lookup(ResourceStrings.GetString(-1188424505), table);
            }
        }
        // remove the last character
        result = result.Substring(0, result.Length - 1);
        // The closing value is appended after the trim, so it is never shortened.
        result += Lookup(ResourceStrings.GetString(-1188424497), table);
        return result;

    }

    /// <summary>
    /// The the translation table and return a translation of the input in math code
    /// </summary>
    /// <param name="input">Input in latex math mode</param>
    /// <returns>The converted math input</returns>
    private string TranslateWithFirstTable(string input)
    {

        // Output is built by string concatenation, one lookup per character.
        string translated = string.Empty;
        // Index of the first character to translate.
        int startIndex = 0;
        string header = string.Empty;
        // beginning of math mode
        if (input == null || input.Equals(ResourceStrings.GetString(-1188424489)))
        {
            // A null input, or one equal to the sentinel resource, returns a fixed table-specific
            // string without any per-character work.
            translated = ResourceStrings.GetString(-1188424485);

            return translated;
        }
        else if (input.StartsWith(ResourceStrings.GetString(-1188424456)))
        {
            // A matching prefix produces a header, and translation starts two characters in, so
            // those characters are not looked up.
            header = ResourceStrings.GetString(-1188424575);
            startIndex = 2;
        }
        for (var i = startIndex; i < input.Length; i++)
        {
            // Characters are looked up one at a time; an unmapped character yields null from
            // Lookup and adds nothing, so for input "ab" with only 'a' mapped, the result is
            // header + map(a).
            translated += Lookup(input[i].ToString(), firstTable);
        }

        return header + translated;

    }

    /// <summary>
    /// The the translation table and return a translation of the input in math code
    /// </summary>
    /// <param name="input">Input in latex math mode</param>
    /// <returns>The converted math input</returns>
    private string TranslateWithSecondTable(string input)
    {
        string translated = string.Empty;
        // Index of the first character to translate.
        int startIndex = 0;
        string header = string.Empty;
        // beginning of math mode
        if (input == null || input.Equals(ResourceStrings.GetString(-1188424489)))
        {
            translated = ResourceStrings.GetString(-1188424548);
            return translated;
        }
        else if (input.StartsWith(ResourceStrings.GetString(-1188424456)))
        {
            header = ResourceStrings.GetString(-1188424513);
            startIndex = 2;
        }
        // Records whether the multi-character token appeared, so that a single closing string can
        // be added after the loop.
        var hasSpecialToken = false;
        for (var i = startIndex; i < input.Length; i++)
        {
            // The remainder from position i is taken so the multi-character token can be matched
            // before falling back to a single-character lookup.
            string remaining = input.Substring(i, input.Length - i);
            if (remaining.StartsWith(ResourceStrings.GetString(-1188424628)))
            {
                // The whole token is looked up as one key, and secondTable is the only table that
                // maps it.
                translated += Lookup(ResourceStrings.GetString(-1188424628), secondTable);
                hasSpecialToken = true;
                // This extra increment, plus the loop's own increment, consumes two characters per
                // match; for a remainder that starts with the token, i goes from k to k+2.
                i++;
            }
            else
            {
                // Without a token match, only the first character of the remainder is translated,
                // the same as the per-character loops in the other translators.
                translated += Lookup(remaining[0].ToString(), secondTable);
            }
        }
        if (hasSpecialToken)
        {
            // The closing string is appended once, however many times the token occurred, and
            // after all other characters.
            translated += ResourceStrings.GetString(-1188424619);
        }

        return header + translated;
    }

    /// <summary>
    /// Shares the control flow of TranslateWithFirstTable but uses defaultTable and its own
    /// sentinel result and header.
    /// </summary>
    private string TranslateWithDefaultTable(string input)
    {
        string translated = string.Empty;
        // Index of the first character to translate.
        int startIndex = 0;
        string header = string.Empty;
        // beginning of math mode
        if (input == null || input.Equals(ResourceStrings.GetString(-1188424489)))
        {
            // Fixed result for null or sentinel input in the default table.
            translated = ResourceStrings.GetString(-1188424614);

            return translated;
        }
        else if (input.StartsWith(ResourceStrings.GetString(-1188424456)))
        {
            // Same prefix rule: a header is emitted and the first two characters are skipped.
            header = ResourceStrings.GetString(-1188424591);
            startIndex = 2;
        }
        for (var i = startIndex; i < input.Length; i++)
        {
            // Unmapped characters again contribute nothing, because a null lookup result
            // concatenates as empty.
            translated += Lookup(input[i].ToString(), defaultTable);
        }

        return header + translated;

    }

    /// <summary>
    /// Search the string key into table table and return its value
    /// </summary>
    /// <param name="key">the string to search</param>
    /// <param name="table">the table to search</param>
    /// <returns></returns>
    private string Lookup(string key, Dictionary<string, string> table)
    {
        // TryGetValue always assigns its out argument, and on a miss it assigns null, so a missing
        // key returns null whatever value was set here. The callers only concatenate the result,
        // which treats null as empty text.
        string value = ResourceStrings.GetString(-1188424700);
        table.TryGetValue(key, out value);
        return value;
    }
    #endregion

    #region Translation tables
    /// <summary>
    /// Alongside the character mappings, this table also holds the structural keys used by
    /// ConvertVertices: opening, per-vertex suffix, closing and vertex prefix.
    /// </summary>
    private void FillFirstTable()
    {
        // The separator key maps to itself in every table, so a separator character in the input
        // passes through unchanged.
        firstTable.Add(ResourceStrings.GetString(-1188423873), ResourceStrings.GetString(-1188423873));
        firstTable.Add(ResourceStrings.GetString(-1188424691), ResourceStrings.GetString(-1188424683));
        firstTable.Add(ResourceStrings.GetString(-1188424670), ResourceStrings.GetString(-1188424662));
        firstTable.Add(ResourceStrings.GetString(-1188424653), ResourceStrings.GetString(-1188424645));
        firstTable.Add(ResourceStrings.GetString(-1188424256), ResourceStrings.GetString(-1188424248));
        firstTable.Add(ResourceStrings.GetString(-1188424239), ResourceStrings.GetString(-1188424231));
        firstTable.Add(ResourceStrings.GetString(-1188424210), ResourceStrings.GetString(-1188424202));
        firstTable.Add(ResourceStrings.GetString(-1188424193), ResourceStrings.GetString(-1188424313));
        firstTable.Add(ResourceStrings.GetString(-1188424308), ResourceStrings.GetString(-1188424300));
        firstTable.Add(ResourceStrings.GetString(-1188424291), ResourceStrings.GetString(-1188424283));
        firstTable.Add(ResourceStrings.GetString(-1188424278), ResourceStrings.GetString(-1188424270));
        firstTable.Add(ResourceStrings.GetString(-1188424261), ResourceStrings.GetString(-1188424381));
        firstTable.Add(ResourceStrings.GetString(-1188424376), ResourceStrings.GetString(-1188424368));
        firstTable.Add(ResourceStrings.GetString(-1188424359), ResourceStrings.GetString(-1188424351));
        firstTable.Add(ResourceStrings.GetString(-1188424330), ResourceStrings.GetString(-1188424322));
        firstTable.Add(ResourceStrings.GetString(-1188423904), ResourceStrings.GetString(-1188424433));
        firstTable.Add(ResourceStrings.GetString(-1188424422), ResourceStrings.GetString(-1188424414));
        firstTable.Add(ResourceStrings.GetString(-1188424497), ResourceStrings.GetString(-1188424407));
        firstTable.Add(ResourceStrings.GetString(-1188424505), ResourceStrings.GetString(-1188424388));
        // The vertex-prefix key resolves to the same output resource in firstTable and
        // secondTable.
        firstTable.Add(ResourceStrings.GetString(-1188423895), ResourceStrings.GetString(-1188425019));

    }
    /// <summary>
    /// Shares the character keys of firstTable but maps most of them to different output strings,
    /// and adds the multi-character token key.
    /// </summary>
    private void FillSecondTable()
    {
        secondTable.Add(ResourceStrings.GetString(-1188423873), ResourceStrings.GetString(-1188423873));
        secondTable.Add(ResourceStrings.GetString(-1188424691), ResourceStrings.GetString(-1188425014));
        secondTable.Add(ResourceStrings.GetString(-1188424670), ResourceStrings.GetString(-1188424995));
        secondTable.Add(ResourceStrings.GetString(-1188424653), ResourceStrings.GetString(-1188424992));
        secondTable.Add(ResourceStrings.GetString(-1188424256), ResourceStrings.GetString(-1188424983));
        secondTable.Add(ResourceStrings.GetString(-1188424239), ResourceStrings.GetString(-1188424962));
        secondTable.Add(ResourceStrings.GetString(-1188424210), ResourceStrings.GetString(-1188425081));
        secondTable.Add(ResourceStrings.GetString(-1188424193), ResourceStrings.GetString(-1188425076));
        secondTable.Add(ResourceStrings.GetString(-1188424308), ResourceStrings.GetString(-1188425067));
        secondTable.Add(ResourceStrings.GetString(-1188424291), ResourceStrings.GetString(-1188425062));
        secondTable.Add(ResourceStrings.GetString(-1188424278), ResourceStrings.GetString(-1188425053));
        secondTable.Add(ResourceStrings.GetString(-1188424261), ResourceStrings.GetString(-1188425048));
        secondTable.Add(ResourceStrings.GetString(-1188424376), ResourceStrings.GetString(-1188425039));
        secondTable.Add(ResourceStrings.GetString(-1188424359), ResourceStrings.GetString(-1188424202));
        secondTable.Add(ResourceStrings.GetString(-1188424330), ResourceStrings.GetString(-1188425146));
        // This entry lets TranslateWithSecondTable translate the token as one unit; the other
        // tables have no such key.
        secondTable.Add(ResourceStrings.GetString(-1188424628), ResourceStrings.GetString(-1188425133));
        secondTable.Add(ResourceStrings.GetString(-1188423904), ResourceStrings.GetString(-1188425098));

        secondTable.Add(ResourceStrings.GetString(-1188424422), ResourceStrings.GetString(-1188425209));
        secondTable.Add(ResourceStrings.GetString(-1188424497), ResourceStrings.GetString(-1188425206));
        secondTable.Add(ResourceStrings.GetString(-1188424505), ResourceStrings.GetString(-1188424645));
        secondTable.Add(ResourceStrings.GetString(-1188423895), ResourceStrings.GetString(-1188425019));
    }
    /// <summary>
    /// Its per-vertex suffix maps to the same output resource as in secondTable, while its opening
    /// and closing values are its own.
    /// </summary>
    private void FillDefaultTable()
    {
        defaultTable.Add(ResourceStrings.GetString(-1188423873), ResourceStrings.GetString(-1188423873));
        defaultTable.Add(ResourceStrings.GetString(-1188424691), ResourceStrings.GetString(-1188425199));
        defaultTable.Add(ResourceStrings.GetString(-1188424670), ResourceStrings.GetString(-1188424662));
        defaultTable.Add(ResourceStrings.GetString(-1188424653), ResourceStrings.GetString(-1188425182));
        defaultTable.Add(ResourceStrings.GetString(-1188424256), ResourceStrings.GetString(-1188425173));
        defaultTable.Add(ResourceStrings.GetString(-1188424239), ResourceStrings.GetString(-1188425168));
        defaultTable.Add(ResourceStrings.GetString(-1188424210), ResourceStrings.GetString(-1188425159));
        defaultTable.Add(ResourceStrings.GetString(-1188424193), ResourceStrings.GetString(-1188424754));
        defaultTable.Add(ResourceStrings.GetString(-1188424308), ResourceStrings.GetString(-1188424745));
        defaultTable.Add(ResourceStrings.GetString(-1188424291), ResourceStrings.GetString(-1188424740));
        defaultTable.Add(ResourceStrings.GetString(-1188424278), ResourceStrings.GetString(-1188424731));
        defaultTable.Add(ResourceStrings.GetString(-1188424261), ResourceStrings.GetString(-1188424726));
        defaultTable.Add(ResourceStrings.GetString(-1188424376), ResourceStrings.GetString(-1188425019));
        defaultTable.Add(ResourceStrings.GetString(-1188424359), ResourceStrings.GetString(-1188424202));
        defaultTable.Add(ResourceStrings.GetString(-1188424505), ResourceStrings.GetString(-1188424645));
        defaultTable.Add(ResourceStrings.GetString(-1188424330), ResourceStrings.GetString(-1188424717));
        defaultTable.Add(ResourceStrings.GetString(-1188423904), ResourceStrings.GetString(-1188424830));
        defaultTable.Add(ResourceStrings.GetString(-1188424422), ResourceStrings.GetString(-1188424809));
        defaultTable.Add(ResourceStrings.GetString(-1188424497), ResourceStrings.GetString(-1188424804));

        // This prefix mapping is present, but ConvertVertices clears the prefix for the default
        // table, so it never appears in vertex output.
        defaultTable.Add(ResourceStrings.GetString(-1188423895), ResourceStrings.GetString(-1188424388));

    }
    #endregion
}
