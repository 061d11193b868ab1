/*
 * Lets a NotifyingTextBlock announce new text through UI Automation. NotifyTextChanged first moves
 * keyboard focus to the owner if it is focusable, then raises a notification that carries the
 * text.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using CommonLib.Controls;
using Zaltaria.NLogger;

namespace CommonLib.AutomationPeers;

public class NotifyingTextBlockAutomationPeer : TextBlockAutomationPeer
{
    public NotifyingTextBlockAutomationPeer(NotifyingTextBlock owner)
        : base(owner)
    {
    }

    public void NotifyTextChanged(string newText)
    {
        NotifyingTextBlock? textBlock = base.Owner as NotifyingTextBlock;
        var shouldFocus = textBlock is { Focusable: true };
        if (shouldFocus)
        {
            textBlock.Focus();
        }

        // Each call generates a fresh activity id, so no two notifications share one.
        base.RaiseNotificationEvent(notificationKind: AutomationNotificationKind.Other, notificationProcessing: AutomationNotificationProcessing.ImportantMostRecent, displayString: newText, activityId: Guid.NewGuid().ToString());
    }
}
