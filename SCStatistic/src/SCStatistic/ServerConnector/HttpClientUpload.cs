/*
 * Uploads one file as a multipart form POST, adding caller-supplied string fields and default
 * headers and reporting send progress through a ProgressMessageHandler. The call effectively
 * blocks, since the lambda given to App.ExceptError reads response.Result before the completion
 * callback runs. After the callback returns, the request task, content streams and client are
 * disposed.
 */
using SCStatistic.Controller.Log;
using SCStatistic.Model;
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Handlers;
using System.Net.Http.Headers;
using System.Threading;

namespace SCStatistic.ServerConnector
{
    public class HttpClientUpload
    {
        public delegate void UploadCompleteDelegate(System.Threading.Tasks.Task<HttpResponseMessage> response);

        public static void UploadFile(
            string url,
            System.Collections.Specialized.NameValueCollection requestHeaders,
            System.Collections.Specialized.NameValueCollection requestParameters,
            string path,
            CancellationToken cancellationToken,
            EventHandler<HttpProgressEventArgs> UploadProgressChangedCallback,
            UploadCompleteDelegate UploadDataCompletedCallback)
        {
            // The progress handler wraps a plain HttpClientHandler so that every byte sent through
            // the client passes through it and raises HttpSendProgress.
            var progressMessageHandler = new ProgressMessageHandler(new HttpClientHandler());

            using (var client = new HttpClientEx(progressMessageHandler))
            {
                // The subscription must happen before PostAsync, or early progress events would be
                // missed.
                progressMessageHandler.HttpSendProgress += UploadProgressChangedCallback;

                foreach (var key in requestHeaders.AllKeys)
                {
                    // Headers go on DefaultRequestHeaders and so apply to this post; content
                    // headers such as Content-Type make HttpHeaders.Add throw here.
                    client.DefaultRequestHeaders.Add(key, requestHeaders[key]);
                }

                using (var formData = new MultipartFormDataContent())
                {
                    foreach (var key in requestParameters.AllKeys)
                        formData.Add(new StringContent(requestParameters[key]), key);

                    using (var fileStream = System.IO.File.OpenRead(path))
                    {
                        using (var fileContent = new StreamContent(fileStream))
                        {
                                fileContent.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                                // Name and FileName carry their own quotation marks, so the header
                                // shows name="file" and filename="report.zip" for a path ending in
                                // report.zip.
                                fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                                {
                                    Name = "\"file\"",
                                    FileName = "\"" + Path.GetFileName(path) + "\""
                                };
                            formData.Add(fileContent, "file", Path.GetFileName(path));

                            Logger.Log("before client.PostAsync", LogMessageLevel.Info);
                                // PostAsync returns a running task at once, so the two log lines
                                // bracket only the start of the send.
                                var response = client.PostAsync(url, formData, cancellationToken);
                            Logger.Log("after client.PostAsync", LogMessageLevel.Info);

                            App.ExceptError(() =>
                            {
                                // Reading Result blocks until the response arrives or the token
                                // cancels the request.
                                response.Result.Content.ReadAsStringAsync();
                                    Logger.Log("after responseMessage.Result.Content.ReadAsStringAsync", Controller.Log.LogMessageLevel.Info);
                                });

                            // The callback receives the task itself and must finish using it
                            // before returning, because it is disposed on the next line.
                            UploadDataCompletedCallback?.Invoke(response);
                            response?.Dispose();
                        }
                    }
                }
                client?.Dispose();
                // Forces a collection of the generation that holds the client object.
                GC.Collect(GC.GetGeneration(client), GCCollectionMode.Forced);
            }
        }
    }
}
