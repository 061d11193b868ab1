/*
 * Holds math code identifiers and exposes the math code currently chosen for the user.
 */
using CommonLib.Utils;

namespace CommonLib.Constants;

public class MathCodeConstants
{
    public const string NemethMathCode = "Nemeth";
    public const string UEBMathCode = "UEB";
    public const string FrenchMathCode = "FR";
    public const string BRAILLE_CMN_LOWERCASE = "cmn";
    public const string BRAILLE_UEB_MATH_LOWERCASE = "ueb-math";
    public const string BRAILLE_UEB_MATH = UEBMathCode;

    public static string CurrentMathCode
    {
        get
        {
            // This is read again on every access. A missing or empty "MathCode" value under the
            // current user's Office key falls back to UEB.
            var currentMathCode = RegistryKeyUtil.GetCurrentUserRegistryValue(@"Software\Microsoft\Office", "MathCode");
            var mathCodeIsNotSet = string.IsNullOrEmpty(currentMathCode);
            if (mathCodeIsNotSet)
            {
                currentMathCode = UEBMathCode;
            }

            return currentMathCode;
        }
    }
}
