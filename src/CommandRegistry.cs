/*
 * Keeps a list of commands for each key and runs them when that key is dispatched, optionally
 * injecting arguments first. Add creates a key's list on first use and Remove drops the key once
 * its list is empty, so dispatching an unknown or emptied key does nothing.
 */
using System.Collections.Generic;
using Svelto.Command;
using Svelto.DataStructures;

internal sealed class CommandRegistry : ICommandRegistry
{
    Dictionary<object, FasterList<ICommand>> commands = new Dictionary<object, FasterList<ICommand>>();

    public void Add<T>(T key, ICommand command) {
        this.Add<T, ICommand>(key, command, commands);
    }

    public void Remove<T>(T key, ICommand command) {
        this.Remove<T, ICommand>(key, command, commands);
    }

    public void Dispatch<T>(T key) {
        FasterList<ICommand> list;
        if (commands.TryGetValue(key, out list))
        {
            // Runs from the last index down, so the most recently added command executes first; a
            // command added twice runs twice.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                list[i].Execute();
            }
        }
    }

    public void Dispatch<T>(T key, params object[] arguments) {
        FasterList<ICommand> list;
        if (commands.TryGetValue(key, out list))
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                ICommand command = list[i];
                // IInjectableCommand is checked first and receives only arguments[0], so a command
                // that implements both interfaces never gets the full array; any other command
                // just executes.
                if (command is IInjectableCommand)
                    (command as IInjectableCommand).Inject(arguments[0]);
                else if (command is IMultiInjectableCommand)
                    (command as IMultiInjectableCommand).Inject(arguments);
                command.Execute();
            }
        }
    }

    void Remove<T, C>(T key, C command, Dictionary<object, FasterList<C>> map)
    {
        if (map.ContainsKey(key))
        {
            map[key].UnorderredRemove(command);
            if (map[key].Count == 0)
                map.Remove(key);
        }
    }

    void Add<T, C>(T key, C command, Dictionary<object, FasterList<C>> map)
    {
        FasterList<C> list;
        if (!map.TryGetValue(key, out list))
        {
            list = new FasterList<C>();
            map.Add(key, list);
        }
        list.Add(command);
    }
}
