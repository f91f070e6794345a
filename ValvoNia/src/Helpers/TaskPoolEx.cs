/*
 * Runs asynchronous jobs with at most threadsMaxCount running at once, and gives each caller a
 * task that completes when its job finishes. Add records a job in awaitingTasks and then either
 * starts it or parks it in queue under its ID. When a started job ends, TaskCompleted frees its
 * slot and CheckQueue starts parked jobs in awaitingTasks order. Completed fires when queue and
 * workingTasks are both empty after a job ends. Jobs that have not started can be dropped one at a
 * time by ID or all at once.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.Concurrent;

namespace ValvoNia.Helpers
{
    internal class TaskPoolEx
    {
        /// <summary>
        /// Jobs currently running; its Count is compared with threadsMaxCount to decide whether
        /// another job may start.
        /// </summary>
        private readonly HashSet<IInternalTask> workingTasks = new HashSet<IInternalTask>();
        /// <summary>
        /// Jobs added but not yet started, in arrival order; CheckQueue always takes index 0, so
        /// earlier jobs start first.
        /// </summary>
        private readonly List<IInternalTask> awaitingTasks = new List<IInternalTask>();
        /// <summary>
        /// Parked jobs keyed by task ID, so a job can be found and removed by its ID before it
        /// starts.
        /// </summary>
        private readonly ConcurrentDictionary<string, IInternalTask> queue = new ConcurrentDictionary<string, IInternalTask>();
        private readonly object tasksMutex = new object();
        private readonly object checkMutex = new object();

        public event EventHandler Completed;

        public TaskPoolEx(int threadsMaxCount)
        {
            this.threadsMaxCount = threadsMaxCount;
        }

        /// <summary>
        /// Returns the job's completion task at once. The job starts now only if fewer than
        /// threadsMaxCount jobs are running: with a limit of 2 and two running, a third call parks
        /// it in queue.
        /// </summary>
        public Task Add(Func<Task> task, String taskId)
        {
            lock (this.tasksMutex)
            {
                var taskHolder = new InternalTaskHolder
                                     {
                                         TaskId = taskId,
                                         Task = task,
                                         Waiter = new TaskCompletionSource<IDisposable>()
                                     };

                this.awaitingTasks.Add(taskHolder);
                if (this.workingTasks.Count >= this.threadsMaxCount)
                    this.queue.TryAdd(taskId, taskHolder);
                else
                    this.StartTask(taskHolder);

                return taskHolder.Waiter.Task;
            }
        }

        /// <summary>
        /// Moves the job from waiting to working before its first await, so the slot counts
        /// immediately. It then awaits the job and releases the slot through TaskCompleted.
        /// InternalTaskHolder.Execute catches the job's exception into the caller's task, so for
        /// those holders this await returns normally.
        /// </summary>
        private async void StartTask(IInternalTask task)
        {
            this.awaitingTasks.Remove(task);
            this.workingTasks.Add(task);

            await task.Execute();
            this.TaskCompleted(task);
        }

        private void TaskCompleted(IInternalTask task)
        {
            lock (this.tasksMutex)
            {
                this.workingTasks.Remove(task);
                this.CheckQueue();

                // Runs after CheckQueue, so Completed fires only when no parked job was started to
                // take the finished job's place.
                if (this.queue.Count == 0 && this.workingTasks.Count == 0)
                    this.OnCompleted();
            }
        }

        private void CheckQueue()
        {
            lock (this.checkMutex)
            {
                // Stops when nothing is waiting, nothing is parked or every slot is full. Each
                // StartTask call adds to workingTasks synchronously, so the loop sees the new
                // count on its next check.
                while (this.awaitingTasks.Count > 0 && this.queue.Count > 0 && this.workingTasks.Count < this.threadsMaxCount)
                {
                    IInternalTask task;
                    if (this.queue.TryRemove(((InternalTaskHolder)this.awaitingTasks[0]).TaskId, out task))
                        this.StartTask(task);
                }
            }
        }

        /// <summary>
        /// Raises Completed with null event args; the handler is copied first, so a concurrent
        /// unsubscribe cannot null it between the check and the call.
        /// </summary>
        protected void OnCompleted()
        {
            var handler = this.Completed;

            if (handler != null)
                handler(this, null);
        }

        /// <summary>
        /// Lets the pool start and track jobs without knowing their result type.
        /// </summary>
        private interface IInternalTask
        {
            Task Execute();
        }

        private class InternalTaskHolder : IInternalTask
        {
            public string TaskId
            {
                get;
                set;
            } = "";

            public Func<Task> Task { get; set; }

            public TaskCompletionSource<IDisposable> Waiter { get; set; }

            /// <summary>
            /// Passes the job's outcome to the caller's task: a null result on success, or the
            /// exception the job threw.
            /// </summary>
            public async Task Execute()
            {
                try
                {
                    await Task();
                    Waiter.SetResult(null);
                }
                catch (Exception e)
                {
                    Waiter.SetException(e);
                }
            }
        }

        private class InternalTaskHolderGeneric<T> : IInternalTask
        {
            public Func<Task<T>> Task { get; set; }

            public TaskCompletionSource<T> Waiter { get; set; }

            public async Task Execute()
            {
                var result = await Task();
                Waiter.SetResult(result);
            }
        }

        private readonly int threadsMaxCount;

        /// <summary>
        /// Drops every job that has not started: each parked ID is removed from queue and its
        /// holder from awaitingTasks. Running jobs are untouched, and this method leaves the
        /// dropped jobs' returned tasks pending.
        /// </summary>
        public void ClearWaitingQueue()
        {
            lock (this.tasksMutex)
            {
                List<IInternalTask> deletedTasks = new List<IInternalTask>();
                foreach(IInternalTask task in this.awaitingTasks)
                {
                    IInternalTask deletedTask;
                    if (this.queue.TryRemove(((InternalTaskHolder)task).TaskId, out deletedTask))
                        deletedTasks.Add(deletedTask);
                }

                foreach(IInternalTask task in deletedTasks)
                    this.awaitingTasks.Remove(task);
            }
        }

        /// <summary>
        /// Removes a job only while it is still parked; an ID that is running or unknown is
        /// ignored.
        /// </summary>
        public void RemoveTaskFromPool(String taskId)
        {
            lock (this.tasksMutex)
            {
                IInternalTask taskToRemove;
                if (this.queue.TryRemove(taskId, out taskToRemove))
                    this.awaitingTasks.Remove(taskToRemove);
            }
        }
    }
}
