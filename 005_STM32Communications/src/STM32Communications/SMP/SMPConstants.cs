namespace STM32Communications.SMP;

/// <summary>
/// Keys of the CBOR map in SMP replies.
/// </summary>
public static class SMPConstants
{
    /// <summary>Return code; 0 is success.</summary>
    public const string RC = "rc";

    /// <summary>The image offset the device has received up to.</summary>
    public const string OFF = "off";
}
