/*
 * Tracks one region's navigation history as back and forward stacks around the current context;
 * each direction is available only while its stack is non-empty.
 */
namespace CommonLib.Models.Navigations.Regions;
public class Region
{
    public Region() { }
    public Stack<NavigationContext> BackStack { get; set; } = [];
    public Stack<NavigationContext> ForwardStack { get; set; } = [];
    public bool CanNavigateBack => BackStack.Count > 0;
    public bool CanNavigateForward => ForwardStack.Count > 0;
    public NavigationContext? CurrentNavigationContext { get; set; }
}
