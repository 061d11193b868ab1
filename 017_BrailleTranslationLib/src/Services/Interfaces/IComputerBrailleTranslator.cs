/*
 * Declares an empty class, with no members, in the interfaces namespace.
 */
namespace BrailleTranslationLib.Services.Interfaces;

public class IComputerBrailleTranslator {
}
