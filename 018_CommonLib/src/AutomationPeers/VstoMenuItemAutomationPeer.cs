/*
 * Menu item automation peer whose accessible name includes the item's position and the size of its
 * set, with separators left out of both counts. GetNameCore formats the base name, position and
 * size through the ItemPosition resource string. If anything throws, it logs the error and returns
 * the plain name.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Zaltaria.NLogger;

namespace CommonLib.AutomationPeers;

public class VstoMenuItemAutomationPeer : MenuItemAutomationPeer
{
    private readonly MenuItem _menuItem;

    public VstoMenuItemAutomationPeer(MenuItem owner) : base(owner)
    {
        _menuItem = owner;
    }

    protected override string GetNameCore()
    {
        var originalName = base.GetNameCore();

        try
        {
            var positionInSet = GetPositionInSetCore();
            var sizeOfSet = GetSizeOfSetCore();

            return string.Format(CommonLib.Resources.strings.ItemPosition, originalName, positionInSet, sizeOfSet);
        }
        catch (Exception ex)
        {
            NLogger.Error("Vsto new version: VSTO MENU EXCEPTION - GET NAME CORE " + originalName, ex);
            return originalName;
        }
    }

    protected override int GetPositionInSetCore()
    {
        var itemsControl = ItemsControl.ItemsControlFromItemContainer(_menuItem);
        var index = itemsControl.Items.IndexOf(_menuItem);
        var separatorsBeforeCount = itemsControl.Items.Cast<object>().Take(index).Count(i => i is Separator);

        // Example: for items A, Separator, B, C, item B has index 2 with one separator before it,
        // so its position is 3 − 1 = 2; the set size is 4 − 1 = 3.
        var positionInSet = (index + 1) - separatorsBeforeCount;

        return positionInSet;
    }

    protected override int GetSizeOfSetCore()
    {
        var itemsControl = ItemsControl.ItemsControlFromItemContainer(_menuItem);
        var itemsCount = itemsControl.Items.Count;
        var separatorsCount = itemsControl.Items.OfType<Separator>().Count();

        var sizeOfSet = itemsCount - separatorsCount;

        return sizeOfSet;
    }
}
