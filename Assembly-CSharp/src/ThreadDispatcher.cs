/*
 * Queues actions from any thread and runs them on Unity's main thread in Update each frame.
 * Instance refers to the last ThreadDispatcher whose Awake ran.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ThreadDispatcher : MonoBehaviour
{
    public static ThreadDispatcher Instance { get; private set; }
    private void Awake()
    {
        Instance = this;
    }
    protected Queue<Action> _pending = new Queue<Action>();
    private void Update()
    {
        // Actions run while the lock is held, so other threads' enqueues wait until the drain
        // finishes. Actions queued from inside an action run in this same frame.
        lock (_pending)
        {
            while (_pending.Count != 0)
            {
                var act = _pending.Dequeue();
                if (PublicConstants.IsExtendedLog)
                    MLogger.Log($"ThreadDispatcher start invoking action: {act.Method}", LogLevels.Info);
                act();
                if (PublicConstants.IsExtendedLog)
                    MLogger.Log($"ThreadDispatcher end invoking action: {act.Method}", LogLevels.Info);
            }
        }
    }
    public void InvokeInMainThread(Action a)
    {
        if (PublicConstants.IsExtendedLog)
            MLogger.Log($"ThreadDispatcher InvokeInMainThread action: {a.Method}", LogLevels.Info);
        lock (_pending)
            _pending.Enqueue(a);
    }
}
