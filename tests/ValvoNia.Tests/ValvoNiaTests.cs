/*
 * Tests the ValvoNia classes that load without WPF. Covers Json.NET reading of the task file,
 * UploadingTask duplicate checks, TaskPoolEx concurrency and failure handling, and
 * AttachmentUploader against a StandInServer. Upload tests build real temp files with their MD5
 * hash and check status, stored fields and whether the file was deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Status = SCStatistic.Model.Status;
using ValvoNia.Helpers;
using ValvoNia.Model;
using VendorWebApiStandIn;
using Xunit;

namespace ValvoNia.Tests
{
    // App and the window are WPF types, which Mono cannot load; these tests run the classes
    // they use that touch no WPF type.
    public sealed class ValvoNiaTests : IDisposable
    {
        /// <summary>
        /// Per-instance temp folder, removed in Dispose.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ValvoNia.Tests." + Guid.NewGuid().ToString("N"));

        public ValvoNiaTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes the text to a uniquely named file and fills the task with its path, a fixed
        /// target and its MD5 hash.
        /// </summary>
        private UploadingTask Task(string fileText, bool delete = false)
        {
            var path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".log");
            File.WriteAllText(path, fileText);
            return new UploadingTask { FilePath = path, Target = "jira:SUP-1", Hash = Utils.Common.CalculateMD5(path), Delete = delete };
        }

        [Fact]
        public void TaskFile_AsObmeMexWritesIt_GivesServerAndTasks()
        {
            // The keys inside the list are camelCase while the properties are PascalCase. Json.NET
            // matches names case-insensitively by default, so they still bind.
            var json = "{\"ServerURL\":\"http://127.0.0.1:1\",\"UploadTaskList\":[{\"filePath\":\"/tmp/a.zip\",\"target\":\"jira:SUP-1\",\"delete\":true}]}";

            var input = JsonConvert.DeserializeObject<InputParameters>(json);

            Assert.Equal("http://127.0.0.1:1", input.ServerURL);
            var task = Assert.Single(input.UploadTaskList);
            Assert.Equal("/tmp/a.zip", task.FilePath);
            Assert.Equal("jira:SUP-1", task.Target);
            Assert.True(task.Delete);
            // No hash is given in the JSON, so Hash stays null.
            Assert.Null(task.Hash);
        }

        /// <summary>
        /// Only the first row matches the queued task on target, file and hash. Each other row
        /// changes exactly one of them.
        /// </summary>
        [Theory]
        [InlineData("jira:SUP-1", "a.log", "h", false, true)]
        [InlineData("jira:SUP-2", "a.log", "h", false, false)]
        [InlineData("jira:SUP-1", "b.log", "h", false, false)]
        [InlineData("jira:SUP-1", "a.log", "other", false, false)]
        public void DuplicateTask_IsSameTargetFileAndHash(string target, string file, string hash, bool delete, bool duplicate)
        {
            var queued = new UploadingTask { Target = "jira:SUP-1", FilePath = "a.log", Hash = "h" };
            var added = new UploadingTask { Target = target, FilePath = file, Hash = hash, Delete = delete };

            Assert.Equal(duplicate, queued.EqualsUploading(added));
        }

        [Fact]
        public void TaskPool_RunsAtMostItsLimitAndReportsCompletion()
        {
            // At most two functions may run at once.
            var pool = new TaskPoolEx(2);
            int running = 0, maxRunning = 0, done = 0;
            var completed = new ManualResetEventSlim();
            pool.Completed += (s, e) => completed.Set();

            for (int i = 0; i < 6; i++)
            {
                // Add takes a function that returns a started Task, plus a name.
                pool.Add(() => System.Threading.Tasks.Task.Run(() =>
                {
                    int now = Interlocked.Increment(ref running);
                    // Updating the peak is a read-then-write, so it is locked to avoid losing a
                    // larger value.
                    lock (pool) maxRunning = Math.Max(maxRunning, now);
                    // The sleep keeps tasks overlapping, so the limit is actually reached.
                    Thread.Sleep(50);
                    Interlocked.Decrement(ref running);
                    Interlocked.Increment(ref done);
                }), "task" + i);
            }

            // The timeout keeps a broken pool from hanging the test run.
            Assert.True(completed.Wait(10000));
            Assert.Equal(6, done);
            // Exactly 2 proves the limit was both reached and never exceeded.
            Assert.Equal(2, maxRunning);
        }

        [Fact]
        public void TaskPool_FunctionThatThrows_FaultsItsTaskAndFreesItsSlot()
        {
            // With one slot, "next" can only start after the failing function gives its slot back.
            var pool = new TaskPoolEx(1);

            var failed = pool.Add(() => System.Threading.Tasks.Task.Run(() => { throw new IOException("upload failed"); }), "failed");
            var next = pool.Add(() => System.Threading.Tasks.Task.Delay(10), "next");

            Assert.True(next.Wait(10000));
            // The task's Exception is an AggregateException, so the IOException is its inner
            // exception.
            Assert.IsType<IOException>(failed.Exception.InnerException);
        }

        [Fact]
        public void Upload_StoresTheFileWithItsTargetAndDeletesItWhenAsked()
        {
            var server = new StandInServer(Path.Combine(folder, "server"));
            server.Start(StandInServer.FreePort());
            try
            {
                // Delete is set, so a successful upload should remove the local file.
                var task = Task(new string('z', 50000), delete: true);
                var hash = task.Hash;
                var progress = new List<int>();

                // Progress is reported by passing progress.Add as the callback.
                var status = AttachmentUploader.Upload(task, server.BaseUrl + "DornezoServerApi/UploadSupportAttachment", "key", progress.Add);

                Assert.Equal(Status.Completed, status);
                Assert.Equal(100, progress.Last());
                var stored = server.StoredUploads.Single();
                Assert.Equal(hash, stored.Hash);
                // Target, hash and api key arrive as form fields alongside the file.
                Assert.Equal("jira:SUP-1", stored.Fields["target"]);
                Assert.Equal(hash, stored.Fields["hash"]);
                Assert.Equal("key", stored.Fields["apikey"]);
                Assert.False(File.Exists(task.FilePath));
            }
            finally
            {
                // Stopped in finally so the port is released even when an assertion fails.
                server.Stop();
            }
        }

        [Fact]
        public void Upload_CancelledOrWithoutServer_KeepsTheFileAndSaysSo()
        {
            // A free port with nothing listening, so the connection itself fails.
            var url = "http://127.0.0.1:" + StandInServer.FreePort() + "/DornezoServerApi/UploadSupportAttachment";
            var cancelled = Task("a", delete: true);
            // The token is cancelled before Upload is called.
            cancelled.cts = new CancellationTokenSource();
            cancelled.cts.Cancel();
            var failed = Task("b", delete: true);

            Assert.Equal(Status.Cancelled, AttachmentUploader.Upload(cancelled, url, "key", null));
            // Cancellation and connection failure map to different statuses.
            Assert.Equal(Status.Error, AttachmentUploader.Upload(failed, url, "key", null));
            // Both files survive, even though Delete was set, because neither upload completed.
            Assert.True(File.Exists(cancelled.FilePath) && File.Exists(failed.FilePath));
        }
    }
}
