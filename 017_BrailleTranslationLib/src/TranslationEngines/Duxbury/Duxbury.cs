/*
 * Declares P/Invoke bindings to a native braille translation library as two classes whose members
 * have identical signatures but load different library files. A caller must pick the class whose
 * library the current process can load. Each function returns a ushort that these wrappers never
 * check. The nint handle written by a Create call is passed as hEngine to the translation,
 * mapping, scrub and secondary-translator calls until it is released with BRLTRN_Destroy.
 */
using System.Runtime.InteropServices;

namespace BrailleTranslationLib.TranslationEngines.Duxbury;

/// <summary>
/// Binds every entry point to brltrn.dll. Duxbury64 repeats the same declarations against
/// brltrn64.dll, so a change to one signature must be made in both classes.
/// </summary>
public class Duxbury32
{
    /// <summary>
    /// Takes no engine handle, so it can run before any engine exists. The two numbers come back
    /// through the ref parameters.
    /// </summary>
    [DllImport("./Resources/Duxbury/brltrn.dll")]
    public static extern ushort BRLTRN_Version(ref ushort lpVersionMajor, ref ushort lpVersionMinor);

    /// <summary>
    /// BestFitMapping off and ThrowOnUnmappableChar on make a path with a character that has no
    /// ANSI equivalent raise an exception instead of being replaced by a look-alike. The new engine
    /// handle comes back through lpHandleRet.
    /// </summary>
    [DllImport("./Resources/Duxbury/brltrn.dll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
    public static extern ushort BRLTRN_CreateA(
        [MarshalAs(UnmanagedType.LPStr)] string lpTranslationTable,
        [MarshalAs(UnmanagedType.LPStr)] string lpScanningTable,
        ref nint lpHandleRet,
        [MarshalAs(UnmanagedType.LPStr)] string lpLicenseFile,
        [MarshalAs(UnmanagedType.LPStr)] string lpChiTab);

    /// <summary>
    /// Takes the same parameters as BRLTRN_CreateA but passes them as UTF-16, so no ANSI conversion
    /// takes place and the unmappable-character setting does not come into play.
    /// </summary>
    [DllImport("./Resources/Duxbury/brltrn.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_CreateW(
        [MarshalAs(UnmanagedType.LPWStr)] string lpTranslationTable,
        [MarshalAs(UnmanagedType.LPWStr)] string lpScanningTable,
        ref nint lpHandleRet,
        [MarshalAs(UnmanagedType.LPWStr)] string lpLicenseFile,
        [MarshalAs(UnmanagedType.LPWStr)] string lpChiTab);

    /// <summary>
    /// Binds the native BRLTRN_TranslateString export. With CharSet.Unicode the caller-allocated
    /// char array is passed as pinned 16-bit units, so what the library writes is visible in it
    /// after the call. wOutputSize is a ushort, so the stated capacity cannot exceed 65535.
    /// </summary>
    [DllImport("./Resources/Duxbury/brltrn.dll", EntryPoint = "BRLTRN_TranslateString", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_TranslateStringW(
        nint hEngine,
        [MarshalAs(UnmanagedType.LPWStr)] string lpInput,
        char[] lpOutput,
        ushort wOutputSize,
        ushort wInputCursorPos,
        ref ushort pwOutputCursorPos);

    /// <summary>
    /// Binds the same export as BRLTRN_TranslateStringW, but the explicit LPStr overrides
    /// CharSet.Unicode, so lpInput goes as ANSI bytes and output lands in a byte array.
    /// </summary>
    [DllImport("./Resources/Duxbury/brltrn.dll", EntryPoint = "BRLTRN_TranslateString", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_TranslateStringA(
        nint hEngine,
        [MarshalAs(UnmanagedType.LPStr)] string lpInput,
        byte[] lpOutput,
        ushort wOutputSize,
        ushort wInputCursorPos,
        ref ushort pwOutputCursorPos);

    [DllImport("./Resources/Duxbury/brltrn.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_Map2800(
        nint hEngine,
        int onInput,
        int onOutput);

    /// <summary>
    /// Needs no engine handle. Because the parameter is out, the caller need not initialise it.
    /// </summary>
    [DllImport("./Resources/Duxbury/brltrn.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_GetStateArraySize(out ushort stateArraySize);

    /// <summary>
    /// Writes a position into wInputPosRet for the given output position and input text. Both
    /// positions are ushort, so neither can exceed 65535.
    /// </summary>
    [DllImport("./Resources/Duxbury/brltrn.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_InputPosFromOutputPos(
        nint hEngine,
        [MarshalAs(UnmanagedType.LPWStr)] string lpInput,
        ushort wOutputPos,
        ref ushort wInputPosRet);

    [DllImport("./Resources/Duxbury/brltrn.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_Destroy(nint hEngine);

    /// <summary>
    /// The state array is long[], so each element marshals as 64 bits in both classes whatever the
    /// process width. The result length comes back through outputLen.
    /// </summary>
    [DllImport("./Resources/Duxbury/brltrn.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_TranslateStringEx(
        nint hEngine,
        long[] state,
        [MarshalAs(UnmanagedType.LPWStr)] string lpInput,
        char[] lpOutput,
        ushort[] inputPositions,
        ushort outputSize,
        ref ushort outputLen);

    /// <summary>
    /// Takes the same output and position array shapes as BRLTRN_TranslateStringEx but no input or
    /// state, so anything it copies comes from the engine behind the handle.
    /// </summary>
    [DllImport("./Resources/Duxbury/brltrn.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_CopyDynamicResults(nint hEngine, char[] lpOutput, ushort[] inputPositions,
        ushort outputSize);

    [DllImport("./Resources/Duxbury/brltrn.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_AddScrub(
        nint hEngine,
        [MarshalAs(UnmanagedType.LPWStr)] string lpTableFile,
        int stage);

    [DllImport("./Resources/Duxbury/brltrn.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_AddSecondaryTranslator(nint hEngine,
        [MarshalAs(UnmanagedType.LPWStr)] string btb,
        [MarshalAs(UnmanagedType.LPWStr)] string sct);
}

/// <summary>
/// Mirrors Duxbury32 against brltrn64.dll. Handles are nint, so their width follows the process
/// without any signature change.
/// </summary>
public class Duxbury64
{
    [DllImport("./Resources/Duxbury/brltrn64.dll")]
    public static extern ushort BRLTRN_Version(ref ushort lpVersionMajor, ref ushort lpVersionMinor);

    [DllImport("./Resources/Duxbury/brltrn64.dll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
    public static extern ushort BRLTRN_CreateA(
        [MarshalAs(UnmanagedType.LPStr)] string lpTranslationTable,
        [MarshalAs(UnmanagedType.LPStr)] string lpScanningTable,
        ref nint lpHandleRet,
        [MarshalAs(UnmanagedType.LPStr)] string lpLicenseFile,
        [MarshalAs(UnmanagedType.LPStr)] string lpChiTab);

    [DllImport("./Resources/Duxbury/brltrn64.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_CreateW(
        [MarshalAs(UnmanagedType.LPWStr)] string lpTranslationTable,
        [MarshalAs(UnmanagedType.LPWStr)] string lpScanningTable,
        ref nint lpHandleRet,
        [MarshalAs(UnmanagedType.LPWStr)] string lpLicenseFile,
        [MarshalAs(UnmanagedType.LPWStr)] string lpChiTab);

    /// <summary>
    /// As in Duxbury32, both this and BRLTRN_TranslateStringA below resolve to the single
    /// BRLTRN_TranslateString export.
    /// </summary>
    [DllImport("./Resources/Duxbury/brltrn64.dll", EntryPoint = "BRLTRN_TranslateString", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_TranslateStringW(
        nint hEngine,
        [MarshalAs(UnmanagedType.LPWStr)] string lpInput,
        char[] lpOutput,
        ushort wOutputSize,
        ushort wInputCursorPos,
        ref ushort pwOutputCursorPos);

    [DllImport("./Resources/Duxbury/brltrn64.dll", EntryPoint = "BRLTRN_TranslateString", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_TranslateStringA(
        nint hEngine,
        [MarshalAs(UnmanagedType.LPStr)] string lpInput,
        byte[] lpOutput,
        ushort wOutputSize,
        ushort wInputCursorPos,
        ref ushort pwOutputCursorPos);

    [DllImport("./Resources/Duxbury/brltrn64.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_Map2800(
        nint hEngine,
        int onInput,
        int onOutput);

    [DllImport("./Resources/Duxbury/brltrn64.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_GetStateArraySize(out ushort stateArraySize);

    [DllImport("./Resources/Duxbury/brltrn64.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_InputPosFromOutputPos(
        nint hEngine,
        [MarshalAs(UnmanagedType.LPWStr)] string lpInput,
        ushort wOutputPos,
        ref ushort wInputPosRet);

    [DllImport("./Resources/Duxbury/brltrn64.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_Destroy(nint hEngine);

    [DllImport("./Resources/Duxbury/brltrn64.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_TranslateStringEx(
        nint hEngine,
        long[] state,
        [MarshalAs(UnmanagedType.LPWStr)] string lpInput,
        char[] lpOutput,
        ushort[] inputPositions,
        ushort outputSize,
        ref ushort outputLen);

    [DllImport("./Resources/Duxbury/brltrn64.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_CopyDynamicResults(nint hEngine, char[] lpOutput, ushort[] inputPositions,
        ushort outputSize);

    [DllImport("./Resources/Duxbury/brltrn64.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_AddScrub(
        nint hEngine,
        [MarshalAs(UnmanagedType.LPWStr)] string lpTableFile,
        int stage);

    [DllImport("./Resources/Duxbury/brltrn64.dll", BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
    public static extern ushort BRLTRN_AddSecondaryTranslator(nint hEngine,
        [MarshalAs(UnmanagedType.LPWStr)] string btb,
        [MarshalAs(UnmanagedType.LPWStr)] string sct);
}
