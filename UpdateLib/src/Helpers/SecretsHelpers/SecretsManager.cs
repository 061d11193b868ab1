namespace UpdateLib.Helpers.SecretsHelpers
{
    /// <summary>
    /// The mail account and release location. No secrets ship: the tenant, client and secret are
    /// placeholders the credential accepts and the service refuses, so mail fails as it would
    /// without them. The release location is the update feed's folder (Settings.AppcastUrl).
    /// </summary>
    public static class SecretsManager
    {
        public const string AppTenantId = "00000000-0000-0000-0000-000000000000";

        public const string AppClientId = "00000000-0000-0000-0000-000000000000";

        public const string AppClientSecret = "none";

        public const string ProductLoggerEmail = "logger@example.invalid";

        public const string RecipientEmail = "support@example.invalid";

        public static string BNWindowsRelease => new Uri(new Uri(Properties.Settings.Default.AppcastUrl), ".").ToString();
    }
}
