/*
 * Position and length of one search hit within document text.
 */
namespace BrailleReaderLib.Services.Interface;

public readonly record struct FindMatch(int Index, int Length);
