/*
 * Wraps one symbol-file line as a menu item title; triggering the item itself does nothing.
 */
using CommonLib.Models;

namespace CommonLib.ViewModels
{
    public class SymbolLineViewModel : AbstractBaseMenuItemViewModel
    {
        public SymbolLineViewModel(string line)
        {
            Title = new ReadableString(line);
        }

        public override void TriggerItem()
        {
        }
    }
}
