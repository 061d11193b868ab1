/*
 * Expression editor whose context menu holds one Insert Symbol item, which runs
 * BrowseInsertSymbolAtCursor and shows its shortcut text. SetContextMenu rebuilds the items, names
 * each menu item for automation, then defers to the base class.
 */
using CommonLib.Views;
using System.Windows.Controls;
using CommonLib.Utils;
using CommonLib.Resources;
using System.Windows;
using System.Windows.Automation;

namespace App.GraphSettings;

public  sealed  class  SymbolMenuExpressionEditor : AbstractExpressionEditor
{
    
    public SymbolMenuExpressionEditor()
    {
    }

    

    protected override void SetContextMenu()
    {
        // Clearing first keeps repeated calls from stacking duplicate entries; a null menu skips
        // both the clear and the add.
        _contextMenu?.Items.Clear();
        foreach (var item in new SingleItemList<object>(
                     ContextMenuUtil.CreateContextMenuItem(strings.InsertSymbol,
                         ContextMenuUtil.FormatInputGestureText(ModifierKeyStrings.GetText11(),
                             LocalizedStrings.GetText11()),
                         new DelegateCommand(BrowseInsertSymbolAtCursor))))
        {
            _contextMenu?.Items.Add(item);

            if (item is MenuItem menuItem)
	        {
	            var element = menuItem;
	
	            // Screen readers get the header, a resource string and the shortcut text joined as
	            // one name.
	            AutomationProperties.SetName(element,
	                $"{menuItem.Header}{ResourceStrings.GetString(-1188423873)}{menuItem.InputGestureText}");    
	        } // if
        }

        base.SetContextMenu();
    }
}
