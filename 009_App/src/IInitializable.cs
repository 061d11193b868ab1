/// <summary>
/// Contract for types set up through one parameterless Initialize method.
/// </summary>
internal interface IInitializable
{
    void Initialize();
}
