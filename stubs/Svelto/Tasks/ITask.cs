// Small replacement for Svelto's Tasks.IAbstractTask and ITask: work that reports when it is done, and work that is started by Execute.
namespace Svelto.Tasks
{
    public interface IAbstractTask
    {
        bool isDone { get; }
    }

    public interface ITask : IAbstractTask
    {
        void Execute();
    }
}
