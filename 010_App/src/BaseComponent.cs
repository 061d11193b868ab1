/// <summary>
/// Empty abstract base type whose only constructor is protected and does nothing.
/// </summary>
public abstract class BaseComponent
{
	protected BaseComponent()
	{
	}
}
