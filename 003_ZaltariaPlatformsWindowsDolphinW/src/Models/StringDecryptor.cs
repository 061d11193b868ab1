namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models
{
    /// <summary>
    /// Hidden strings of the models. The texts are not recovered: each id gives back its own digits.
    /// </summary>
    internal static class StringDecryptor
    {
        public static string Decrypt(int id) => id.ToString();
    }
}
