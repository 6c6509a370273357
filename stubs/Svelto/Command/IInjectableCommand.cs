// Small replacement for Svelto's Command.IInjectableCommand and IMultiInjectableCommand: commands that take their data before they execute.
namespace Svelto.Command
{
    public interface IInjectableCommand
    {
        ICommand Inject(object dependency);
    }

    public interface IMultiInjectableCommand
    {
        ICommand Inject(object[] dependencies);
    }
}
