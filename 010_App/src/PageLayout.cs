/// <summary>
/// Layout of the sign-in window: WithFooter shows its footer panel.
/// </summary>
public enum PageLayout
{
    Default,
    WithFooter
}
