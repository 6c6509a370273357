// Stand-in for the NGUI library's EventDelegate: a callback kept in a widget's event list and run when the event fires.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback _callback;

    public EventDelegate(Callback call)
    {
        _callback = call;
    }

    public bool Execute()
    {
        if (_callback == null)
        {
            return false;
        }
        _callback();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null)
            {
                continue;
            }
            try
            {
                del.Execute();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            Debug.LogWarning("Attempting to add a callback to a list that's null");
            return null;
        }
        foreach (EventDelegate del in list)
        {
            if (del != null && del._callback == callback)
            {
                return del;
            }
        }
        var added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }
}
