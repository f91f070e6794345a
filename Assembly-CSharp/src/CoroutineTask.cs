/*
 * Wraps a TaskManager.TaskState created from a coroutine enumerator and starts it at once unless
 * autoStart is false. Control calls and the running and paused flags forward to that state, and
 * its Finished callback is re-raised through this class's Finished event with the same manual
 * flag.
 */
using System.Collections;
using System.Security.Policy;
using UnityEngine;

public class CoroutineTask
{
    public delegate void FinishedHandler(bool manual);
    public event FinishedHandler Finished;
    private TaskManager.TaskState task;

    public bool Running
    {
        get
        {
            return task.Running;
        }
    }
    public bool Paused
    {
        get
        {
            return task.Paused;
        }
    }
    public CoroutineTask(IEnumerator c, bool autoStart = true)
    {
        task = TaskManager.CreateTask(c);
        task.Finished += TaskFinished;
        if (autoStart) Start();
    }

    public void Start()
    {
        task.Start();
    }

    public void Stop()
    {
        task.Stop();
    }

    public void Pause()
    {
        task.Pause();
    }

    public void Unpause()
    {
        task.Unpause();
    }

    private void TaskFinished(bool manual)
    {
        Finished?.Invoke(manual);
    }
}
