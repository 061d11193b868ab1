using System;
using System.Globalization;
using System.Text.RegularExpressions;

using Zaltaria.NLogger;

namespace BrailleTranslationLib.Models.Translators.Macros
{
    public class DuxburyLaTeXMathMacros
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DuxburyLaTeXMathMacros() { }

        /// <summary>
        /// Paired by index with LaTeXToDuxbury: pattern i is replaced by string i, in array order.
        /// Both arrays must keep the same length and order.
        /// </summary>
        private static readonly Regex[] DuxburyToLaTeX = new Regex[]
        {
            new Regex(@"\u2061"), // 2->1 // Control format pour indiquer application d'une foncion de gauche à droite // not existing in braille
            new Regex(@"\u2062"), // 2->2 // Control format pour indiquer un produit de facteurs sans signe explicit de multiplication // not existing in braille
            new Regex(@"\u2063"), // 2->3 // Control format pour indiquer une séparation explicite entrye les éléments // not existing in braille
            new Regex(@"\\big(\d+)(l|r)"), // 2->4 // les caractères braille des bigs sont différents dans les deux sens, ne pas convertir en LATEX les éléments ouvrants et fermants, mais laisser la traduction en dur dans les tables
            new Regex(@"(\(\()|(\)\))" )    // 2->5 // double-parenthèse à rétablir dans le texte
        };
        private static readonly string[] LaTeXToDuxbury = new string[]
        {
            @"",
            @"",
            @"",
            @"\big$1$2", // 2->4 : braille Duxbury pour \big(, y compris entre parenthèses.
            @"$1$2" // 2->5 
        };

        /// <summary>
        /// Remplacer les caractères unicode spécifiques de Duxbury par des macros LATEX équivalentes
        /// </summary>
        /// <param name="text">Texte en input</param>
        /// <returns>Le même texte en output, avec les macros remplacées</returns>
        public static string SubstituteDuxburyMacrosBack(string text)
        {
            // A length mismatch throws before any text is changed.
            if (DuxburyToLaTeX.Length != LaTeXToDuxbury.Length)
            {
                // Cannot occur if the arrays are written correctly, unit tests will see to that.
                NLogger.Debug("", "", 30);
                throw new Exception();
            }
            // Patterns run in sequence, each on the output of the previous one.
            for (var i = 0; i < DuxburyToLaTeX.Length; i++)
            {
                text = DuxburyToLaTeX[i].Replace(text, LaTeXToDuxbury[i]);
            }

            // Remaining matches are replaced by the Unicode character of their hexadecimal number
            var bigRegex = new Regex(@"\\big(\d+)(l|r)");
            // Each remaining \big with digits and l or r becomes the character whose code point is
            // those digits read as hex. For example, "\big41r" becomes "A". Too many digits
            // overflow int.Parse, and values beyond the Unicode range or in the surrogate range
            // make ConvertFromUtf32 throw.
            return bigRegex.Replace(text, m => char.ConvertFromUtf32(int.Parse(m.Groups[1].Value, NumberStyles.HexNumber)));
        }
    }
}
