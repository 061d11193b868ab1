/// <summary>
/// Maps between file formats, indexes and ReaderNavigationMode values. It lists the modes for a
/// format and gives a mode's display name. It can pick a mode by index either from a format or from
/// a list the caller supplies. The converter is disposable.
/// </summary>
internal interface INavigationModeConverter : System.IDisposable
{
    System.Collections.Generic.List<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ReaderNavigationMode> GetNavigationModes(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.FileFormatType format);

    string GetNavigationModeName(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ReaderNavigationMode mode);

    Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ReaderNavigationMode GetNavigationModeByIndex(int index, Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.FileFormatType format);

    Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ReaderNavigationMode SelectNavigationMode(int index, System.Collections.Generic.List<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ReaderNavigationMode> modes);
}
