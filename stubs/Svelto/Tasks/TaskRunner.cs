// Small replacement for Svelto's TaskRunner: starts task routines and steps them from the engine's frame loop.
using System.Collections;
using System.Collections.Generic;
using Svelto.Tasks;
using UnityEngine;

public class TaskRunner
{
    static TaskRunner _instance;
    readonly List<TaskRoutine> _running = new List<TaskRoutine>();

    public static TaskRunner Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TaskRunner();
                EngineLoop.frameTasks.Add(_instance.Tick);
            }
            return _instance;
        }
    }

    public ITaskRoutine AllocateNewTask()
    {
        return new TaskRoutine();
    }

    public void Run(IEnumerator task, bool isSimple)
    {
        AllocateNewTask().Start(task, isSimple);
    }

    internal void Schedule(TaskRoutine routine)
    {
        if (!_running.Contains(routine))
        {
            _running.Add(routine);
        }
    }

    // Routines started during a pass take their first step in the next frame.
    void Tick()
    {
        foreach (TaskRoutine routine in _running.ToArray())
        {
            if (!routine.Step())
            {
                _running.Remove(routine);
            }
        }
    }
}
