/*
 * String constants holding the identifiers for the Nemeth, UEB and French braille math codes.
 */
namespace WebDriverLib.Constants
{
    public class MathCodeConstants
    {
        public const string NemethMathCode = "nemeth";
        public const string UEBMathCode = "ueb";
        public const string FrenchMathCode = "french";
    }
}
