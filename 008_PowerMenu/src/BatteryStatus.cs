/// <summary>
/// Holds a battery charge percentage, which is -1 when unknown, together with a supply state.
/// </summary>
public sealed record BatteryStatus(int Percent, BatteryState Status);
