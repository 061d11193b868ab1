using System.Diagnostics.CodeAnalysis;
using BrailleTranslationLib;

/// <summary>
/// A three-member contract of HasValue, GetValue and Reset, with values typed only as object.
/// </summary>
internal interface IValueSource
{
    bool HasValue();
    object GetValue();
    void Reset();
}
