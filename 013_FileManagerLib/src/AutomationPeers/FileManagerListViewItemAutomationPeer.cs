/*
 * Extends a list view item's accessible name with the item's one-based position and the list's
 * item count, formatted through the localized ItemPosition string. If the item's parent control is
 * not a ListView, the base name is returned unchanged.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using CommonLib.Resources;

namespace FileManagerLib.AutomationPeers
{
    internal class FileManagerListViewItemAutomationPeer(object owner,
        SelectorAutomationPeer selectorAutomationPeer) : ListBoxItemAutomationPeer(owner, selectorAutomationPeer)
    {
        private readonly object owner = owner;

        protected override string GetNameCore()
        {
            string baseName = base.GetNameCore();
            var parentListView = ((UIElementAutomationPeer)ItemsControlAutomationPeer)?.Owner as ListView;

            if (parentListView is not null)
            {
                // IndexOf returns -1 for an item missing from Items, which yields position 0. For
                // the third of ten items, the format receives 3 and 10.
                int itemPosition = parentListView.Items.IndexOf(owner) + 1;
                int totalItems = parentListView.Items.Count;
                return string.Format(strings.ItemPosition, baseName, itemPosition, totalItems);
            }

            return baseName;
        }
    }
}
