using System.Collections.Generic;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;

/// <summary>
/// Reads a provider's render infos by name.
/// </summary>
internal static class ContextHolder
{
    /// <summary>
    /// The value of the first entry with this exact name, or null when the list holds none.
    /// </summary>
    public static string? FindValue(List<RenderInfo> renderInfos, string name)
    {
        return renderInfos?.Find(renderInfo => renderInfo.Name == name)?.Value;
    }

    public static bool IsEnabled(List<RenderInfo> renderInfos, string name)
    {
        return bool.TryParse(FindValue(renderInfos, name), out bool isEnabled) && isEnabled;
    }
}
