/*
 * Gives translator subclasses static helpers for an API whose calls return ushort status codes.
 * The helpers turn a code into a success flag and log the failures, map codes to readable text,
 * and convert a fixed-size char buffer into a string. They also add fixed escape sequences to the
 * front of input strings and cut leading characters off output strings.
 */
using Zaltaria.NLogger;
using System.Linq;

namespace BrailleTranslationLib.Models.Translators
{
    public abstract class AbstractDuxburyBrailleTranslator
    {
        /// <summary>
        /// Returns true only for code 0. Any other code is logged at debug level as the message
        /// followed by the text from ErrorMessage, and then false is returned.
        /// </summary>
        protected static bool CheckFunctionResult(ushort functionResult, string message)
        {
            if (functionResult == 0)
                return true;

            NLogger.Debug($"{message} {ErrorMessage(functionResult)}");
            return false;

        }

        /// <summary>
        /// Codes 17 to 21 and anything above 23 have no text and come back as their decimal number,
        /// so 42 gives "42".
        /// </summary>
        protected static string ErrorMessage(ushort functionResult)
        {
            switch (functionResult)
            {
                case 0:
                    return "The function was successful.";
                case 1:
                    return "An unspecified general failure occurred.";
                case 2:
                    return "A memory error occurred.";
                case 3:
                    return "A Braille table was not defined.";
                case 4:
                    return "Print or display table was not defined.";
                case 5:
                    return "Line number value was outside of the allowable range.";
                case 6:
                    return "Column number value was outside of the allowable range.";
                case 7:
                    return "Tab value was outside of the allowable range.";
                case 8:
                    return "A printing operation is already in progress.";
                case 9:
                    return "A printing operation is not in progress.";
                case 10:
                    return "A Grade 3 back translation table was not defined.";
                case 11:
                    return "A required output device could not be opened or was not ready.";
                case 12:
                    return "A video display adapter was not detected.";
                case 13:
                    return "A file operation failed.";
                case 14:
                    return "The remote file format was invalid.";
                case 15:
                    return "The remote file could not be found.";
                case 16:
                    return "The output buffer is too small.";
                case 22:
                    return "Failed to lock or unlock the braille code buffer.";
                case 23:
                    return "An invalid table type was specified.";
                default:
                    return functionResult.ToString();
            }
        }

        /// <summary>
        /// When length is 0, the buffer is scanned up to size for the first zero char and cut
        /// there; if no zero is found, length stays 0 and the result is empty. A non-zero length is
        /// used directly and size is ignored. Take stops at the end of the buffer, so a length past
        /// it does not throw.
        /// </summary>
        protected static string CharBufferToString(char[] buffer, int length, int size)
        {
            if (length == 0)
            {
                for (int i = 0; i < size; i++)
                {
                    if (buffer[i] == 0)
                    {
                        length = i;
                        break;
                    }
                }
            }
            return new string((buffer.Take(length)).ToArray());
        }

        /// <summary>
        /// Each Add method puts a fixed escape sequence in front of the input and leaves the input
        /// text itself unchanged.
        /// </summary>
        protected static string AddGrade1Prefix(string input)
        {
            return "\x1C" + input;
        }

        protected static string AddAsIsPrefix(string input)
        {
            return "\x1C" + "\x2E" + "\x2D" + "\x35" + input;
        }

        protected static string AddNoCapsPrefix(string input)
        {
            return "\x1C" + "\x2E" + "\x20" + "\x20" + input;
        }

        protected static string RemoveAsIsPrefix(string output)
        {
            return output.Substring(7);
        }
        /// <summary>
        /// The value sits unchanged between the two marker pairs, so its length decides how long
        /// the prefix is.
        /// </summary>
        protected static string AddForeignLngMethod2ForwardPrefix(string input, string foreignLngMethod2Forward)
        {
            return "\x1C" + "!#" + foreignLngMethod2Forward + "#!" + input;
        }

        /// <summary>
        /// Builds the same prefix the matching Add method produces for this value and drops that
        /// many leading characters without checking that they match. Output shorter than the prefix
        /// makes Substring throw.
        /// </summary>
        protected static string RemoveForeignLngMethod2ForwardPrefix(string output, string foreignLngMethod2Forward)
        {
            string prefix = "\x1C" + "!#" + foreignLngMethod2Forward + "#!" + "";
            return output.Substring(prefix.Length);
        }

        protected static string RemoveGrade1Prefix(string output)
        {
            return output.Substring(4);
        }
    }
}
