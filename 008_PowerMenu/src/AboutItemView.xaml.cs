/*
 * Declares a sealed list view that adds nothing beyond its base class.
 */
using CommonLib.Views;

public sealed class BatteryMenuView : BaseMenuListView
{
    public BatteryMenuView()
    {
    }
}
