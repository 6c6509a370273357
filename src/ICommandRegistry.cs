using Svelto.Command;

/// <summary>
/// Runs the commands registered under a key.
/// </summary>
internal interface ICommandRegistry
{
    void Add<T>(T key, ICommand command);
    void Remove<T>(T key, ICommand command);
    void Dispatch<T>(T key);
    void Dispatch<T>(T key, params object[] arguments);
}
