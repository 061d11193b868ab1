/*
 * Raises UI Automation events on WPF elements so assistive technology hears of completed actions
 * and property changes; both methods reuse the element's existing automation peer or create one.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;

namespace BrailleReaderLib.Helpers
{
    public static class UIAutomationHelper
    {
        public static void RaiseNotification(string displayString, UIElement element, string activityId)
        {
            var peer = UIElementAutomationPeer.FromElement(element)
             ?? UIElementAutomationPeer.CreatePeerForElement(element);

            // With MostRecent, only the latest pending notification carrying the same activityId
            // is presented.
            peer.RaiseNotificationEvent(
                AutomationNotificationKind.ActionCompleted,
                AutomationNotificationProcessing.MostRecent,
                displayString,
                activityId);
        }

        //WCAG 2.1 4.1.2
        public static void RaisePropertyChanged(UIElement element, AutomationProperty property, object oldValue, object newValue)
        {
            // A null element is ignored without raising anything.
            if (element == null)
            {
                return;
            }

            var peer = UIElementAutomationPeer.FromElement(element)
             ?? UIElementAutomationPeer.CreatePeerForElement(element);

            peer.RaisePropertyChangedEvent(property, oldValue, newValue);
        }
    }
}
