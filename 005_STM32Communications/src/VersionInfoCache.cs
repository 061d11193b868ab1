/*
 * Holds one version info model with the UTC time it was stored, and reports it expired once more
 * than 15 seconds pass after construction or the last Store call.
 */
using System;
using STM32Communications.Models.Versions;

sealed class VersionInfoCache(VersionInfoModel ver)
{
    VersionInfoModel? versionInfoModel = ver;
    DateTime updatedAtUtc = DateTime.UtcNow;
    static readonly TimeSpan expireAfter = TimeSpan.FromSeconds(15);

    public VersionInfoModel? GetVersionInfo() => versionInfoModel;
    void SetVersionInfo(VersionInfoModel? value) => versionInfoModel = value;

    public DateTime GetCachedAt() => updatedAtUtc;
    void SetUpdatedAtUtc(DateTime value) => updatedAtUtc = value;

    /// <summary>
    /// The comparison is strict, so at exactly 15 seconds the entry still counts as fresh.
    /// </summary>
    public bool IsExpired() => DateTime.UtcNow - GetCachedAt() > expireAfter;

    public void Store(VersionInfoModel ver)
    {
        SetVersionInfo(ver);
        SetUpdatedAtUtc(DateTime.UtcNow);
    }
}
