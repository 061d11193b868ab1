using System.Diagnostics.CodeAnalysis;
using BrailleTranslationLib;

/// <summary>
/// Adds a typed GetValue that hides the object-returning GetValue inherited from IValueSource.
/// </summary>
internal interface IIterator<T> : IValueSource, IExecutable
{
    [System.Runtime.CompilerServices.SpecialName]
    T GetValue();
}
