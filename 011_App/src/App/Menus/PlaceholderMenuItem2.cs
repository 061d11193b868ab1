/*
 * A menu item that only shows the title given to its constructor, and triggering it does nothing.
 */
namespace App.Menus
{
    using CommonLib.Models;
    using CommonLib.ViewModels;

    public class PlaceholderMenuItem2 : AbstractBaseMenuItemViewModel
    {
        public PlaceholderMenuItem2(string title)
        {
            base.Title = new ReadableString(title);
        }

        public override void TriggerItem()
        {
        }
    }
}
