/*
 * Turns Duxbury-style layout markers in a text back into keyword strings. A static table of 33
 * literal regex patterns is paired by index with a static table of 33 replacement keywords. One
 * static method first checks that the two tables have the same length, then applies every pair to
 * the whole string in array order and returns the result.
 */
using Zaltaria.NLogger;
using System;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using BrailleTranslationLib.Models.Xml;

namespace BrailleTranslationLib.Models.Translators.Macros
{
    public class DuxburyLinearMathMacros
    {
        /// <summary>
        /// Instance field, unlike the static tables, set to the decimal text "20568" when an object
        /// is created.
        /// </summary>
        public string BrlG1Prefix = 20568.ToString(); 
        
        /// <summary>
        /// Literal markers, matched case-sensitively; only "{" and "[" need escaping as regex
        /// metacharacters. Entry i is replaced by entry i of replacementAfterMathExpression, so
        /// adding, removing or moving a pattern needs the same change at the same index there.
        /// </summary>
        private static readonly Regex[] patternsBeforeMathExpression = {

            new Regex(@"C:LINEINDENT;"), // indentation
            new Regex(@"Q:LINEINDENT;"),
            new Regex(@"M:LINEINDENT;"),
            new Regex(@"G:LINEINDENT;"),
            new Regex(@"T:LINEINDENT;"),
            new Regex(@"D:LINEINDENT;"),
            new Regex(@"R:LINEINDENT;"),
            new Regex(@"S:LINEINDENT;"),
            new Regex(@"\{TEXT INDENT;"),

            new Regex(@"W:LINE JUST;"), // alignement
            new Regex(@"K:LINE JUST;"),
            new Regex(@"F:LINE JUST;"),
            new Regex(@"E:LINE JUST;"),
            new Regex(@"I:LINE JUST;"),
            new Regex(@"H:LINE JUST;"),
            new Regex(@"L:LINE JUST;"),
            new Regex(@"A:LINE JUST;"),
            new Regex(@"\{TEXT JUST;"),

            new Regex(@"P:RIGHT JUST;"), //Alignement à droite
            new Regex(@"X:RIGHT JUST;"),
            new Regex(@"Z:RIGHT JUST;"),
            new Regex(@"Y:RIGHT JUST;"),
            new Regex(@"\[RIGHT JUST;"),

            new Regex(@"P:RIGHT RUN;"), //Insertion à droite de la ligne
            new Regex(@"X:RIGHT RUN;"),
            new Regex(@"Z:RIGHT RUN;"),
            new Regex(@"Y:RIGHT RUN;"),
            new Regex(@"\[RIGHT RUN;"),

            new Regex(@"P:RIGHT LINE;"), // Alignement sur la ligne à droite
            new Regex(@"X:RIGHT LINE;"),
            new Regex(@"Z:RIGHT LINE;"),
            new Regex(@"Y:RIGHT LINE;"),
            new Regex(@"\[RIGHT TEXT;")
        };
        /// <summary>
        /// Grouped like the patterns. Both the "{TEXT INDENT;" and the "{TEXT JUST;" patterns map
        /// to Keyword.xBB, while "A:LINE JUST;" maps to Keyword.xAB.
        /// </summary>
        private static readonly string[] replacementAfterMathExpression = {

            Keyword.DQ_C_LINEINDENT,
            Keyword.DQ_Q_LINEINDENT,
            Keyword.DQ_M_LINEINDENT,
            Keyword.DQ_G_LINEINDENT,
            Keyword.DQ_T_LINEINDENT,
            Keyword.DQ_D_LINEINDENT,
            Keyword.DQ_R_LINEINDENT,
            Keyword.DQ_S_LINEINDENT,
            Keyword.xBB, 
            
            Keyword.DQ_W_LINE_JUST,
            Keyword.DQ_K_LINE_JUST,
            Keyword.DQ_F_LINE_JUST,
            Keyword.DQ_E_LINE_JUST,
            Keyword.DQ_I_LINE_JUST,
            Keyword.DQ_H_LINE_JUST,
            Keyword.DQ_L_LINE_JUST,
            Keyword.xAB,
            Keyword.xBB,

            Keyword.DQ_P_RIGHT_JUST,
            Keyword.DQ_X_RIGHT_JUST,
            Keyword.DQ_Z_RIGHT_JUST,
            Keyword.DQ_Y_RIGHT_JUST,
            Keyword.xBB,

            Keyword.DQ_P_RIGHT_RUN,
            Keyword.DQ_X_RIGHT_RUN,
            Keyword.DQ_Z_RIGHT_RUN,
            Keyword.DQ_Y_RIGHT_RUN,
            Keyword.xBB,

            Keyword.DQ_P_RIGHT_LINE,
            Keyword.DQ_X_RIGHT_LINE,
            Keyword.DQ_Z_RIGHT_LINE,
            Keyword.DQ_Y_RIGHT_LINE,
            Keyword.xBB
        };
        
        public static string SubstituteDuxburyMacrosBack(string text)
        {
            // Guards the index pairing. The shown tables both hold 33 entries, so this throws only
            // if one table is edited without the other.
            if (patternsBeforeMathExpression.Length != replacementAfterMathExpression.Length)
            {
                NLogger.Debug(TranslationLibConstants.ModuleName, "Nombre de patterns et nombre de remplacants différents dans SubstituteDuxburyFirstMacros", 268);
                throw new Exception();
            }
            for (int i = 0; i < patternsBeforeMathExpression.Length; i++)
            {
                // Replace substitutes every occurrence, and each pass works on the previous pass's
                // output, so a replacement that contains a later pattern is rewritten again. A
                // null text makes Regex.Replace throw; an empty string comes back empty.
                text = patternsBeforeMathExpression[i].Replace(text, replacementAfterMathExpression[i]);
            }
            return text;
        }

    }
}
