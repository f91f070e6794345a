/*
 * Uploads a local .stc file, and a .png preview beside it if one exists, to Onshape as blob
 * elements in a document that has the file's name, showing progress in a small status window.
 * Window_Loaded starts a background thread that builds the shared client through
 * InitExecutionContext and ConstructExecutionContext, using a refresh token stored in the registry
 * or an interactive login. It then searches the user's documents by name. If the first hit has the
 * exact name, updateProjectAsync overwrites the blobs in its last workspace; otherwise
 * addNewProjectAsync creates a document, deletes the elements found in it and adds the blobs. The
 * static BaseExecutionContext and docInfo are shared state: docInfo must hold the document and
 * workspace id before any blob call. Closing the window kills the process, so each path ends by
 * calling closeProgram.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CefSharp;
using Newtonsoft.Json;
using OnshapeAPI;
using OnshapeWPF.Api;
using OnshapeWPF.Api.Client;
using OnshapeWPF.Api.Client.Model;
using OnshapeWPF.Api.ConsoleApp;
using OnshapeWPF.Common;
using IxviBex.common;
using File = System.IO.File;

namespace IxviBex
{
    /// <summary>
    /// Логика взаимодействия для exportwindow.xaml
    /// </summary>
    public partial class ExportWindow : Window
    {
        /// <summary>
        /// Set by the constructor. The static ConstructExecutionContext reaches the window through
        /// this field to switch between login and compact layouts, so a window must exist before a
        /// non-manual context is built.
        /// </summary>
        public static ExportWindow exportWindow = null;
        /// <summary>
        /// Must be assigned before the window loads. If it is still null, Window_Loaded closes the
        /// window at once and nothing is uploaded.
        /// </summary>
        public ExportWindow.ExportedElement exportedElement = null;
        internal static Dictionary<string, List<string>> OptionValueCache { get; set; }
        /// <summary>
        /// Shared client context. Both InitExecutionContext overloads replace it, and every upload
        /// and lookup method reads its Client.
        /// </summary>
        internal static CommandExecutionContext BaseExecutionContext { get; set; }

        /// <summary>
        /// Passed to Localizer.loadTranslations on a background thread when the window loads; "En"
        /// is used unless Duid is set first.
        /// </summary>
        private string duid = "En"; // язык пользователя
        public string Duid
        {
            get { return duid; }
            set { duid = value; }
        }


        /// <summary>
        /// Holds the target document and workspace id. loadDocumentElements or addNewProjectAsync
        /// fill it, and the blob create and update calls read Doc.id and Wid from it.
        /// </summary>
        class OnShapeDocInfo
        {
            private OnshapeElement element;
            private OnshapeDocument doc=null;
            private string wid;

            public OnshapeElement Element
            {
                get { return element; }
                set { element = value; }
            }

            public OnshapeDocument Doc
            {
                get { return doc; }
                set { doc = value; }
            }

            public string Wid
            {
                get { return wid; }
                set { wid = value; }
            }
        }
        /// <summary>
        /// Derives a display name and an optional preview path from the full path of an exported
        /// .stc file.
        /// </summary>
        public class ExportedElement
        {
            private string elementFullPath;
            private string elementPreviewPath;
            private string elementName;
            private string previewName;

            /// <summary>
            /// Example: "C:\p\a.stc" gives ElementName "a.stc"; if "C:\p\a.png" exists, it also
            /// gives ElementPreviewPath "C:\p\a.png" and PreviewName "a.png". An empty path leaves
            /// all four properties null.
            /// </summary>
            public ExportedElement(string ElementFullPath)
            {
                if (ElementFullPath != "")
                {
                    this.ElementFullPath = ElementFullPath;
                    this.ElementName = Path.GetFileName(ElementFullPath);
                    if (File.Exists(ElementFullPath.Replace(".stc", ".png")))
                    {
                        this.ElementPreviewPath = ElementFullPath.Replace(".stc", ".png");
                    }
                    else
                    {
                        // An empty string, not null, marks "no preview"; uploadPreviewImageAsync
                        // skips the upload when it sees this value.
                        this.ElementPreviewPath = "";
                    }
                    if (this.ElementPreviewPath != "")
                    {
                        this.PreviewName = Path.GetFileName(ElementPreviewPath);
                    }
                    else
                    {
                        this.PreviewName = "";
                    }
                }
            }

            private ExportedElement() { }

            public string ElementFullPath
            {
                get
                {
                    return elementFullPath;
                }

                set
                {
                    elementFullPath = value;
                }
            }
            public string ElementPreviewPath
            {
                get
                {
                    return elementPreviewPath;
                }

                set
                {
                    elementPreviewPath = value;
                }
            }

            public string ElementName
            {
                get
                {
                    return elementName;
                }

                set
                {
                    elementName = value;
                }
            }

            public string PreviewName
            {
                get
                {
                    return previewName;
                }

                set
                {
                    previewName = value;
                }
            }
        }

        private OnShapeDocInfo docInfo = new OnShapeDocInfo();

        /// <summary>
        /// Registers this instance in the static field so that the static authentication code can
        /// change this window's layout.
        /// </summary>
        public ExportWindow()
        {
            InitializeComponent();
            exportWindow = this;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Process-wide setting: HTTP connections made through ServicePointManager may
            // negotiate TLS 1.0, 1.1 or 1.2 from here on.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12
                | SecurityProtocolType.Tls;
            this.compactMode(Localizer.Instance.getTranslated(Localizer.Instance.getTranslated(Localizer.rsUploading)));
            // Translations load on their own thread, so the title and tooltip may change after the
            // status text has already been shown.
            this.loadTranslations();

            if (this.exportedElement != null)
            {
                // A dedicated thread is used because the login and the task waits below block;
                // every UI change from here goes through the Dispatcher.
                new Thread(() =>
                {   
                    try
                    {
                        // Passing false means that, when no refresh token is stored, login happens
                        // in the embedded browser and not through OnshapeOAuth.
                        BaseExecutionContext = InitExecutionContext(false);
                        var task = BaseExecutionContext.Client.GetDocumentsFilteredByName(OnshapeDocumentFilterType.MY_DOCS,this.exportedElement.ElementName);
                        task.Wait();
                        // Only the first returned document is compared by exact name. If it
                        // differs, a new document is created even when a later result has the
                        // matching name.
                        if (task.Result.Count>0)
                        {
                            if (task.Result[0].name.Equals(this.exportedElement.ElementName))
                            {
                                // Both project methods are async void, so this thread does not
                                // wait for them; each one closes the window itself when it
                                // finishes or fails.
                                this.updateProjectAsync(task.Result[0], this.exportedElement.ElementName);
                            }
                            else
                            {
                                 this.addNewProjectAsync(this.exportedElement.ElementName);
                            }
                        }
                        else
                        {
                            this.addNewProjectAsync(this.exportedElement.ElementName);
                        }
                    }
                    catch (Exception exc)
                    {
                        Logger.writeToLog(exc);
                        // On any failure during login or search, "connection lost" is shown for
                        // five seconds before the window closes and the process ends.
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            this.labelLoading.Content = Localizer.Instance.getTranslated(Localizer.rsConnectionLost);
                        }));
                        Thread.Sleep(5000);
                        closeProgram();
                    }
                }).Start();
            }
            else
            {
                this.closeProgram();
            }
        }

        /// <summary>
        /// Uploads the preview as "TelbeRaProject.png" into docInfo's document and workspace, so
        /// docInfo must be filled first. With addNewPreview true it always creates a new blob. With
        /// false it searches elements, and if elements is null nothing is uploaded. It does nothing
        /// when there is no preview.
        /// </summary>
        private async Task uploadPreviewImageAsync(bool addNewPreview, List<OnshapeElement> elements)
        {

            if (this.exportedElement.ElementPreviewPath != "")
            {
                if (addNewPreview)
                {
                    byte[] imageByteData = System.IO.File.ReadAllBytes(this.exportedElement.ElementPreviewPath);
                    await BaseExecutionContext.Client.CreateBlobelement(this.docInfo.Doc.id, this.docInfo.Wid, null, "TelbeRaProject.png", imageByteData);

                }
                else
                {
                    byte[] imageData = System.IO.File.ReadAllBytes(this.exportedElement.ElementPreviewPath);
                    if (elements != null)
                    {
                        foreach (var item in elements)
                        {
                            // Updates only the first element named exactly
                            // "TelbeRaProject.png". If none exists, a new blob element is
                            // created instead.
                            if (item.name == "TelbeRaProject.png")
                            {
                                await BaseExecutionContext.Client.UpdateBlobelement(this.docInfo.Doc.id, this.docInfo.Wid, item.id, null, "TelbeRaProject.png", imageData);
                                return;
                            }
                        }
                        await BaseExecutionContext.Client.CreateBlobelement(this.docInfo.Doc.id, this.docInfo.Wid, null, "TelbeRaProject.png", imageData);
                    }
                }
            }   
        }

        /// <summary>
        /// Logs the error and closes the window. Because Window_Closing kills the process, this
        /// ends the whole program.
        /// </summary>
        private void showError(Exception exc)
        {
            Logger.writeToLog(exc);
            closeProgram();
        }

        /// <summary>
        /// Turns the window into a borderless, topmost 250x40 status strip in the lower right of
        /// the work area. Example: a 1920x1040 work area gives Left = 1920 - 250 - 5 = 1665 and Top
        /// = 1040 - 62 = 978.
        /// </summary>
        private void compactMode(string status)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.BorderThickness = new Thickness(1, 1, 1, 1);
                this.img_err.Margin = new Thickness(12, 7, 0, 0);
                this.labelLoading.Margin = new Thickness(47, 6, 0, 0);
                this.Topmost = true;
                // Without a title bar, this handler is the only way to drag the window. Each call
                // to compactMode adds another subscription.
                this.MouseDown += Window_MouseDown;
                this.labelLoading.Content = status;
                this.WindowStyle = WindowStyle.None;
                this.labelLoading.Width = 200;
                this.Width = 250;
                this.Height = 40;
                this.ResizeMode = ResizeMode.NoResize;
                double height = SystemParameters.WorkArea.Height;
                double width = SystemParameters.WorkArea.Width;
                this.Left = width - Width - 5;
                this.Top = height - 62;
                this.img_err.Visibility = System.Windows.Visibility.Collapsed;
                this.img_ok.Visibility = System.Windows.Visibility.Collapsed;
                this.imgLoading.Visibility = System.Windows.Visibility.Visible;
                this.labelLoading.Visibility = System.Windows.Visibility.Visible;
                this.webBrowser.Visibility = System.Windows.Visibility.Hidden;
                this.browserLoading.Visibility = System.Windows.Visibility.Hidden;
                this.manualAuthButton.Visibility = System.Windows.Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Enlarges the window to 650x400 and centres it on the primary screen, showing the browser
        /// spinner and the manual login button. Example: a 1920x1080 screen gives Left = 960 - 325
        /// = 635 and Top = 540 - 200 = 340.
        /// </summary>
        private void authMode()
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.Width = 650;
                this.Height = 400;
                this.manualAuthButton.Visibility = System.Windows.Visibility.Visible;
                this.browserLoading.Visibility = System.Windows.Visibility.Visible;
                this.img_err.Visibility = System.Windows.Visibility.Hidden;
                this.img_ok.Visibility = System.Windows.Visibility.Hidden;
                this.imgLoading.Visibility = System.Windows.Visibility.Hidden;
                this.labelLoading.Visibility = System.Windows.Visibility.Hidden;
                var screenWidth = SystemParameters.PrimaryScreenWidth;
                var screenHeight = SystemParameters.PrimaryScreenHeight;
                var width = this.Width;
                var height = this.Height;
                this.Left = screenWidth / 2 - width / 2;
                this.Top = screenHeight / 2 - height / 2;
            }));
        }

        /// <summary>
        /// Marshalled through the Dispatcher because the login thread and the async upload methods
        /// call it off the UI thread. Close raises Window_Closing, which ends the process.
        /// </summary>
        private void closeProgram()
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.Close();
            }));
        }



        private void loadTranslations()
        {
            try
            {      
                new Thread(() =>
                {
                    // Translations are loaded off the UI thread, and only the finished strings are
                    // applied on it.
                    Localizer.Instance.loadTranslations(this.duid);
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.Title = Localizer.Instance.getTranslated(Localizer.rsTitle);
                        this.manualAuthButton.ToolTip = Localizer.Instance.getTranslated(Localizer.rsLoginInBrowser);
                    }));
                }).Start();
            }
            catch (Exception exc)
            {
                this.showError(exc);
            }
        }

        /// <summary>
        /// Lets the user drag the borderless strip with the left mouse button. Exceptions from
        /// DragMove are swallowed, so a failed drag has no effect.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ChangedButton == MouseButton.Left)
                {
                    this.DragMove();
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Creates a new document named after the file, then deletes the elements that
        /// getDocumentElements returns so that the document holds only the uploaded blobs. It then
        /// uploads the .stc file and always creates a new preview blob.
        /// </summary>
        private async void addNewProjectAsync(string elementName)
        {
            byte[] fileBytes;
            try
            {
                
                    if (elementName != null)
                    {
                        fileBytes = System.IO.File.ReadAllBytes(this.exportedElement.ElementFullPath);
                        // Reading Result blocks until the document has been created. A failed
                        // creation throws here and is caught below, which closes the program.
                        Task<OnshapeDocument> documentCreator = BaseExecutionContext.Client.CreateTelbeRaDocument(elementName);

                        if(documentCreator.Result != null)
                        {
                            //delete defolt parrt studio
                            OnshapeWorkspace workspace=null;
                            // getDocumentElements sets workspace through the ref parameter, and
                            // the delete calls and docInfo.Wid both depend on it. Its list holds
                            // PARTSTUDIO and project elements.
                            var elements = this.getDocumentElements(documentCreator.Result,ref workspace);
                            foreach (var element in elements)
                            {
                                if (workspace != null)
                                {
                                    await BaseExecutionContext.Client.DeleteElement(documentCreator.Result.id, workspace.id, element.id);
                                }
                            }
                            // Filled only after the deletions, because the blob calls that follow
                            // read the document and workspace id from docInfo.
                            this.docInfo.Doc = documentCreator.Result;
                            this.docInfo.Wid = workspace.id;
                            await BaseExecutionContext.Client.CreateBlobelement(this.docInfo.Doc.id, this.docInfo.Wid, null, "TelbeRaProject.stc", fileBytes);
                            await this.uploadPreviewImageAsync(true, null);
                        }
                    }
               

                // The window also closes when elementName is null, in which case nothing is
                // uploaded.
                this.closeProgram();
            }
            catch (Exception exc)
            {
                this.showError(exc);
            }
        
        }

        /// <summary>
        /// Overwrites an existing document. The preview is uploaded first, then the first
        /// "TelbeRaProject.stc" element is updated; if there is none, a new one is created.
        /// </summary>
        private async void updateProjectAsync(OnshapeDocument doc, string elementName)
        {
            byte[] fileBytes;
            try
            {
                
                    if (elementName != null)
                    {
                        fileBytes = System.IO.File.ReadAllBytes(this.exportedElement.ElementFullPath);
                        // Must run before both blob calls, because it is what sets docInfo.Doc and
                        // docInfo.Wid for this document.
                        var elements = this.loadDocumentElements(doc);
                        await this.uploadPreviewImageAsync(false, elements);
                        if (elements.Count > 0)
                        {
                            foreach (var item in elements)
                            {
                                // The first element named exactly "TelbeRaProject.stc" is
                                // overwritten and the method ends. Without one, a new blob is
                                // created below.
                                if (item.name.Equals("TelbeRaProject.stc"))
                                {
                                   await BaseExecutionContext.Client.UpdateBlobelement(this.docInfo.Doc.id, this.docInfo.Wid, item.id, null, "TelbeRaProject.stc", fileBytes);
                                    this.closeProgram();
                                    return;
                                }
                            }
                        }
                        //add new blob element
                        await BaseExecutionContext.Client.CreateBlobelement(this.docInfo.Doc.id, this.docInfo.Wid, null, "TelbeRaProject.stc", fileBytes);
                    }

                        // Reached after a new .stc blob has been created, or straight away when
                        // elementName is null.
                        this.closeProgram();

            }
            catch (Exception exc)
            {
                this.showError(exc);
            }
        }

        /// <summary>
        /// Uses the last workspace the API returns, stores it in docInfo, and returns project
        /// elements plus any element whose name contains ".png" in any case, for example
        /// "Preview.PNG". Each element is tagged with the document's name and id.
        /// </summary>
        private List<OnshapeElement> loadDocumentElements(OnshapeDocument doc)
        {
            // Marks the calling thread as a background thread, so that thread alone does not keep
            // the process alive.
            Thread.CurrentThread.IsBackground = true;
            var workspaces = BaseExecutionContext.Client.GetWorkspaces(doc.id);
            workspaces.Wait();
            // An empty workspace list makes the index -1 and throws. updateProjectAsync catches
            // the exception and closes the program.
            var workspace = workspaces.Result[workspaces.Result.Count-1];

            var elementsTask = BaseExecutionContext.Client.GetWorkspaceElements(doc.id, workspace.id);

            elementsTask.Wait();
            this.docInfo.Doc = doc;
            this.docInfo.Wid = workspace.id;
           
            var results = new List<OnshapeElement>();
            foreach (OnshapeElement element in elementsTask.Result)
            {
                    element.documentName = doc.name;
                    element.documentId = doc.id;
                    if (element.isTelbeRaProject || element.name.ToLower().Contains(".png"))
                    {
                        results.Add(element);
                    }
            }
            return results;
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Once the embedded page stops loading, the spinner is swapped for the browser.
        /// </summary>
        private void webBrowser_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            if (!e.IsLoading)
                this.pageLoaded();
        }

        private void pageLoaded()
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.browserLoading.Visibility = System.Windows.Visibility.Hidden;
                this.webBrowser.Visibility = System.Windows.Visibility.Visible;
            }));
        }

        /// <summary>
        /// Navigation is marshalled to the UI thread, so this method can be called from any thread.
        /// </summary>
        public void setAddressInBrowser(string url)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.webBrowser.Address = url;
            }));
        }

        /// <summary>
        /// Rebuilds the shared context with manual=true. When no refresh token is stored, login
        /// then goes through OnshapeOAuth.AuthenticateBlocking instead of the embedded browser.
        /// </summary>
        private void manualAuthButton_Click(object sender, RoutedEventArgs e)
        {
            BaseExecutionContext = InitExecutionContext(true);
        }

        /// <summary>
        /// When no access token is given, it validates the settings, reads the stored refresh token
        /// and, if that is empty, logs in and stores the new refresh token. It builds the client,
        /// and when there is still no access token it tries a refresh. If the refresh fails,
        /// AccessToken stays null, and InitExecutionContext(bool) checks for that.
        /// </summary>
        private static CommandExecutionContext ConstructExecutionContext(string baseUri, string clientId, string clientSecret, string oauthToken, string oauthRefreshToken, bool interactiveMode, bool manual)
        {
            if (oauthToken == null)
            {
                if (string.IsNullOrWhiteSpace(baseUri))
                    throw new Exception("'baseUri' is not specified: Please, use -b command line option or set ONSHAPE_BASE_URI environment variable");
                if (string.IsNullOrWhiteSpace(clientId))
                    throw new Exception("'clientId' is not specified: Please, set ONSHAPE_CLIENT_ID environment variable");
                if (string.IsNullOrWhiteSpace(clientSecret))
                    throw new Exception("'clientSecret' is not specified: Please, set ONSHAPE_CLIENT_SECRET environment variable");
                // The registry value replaces any refresh token passed in, so a refresh token
                // given by the caller is not used on this path.
                oauthRefreshToken = Utils.GetRegistry("tn");
                if (string.IsNullOrEmpty(oauthRefreshToken))
                {
                    if (manual)
                    {
                        OnshapeAPI.OnshapeOAuth authorizer = new OnshapeAPI.OnshapeOAuth(baseUri, clientId, clientSecret);
                        authorizer.AuthenticateBlocking();
                        oauthToken = authorizer.AccessToken;
                        oauthRefreshToken = authorizer.RefreshToken;
                    }
                    else
                    {
                        // The window shows the login layout while DoAuthentication runs and
                        // returns to the compact status strip afterwards.
                        exportWindow.authMode();
                        OnshapeLogin onshapeLogin = new OnshapeLogin(baseUri, clientId, clientSecret);
                        onshapeLogin.DoAuthentication(true);
                        exportWindow.compactMode(Localizer.Instance.getTranslated(Localizer.Instance.getTranslated(Localizer.rsUploading)));
                        oauthToken = onshapeLogin.AccessToken;
                        oauthRefreshToken = onshapeLogin.RefreshToken;
                    }
                    // Saving the refresh token lets later runs skip the interactive login.
                    Utils.SetRegistry("tn", oauthRefreshToken);
                    
                }
            }
            OnshapeClient onshapeClient = new OnshapeClient()
            {
                AccessToken = oauthToken,
                RefreshToken = oauthRefreshToken,
                BaseUri = baseUri,
                ClientId = clientId,
                ClientSecret = clientSecret
            };
            // A null token here means a stored refresh token was found instead of a fresh login,
            // so an access token must be obtained from it.
            if (oauthToken == null)
            {
                var task = onshapeClient.GetRefreshedOAuthToken();

                try
                {
                    // Wait(1000) returns false after one second without throwing. Reading Result
                    // then waits for the task to finish, and a failed refresh throws
                    // AggregateException, which is caught below.
                    task.Wait(1000);
                    onshapeClient.AccessToken = task.Result;
                }
                catch (Exception)
                {
                    Console.WriteLine("Error: token refresh failed");
                }
            }
            return new CommandExecutionContext()
            {
                BaseURL = baseUri,
                InteractiveMode = interactiveMode,
                OAuthToken = oauthToken,
                OAuthRefreshToken = oauthRefreshToken,
                Client = onshapeClient
            };
        }

        /// <summary>
        /// Takes the base URI and tokens from command-line options, falling back to the default URI
        /// or environment variables. It reuses BaseExecutionContext unless the base URI differs or
        /// a given token differs, compared without regard to case.
        /// </summary>
        private static CommandExecutionContext InitExecutionContext(ParsedCommandLine cmdLine)
        {
            CommandExecutionContext commandExecutionContext = null;

            string baseUri = cmdLine.Options.ContainsKey("BASE_URI") && cmdLine.Options["BASE_URI"].Count == 1 ? cmdLine.Options["BASE_URI"][0] : "https://oauth.onshape.com"; 
            string clientId = "YOUR_ONSHAPE_CLIENT_ID";
            string clientSecret = "YOUR_ONSHAPE_CLIENT_SECRET";
            string oauthToken = cmdLine.Options.ContainsKey("TOKEN") && cmdLine.Options["TOKEN"].Count == 1 ? cmdLine.Options["TOKEN"][0] : Environment.GetEnvironmentVariable("ONSHAPE_OAUTH_TOKEN");
            string oauthRefreshToken = cmdLine.Options.ContainsKey("REFRESH_TOKEN") && cmdLine.Options["REFRESH_TOKEN"].Count == 1 ? cmdLine.Options["REFRESH_TOKEN"][0] : Environment.GetEnvironmentVariable("ONSHAPE_OAUTH_REFRESH_TOKEN");
            bool interactiveMode = cmdLine.Options.ContainsKey("INTERACTIVE_MODE");

            // Example: with no TOKEN or REFRESH_TOKEN option, and neither environment variable
            // set, both token checks are false. The existing context is reused whenever its
            // BaseURL matches baseUri.
            if (BaseExecutionContext != null)
                commandExecutionContext = !string.Equals(BaseExecutionContext.BaseURL, baseUri, StringComparison.InvariantCultureIgnoreCase) || oauthToken != null && !string.Equals(BaseExecutionContext.OAuthToken, oauthToken, StringComparison.InvariantCultureIgnoreCase) || oauthRefreshToken != null && !string.Equals(BaseExecutionContext.OAuthRefreshToken, oauthRefreshToken, StringComparison.InvariantCultureIgnoreCase) ? ConstructExecutionContext(baseUri, clientId, clientSecret, oauthToken, oauthRefreshToken, interactiveMode, true) : BaseExecutionContext;
            else
            {
                commandExecutionContext = ConstructExecutionContext(baseUri, clientId, clientSecret, oauthToken, oauthRefreshToken, interactiveMode, true);
                BaseExecutionContext = commandExecutionContext;
            }
            return commandExecutionContext;
        }

        /// <summary>
        /// Builds a context with the fixed base URI. If no access token comes out, it clears the
        /// stored refresh token and builds again. The empty registry value then forces an
        /// interactive login instead of a second refresh attempt.
        /// </summary>
        public static CommandExecutionContext InitExecutionContext(bool manual)
        {
            CommandExecutionContext commandExecutionContext = null;

            string baseUri = "https://oauth.onshape.com";
            string clientId = "YOUR_ONSHAPE_CLIENT_ID";
            string clientSecret = "YOUR_ONSHAPE_CLIENT_SECRET";
            
            commandExecutionContext = ConstructExecutionContext(baseUri, clientId, clientSecret, null, null, false, manual);
            if (commandExecutionContext.Client.AccessToken == null)
            {
                Utils.SetRegistry("tn", "");
                commandExecutionContext = ConstructExecutionContext(baseUri, clientId, clientSecret, null, null, false,manual);
            }
            BaseExecutionContext = commandExecutionContext;
            return commandExecutionContext;
        }

        /// <summary>
        /// Killing the current process ends the login thread and any pending uploads together with
        /// the window. Any failure while killing is only logged.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch (Exception exc)
            {
                Logger.writeToLog(exc);
            }
        }

        /// <summary>
        /// Polls for the document's last workspace and its elements, sleeping 3 s after each round
        /// that is not complete. After three such rounds, counter reaches maxCounter and it returns
        /// null. On success it returns PARTSTUDIO and project elements, each tagged with the
        /// document id.
        /// </summary>
        private List<OnshapeElement> getDocumentElements(OnshapeDocument doc, ref OnshapeWorkspace workspace)
        {
            Task<List<OnshapeElement>> elementsTask = null;
            List<OnshapeElement> results = new List<OnshapeElement>();
            int counter = 0;
            int maxCounter = 3;

            bool isRedy = false;
            bool isGetedWorkspaces = false;
            bool isGetedElements = false;
            while (!isRedy)
            {
                if (!isGetedWorkspaces)
                {
                    var workspaces = BaseExecutionContext.Client.GetWorkspaces(doc.id);
                    try
                    {
                        workspaces.Wait();
                        // If this fails, the error is logged and workspace keeps its previous
                        // value, which is null on the first call from addNewProjectAsync, so the
                        // next round tries again.
                        workspace = workspaces.Result[workspaces.Result.Count - 1];
                    }
                    catch (Exception exc)
                    {
                        Logger.writeToLog(exc);
                    }

                    if(workspace!=null)
                    { 
                        isGetedWorkspaces = true;
                    }
                }

                // Elements are requested only once a workspace is known, because the call needs
                // workspace.id.
                if (!isGetedElements&workspace!=null)
                {
                    elementsTask = BaseExecutionContext.Client.GetWorkspaceElements(doc.id, workspace.id);

                    try
                    {
                        elementsTask.Wait();
                        if (elementsTask.Result.Count > 0)
                        {

                            foreach (OnshapeElement element in elementsTask.Result)
                            {
                                if (element.isTelbeRaProject || element.elementType.Equals("PARTSTUDIO"))
                                {
                                    element.documentId = doc.id;
                                    results.Add(element);
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        Logger.writeToLog(exc);
                    }

                    // A completed request marks the elements as fetched even when none of them
                    // matched the filter.
                    if (elementsTask.Result != null)
                    {
                        isGetedElements = true;
                    }
                }
                // Both the workspace and the elements must be fetched; otherwise the loop counts
                // this round as a failure and waits before retrying.
                isRedy = isGetedWorkspaces && isGetedElements;
                if (!isRedy)
                {
                    counter++;
                    Thread.Sleep(3000);
                }
                if (counter == maxCounter)
                {
                    return null;
                }
            }  

            return results;
        }


    }
}
