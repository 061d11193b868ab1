/*
 * Reads a registry value as text, returning an empty string for a null key or a missing value.
 */
using Microsoft.Win32;

namespace CommonLib.Extensions
{
    public static class RegistryKeyExtensions
    {
        public static string GetValueOrDefault(this RegistryKey registryKey, string name)
        {
            var value = registryKey?.GetValue(name)?.ToString();
            return value ?? string.Empty;
        }
    }
}
