using CommonLib.ViewModels;

namespace App.Menus;

/// <summary>
/// A menu item that does nothing when triggered.
/// </summary>
public sealed class PlaceholderMenuItem : AbstractBaseMenuItemViewModel
{
    /// <inheritdoc />
    public PlaceholderMenuItem()
    {
    }

    /// <inheritdoc />
    public override void TriggerItem()
    {
    }
}
