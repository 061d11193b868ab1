using System.Diagnostics.CodeAnalysis;
using BrailleTranslationLib;

/// <summary>
/// Anything that can hand out an IValueSource; ISequence extends this contract.
/// </summary>
internal interface IValueHolder
{
    IValueSource GetValueSource();
}
