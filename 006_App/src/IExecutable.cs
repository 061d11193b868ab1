using System.Diagnostics.CodeAnalysis;
using BrailleTranslationLib;

/// <summary>
/// A single action contract, which IIterator inherits alongside IValueSource.
/// </summary>
internal interface IExecutable
{
    void Execute();
}
