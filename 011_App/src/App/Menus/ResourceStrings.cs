namespace App.Menus;

/// <summary>
/// Hidden texts with no id: none is decoded; each gives back the digits of its name, or its name
/// when it has none.
/// </summary>
internal static class ResourceStrings
{
    public static string GetAppTitle() => "AppTitle";

    public static string GetCancelText() => "CancelText";

    public static string GetCommand1Fallback() => "1";

    public static string GetCommand1Title() => "1";

    public static string GetCommand2Fallback() => "2";

    public static string GetCommand2Title() => "2";

    public static string GetCommand3Title() => "3";

    public static string GetCommand4Fallback() => "4";

    public static string GetDisableDialogText() => "DisableDialogText";

    public static string GetReleaseNotesTitle() => "ReleaseNotesTitle";

    public static string GetRemoveVoiceText() => "RemoveVoiceText";

    public static string GetRestartingText() => "RestartingText";

    public static string GetText002() => "002";

    public static string GetText003() => "003";

    public static string GetText004() => "004";

    public static string GetText005() => "005";

    public static string GetText006() => "006";

    public static string GetText007() => "007";

    public static string GetText009() => "009";

    public static string GetText011() => "011";

    public static string GetText013() => "013";

    public static string GetText014() => "014";

    public static string GetText016() => "016";

    public static string GetText017() => "017";

    public static string GetText018() => "018";

    public static string GetText019() => "019";

    public static string GetText020() => "020";

    public static string GetText021() => "021";

    public static string GetText022() => "022";

    public static string GetText025() => "025";

    public static string GetText026() => "026";

    public static string GetText029() => "029";

    public static string GetText030() => "030";

    public static string GetText031() => "031";

    public static string GetText032() => "032";

    public static string GetText033() => "033";

    public static string GetText034() => "034";

    public static string GetText035() => "035";

    public static string GetText036() => "036";

    public static string GetText037() => "037";

    public static string GetText039() => "039";

    public static string GetText040() => "040";

    public static string GetText041() => "041";

    public static string GetText042() => "042";

    public static string GetText043() => "043";

    public static string GetText044() => "044";

    public static string GetText045() => "045";

    public static string GetText046() => "046";

    public static string GetText047() => "047";

    public static string GetText050() => "050";

    public static string GetText052() => "052";

    public static string GetText053() => "053";

    public static string GetText054() => "054";

    public static string GetText056() => "056";

    public static string GetText057() => "057";

    public static string GetText061() => "061";

    public static string GetText062() => "062";

    public static string GetText068() => "068";

    public static string GetText070() => "070";

    public static string GetText071() => "071";

    public static string GetText072() => "072";

    public static string GetText074() => "074";

    public static string GetText077() => "077";

    public static string GetText078() => "078";

    public static string GetText079() => "079";

    public static string GetText080() => "080";

    public static string GetText081() => "081";

    public static string GetText082() => "082";

    public static string GetText083() => "083";

    public static string GetText085() => "085";

    public static string GetText088() => "088";

    public static string GetText090() => "090";

    public static string GetText092() => "092";

    public static string GetText094() => "094";

    public static string GetText095() => "095";

    public static string GetText097() => "097";

    public static string GetText098() => "098";

    public static string GetText099() => "099";

    public static string GetText100() => "100";

    public static string GetText101() => "101";

    public static string GetText103() => "103";

    public static string GetText104() => "104";

    public static string GetText105() => "105";

    public static string GetText109() => "109";

    public static string GetText112() => "112";

    public static string GetText113() => "113";

    public static string GetText115() => "115";

    public static string GetText116() => "116";

    public static string GetText117() => "117";

    public static string GetText118() => "118";

    public static string GetUnknown() => "Unknown";

    public static string Text027 => "027";

    public static string Text114 => "114";
}
