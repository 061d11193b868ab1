/*
 * Raises UI Automation events for WPF elements, telling assistive technology such as screen
 * readers about notifications, property changes and live-region updates. Each method reuses the
 * element's existing automation peer or creates one, then raises the event on it.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;

namespace CommonLib.Helpers;

public static class UIAutomationHelper
{
    public static void RaiseNotification(string displayString, UIElement element, string activityId)
    {
        var peer = UIElementAutomationPeer.FromElement(element) ?? UIElementAutomationPeer.CreatePeerForElement(element);
        // MostRecent processing lets a newer notification with the same activity id supersede an
        // older one still queued.
        peer.RaiseNotificationEvent(AutomationNotificationKind.ActionCompleted, AutomationNotificationProcessing.MostRecent, displayString, activityId);
    }

    public static void RaisePropertyChanged(UIElement element, AutomationProperty property, object oldValue, object newValue)
    {
        if (element == null)
            return;

        AutomationPeer peer = UIElementAutomationPeer.FromElement(element) ?? UIElementAutomationPeer.CreatePeerForElement(element);
        peer.RaisePropertyChangedEvent(property, oldValue, newValue);
    }

    public static void RaiseLiveRegionChangedEvent(UIElement element)
    {
        AutomationPeer peer = UIElementAutomationPeer.FromElement(element) ?? UIElementAutomationPeer.CreatePeerForElement(element);
        peer.RaiseAutomationEvent(AutomationEvents.LiveRegionChanged);
    }
}
