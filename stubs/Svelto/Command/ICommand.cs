// Small replacement for Svelto's Command.ICommand: a command that runs when executed.
namespace Svelto.Command
{
    public interface ICommand
    {
        void Execute();
    }
}
