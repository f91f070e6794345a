/*
 * Runs the support-request model classes end to end against a local HTTP server that each test
 * instance starts on a free port inside its own temporary folder. Presenters and requests are
 * built as the pages would build them. Their private body-building and answer-parsing steps are
 * reached by reflection, posted with RequestSender, and then checked against the JSON the server
 * saved. Other tests deserialize JSON the way the host writes it, and check the validation rules
 * for email, message length and presenter field errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObmeMex.Model;
using ObmeMex.Model.Presenters;
using ObmeMex.Utils;
using ObmeMexLocalization.Properties;
using VendorWebApiStandIn;
using Xunit;

namespace ObmeMex.Tests
{
    // App, the window and its pages are WPF types, which Mono cannot load, and PublicConstants
    // reads App.ServerURL: these tests run the model classes the pages join, as the pages join them,
    // against the web API stand-in.
    public sealed class ObmeMexTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder keeps each test's files and server data apart from every other run.
        /// Dispose deletes it recursively along with everything the server wrote.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ObmeMex.Tests." + Guid.NewGuid().ToString("N"));
        private readonly StandInServer server;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own server and folder.
        /// The server keeps its data in a "server" subfolder so that deleting the test folder
        /// removes it too.
        /// </summary>
        public ObmeMexTests()
        {
            Directory.CreateDirectory(folder);
            server = new StandInServer(Path.Combine(folder, "server"));
            // The port is picked at start, and the tests build their URLs from server.BaseUrl
            // rather than from this value.
            server.Start(StandInServer.FreePort());
        }

        public void Dispose()
        {
            // The server is stopped first because it writes into the folder that the next line
            // deletes.
            server.Stop();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The endpoint every request is posted to. Plain concatenation gives a well-formed URL
        /// only when BaseUrl ends in a slash.
        /// </summary>
        private string ApiPublic => server.BaseUrl + "DornezoServerApi/ApiPublic";

        private static object Call(object target, string method, params object[] args)
        {
            // Runs a non-public instance method by name, so tests can call the private steps
            // SupportRequest and PostprocessorRequest chain internally. A wrong name makes
            // GetMethod return null, and the Invoke call then throws NullReferenceException.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        private string WriteFile(string name, string text)
        {
            // A real file is written so that an attachment points at an existing path. The full
            // path is returned because the task carries it through to the uploader side.
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        private SupportRequestPresenter Presenter(string email, string message)
        {
            // Fixed app, revision and licence values plus an empty attachment list. The first test
            // reads some of them back from the saved body, such as LicId 42.
            var presenter = new SupportRequestPresenter
            {
                AppName = "TelbeRa", AppVersion = "7.1", DistribId = "en", Revision = "1234", LicId = 42,
                Email = email, Message = message, AttachedFilesList = new List<AttachedFile>()
            };
            return presenter;
        }

        [Fact]
        public void SupportRequest_BodyReachesServer_IssueKeyTargetsTheUploaderTaskFile()
        {
            var presenter = Presenter("user@example.com", new string('m', 60));
            presenter.SupportRequest.Type = RequestType.BugInfo;
            var log = WriteFile("telbera.log", "log text");
            presenter.AttachedFilesList.Add(new AttachedFile(new InputUploadingTask(log, false, true)));

            // The body from the private GetSupportRequestContent is posted directly, and the
            // private answer parser pulls the issue key out of the reply. The server's first issue
            // is SUP-1.
            string answer = RequestSender.DoPost(ApiPublic, (string)Call(presenter.SupportRequest, "GetSupportRequestContent"));
            string issue = (string)Call(presenter.SupportRequest, "GetCreatedJiraIssue", answer);

            Assert.Equal("SUP-1", issue);
            // The server saved the posted value as 1.json in a folder named after the command. The
            // fields checked below are therefore exactly what the request put into its body.
            var sent = JObject.Parse(File.ReadAllText(Path.Combine(server.DataFolder, "sendSupportMessagePublic_v2", "1.json")));
            Assert.Equal("user@example.com", (string)sent["replyTo"]);
            Assert.Equal("BugInfo", (string)sent["requestType"]);
            Assert.Equal(42, (int)sent["licId"]);
            Assert.False((bool)sent["crashReport"]);

            // SendRequest's task file for ValvoNia, read back as ValvoNia reads it.
            var tasks = presenter.AttachedFilesList.Select(a => new OutputUploadingTask(a.InputUploadingTask, "jira:" + issue)).ToList();
            // The task list is serialized from the sender's FileUploaderOutputParameters and read
            // back with the uploader's own InputParameters type. Any mismatch in JSON property
            // names between the two sides would fail the asserts below.
            var taskFile = JsonConvert.SerializeObject(new FileUploaderOutputParameters(server.BaseUrl, tasks));
            var uploader = JsonConvert.DeserializeObject<ValvoNia.Model.InputParameters>(taskFile);
            Assert.Equal(server.BaseUrl, uploader.ServerURL);
            var task = Assert.Single(uploader.UploadTaskList);
            Assert.Equal(log, task.FilePath);
            Assert.Equal("jira:SUP-1", task.Target);
            // The log file was attached with InputUploadingTask(log, false, true), and its task
            // must reach the uploader with Delete false.
            Assert.False(task.Delete);
        }

        [Fact]
        public void InputFile_AsTheHostWritesIt_GivesParametersAndAttachments()
        {
            // The JSON mixes name casings, for example GeneratedTempDir and fileNameWithPath.
            // Deserialization has to map them onto model properties such as CAMName, FilePath and
            // Delete.
            var json = "{\"GeneratedTempDir\":\"/tmp/g\",\"CAMName\":\"MachineMaker 2\",\"LicId\":5," +
                       "\"AttachedFileList\":[{\"fileNameWithPath\":\"/tmp/m.log\",\"fileDeleteAfterAttach\":true,\"fileZip\":true}]," +
                       "\"SelectSupportRequestType\":true,\"DisableMessageValidation\":true,\"DisableMessageLimits\":true," +
                       "\"ZipAndAttachFileListFileName\":\"/tmp/zip.txt\",\"ServerURL\":\"http://127.0.0.1:1\",\"DistribID\":\"ru\"}";

            var input = JsonConvert.DeserializeObject<InputParameters>(json);

            Assert.Equal("MachineMaker 2", input.CAMName);
            Assert.Equal(5, input.LicId);
            Assert.Equal("http://127.0.0.1:1", input.ServerURL);
            Assert.Equal("ru", input.DistribID);
            Assert.True(input.SelectSupportRequestType && input.DisableMessageValidation && input.DisableMessageLimits);
            Assert.Equal("/tmp/zip.txt", input.ZipAndAttachFileListFileName);
            var file = Assert.Single(input.AttachedFileList);
            Assert.Equal("/tmp/m.log", file.FilePath);
            Assert.True(file.Delete);
            // An attachment taken from the host's input file is already Completed as soon as it is
            // wrapped.
            Assert.True(new AttachedFile(file).Completed);
        }

        [Fact]
        public void ZipList_AsTheHostWritesIt_GivesArchiveRowsToZipAndDelete()
        {
            // One archive row: the zip to create plus one folder to put into it, filtered by the
            // mask "log".
            var json = "{\"ZipAndAttachFileList\":[{\"fileNameWithPath\":\"/tmp/x/Scheme.zip\",\"folderList\":[{\"path\":\"/tmp/x/ProjectScheme\",\"type\":\"folder\",\"fileMask\":\"log\"}]}],\"AttachFileList\":[]}";

            var zip = Assert.Single(JObject.Parse(json)["ZipAndAttachFileList"].ToObject<List<ZipAndAttachFile>>());
            // The archive row is wrapped like any other attachment. Its Name is the file part of
            // the path, so /tmp/x/Scheme.zip gives Scheme.zip.
            var row = new AttachedFile(new InputUploadingTask(zip, true, false));

            Assert.Equal("/tmp/x/Scheme.zip", row.FilePath);
            Assert.Equal("Scheme.zip", row.Name);
            Assert.True(row.IsArchiving);
            var content = Assert.Single(zip.content);
            Assert.Equal("/tmp/x/ProjectScheme", content.Filename);
            Assert.Equal("folder", content.Type);
            Assert.Equal("log", content.ExtFilter);
            // The output task made from this archive row has Delete set.
            Assert.True(new OutputUploadingTask(row.InputUploadingTask, "jira:SUP-1").Delete);

            // The row's Error reflects the error flag of its underlying task; it is not set
            // separately on the row.
            row.InputUploadingTask.Error = true;
            Assert.True(row.Error);
        }

        [Fact]
        public void PostprocessorRequest_TaskTextListsEveryMachineWithItsParameters()
        {
            // Two machines, one with a parameter and one without. Together they fix the numbering,
            // the CRLF breaks, the type names from Strings and the four-space indent before each
            // parameter. A machine with no parameters ends its block on the parameter heading,
            // with nothing after it.
            var lathe = new Machine { MType = Machine.MachineType.Lathe, MachineName = "L1", CncName = "Fanuc", Comment = "c",
                MachineParameterList = new List<Machine.MachineParameter> { new Machine.MachineParameter("Ось Y", "yes") } };
            var other = new Machine { MType = Machine.MachineType.Other, MachineName = "O2", CncName = "Sinumerik", Comment = "",
                MachineParameterList = new List<Machine.MachineParameter>() };
            var request = new PostprocessorRequest { MachineList = new List<Machine> { lathe, other } };

            var text = (string)Call(request, "GetTaskText");

            Assert.Equal("1. Тип станка: " + Strings.MachineTypeLathe + "\r\nНаименование: L1\r\nСтойка ЧПУ: Fanuc\r\nКомментарий: c\r\nПараметры: \r\n    Ось Y: yes" +
                         "\r\n2. Тип станка: " + Strings.MachineTypeOther + "\r\nНаименование: O2\r\nСтойка ЧПУ: Sinumerik\r\nКомментарий: \r\nПараметры: ", text);
        }

        [Fact]
        public void AddedMachine_IsACopyThatClearingTheFormLeavesIntact()
        {
            var current = new Machine { MachineName = "M", CncName = "C",
                MachineParameterList = new List<Machine.MachineParameter> { new Machine.MachineParameter("k", "v") } };

            // The clone's parameter list must survive ClearFields on the form's machine, which is
            // what keeps an added machine intact.
            var added = (Machine)current.Clone();
            current.ClearFields();

            Assert.Equal("M", added.MachineName);
            Assert.Single(added.MachineParameterList);
            Assert.False(current.IsValidMachineName());
            Assert.False(current.IsValidCncName());
        }

        [Fact]
        public void CrashReport_IsFlaggedInTheBody_AndTheProjectArchiveIsKnown()
        {
            // An empty message is fine here because the body is only built; nothing is validated
            // or sent.
            var presenter = Presenter("user@example.com", "");
            presenter.SupportRequest.CrashReport = true;

            var body = JObject.Parse((string)Call(presenter.SupportRequest, "GetSupportRequestContent"));

            // The body is a command envelope: "cmd" names the server method, and "value" holds the
            // request fields the server saved in the first test.
            Assert.Equal("sendSupportMessagePublic_v2", (string)body["cmd"]);
            Assert.True((bool)body["value"]["crashReport"]);
            // Project archives are recognised by file name: Demo_Project.zip counts as a project
            // file and Logs.zip does not.
            Assert.True(new AttachedFile(new InputUploadingTask("/tmp/a/Demo_Project.zip", true, true)).IsProjectFile());
            Assert.False(new AttachedFile(new InputUploadingTask("/tmp/a/Logs.zip", true, true)).IsProjectFile());
        }

        [Fact]
        public void ServerCheck_IsOnlineWhileTheApiAnswers_AndPostGivesEmptyWhenNothingListens()
        {
            // FreePort gives a port with no server started on it, so nothing listens at this URL.
            var closed = "http://127.0.0.1:" + StandInServer.FreePort() + "/DornezoServerApi/ApiPublic";

            Assert.True(RequestSender.IsDornezoServerAPIOnline(ApiPublic));
            Assert.False(RequestSender.IsDornezoServerAPIOnline(closed));
            // A failed connection makes DoPost return an empty string rather than throw.
            Assert.Equal("", RequestSender.DoPost(closed, "{}"));
        }

        [Theory]
        [InlineData("{\"success\":true,\"value\":\"Y-1698\"}", "Y-1698")]
        [InlineData("{\"success\":false,\"value\":\"Y-1698\"}", null)]
        public void ServerAnswer_GivesTheIssueOnlyOnSuccess(string answer, string issue)
        {
            // The value becomes the issue key only when success is true. With success false the
            // result is null, even though a value is present.
            Assert.Equal(issue, (string)Call(new SupportRequest(), "GetCreatedJiraIssue", answer));
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData("user@example.com", true)]
        [InlineData("someone@vendor.example", false)]
        [InlineData("user@", false)]
        public void Email_IsValidOnlyForAPersonalAddress(string email, bool valid)
        {
            Assert.Equal(valid, new SupportRequest { Email = email }.IsValidEmail());
        }

        [Theory]
        [InlineData(null, 50, false)]
        [InlineData(49, 50, false)]
        [InlineData(50, 50, true)]
        public void Message_NeedsTheMinimumLength(int? length, int minLength, bool valid)
        {
            // MessageMinLength is static and shared by every SupportRequest, so it is saved here
            // and restored in finally to keep other tests unaffected. With a minimum of 50, a
            // 49-character message fails, 50 characters pass, and a null message fails.
            int saved = SupportRequest.MessageMinLength;
            try
            {
                SupportRequest.MessageMinLength = minLength;
                var request = new SupportRequest { Message = length == null ? null : new string('x', length.Value) };
                Assert.Equal(valid, request.IsValidMessage());
            }
            finally
            {
                SupportRequest.MessageMinLength = saved;
            }
        }

        [Fact]
        public void Presenter_ShowsFieldErrorsOnlyOnceValidationIsOn()
        {
            // The email and message are both invalid, yet the indexer returns empty strings for
            // them until EnableErrorValidation is called, so a fresh form shows no errors.
            var presenter = Presenter("bad", "short");

            Assert.Equal("", presenter["Email"]);
            Assert.Equal("", presenter["Message"]);

            presenter.EnableErrorValidation();

            Assert.Equal(Strings.MsgIncorrectEmail, presenter["Email"]);
            Assert.Equal(Strings.MsgRequiredChars, presenter["Message"]);
        }
    }
}
