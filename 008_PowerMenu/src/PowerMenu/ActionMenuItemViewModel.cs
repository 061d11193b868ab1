/*
 * Wraps a title, an icon name and a callback as a menu item whose trigger runs that callback.
 */
using CommonLib.Models;
using CommonLib.ViewModels;

namespace PowerMenu
{
    public sealed class ActionMenuItemViewModel : AbstractBaseMenuItemViewModel
    {
        private System.Action action;

        private readonly string icon;

        public ActionMenuItemViewModel(string title, string iconName, System.Action onTrigger)
        {
            Title = new ReadableString(title);
            icon = iconName;
            action = onTrigger; //ACTION
        }

        public string Icon
        {
            get { return icon; }
        }

        public override void TriggerItem()
        {
            // A null onTrigger makes triggering a no-op instead of throwing.
            action?.Invoke();
        }
    }
}
