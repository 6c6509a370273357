/// <summary>
/// Empty context type that binds UnityContext to MainLevel; all of its behaviour is inherited.
/// </summary>
public sealed class EditorContext : UnityContext<MainLevel>
{
}
