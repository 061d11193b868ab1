namespace CommonLib.Models.Navigations.Regions
{
    public enum RegionType
    {
        /// <summary>
        /// Main is the default region for every INavigationService member.
        /// </summary>
        Main,
        Dialog,
        // The editor's screens all show in the main window.
        Right = Main,
        ReaderZone = Main,
        Content = Main
    }
}
