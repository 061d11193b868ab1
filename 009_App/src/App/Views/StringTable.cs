namespace App.Views;

/// <summary>
/// Hidden strings: each id gives back its own digits, so no text is recovered.
/// </summary>
public static class StringTable
{
    public static string qw(int id) => id.ToString();

    public static string Get(int id) => id.ToString();
}
