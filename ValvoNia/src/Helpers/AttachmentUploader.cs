using System;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using SCStatistic.Controller.Log;
using SCStatistic.ServerConnector;
using ValvoNia.Model;
using Status = SCStatistic.Model.Status;

namespace ValvoNia.Helpers
{
    /// <summary>
    /// Sends one task's file to the support-attachment address through SCStatistic's
    /// HttpClientUpload; MainWindow runs it for every row through TaskPoolEx.
    /// </summary>
    public class AttachmentUploader
    {
        /// <summary>
        /// Blocks until the upload ends and returns Completed, Cancelled (task.cts cancelled) or
        /// Error. A completed task with the delete flag has its file deleted.
        /// </summary>
        public static Status Upload(UploadingTask task, string url, string apiKey, Action<int> progressChanged)
        {
            var token = task.cts != null ? task.cts.Token : CancellationToken.None;
            var status = Status.Error;
            try
            {
                token.ThrowIfCancellationRequested();
                var headers = new NameValueCollection { { "apikey", apiKey } };
                var parameters = new NameValueCollection { { "target", task.Target }, { "hash", task.Hash } };
                HttpClientUpload.UploadFile(url, headers, parameters, task.FilePath, token,
                    (sender, e) => progressChanged?.Invoke(e.ProgressPercentage),
                    response =>
                    {
                        if (response.Status == TaskStatus.RanToCompletion && response.Result.IsSuccessStatusCode)
                            status = Status.Completed;
                        else if (token.IsCancellationRequested)
                            status = Status.Cancelled;
                        else
                            Logger.Log("Upload of " + task.FilePath + " failed: " + (response.Exception != null ? response.Exception.GetBaseException().Message : response.Result.StatusCode.ToString()), LogMessageLevel.Error);
                    });
            }
            catch (Exception e)
            {
                Logger.Error(e);
                status = token.IsCancellationRequested ? Status.Cancelled : Status.Error;
            }

            if (status == Status.Completed && task.Delete)
            {
                try { File.Delete(task.FilePath); }
                catch (Exception e) { Logger.Error(e); }
            }
            return status;
        }
    }
}
