/*
 * Signs in to Onshape, pages through the user's documents 20 at a time, and hands a chosen element
 * to a desktop application found by process name, passing it the local file path as its argument.
 * Selecting a document loads its workspace elements on a worker thread. A project blob is
 * downloaded as a file; a part studio is exported to a Parasolid .x_t file in a temp folder while
 * the window shrinks to a compact strip. docInfo holds the current document, workspace and
 * element, the static BaseExecutionContext holds the API client that every request uses, and
 * worker threads change controls through Dispatcher.BeginInvoke. After a part studio is handed
 * over, a one-second timer compares the document's modification time and re-exports to the same
 * file when it changes, and closing the window kills the process.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OnshapeAPI;
using OnshapeWPF.Api.Client;
using OnshapeWPF.Api.Client.Model;
using System.Collections.ObjectModel;
using OnshapeWPF.Common;
using IxviBex.common;
using OnshapeWPF.Api.ConsoleApp;
using CefSharp;
using CefSharp.Wpf;
using System.Drawing;
using System.Security.Cryptography;
using System.Web;

namespace OnshapeWPF
{
    public partial class MainWindow : Window
    {
        internal static Dictionary<string, List<string>> OptionValueCache { get; set; }
        /// <summary>
        /// Every Onshape request in the window goes through BaseExecutionContext.Client. It is
        /// assigned by the InitExecutionContext overloads, which run on the first document load or
        /// the first search, and it is static so the static ConstructExecutionContext and the
        /// instance code share the same client.
        /// </summary>
        internal static CommandExecutionContext BaseExecutionContext { get; set; }
        /// <summary>
        /// Onshape path of the exported element, built as document id + "/w/" + workspace id +
        /// "/e/" + element id; for ids d1, w1 and e1 it is "d1/w/w1/e/e1".
        /// labelLoading_PreviewMouseDown appends it to the documents address, and fullMode sets it
        /// back to null so clicking the label opens nothing.
        /// </summary>
        string editableFileId;
        /// <summary>
        /// Value handed to Localizer.loadTranslations by translateWords before any translated text
        /// is shown.
        /// </summary>
        private string duid = "En";
        /// <summary>
        /// Working folder under the system temp path. It holds thumbnails named by document or
        /// element id with a .jpg extension, as well as the exported or downloaded element files;
        /// the thumbnail methods create it when it is missing. The folder name contains a space,
        /// which is why launch arguments quote file paths.
        /// </summary>
        private static string tempDir = System.IO.Path.GetTempPath() + @"TelbeRa OnShape_3\";
        public string Duid { get => duid; set => duid = value; }

        public static string TempDir { get => tempDir; set => tempDir = value; }

        /// <summary>
        /// Current selection shared between the UI thread and worker threads: the document, the id
        /// of its workspace and the chosen element. lvItems_SelectionChanged and
        /// showDocumentElementsPage fill it, and the export, blob download, re-export and polling
        /// code all read their ids from it.
        /// </summary>
        class OnShapeDocInfo
        {
            OnshapeElement element;
            OnshapeDocument doc;
            string wid;

            public OnshapeElement Element { get => element; set => element = value; }
            public OnshapeDocument Doc { get => doc; set => doc = value; }
            public string Wid { get => wid; set => wid = value; }
        };
        /// <summary>
        /// Documents of the current page or search result, bound to lvItems. It is changed inside
        /// Dispatcher.BeginInvoke because the list view observes it.
        /// </summary>
        private ObservableCollection<OnshapeDocument> documents = new ObservableCollection<OnshapeDocument>();
        /// <summary>
        /// Elements of the selected document, bound to elementsGrid. filterElementsTBox_TextChanged
        /// copies matches from it into resElements without altering it.
        /// </summary>
        private ObservableCollection<OnshapeElement> elements = new ObservableCollection<OnshapeElement>();
        /// <summary>
        /// DataContext of lvItems. fullMode sets its column count to 4, and grid_SizeChanged asks
        /// it whether the layout must change for a new window width.
        /// </summary>
        private UniformGridWorker gridWorker = new UniformGridWorker();
        private OnShapeDocInfo docInfo = new OnShapeDocInfo();
        /// <summary>
        /// True until the execution context has been created, either by the first document load or
        /// by the first non-empty search, whichever runs first.
        /// </summary>
        private bool firstRun = true;
        private int currentPage = 1;
        /// <summary>
        /// Set when a requested page came back empty. lblNext_MouseDown refuses to move forward
        /// while it is true, and any load that returns documents clears it.
        /// </summary>
        bool maxDocuments;
        /// <summary>
        /// One-based page number. Page n is loaded with offset (n - 1) * 20, so page 3 asks the API
        /// for documents 40 to 59. The setter mirrors the value into lblPage, and the null check
        /// lets the setter run before that control exists.
        /// </summary>
        public int CurrentPage
        {
            get { return currentPage; }
            set
            {
                currentPage = value;
                if (lblPage != null)
                {
                    lblPage.Content = currentPage;
                }
            }
        }

        /// <summary>
        /// Polling timer for an exported part studio. It ticks once a second into timer_tick, is
        /// enabled only after a successful export and is disabled again by fullMode.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// Last modification time seen for the watched document. While stampEmpty is true, the next
        /// tick seeds stamp from the document snapshot before comparing; fullMode sets it back to
        /// true so a newly opened element starts from its own time.
        /// </summary>
        DateTime stamp = new DateTime(1, 1, 1);
        bool stampEmpty = true;

        /// <summary>
        /// Prevents overlapping work. timer_tick returns early while it is true, and both the
        /// polling thread and updatePartStudio keep it set while they wait on the API.
        /// </summary>
        bool scanerWorkInProgress = false;
        /// <summary>
        /// Static handle to the window, so the static ConstructExecutionContext can show and hide
        /// the embedded sign-in browser. It is assigned before the first load thread starts,
        /// because that thread may reach the sign-in path.
        /// </summary>
        public static MainWindow mainWindow;

        public MainWindow()
        {
            // CefSharp must be initialized before any browser control is created, so this runs
            // before InitializeComponent builds the window's webBrowser.
            this.applyCefSettings();
            // TLS 1.0, 1.1 and 1.2 are enabled for ServicePointManager before the load thread
            // below sends its first request.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            InitializeComponent();
            this.translateWords();

            // The filter text is read here on the UI thread; the load thread receives the captured
            // string instead of reading the control itself.
            string filter = filterTBox.Text;
            mainWindow = this;
            // The first page is loaded off the UI thread because sign-in and the first requests
            // block until they finish.
            new Thread(() => this.loadDocumentsAsync(filter)).Start();
            timer.Tick += new EventHandler(timer_tick);
            timer.Interval = new TimeSpan(0, 0, 1);
            timer.Start();
            // Start() followed by IsEnabled = false leaves the timer configured but stopped. It is
            // switched on only after a part studio has been exported and handed to TelbeRa, at
            // the end of openElement.
            timer.IsEnabled = false;
            lvItems.DataContext = this.gridWorker;

        }

        /// <summary>
        /// Filtering stays disabled until loadDocumentsAsync has finished the first page and
        /// enabled the box again. The exit and return buttons appear only in compact mode.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {   
            ExitButton.Visibility = Visibility.Collapsed;
            ReturnButton.Visibility = Visibility.Collapsed;


            img_err.Visibility = Visibility.Hidden;
            img_ok.Visibility = Visibility.Hidden;
            filterTBox.IsEnabled = false;
        }


        /// <summary>
        /// Opens a document picked in the list. loadWorkspace runs on a new thread and returns only
        /// project blobs and part studios, or null after three failed rounds. A project element is
        /// opened at once, a lone part studio is exported at once, and anything else shows the
        /// elements page with thumbnails.
        /// </summary>
        private void lvItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (lvItems.SelectedItems.Count <= 0)
            {
                return;
            }    
            // Only the first selected item is used. The selection is cleared later so that picking
            // the same document again raises this event again.
            OnshapeDocument doc = (OnshapeDocument)lvItems.SelectedItems[0];


            // The old elements are cleared, and paging, filtering and sign-out are disabled while
            // the workspace loads.
            this.elements.Clear();
            this.openPage(false);
            this.showLoadingImg();
            new Thread(() =>
            {
                OnshapeWorkspace workspace = null;
                List<OnshapeElement> elementsLoaded = loadWorkspace(doc, ref workspace);
                // Null means loadWorkspace used up its retries. The error state is shown, and the
                // selection is cleared so the user can try again.
                if(elementsLoaded == null)
                {
                    this.showErrorInDocumentPage();
                    return;
                }
                // Elements are added on the UI thread because elementsGrid observes this
                // collection.
                Dispatcher.BeginInvoke((Action)(() =>
                {
                   foreach(OnshapeElement element in elementsLoaded)
                    {
                        this.elements.Add(element);
                    }
                }));
                // docInfo is filled on the worker thread before the next BeginInvoke is queued, so
                // openElement inside that block reads the new document and workspace ids.
                this.docInfo.Doc = doc;
                this.docInfo.Wid = workspace.id;
                // This block is queued after the one that fills elements, so the dispatcher runs
                // it when elements already holds the loaded list.
                Dispatcher.BeginInvoke((Action)(() =>
                {

                    // Zero elements means the document has neither a project blob nor a part
                    // studio, and that is shown as a load error.
                    if (elementsLoaded.Count == 0)
                    {
                        this.showErrorInDocumentPage();
                        return;
                    }
                    // The first project blob found takes precedence over part studios. For a list
                    // with a part studio followed by a project, the project is opened.
                    foreach (OnshapeElement element in elementsLoaded)
                    {
                        if (element.isTelbeRaProject)
                        {
                            this.docInfo.Element = element;
                            this.openElement(element);
                            return;
                        }
                    }
                    // With exactly one part studio and no project, the elements page is skipped
                    // and the export starts directly. The type comparison is case-sensitive,
                    // matching the filter in loadWorkspace.
                    if (elementsLoaded.Count == 1 && elementsLoaded[0].elementType.Equals("PARTSTUDIO"))
                    {
                        this.openElement(elementsLoaded[0]);
                    }
                    else
                    {
                        // Thumbnails download into tempDir as the element id plus .jpg, and the
                        // grid is refreshed as each one arrives.
                        this.downloadElementsThumbnail(doc.id, workspace.id);
                        Dispatcher.BeginInvoke((Action)(() =>
                        {
                             this.goToElementsPage();
                             elementsGrid.ItemsSource = elements;
                             elementsGrid.Items.SortDescriptions.Add(new SortDescription("elementType", ListSortDirection.Ascending));
                             img_ok.Visibility = Visibility.Hidden;
                             img_err.Visibility = Visibility.Hidden;
                             imgLoading.Visibility = Visibility.Hidden;
                             labelLoading.Visibility = Visibility.Hidden;
                             backButton.Visibility = Visibility.Visible;
                             filterElementsTBox.IsEnabled = true;
                             documentNameLabel.Text = Localizer.Instance.getTranslated(Localizer.rsDocument) + ": "+doc.name;
                             // Clearing the selection lets the same document be chosen again
                             // later.
                             lvItems.SelectedItem = null;
                             this.signoutButton.IsEnabled = true;
                        }));
                    }
                }));
            }).Start();
        }

        /// <summary>
        /// Handles a click in the elements grid. A project blob locks the grid and the filter box
        /// while it downloads; a part studio switches the window to compact mode inside
        /// openElement. Any exception from the cast or from the open is written to the log.
        /// </summary>
        private void lvElements_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (elementsGrid.SelectedItems.Count <= 0)
            {
                return;
            }    
            try
            {
                docInfo.Element = (OnshapeElement)elementsGrid.SelectedItems[0];
              
                if (docInfo.Element.isTelbeRaProject)
                {
                    showLoadingImg();
                    filterElementsTBox.IsEnabled = false;
                    elementsGrid.IsEnabled = false;
                }
                this.openElement(docInfo.Element);
            }catch(Exception ex)
            {
                Logger.writeToLog(ex);
            }  
        }

        /// <summary>
        /// Returns the executable path of the first running process with the given name, or an
        /// empty string when none runs or its module cannot be read. Callers treat File.Exists on
        /// the result as a test that the application is running, since File.Exists of an empty
        /// string is false.
        /// </summary>
        public string GetProcessPath(string name)
        {
            try
            {
                var sc160Processes = Process.GetProcessesByName(name);
                if (sc160Processes.Length > 0)
                {
                    return sc160Processes[0].MainModule.FileName;
                }
                else
                {
                    return string.Empty;
                }
            }catch(Exception ex)
            {
                Logger.writeToLog(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Filtered copy of elements that the grid shows while the element filter is in use. It is
        /// rebuilt on every change of filterElementsTBox and cleared by backButton_Click.
        /// </summary>
        ObservableCollection<OnshapeElement> resElements = new ObservableCollection<OnshapeElement>();

        /// <summary>
        /// Loads one page of up to 20 documents on a thread of its own. On first use it signs in
        /// and shows the user's name. When the page has documents, they replace the list and their
        /// thumbnails are requested; when it is empty, the page number steps back by one and
        /// maxDocuments is set. The paging labels and the filter box are enabled again at the end,
        /// and exceptions are only logged.
        /// </summary>
        private async void loadDocumentsAsync(string name)
        {   
             try
             {
                if (this.firstRun)
                {
                    // false selects the embedded-browser sign-in in ConstructExecutionContext when
                    // no refresh token is stored.
                    BaseExecutionContext = MainWindow.InitExecutionContext(false);
                    this.firstRun = false;
                   OnshapeUser currentUser =  await BaseExecutionContext.Client.GetUserCompact();
                   await Dispatcher.BeginInvoke((Action)(() =>
                    {
                        usernameLabel.Text = currentUser.name;
                        signoutButton.Visibility = Visibility.Visible;
                    }));
                }
                Task<List<OnshapeDocument>> documentLoader;

                // Offset for the current page: page 1 gives 0 and page 2 gives 20.
                int offset = (CurrentPage - 1) * 20;
                if (name.Contains(""))
                {
                    documentLoader = BaseExecutionContext.Client.GetDocuments(offset, 20);
                }
                else
                {                 
                    documentLoader = BaseExecutionContext.Client.GetDocumentsFilteredByName(OnshapeDocumentFilterType.MY_DOCS, filterTBox.Text, offset, 20);
                }

                if (documentLoader.Result.Count > 0)
                {
                    this.maxDocuments = false;
                    documentLoader.Wait();
                    await Dispatcher.BeginInvoke((Action)(() =>
                    {
                                // The list is cleared and refilled on the UI thread. Replacing the
                                // items rather than the collection keeps the existing binding to
                                // lvItems.
                                this.documents.Clear();
                                foreach (OnshapeDocument doc in documentLoader.Result)
                                {
                                    this.documents.Add(doc);
                                }
                                // Thumbnails are requested after the collection is filled because
                                // downloadDocumentsThumbnail walks documents.
                                this.downloadDocumentsThumbnail();

                                lvItems.ItemsSource = documents;
                   }));
                }
                //закгончились документы
                else
                {
                    // An empty page means the previous page was the last one. With 35 documents,
                    // moving to page 3 asks for offset 40 and receives none, so CurrentPage goes
                    // back to 2 while the list keeps showing page 2.
                    this.maxDocuments = true;
                    await Dispatcher.BeginInvoke((Action)(() => CurrentPage--));
                }
                // Paging is re-enabled whether or not the page had documents.
                this.changePage(true);
                this.showLoadedImg();
                await Dispatcher.BeginInvoke((Action)(() => { filterTBox.IsEnabled = true;}));
             }catch(Exception ex)
             {
                Logger.writeToLog(ex);
             }
        
        }

         /// <summary>
         /// Watches the window while a part studio export runs; its tick puts the window back into
         /// compact mode if it has been resized.
         /// </summary>
         private DispatcherTimer formFocusedTimer = new DispatcherTimer();

        private void startWatchFormInteraction()
        {
            this.formFocusedTimer.Tick += new EventHandler(checkIfSizeChanged);
            this.formFocusedTimer.Interval = new TimeSpan(0, 0, 1);
            this.formFocusedTimer.Start();
        }

        /// <summary>
        /// Both dimensions must differ from the compact size for compactMode to be applied again:
        /// 635 by 475 triggers it, but 250 by 475 does not.
        /// </summary>
        private void checkIfSizeChanged(object sender, EventArgs e)
        {          
            if ((this.Width) != 250 && this.Height != 40)
            {

                this.compactMode(Localizer.Instance.getTranslated(Localizer.rsDownloading));
            }
        }

         private void openElement(OnshapeElement element)
         {
             // Part studios are exported to Parasolid and the window is kept open in compact mode
             // to watch for changes. Project blob elements are downloaded once, passed to
             // TelbeRa, and the window then closes.
             if (!element.isTelbeRaProject)
             {
                // The size watcher starts before compactMode so that a resize during the export is
                // undone. It is stopped at the end of the export thread.
                this.startWatchFormInteraction();
                this.compactMode(Localizer.Instance.getTranslated(Localizer.rsDownloading));
                this.docInfo.Element = element;
                // Both selections are cleared so that choosing the same document or element again
                // raises selection events.
                lvItems.SelectedItem = null;
                elementsGrid.SelectedItem = null;
               new Thread(() => {
                   bool downloaded = false;

                   // The export is requested for the workspace ("w") with the ids stored in
                   // docInfo, and the stream is read below on this thread.
                   Task<Stream> contentStreamLoader = BaseExecutionContext.Client.ExportPartstudioToParasolid(this.docInfo.Doc.id, "w", this.docInfo.Wid, this.docInfo.Element.id);

                   try
                   {
                       contentStreamLoader.Wait();
                   }catch(Exception ex)
                   {
                        IxviBex.common.Logger.writeToLog(ex);
                   }
                   if (contentStreamLoader.Result == null)
                   {
                       // A null result is reported to the user with the element name and leaves
                       // downloaded false, which returns the window to full mode further down.
                       System.Windows.MessageBox.Show(Localizer.Instance.getTranslated(Localizer.rsFailed) + " " + this.docInfo.Element.name);
                   }
                   else
                   {
                       using (Stream stream = contentStreamLoader.Result)
                       {
                            // ProcessContentStream is waited on synchronously so the stream has
                            // its final content before its length is checked.
                            var task = Utils.ProcessContentStream(stream);                  
                            task.Wait();  
                            // A zero-length export counts as a failure, just as a null stream
                            // does.
                            if (stream.Length == 0)
                            {
                                System.Windows.MessageBox.Show(Localizer.Instance.getTranslated(Localizer.rsFailed) + " " + this.docInfo.Element.name);
                            }
                            else
                            {
                               string fileNameWithInvalidChars = NameParser.checkFileNameToInvalidChars(this.docInfo.Element.name);
                               this.editableFileId = this.docInfo.Doc.id + "/w/" + this.docInfo.Wid + "/e/" + this.docInfo.Element.id;

                               // Export path is tempDir, plus the NameParser result, plus ".x_t".
                               // An element named Bracket that NameParser leaves unchanged becomes
                               // tempDir + "Bracket.x_t"; updatePartStudio later writes to the
                               // same name.
                               string path = tempDir + fileNameWithInvalidChars + ".x_t";
                               using (FileStream fileStream = File.Create(path))
                               {
                                   // The stream is rewound to its start so the whole content is
                                   // copied, wherever the earlier processing left the position.
                                   stream.Seek(0, SeekOrigin.Begin);
                                   stream.CopyTo(fileStream);
                                   if(File.Exists(path))
                                   {
                                        string text = Localizer.Instance.getTranslated(Localizer.rsSending) + " " + this.docInfo.Element.name + "...";
                                        this.setTextInLabelLoading(text);
                                        // downloaded is set as soon as the file exists, before
                                        // checking that the application runs. A missing
                                        // application therefore still counts as success here, and
                                        // the first timer tick then finds no process and closes
                                        // the window.
                                        downloaded = true;
                                       // The executable path of the first running TelbeRa
                                       // process. It is empty when none runs, so File.Exists below
                                       // is false and the user is told it is not running.
                                       string fileNameExe = GetProcessPath("TelbeRa");

                                        if (File.Exists(fileNameExe))
                                       {
                                           try
                                           {
                                               Process process = new Process();
                                               process.StartInfo.FileName = fileNameExe;
                                               // The path is quoted so it arrives as a single
                                               // argument; tempDir itself contains a space.
                                               process.StartInfo.Arguments = "\"" + path + "\"";
                                               process.Start();
                                           }catch(Exception ex)
                                           {
                                               IxviBex.common.Logger.writeToLog(ex);
                                               System.Windows.MessageBox.Show(ex.Message);
                                           }
                                       }else
                                       {
                                           System.Windows.MessageBox.Show(Localizer.Instance.getTranslated(Localizer.rsNotRun));
                                       }
                                   }
                               }
                            }
                       }                   
                   }
                   // On success, the element name becomes a hover link and the polling timer
                   // starts comparing modification times.
                   if(downloaded)
                   {
                       this.showLoadedImg();
                       this.addLinkToLabelLoading(this.docInfo.Element.name);
                       this.timer.IsEnabled = true;
                   }
                   else
                   {
                        // On failure, the window is restored through fullMode and
                        // ReturnButton_Click on the UI thread.
                        Dispatcher.BeginInvoke((Action)(() =>
                        {
                            this.fullMode(Localizer.Instance.getTranslated(Localizer.rsFailed) + " " + this.docInfo.Element.name);
                            this.ReturnButton_Click(new object(), new RoutedEventArgs());
                            this.imgLoading.Visibility = Visibility.Hidden;
                        }));
                   }
                   this.formFocusedTimer.Stop();

               }).Start(); 
             }
             else
             {
                // Project blobs are downloaded rather than exported. The window keeps its size and
                // only the status label changes.
                this.projectDownloadingMode(Localizer.Instance.getTranslated(Localizer.rsPrjectFound));
                this.docInfo.Element = element;
                elementsGrid.SelectedItem = null;

                // Retries the download until the API returns a stream; each pass sends a new
                // request.
                new Thread(() =>
                {
                    bool downloaded = false;
                    while (!downloaded)
                    {
                        Task<Stream> streamTask = BaseExecutionContext.Client.DownloadBlobelement(this.docInfo.Doc.id, "w", this.docInfo.Wid, this.docInfo.Element.id);

                        this.setTextInLabelLoading(Localizer.Instance.getTranslated(Localizer.rsProjectDownloading));
                        // The continuation runs only when the request completed without fault or
                        // cancellation. It writes the file and launches the application.
                        streamTask.ContinueWith(t =>
                        {   
                            if(streamTask.Result !=  null)
                            {
                                using (Stream readStream = streamTask.Result)
                                {
                                    if (readStream.Length != 0)
                                    {
                                        // The document name, passed through NameParser, is the
                                        // first choice for the local file name.
                                        string fileNameWithInvalidChars = NameParser.checkFileNameToInvalidChars(this.docInfo.Doc.name);
                                        // When NameParser reports the document as a copy, or its
                                        // name differs from the name held in its description, the
                                        // document is renamed to the lower-cased file name. Its
                                        // description is set to "[stc] " plus the project name,
                                        // and it is saved with UpdateDocument before the file is
                                        // written.
                                        if (NameParser.checkDocumentNameIfCopied(ref fileNameWithInvalidChars) || !this.docInfo.Doc.name.Equals(NameParser.getNameFromDescription(this.docInfo.Doc.description)))//пространство докуентов копирования переименование
                                        {
                                            this.docInfo.Doc.name = fileNameWithInvalidChars.ToLower();
                                            this.docInfo.Doc.description = "[stc] " + NameParser.getOnlyProjectName(fileNameWithInvalidChars);
                                            BaseExecutionContext.Client.UpdateDocument(this.docInfo.Doc).Wait();
                                        }
                                        //то, что загрузили, имеет оригинальное имя (напр TelbeRaProject)
                                        if (!this.docInfo.Element.name.Equals("TelbeRaProject.stc"))
                                        {
                                            // An element that does not carry the default project
                                            // file name gives its own name to the file instead of
                                            // the document name.
                                            fileNameWithInvalidChars = NameParser.checkFileNameToInvalidChars(this.docInfo.Element.name);
                                        }
                                        // When NameParser reports the project as renamed, the
                                        // ".stc" extension is appended; other names are used as
                                        // they are.
                                        if (NameParser.projectIsRenamed(fileNameWithInvalidChars))
                                        {
                                            fileNameWithInvalidChars += ".stc";
                                        }
                                        string path = tempDir + fileNameWithInvalidChars;
                                        using (FileStream fileStream = File.Create(path))
                                        {
                                            readStream.Seek(0, SeekOrigin.Begin);
                                            readStream.CopyTo(fileStream);
                                            if (File.Exists(path))
                                            {
                                                string fileNameExe = GetProcessPath("TelbeRa");
                                                // downloaded is set once the file exists, so the
                                                // outer loop ends even when the application is not
                                                // running.
                                                downloaded = true;
                                                if (File.Exists(fileNameExe))
                                                {
                                                    try
                                                    {

                                                        Process process = new Process();
                                                        process.StartInfo.FileName = fileNameExe;
                                                        process.StartInfo.Arguments = "\"" + path + "\"";
                                                        process.Start();
                                                        // After the application is launched, the window
                                                        // shows success and closes, and Window_Closing then
                                                        // ends the process.
                                                        Dispatcher.BeginInvoke((Action)(() =>
                                                        {
                                                            this.labelLoading.Visibility = Visibility.Collapsed;
                                                            this.imgLoading.Visibility = Visibility.Collapsed;
                                                            this.img_ok.Visibility = Visibility.Visible;
                                                            this.ReturnButton.IsEnabled = true;
                                                            this.signoutButton.IsEnabled = true;
                                                            this.Close();
                                                        }));
                                                    }catch(Exception ex)
                                                    {
                                                        Logger.writeToLog(ex);
                                                        System.Windows.MessageBox.Show(ex.Message);
                                                    }
                                                }else
                                                {
                                                    System.Windows.MessageBox.Show(Localizer.Instance.getTranslated(Localizer.rsNotRun));
                                                }
                                            }
                                        }
                                    }
                                }
                            }else
                            {
                                // A null stream shows a retry message and pauses for one second
                                // inside the continuation before the outer loop sends the next
                                // request.
                                Dispatcher.BeginInvoke((Action)(() =>
                                {
                                    this.labelLoading.Content = Localizer.Instance.getTranslated(Localizer.rsTryingToDownload);
                                }));
                                Thread.Sleep(1000);
                            }
                        }, TaskContinuationOptions.OnlyOnRanToCompletion);
                        // The outer loop waits on the request itself, not on the continuation. A
                        // non-null stream ends the loop, while a failed request is logged and
                        // repeated.
                        try
                        {
                            streamTask.Wait();
                            if(streamTask.Result != null)
                            {
                                downloaded = true;
                            }
                        }catch(Exception ex)
                        {
                            Logger.writeToLog(ex);
                        }
                    }
                }).Start();
             }
         }
        /// <summary>
        /// Translations are loaded on a separate thread and then applied to the window title,
        /// status label and manual sign-in button through the dispatcher. The try covers only
        /// starting the thread, not errors raised inside it.
        /// </summary>
        private void translateWords()
        {   
            try
            {
                new Thread(() => {
                    Localizer.Instance.loadTranslations(duid);
                    this.loadTranslation();
                }).Start();

            }catch(Exception ex)
            {
                Logger.writeToLog(ex);
            }      
        }
    
        /// <summary>
        /// Rebinds the document list and shows the loaded state, marshalled to the UI thread.
        /// </summary>
        private void loadListViewItems()
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                lvItems.ItemsSource = documents;   
                this.showLoadedImg();       
            }));
        }

        /// <summary>
        /// Downloads one thumbnail per document into tempDir, named by the document id plus ".jpg",
        /// with at most ten downloads running at once. "300x170" is used when the document reports
        /// that size, otherwise the last size in its list, and documents without sizes are skipped.
        /// The list view is refreshed when the counter reaches documents.Count - 1: with 20
        /// documents, the download that finds 19 earlier completions triggers the refresh.
        /// </summary>
        private void downloadDocumentsThumbnail()
        {

            if (!Directory.Exists(tempDir))
            {
                Directory.CreateDirectory(tempDir);
            }
            int countDownloaded = 0;
            Action repaintAction = null;

            Parallel.ForEach(documents, new ParallelOptions { MaxDegreeOfParallelism = 10 }, async (cur) =>
            {
                try
                {
                    List<OnshapeThumbnail> thumbnails = cur.thumbnail.sizes;
                    string size = null;
                    if (thumbnails.Count > 0)
                    {
                        if (cur.checkConstantSizeImage("300x170"))
                        {
                            size = "300x170";
                        }
                        else
                        {
                            size = thumbnails[thumbnails.Count - 1].size;
                        }


                    }
                    if (thumbnails.Count > 0)
                    {
                        string filePath = tempDir + cur.id + ".jpg";
                        try
                        {
                            await BaseExecutionContext.Client.DownloadDocumentThumbnail(cur.id, size, filePath);
                        }
                        catch (Exception ex)
                        {
                            Logger.writeToLog(ex);
                        }
                        if (countDownloaded == this.documents.Count - 1)
                        {
                            if(repaintAction == null)
                            {
                                repaintAction = () => CollectionViewSource.GetDefaultView(this.lvItems.ItemsSource).Refresh();
                            }
                            await Dispatcher.BeginInvoke(repaintAction);
                        }
                        countDownloaded++;                 
                    }
                }
                catch (Exception ex)
                {
                    Logger.writeToLog(ex);
                }
             });
        }

        /// <summary>
        /// Downloads a "300x170" thumbnail for each element into tempDir as the element id plus
        /// ".jpg", ten at a time. The grid view is refreshed after each one so pictures appear as
        /// they arrive, and a failed download is logged while the refresh still runs.
        /// </summary>
        private void downloadElementsThumbnail(string documentId, string workspaceId)
        {
            if (!Directory.Exists(tempDir))
            {
                Directory.CreateDirectory(tempDir);
            }

            Action repaintAction = null;
            Parallel.ForEach(elements, new ParallelOptions { MaxDegreeOfParallelism = 10 }, async (cur) =>
            {
                try
                {
                    string filePath = tempDir + cur.id + ".jpg";
                    try
                    {
                        //скачиваем крупную
                        bool downloaded = await BaseExecutionContext.Client.DownloadElementThumbnail(documentId, workspaceId, cur.id, "300x170", filePath);
                    }catch(Exception ex)
                    {
                        Logger.writeToLog(ex);
                    }
               
                    // The refresh action is created once and reused by every download.
                    if (repaintAction == null)
                    {
                        repaintAction = () =>
                        {
                            CollectionViewSource.GetDefaultView(this.elementsGrid.ItemsSource).Refresh();
                        };
                    }
                    await Dispatcher.BeginInvoke(repaintAction);                                                
                }catch(Exception ex)
                {
                    Logger.writeToLog(ex);
                }
            });
        }

        /// <summary>
        /// Re-exports the linked part studio to the same .x_t path after the document was modified,
        /// then brings TelbeRa to the front.
        /// </summary>
        private void updatePartStudio()
        {
            // The link is hidden and the updating state shown until the new file has been written.
            this.linkableTBlock.Visibility = Visibility.Hidden;
            this.showUpdatingImg();
          
            new Thread(() =>
            {
                // Holds off timer_tick until a continuation below finishes, so no second poll
                // starts during the re-export.
                scanerWorkInProgress = true;
                string telbeRaExeFn = GetProcessPath("TelbeRa");

                // TelbeRa has to be running for the refreshed file to be picked up. Without it
                // the window closes.
                if (!File.Exists(telbeRaExeFn))
                {
                    Close();
                }
                // Repeats the export until a continuation writes the file while the application is
                // running.
                bool downloaded = false;
               
                while (!downloaded)
                {  
                    Task<Stream> contentStreamLoader = BaseExecutionContext.Client.ExportPartstudioToParasolid(this.docInfo.Doc.id, "w", this.docInfo.Wid, this.docInfo.Element.id);
                    
                    try
                    {
                        contentStreamLoader.Wait();
                    }catch(Exception ex)
                    {
                        IxviBex.common.Logger.writeToLog(ex);
                    }
                
                    contentStreamLoader.ContinueWith(t =>
                    {          //если все готово , то return
                        // A continuation from an earlier pass can run after a later pass has
                        // already written the file; in that case it stops here.
                        if (downloaded)
                        {
                            return;
                        }
                        if (contentStreamLoader.Result != null)
                        {
                            try
                            {
                                using (Stream stream = contentStreamLoader.Result)
                                {
                                    var task = Utils.ProcessContentStream(stream);
                                    task.Wait();
                                    if (stream.Length != 0)
                                    {
                                        string fileNameWithInvalidChars = NameParser.checkFileNameToInvalidChars(this.docInfo.Element.name);
                                        this.editableFileId = this.docInfo.Doc.id + "/w/" + this.docInfo.Wid + "/e/" + this.docInfo.Element.id;
                                        // The same name as in openElement is used, so this
                                        // overwrites the file TelbeRa already opened.
                                        using (FileStream fileStream = File.Create(tempDir + fileNameWithInvalidChars + ".x_t"))
                                        {
                                            try
                                            {
                                                stream.Seek(0, SeekOrigin.Begin);
                                                stream.CopyTo(fileStream);
                                                // The file counts as written only while the
                                                // application is running; otherwise the loop exports
                                                // again.
                                                if (File.Exists(telbeRaExeFn))
                                                {
                                                    downloaded = true;
                                                    this.setTextInLabelLoading(this.docInfo.Element.name);
                                                    this.showUpdatedImg();
                                                }
                                            }catch(Exception ex)
                                            {
                                                Logger.writeToLog(ex);
                                            }
                                       }
                                    }
                                }                
                            }catch(Exception ex)
                            {
                                Logger.writeToLog(ex);
                            }
                        }
                        if (downloaded)
                        {
                            try
                            {
                                // Focus is given once per TelbeRa process found, with a
                                // one-second pause before each attempt.
                                Process[] pname = Process.GetProcessesByName("TelbeRa");
                                if (pname.Length != 0)
                                {
                                    foreach (Process p in pname)
                                    {
                                        Thread.Sleep(1000);
                                        ProcessHelper.setFocusToTelbeRa();
                                    }
                                }
                            }catch(Exception ex)
                            {
                                Logger.writeToLog(ex);
                            }
                        }
                        // Cleared after every completed continuation, so polling resumes once an
                        // export has returned.
                        scanerWorkInProgress = false;
                    }, TaskContinuationOptions.OnlyOnRanToCompletion);
                }
            }).Start();
        }

        /// <summary>
        /// Builds the elements page for a document picked through its info button. Unlike
        /// lvItems_SelectionChanged, it never opens an element on its own. It keeps part studios
        /// (in any letter case) and project blobs, stamps each with the document name and id, and
        /// shows them with thumbnails. An empty result shows the load error.
        /// </summary>
        private void showDocumentElementsPage(OnshapeDocument doc)
        {
            // Marked as background so this thread does not keep the process alive.
            Thread.CurrentThread.IsBackground = true;
            OnshapeWorkspace workspace = null;
            List<OnshapeElement> elementsLoaded = this.loadWorkspace(doc, ref workspace);


            this.setTextInLabelLoading(Localizer.Instance.getTranslated(Localizer.rsInitializing));

            this.docInfo.Doc = doc;
            this.docInfo.Wid = workspace.id;
            // A new collection replaces the old one, and elementsGrid is pointed at it below.
            this.elements = new ObservableCollection<OnshapeElement>();
            foreach(OnshapeElement i in elementsLoaded)
            {
                i.documentName = doc.name;
                i.documentId = doc.id;
                if(i.elementType.ToLower().Equals("partstudio") || i.isTelbeRaProject == true)
                {
                    this.elements.Add(i);
                }
            }                  
            if (elements.Count == 0)
            {
                this.showErrorInDocumentPage();
                return;
            }
            // Thumbnails are started on their own thread so the page appears without waiting for
            // them.
            new Thread(() => this.downloadElementsThumbnail(doc.id, workspace.id)).Start();

            Dispatcher.BeginInvoke((Action)(() =>
            {
                this.goToElementsPage();
                elementsGrid.ItemsSource = elements;
                elementsGrid.Items.SortDescriptions.Add(new SortDescription("elementType", ListSortDirection.Ascending));
                img_ok.Visibility = Visibility.Hidden;
                img_err.Visibility = Visibility.Hidden;
                imgLoading.Visibility = Visibility.Hidden;
                labelLoading.Visibility = Visibility.Hidden;
                backButton.Visibility = Visibility.Visible;
                filterElementsTBox.IsEnabled = true;
                documentNameLabel.Text = Localizer.Instance.getTranslated(Localizer.rsDocument) + ": " + doc.name;
            }));
        }

        /// <summary>
        /// Fetches the document's workspaces and then its elements, retrying up to three rounds
        /// with a three-second pause after each failed round. A workspace, once found, is kept
        /// across retries, and only the element request is repeated. The result holds project blobs
        /// and elements whose type is exactly "PARTSTUDIO", each stamped with the document id; null
        /// is returned when all three rounds fail.
        /// </summary>
        private List<OnshapeElement> loadWorkspace(OnshapeDocument doc,ref OnshapeWorkspace workspace)
        {
            Task<List<OnshapeElement>> elementsLoader = null;
            List<OnshapeElement> elementsTemp = new List<OnshapeElement>();

            int countOfConnections = 0;
            int maxConnections = 3;
            bool elementsIsLoaded = false;
            bool workplaceIsLoaded = false;
            bool documentsIsLoaded = false;

            while (!elementsIsLoaded)
            {
                this.showLoadingImg();

                if (!workplaceIsLoaded)
                {
                    Task<List<OnshapeWorkspace>> workspaces = BaseExecutionContext.Client.GetWorkspaces(doc.id);

                    try
                    {
                        workspaces.Wait();
                        // The last entry of the workspace list is used. An empty list throws,
                        // which is logged and leaves workspace null for another round.
                        workspace = workspaces.Result[workspaces.Result.Count - 1];
                    }catch (Exception ex)
                    {
                        Logger.writeToLog(ex);
                    }
                    //повтор проверяем
                    if (workspace != null)
                    {
                        workplaceIsLoaded = true;
                    }
                }
      
                if (!documentsIsLoaded && workspace != null)
                {
                    elementsLoader = BaseExecutionContext.Client.GetWorkspaceElements(doc.id, workspace.id);

                    try
                    {
                        elementsLoader.Wait();                        
                        if(elementsLoader.Result.Count >0)
                        {
                            foreach(OnshapeElement el in elementsLoader.Result)
                            {
                                if(el.isTelbeRaProject || el.elementType.Equals("PARTSTUDIO"))
                                {
                                    el.documentId = doc.id;
                                    elementsTemp.Add(el);
                                }
                            }
                        }
                    }catch (Exception ex)
                    {                      
                        Logger.writeToLog(ex);
                    }
                    //повтор проверяем
                    if (elementsLoader.Status == TaskStatus.RanToCompletion && elementsLoader.Result != null)
                    {
                        documentsIsLoaded = true;
                    }
                }
                // The loop ends only when both the workspace and its elements have loaded.
                elementsIsLoaded = workplaceIsLoaded && documentsIsLoaded;
                if (!elementsIsLoaded)
                {
                    // Each failed round counts once. Failures in rounds 1, 2 and 3 bring the count
                    // to 3 and return null after about nine seconds of pauses; a failure followed
                    // by a success returns the list after one pause.
                    countOfConnections++;
               
                    this.setTextInLabelLoading(Localizer.Instance.getTranslated(Localizer.rsConnectionLost));
                    Thread.Sleep(3000);

                }
                if(countOfConnections == maxConnections)
                {
                    return null;
                }
                if (elementsIsLoaded)
                {
                    this.setTextInLabelLoading(Localizer.Instance.getTranslated(Localizer.rsInitializing));
                }
            }
            return elementsTemp;
            
        }
    
        /// <summary>
        /// Applies the loaded translations to the status label, the window title and the manual
        /// sign-in button on the UI thread.
        /// </summary>
        private void loadTranslation()
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                labelLoading.Content = Localizer.Instance.getTranslated(Localizer.rsInitializing);
                this.Title = Localizer.Instance.getTranslated(Localizer.rsTitle);
                manualAuthButton.Content = Localizer.Instance.getTranslated(Localizer.rsLoginInBrowser);
            }));
        }

        /// <summary>
        /// Sets and shows the status text through the dispatcher, so background threads can call
        /// it.
        /// </summary>
        private void setTextInLabelLoading(String message)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                labelLoading.Content = message;
                labelLoading.Visibility = Visibility.Visible;
            }));
        }

        /// <summary>
        /// Loaded state: the spinner and label are collapsed, the success icon is shown, and the
        /// document list and return button are enabled.
        /// </summary>
        private void showLoadedImg()
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                labelLoading.Visibility = Visibility.Collapsed;
                imgLoading.Visibility = Visibility.Collapsed;
                img_ok.Visibility = Visibility.Visible;
                this.lvItems.IsEnabled = true;
                this.ReturnButton.IsEnabled = true;
            }));
        }

        /// <summary>
        /// Compact-mode state after a re-export: the success icon and the element link are shown
        /// again.
        /// </summary>
        private void showUpdatedImg()
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                imgLoading.Visibility = Visibility.Collapsed;
                img_ok.Visibility = Visibility.Visible;
                this.linkableTBlock.Visibility = Visibility.Visible;
            }));
        }

        /// <summary>
        /// State shown when the timer sees a new modification time. The icon and label margins move
        /// right; showLoadingImg and backButton_Click move them back.
        /// </summary>
        private void showErrorImg()
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                img_err.Visibility = Visibility.Visible;
                img_ok.Visibility = Visibility.Hidden;
                imgLoading.Visibility = Visibility.Hidden;
                filterTBox.Visibility = Visibility.Hidden;
                backButton.Visibility = Visibility.Visible;
                img_err.Margin = new Thickness(48, 7, 0, 0);
                labelLoading.Margin = new Thickness(89, 6, 0, 0);
                filterElementsTBox.Visibility = Visibility.Visible;
            }));
        }
        /// <summary>
        /// Error state for a document that could not be opened. The selection is cleared and the
        /// list enabled so another document, or the same one, can be picked.
        /// </summary>
        private void showErrorInDocumentPage()
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                img_err.Visibility = Visibility.Visible;
                img_ok.Visibility = Visibility.Hidden;
                imgLoading.Visibility = Visibility.Hidden;
                this.setTextInLabelLoading(Localizer.Instance.getTranslated(Localizer.rsDocIsNotLoaded));
                this.lvItems.SelectedItem = null;
                this.lvItems.IsEnabled = true;
            }));
        }

        /// <summary>
        /// Busy state: the margins are reset, the spinner and the initializing text are shown, and
        /// the document list is disabled so no second selection starts meanwhile.
        /// </summary>
        private void showLoadingImg()
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                img_err.Margin = new Thickness(12, 7, 0, 0);
                labelLoading.Margin = new Thickness(47, 6, 0, 0);
                img_err.Visibility = Visibility.Collapsed;
                img_ok.Visibility = Visibility.Collapsed;
                imgLoading.Visibility = Visibility.Visible;
                labelLoading.Visibility = Visibility.Visible;
                labelLoading.Content = Localizer.Instance.getTranslated(Localizer.rsInitializing);
                backButton.Visibility = Visibility.Hidden;
                lvItems.IsEnabled = false;
            }));
        }

        /// <summary>
        /// Busy state for a re-export; unlike showLoadingImg, it leaves the document list as it is.
        /// </summary>
        private void showUpdatingImg()
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                img_err.Margin = new Thickness(12, 7, 0, 0);
                labelLoading.Margin = new Thickness(47, 6, 0, 0);
                img_err.Visibility = Visibility.Collapsed;
                img_ok.Visibility = Visibility.Collapsed;
                imgLoading.Visibility = Visibility.Visible;
                labelLoading.Visibility = Visibility.Visible;
                labelLoading.Content = Localizer.Instance.getTranslated(Localizer.rsUpdating);
                backButton.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Switches from the document list to the elements grid. It touches controls directly, so
        /// it is called only from code already running on the UI thread.
        /// </summary>
        private void goToElementsPage()
        {
            this.backButton.Visibility = Visibility.Hidden;
            this.imgLoading.Visibility = Visibility.Visible;
            this.lvItems.Visibility = Visibility.Hidden;
            elementsGrid.Visibility = Visibility.Visible;
            this.lblPage.Visibility = Visibility.Hidden;
            this.lblNext.Visibility = Visibility.Hidden;
            this.lblPrev.Visibility = Visibility.Hidden;
            this.filterTBox.Visibility = Visibility.Hidden;
            documentNameLabel.Visibility = Visibility.Visible;
            filterElementsTBox.Visibility = Visibility.Visible;
            filterElementsTBox.IsEnabled = false;
        }

        /// <summary>
        /// Makes the same switch to the elements page as goToElementsPage, but marshalled through
        /// the dispatcher for worker threads.
        /// </summary>
        private void showElementPageInThread()
        {
            Dispatcher.BeginInvoke((Action)(() => {
                this.lvItems.Visibility = Visibility.Hidden;
                elementsGrid.Visibility = Visibility.Visible;
                this.lblPage.Visibility = Visibility.Hidden;
                this.lblNext.Visibility = Visibility.Hidden;
                this.lblPrev.Visibility = Visibility.Hidden;
                this.filterTBox.Visibility = Visibility.Hidden;
                this.documentNameLabel.Visibility = Visibility.Visible;
                filterElementsTBox.Visibility = Visibility.Visible;
            }));
        }

        /// <summary>
        /// Enables or disables filtering, paging and sign-out together, through the dispatcher.
        /// </summary>
        private void openPage(bool isEnable)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                this.filterTBox.IsEnabled = isEnable; 
                this.lblNext.IsEnabled = isEnable;
                this.lblPrev.IsEnabled = isEnable;
                this.signoutButton.IsEnabled = isEnable;
            }));

        }

        /// <summary>
        /// Enables or disables only the previous and next page labels; callers disable them while a
        /// page loads.
        /// </summary>
        private void changePage(bool flag)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                this.lblNext.IsEnabled = flag;
                this.lblPrev.IsEnabled = flag;
            }));
        }

        /// <summary>
        /// Puts the element name into linkableTBlock and blanks the status label; the mouse-enter
        /// handler turns the name into a hyperlink.
        /// </summary>
        private void addLinkToLabelLoading(string elementName)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                this.linkableTBlock.Visibility = Visibility.Visible;
                labelLoading.Content = "";
                linkableTBlock.Text = elementName;
            }));
        }

       

        /// <summary>
        /// Builds the API context. Without a supplied access token, it checks the base address,
        /// client id and secret, then reads the refresh token stored in the registry under "tn". If
        /// none is stored, it signs in interactively, through OnshapeOAuth when manual is true and
        /// otherwise through the embedded browser, and then stores the new refresh token. A client
        /// is created afterwards, and if it still has no access token, one is requested with the
        /// refresh token.
        /// </summary>
        private static CommandExecutionContext ConstructExecutionContext(string baseUri, string clientId, string clientSecret, string oauthToken, string oauthRefreshToken, bool interactiveMode, bool manual)
        {
            if (oauthToken == null)
            {
                if (string.IsNullOrWhiteSpace(baseUri))
                {
                    throw new Exception("'baseUri' is not specified: Please, use -b command line option or set ONSHAPE_BASE_URI environment variable");
                }
                if (string.IsNullOrWhiteSpace(clientId))
                {
                    throw new Exception("'clientId' is not specified: Please, set ONSHAPE_CLIENT_ID environment variable");
                }
                if (string.IsNullOrWhiteSpace(clientSecret))
                {
                    throw new Exception("'clientSecret' is not specified: Please, set ONSHAPE_CLIENT_SECRET environment variable");
                }
                // Whenever no access token was given, the stored refresh token replaces the one
                // passed in.
                oauthRefreshToken = Utils.GetRegistry("tn");
                if (string.IsNullOrEmpty(oauthRefreshToken))
                {
                    if (manual)
                    {
                        var oauth = new OnshapeOAuth(baseUri, clientId, clientSecret);
                        oauth.AuthenticateBlocking();
                        oauthToken = oauth.AccessToken;
                        oauthRefreshToken = oauth.RefreshToken;
                    }
                    else
                    {
                        // The browser panel is shown before the login starts and hidden after
                        // DoAuthentication returns, so mainWindow must already be set.
                        mainWindow.startAuthentication();
                        OnshapeLogin login = new OnshapeLogin(baseUri, clientId, clientSecret);
                        login.DoAuthentication(false);
                        mainWindow.hideAuthentication();
                        oauthToken = login.AccessToken;
                        oauthRefreshToken = login.RefreshToken;
                    }
                    // The new refresh token is stored so the next start can skip interactive
                    // sign-in.
                    Utils.SetRegistry("tn", oauthRefreshToken);
                }

            }
            var client = new OnshapeClient
            {
                AccessToken = oauthToken,
                RefreshToken = oauthRefreshToken,
                BaseUri = baseUri,
                ClientId = clientId,
                ClientSecret = clientSecret
            };

            // A null access token here means the refresh token came from the registry. A new
            // access token is requested from it; on failure the client keeps a null access token,
            // which InitExecutionContext(bool) checks.
            if (oauthToken == null)
            {
                var refreshTokenTask = client.GetRefreshedOAuthToken();
                try
                {
                    refreshTokenTask.Wait(1000);
                    client.AccessToken = refreshTokenTask.Result;
                }
                catch (Exception)
                {
                    Console.WriteLine("Error: token refresh failed");
                }
            }

            return new CommandExecutionContext
            {
                BaseURL = baseUri,
                InteractiveMode = interactiveMode,
                OAuthToken = oauthToken,
                OAuthRefreshToken = oauthRefreshToken,
                Client = client
            };
        }

        /// <summary>
        /// Builds a context from command-line options, each falling back to an environment
        /// variable: the base address from BASE_URI or ONSHAPE_BASE_URI, and the tokens from TOKEN
        /// and REFRESH_TOKEN or their variables. Client id and secret come only from environment
        /// variables. The existing context is reused when its base address matches and any supplied
        /// tokens match, compared without case; otherwise a new one is built with manual sign-in. A
        /// new context is stored as BaseExecutionContext only when none existed before.
        /// </summary>
        private static CommandExecutionContext InitExecutionContext(ParsedCommandLine cmdLine)
        {
            CommandExecutionContext executionContext = null;
            string baseUri = cmdLine.Options.ContainsKey("BASE_URI") && cmdLine.Options["BASE_URI"].Count == 1
                ? cmdLine.Options["BASE_URI"][0] : Environment.GetEnvironmentVariable("ONSHAPE_BASE_URI");
            string clientId = Environment.GetEnvironmentVariable("ONSHAPE_CLIENT_ID");
            string clientSecret = Environment.GetEnvironmentVariable("ONSHAPE_CLIENT_SECRET");
            string oauthToken = cmdLine.Options.ContainsKey("TOKEN") && cmdLine.Options["TOKEN"].Count == 1
                ? cmdLine.Options["TOKEN"][0] : Environment.GetEnvironmentVariable("ONSHAPE_OAUTH_TOKEN");
            string oauthRefreshToken = cmdLine.Options.ContainsKey("REFRESH_TOKEN") && cmdLine.Options["REFRESH_TOKEN"].Count == 1
                ? cmdLine.Options["REFRESH_TOKEN"][0] : Environment.GetEnvironmentVariable("ONSHAPE_OAUTH_REFRESH_TOKEN");
            bool interactiveMode = cmdLine.Options.ContainsKey("INTERACTIVE_MODE");
            if (BaseExecutionContext != null)
            {
                bool match = string.Equals(BaseExecutionContext.BaseURL, baseUri, StringComparison.InvariantCultureIgnoreCase)
                             && (oauthToken == null || string.Equals(BaseExecutionContext.OAuthToken, oauthToken, StringComparison.InvariantCultureIgnoreCase))
                             && (oauthRefreshToken == null || string.Equals(BaseExecutionContext.OAuthRefreshToken, oauthRefreshToken, StringComparison.InvariantCultureIgnoreCase));
                executionContext = match ? BaseExecutionContext : ConstructExecutionContext(baseUri, clientId, clientSecret, oauthToken, oauthRefreshToken, interactiveMode,true);
            }
            else
            {
                executionContext = ConstructExecutionContext(baseUri, clientId, clientSecret, oauthToken, oauthRefreshToken, interactiveMode,true);
                BaseExecutionContext = executionContext;
            }
            return executionContext;
        }

        /// <summary>
        /// Builds the context against the fixed base address and client credentials, with the
        /// sign-in mode chosen by manual. If the access token is still null, for example because
        /// refreshing from the stored token failed, the stored token is cleared and the context is
        /// built again, which then goes through interactive sign-in. The result replaces
        /// BaseExecutionContext.
        /// </summary>
        private static CommandExecutionContext InitExecutionContext(bool manual)
        {
            CommandExecutionContext executionContext = null;

            executionContext = ConstructExecutionContext("https://oauth.onshape.com", "YOUR_ONSHAPE_CLIENT_ID", "YOUR_ONSHAPE_CLIENT_SECRET", null, null,
                false, manual);
            if(executionContext.Client.AccessToken == null)
            {
                Utils.SetRegistry("tn", "");
                executionContext = ConstructExecutionContext("https://oauth.onshape.com", "YOUR_ONSHAPE_CLIENT_ID", "YOUR_ONSHAPE_CLIENT_SECRET", null, null,false, manual);
            }
            BaseExecutionContext = executionContext;

            return executionContext;
        }
        /// <summary>
        /// Restores the normal browsing window: it stops the polling timer, resets the stamp and
        /// the link target, and centres a 635 by 475 tool window on the primary screen. On a 1920
        /// by 1080 screen, Left is 960 - 317.5 = 642.5 and Top is 540 - 237.5 = 302.5. It touches
        /// controls directly, so callers run it on the UI thread.
        /// </summary>
        private void fullMode(string status)
        {
            this.timer.IsEnabled = false;
            this.stampEmpty = true;
            this.BorderThickness = new Thickness(0, 0, 0, 0);
            lvItems.IsEnabled = true;
            editableFileId = null;
            Topmost = true;
            double sw = SystemParameters.PrimaryScreenWidth;
            double sh = SystemParameters.PrimaryScreenHeight;
            labelLoading.Content = status;
            labelLoading.Visibility = Visibility.Visible;
            WindowStyle = WindowStyle.ToolWindow;
            ExitButton.Visibility = Visibility.Collapsed;
            ReturnButton.Visibility = Visibility.Collapsed;
            labelLoading.Width = 388;
            ResizeMode = ResizeMode.CanResize;
            this.Width = 635;
            this.Height = 475;
            double wd = this.Width;
            double hg = this.Height;
            Left = (sw / 2) - (wd / 2);
            Top = (sh / 2) - (hg / 2);
            gridWorker.Columns = 4;
          
            filterTBox.Visibility = Visibility.Hidden;
            backButton.Visibility = Visibility.Visible;
            
            img_ok.Visibility = Visibility.Hidden;
            signoutButton.Visibility = Visibility.Visible;
            this.usernameLabel.Visibility = Visibility.Visible;
            this.documentNameLabel.Visibility = Visibility.Visible;
            this.filterElementsTBox.Visibility = Visibility.Visible;
            this.linkableTBlock.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Shows a project status text without changing the window size, marshalled to the UI
        /// thread.
        /// </summary>
        public void projectDownloadingMode(string status)
        {
            Dispatcher.BeginInvoke((Action)(() => {
            labelLoading.Content = status;
            labelLoading.Visibility = Visibility.Visible;
            }));
        }
        /// <summary>
        /// Shrinks the window to a borderless, topmost 250 by 40 strip near the bottom-right of the
        /// work area, showing only the spinner, status label, exit and return buttons. In a 1920 by
        /// 1040 work area, Left is 1920 - 250 - 5 = 1665 and Top is 1040 - 62 = 978.
        /// </summary>
        public void compactMode(string status)
        {   
            this.BorderThickness = new Thickness(1, 1, 1, 1);     
            img_err.Margin = new Thickness(12, 7, 0, 0);
            labelLoading.Margin = new Thickness(47, 6, 0, 0);
            lvItems.IsEnabled = false;
            Topmost = true;
            // With no title bar left, Window_MouseDown lets the strip be dragged by its body.
            this.MouseDown += Window_MouseDown;
            labelLoading.Content = status;
            WindowStyle = WindowStyle.None;
            labelLoading.Width = 200;
            Width = 250;
            Height = 40;
            ResizeMode = ResizeMode.NoResize;
            this.lblPage.Visibility = Visibility.Hidden;
            this.lblNext.Visibility = Visibility.Hidden;
            this.lblPrev.Visibility = Visibility.Hidden;
            double h = SystemParameters.WorkArea.Height;
            double w = SystemParameters.WorkArea.Width;
            Left = w - this.Width-5;
            Top = h - 62;
            img_err.Visibility = Visibility.Collapsed;
            img_ok.Visibility = Visibility.Collapsed;
            imgLoading.Visibility = Visibility.Visible;
            labelLoading.Visibility = Visibility.Visible;
            ExitButton.Visibility = Visibility.Visible;
            this.signoutButton.IsEnabled = true;
            ReturnButton.Visibility = Visibility.Visible;
            filterTBox.Visibility = Visibility.Hidden;
            backButton.Visibility = Visibility.Hidden;
            this.signoutButton.Visibility = Visibility.Hidden;
            this.usernameLabel.Visibility = Visibility.Hidden;
            this.ReturnButton.IsEnabled = false;
            this.filterElementsTBox.Visibility = Visibility.Hidden;
         }
        /// <summary>
        /// Asks gridWorker whether the column layout changes for the new width, and redraws only
        /// when it does.
        /// </summary>
        public void grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if(this.gridWorker.uniformGridChanged(this.Width)){
                this.InvalidateVisual();
            }
        }
        /// <summary>
        /// DragMove throws when the left button is no longer pressed; such exceptions are
        /// swallowed, so a quick click does nothing.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ChangedButton == MouseButton.Left)
                    this.DragMove();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Runs every second after a part studio export. The first tick seeds stamp from the
        /// selected document's modification time, or from its creation time when there is none. The
        /// window closes when the application is no longer running. Otherwise, unless a scan is
        /// already running, a background thread fetches the document; a different modification time
        /// stores the new time and starts updatePartStudio on the UI thread.
        /// </summary>
        private void timer_tick(object sender, EventArgs e)
        {
            if (stampEmpty)
            {
                if (docInfo.Doc.modifiedAt.HasValue)
                {
                    stamp = (DateTime)docInfo.Doc.modifiedAt;
                }
                else
                {
                    stamp = (DateTime)docInfo.Doc.createdAt;
                }
                stampEmpty = false;
            }
            // When no TelbeRa process is running, GetProcessPath returns an empty string,
            // File.Exists fails, and the window closes, which ends the process.
            if (!File.Exists(GetProcessPath("TelbeRa")))
            {
                Close();
            }
           
            if (scanerWorkInProgress)
            {
                return;
            }
            new Thread(() =>
            {
                scanerWorkInProgress = true;
                Thread.CurrentThread.IsBackground = true;
                bool needUpdate = false;
                try
                {
                   
                    Task<OnshapeDocument> docTask = BaseExecutionContext.Client.GetDocument(this.docInfo.Doc.id);
                    docTask.Wait();
                    OnshapeDocument document = docTask.Result;
                    if (document != null)
                    {
                        this.docInfo.Doc = document;
                        if (document.modifiedAt.HasValue)
                        {
                            DateTime newTime = document.modifiedAt.Value;
                            // Any difference counts, earlier or later. With stamp at 10:00, a
                            // fetched 10:05 triggers one update and moves stamp to 10:05, and the
                            // next tick that fetches 10:05 does nothing.
                            if (!this.stamp.Equals(newTime))
                            {
                                needUpdate = true;
                                this.stamp = newTime;
                            }
                        }
                    }
                    if (needUpdate)
                    {
                        Dispatcher.BeginInvoke((Action)(() =>
                        {
                            this.labelLoading.Content = Localizer.Instance.getTranslated(Localizer.rsNeedUpdate);
                            this.showErrorImg();
                            this.updatePartStudio();
                        }));
                    }
                }catch(Exception ex)
                {
                    Logger.writeToLog(ex);
                }
                
                // Cleared once the poll is done; when an update was queued, updatePartStudio sets
                // it again itself.
                scanerWorkInProgress = false;
            }).Start();
        }

        /// <summary>
        /// Shows the loading panel during sign-in and keeps the browser hidden until pageLoaded
        /// reveals it after a page finishes loading.
        /// </summary>
        public void startAuthentication()
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                this.webBrowser.Visibility = Visibility.Hidden;
                this.browserPanel.Visibility = Visibility.Visible;
            }));
        }
        /// <summary>
        /// Navigates the embedded browser, marshalled to the UI thread.
        /// </summary>
        public void setAddressInBrowser(string url)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                this.webBrowser.Address = url;
            }));
        }
        /// <summary>
        /// Hides every sign-in control once authentication has returned.
        /// </summary>
        public void hideAuthentication()
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                this.manualAuthButton.Visibility = Visibility.Hidden;
                this.webBrowser.Visibility = Visibility.Hidden;
                this.browserPanel.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Index in documents of the item whose panel was last made visible by hovering. It is
        /// reset to 0 whenever the list is reloaded or filtered.
        /// </summary>
        private int lastSelectedPanelId = 0;
       
        /// <summary>
        /// Searches the user's own documents by name whenever the filter text changes. Clearing the
        /// text reloads the current page through loadDocumentsAsync. Any other text aborts the
        /// previous search thread, returns to page 1 and runs the search on a new thread: a
        /// non-empty result replaces the list and requests thumbnails, and an empty result empties
        /// the list.
        /// </summary>
        private void filterTBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                lastSelectedPanelId = 0;
                string filterString = filterTBox.Text;
                if (filterString.Length < 1)
                {
                    this.showLoadingImg();
                    new Thread(() => this.loadDocumentsAsync(filterString)).Start();
                    return;
                }
                if(this.searchThread !=  null)
                {
                    this.searchThread.Abort();
                }
                this.CurrentPage = 1;
                if (this.firstRun)
                {
                    BaseExecutionContext = MainWindow.InitExecutionContext(false);
                    this.firstRun = false;
                }
                // Always 0 here, because the page was just set to 1, so a search shows only its
                // first 20 matches.
                int offset = (this.CurrentPage - 1) * 20;

                showLoadingImg();
                this.searchThread = new Thread(() =>
                {
                    Task<List<OnshapeDocument>> documentLoader = BaseExecutionContext.Client.GetDocumentsFilteredByName(OnshapeDocumentFilterType.MY_DOCS, filterString, offset, 20);
                    if (documentLoader.Result.Count > 0)
                    {
                        this.maxDocuments =false;
                        documentLoader.Wait();
                        Dispatcher.BeginInvoke((Action)(() =>
                        {
                            this.documents.Clear();
                            foreach (OnshapeDocument doc in documentLoader.Result)
                            {
                                this.documents.Add(doc);
                            }
                            this.downloadDocumentsThumbnail();
                            lvItems.ItemsSource = documents;
                        }));
                    }
                    else if(documentLoader.Result.Count == 0)
                    {
                        this.maxDocuments = false;
                        Dispatcher.BeginInvoke((Action)(() =>
                        {
                            this.documents.Clear();
                            lvItems.ItemsSource = documents;
                        }));
                    }
                    else
                    {
                        this.maxDocuments = true;
                        //закончились документы
                        Dispatcher.BeginInvoke((Action)(() => this.CurrentPage = 1));
                    }
                    this.changePage(true);
                    this.showLoadedImg();
                });
                this.searchThread.Start();

             }
             catch(Exception ex)
             {
                Logger.writeToLog(ex);
             }
        }

        /// <summary>
        /// Hides every column the grid generates from OnshapeElement properties.
        /// </summary>
        private void elementsGrid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            e.Column.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Leaves compact mode and reloads the document thumbnails. With exactly one element, the
        /// view also goes back to the document list, since a lone part studio is opened without
        /// showing the elements page.
        /// </summary>
        private void ReturnButton_Click(object sender, RoutedEventArgs e)
        {
            this.fullMode("");
            this.downloadDocumentsThumbnail();
            if(elements.Count == 1)
            {
                this.backButton_Click(sender, e);
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Returns from the elements page to the document list: paging, filtering and sign-out are
        /// enabled, the element filter is emptied and the filtered set is cleared.
        /// </summary>
        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            this.openPage(true);
            img_ok.Visibility = Visibility.Visible;
            img_err.Visibility = Visibility.Visible;
            imgLoading.Visibility = Visibility.Visible;
            labelLoading.Visibility = Visibility.Hidden;
            lvItems.Visibility = Visibility.Visible;
            lvItems.SelectedItem = null;
            elementsGrid.Visibility = Visibility.Hidden;
            backButton.Visibility = Visibility.Hidden;
            this.lblPage.Visibility = Visibility.Visible;
            this.lblNext.Visibility = Visibility.Visible;
            this.lblPrev.Visibility = Visibility.Visible;
            this.filterTBox.Visibility = Visibility.Visible;
            img_err.Margin = new Thickness(12, 7, 0, 0);
            labelLoading.Margin = new Thickness(47, 6, 0, 0);
            this.lvItems.IsEnabled = true;
            documentNameLabel.Visibility = Visibility.Hidden;
            documentNameLabel.Text = "";
            filterElementsTBox.Visibility = Visibility.Hidden;
            filterElementsTBox.Text = "";
            this.signoutButton.IsEnabled = true;
            this.resElements.Clear();
        }

        /// <summary>
        /// Moves back one page when not on page 1. The labels stay disabled until the load thread
        /// enables them again.
        /// </summary>
        private void lblPrev_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.CurrentPage > 1)
            {
                this.lastSelectedPanelId = 0;
                this.changePage(false);          
                string message = Localizer.Instance.getTranslated(Localizer.rsInitializing);
                this.setTextInLabelLoading(message);
                this.showLoadingImg();
                --this.CurrentPage;
                string filter = filterTBox.Text;
                new Thread(() => this.loadDocumentsAsync(filter)).Start();
            }
        }

        /// <summary>
        /// Moves forward only when the current page is full at 20 items and no empty page has been
        /// met. If the next page turns out empty, loadDocumentsAsync steps back and sets
        /// maxDocuments.
        /// </summary>
        private void lblNext_MouseDown(object sender, MouseButtonEventArgs e)
        {   
            if (this.lvItems.Items.Count == 20 && !this.maxDocuments)//проверяем закончились ли документы
            {
                this.lastSelectedPanelId = 0;
                this.changePage(false); 
                string message = Localizer.Instance.getTranslated(Localizer.rsInitializing);
                this.setTextInLabelLoading(message);
                this.showLoadingImg();
                ++this.CurrentPage;
                string filter = filterTBox.Text;
                new Thread(() => this.loadDocumentsAsync(filter)).Start();
            }
        }

        /// <summary>
        /// Signs out by erasing the stored refresh token, so the next start needs interactive
        /// sign-in. It optionally opens the Onshape documents page in the default browser and then
        /// closes the window, which ends the process.
        /// </summary>
        private void signOut_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Utils.SetRegistry("tn", "");
            if (System.Windows.MessageBox.Show(Localizer.Instance.getTranslated(Localizer.rsUnlinkedFromAccount) + "\n"+ Localizer.Instance.getTranslated(Localizer.rsOpenBrowser) + "?", Localizer.Instance.getTranslated(Localizer.rsWarning), MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == System.Windows.MessageBoxResult.Yes)
            {
                Process.Start("https://cad.onshape.com/documents");
            }
            Close();
        }

        /// <summary>
        /// Finds the list item under the mouse by walking up the visual tree from the hit element,
        /// then shows that document's elements page without opening any element automatically.
        /// </summary>
        private void infoButton_Click(object sender, RoutedEventArgs e)
        {
            var hitTestResults = VisualTreeHelper.HitTest(this.lvItems,Mouse.GetPosition(this.lvItems));
            var element = hitTestResults.VisualHit as Visual;
            while (element != null)
            {
                if(element is ListViewItem)
                {
                    break;
                }
                element = VisualTreeHelper.GetParent(element) as Visual;
            }
            if (element != null)
            {  
                OnshapeDocument doc = (OnshapeDocument)((ListViewItem)element).DataContext;
                this.elements.Clear();               
                new Thread(() => this.showDocumentElementsPage(doc)).Start();
                this.showLoadingImg();
            }
      
        }

        /// <summary>
        /// Rebuilds the context with manual set to true, which signs in through OnshapeOAuth when
        /// no refresh token is stored.
        /// </summary>
        private void manualAuthButton_Click(object sender, RoutedEventArgs e)
        {
            BaseExecutionContext = MainWindow.InitExecutionContext(true);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Killing the current process is what ends the application. Work started with new
                // Thread is foreground unless marked otherwise, and several of those threads loop
                // until a download succeeds, so only a kill reliably stops everything. This also
                // runs whenever Close() is called from code, for example after a project is handed
                // to TelbeRa or when TelbeRa is no longer running.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }catch(Exception ex)
            {
                Logger.writeToLog(ex);
            }
        }

        /// <summary>
        /// Deletes the document under the mouse after a yes/no confirmation. The request runs on a
        /// new thread, while the item is removed from the list at once, without waiting for the
        /// server.
        /// </summary>
        private void delDocButton_Click(object sender, RoutedEventArgs e)
        {
           
            var hitTestResults = VisualTreeHelper.HitTest(this.lvItems, Mouse.GetPosition(this.lvItems));
            var element = hitTestResults.VisualHit as Visual;
            while (element != null)
            {
                if (element is ListViewItem)
                {
                    break;
                }
                element = VisualTreeHelper.GetParent(element) as Visual;
            }
            if (System.Windows.MessageBox.Show(Localizer.Instance.getTranslated(Localizer.rsAreSureDeleteDocument)+"?", Localizer.Instance.getTranslated(Localizer.rsWarning), MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == System.Windows.MessageBoxResult.Yes)
            {  
                if (element != null)
                {
                        OnshapeDocument doc = (OnshapeDocument)((ListViewItem)element).DataContext;
                        this.showLoadingImg();
                        new Thread(async () =>
                        {
                        try
                        {
                            await BaseExecutionContext.Client.DeleteDocument(doc.id);
                            this.showLoadedImg();
                        }catch(Exception ex)
                        {
                            Logger.writeToLog(ex);
                        }

                        }).Start();
                        this.documents.Remove(doc);
                        this.lvItems.InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// Shows the panel of the hovered document and hides the one shown before. Hovering index 3
        /// and then index 5 shows 5, hides 3 and leaves lastSelectedPanelId at 5.
        /// </summary>
        private void lvItems_MouseEnter(object sender, MouseEventArgs e)
        {
            var hitTestResults = VisualTreeHelper.HitTest(this.lvItems, Mouse.GetPosition(this.lvItems));
            var element = hitTestResults.VisualHit as Visual;
            while (element != null)
            {
                if (element is ListViewItem)
                {
                    break;
                }
                element = VisualTreeHelper.GetParent(element) as Visual;
            }
            if (element != null)
            {
                OnshapeDocument doc = (OnshapeDocument)((ListViewItem)element).DataContext;
                for (int i = 0; i < documents.Count; i++)
                {
                  
                   if (doc.Equals(documents[i]))
                   {
                       documents[i].setVisibility(true);
                       if (lastSelectedPanelId != i)
                       {
                           documents[lastSelectedPanelId].setVisibility(false);
                       }
                       lastSelectedPanelId = i;
                       return;
                   }
                }
            }
        }

        private void lvItems_MouseLeave(object sender, MouseEventArgs e)
        {
            // The bounds check covers a list that has shrunk since the index was stored, for
            // example after a delete or a shorter page.
            if (documents.Count > lastSelectedPanelId)
            {
                documents[lastSelectedPanelId].setVisibility(false);
            }
        }

        /// <summary>
        /// Keeps elements whose name contains the filter text, ignoring case, so "BRA" keeps
        /// "Bracket". The grid source is set to null first so the new collection is bound afresh,
        /// and the type sort is added again.
        /// </summary>
        private void filterElementsTBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            resElements = new ObservableCollection<OnshapeElement>();
            string filter = (this.filterElementsTBox.Text).ToLower();
            if (filter !=null)
            {
                foreach (OnshapeElement element in this.elements)
                {
                    if (element.name.ToLower().Contains(filter))
                    {
                        this.resElements.Add(element);
                    } 
                }
            }
            elementsGrid.ItemsSource = null;
            elementsGrid.ItemsSource = resElements;
            elementsGrid.Items.SortDescriptions.Add(new SortDescription("elementType", ListSortDirection.Ascending));
        }
        /// <summary>
        /// Clicking the status label opens the exported element in the default browser while
        /// editableFileId is set.
        /// </summary>
        private void labelLoading_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if(this.editableFileId != null)
            {
                Process.Start("https://cad.onshape.com/documents/" + this.editableFileId);
            }
        }

        /// <summary>
        /// On hover, the plain name is replaced by a blue hyperlink with the same text.
        /// </summary>
        private void linkableTBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            if(this.docInfo.Element != null)
            {
                this.linkableTBlock.Text = "";
                Hyperlink link = new Hyperlink(new Run(this.docInfo.Element.name));
                link.Foreground = System.Windows.Media.Brushes.MediumBlue;
                this.linkableTBlock.Inlines.Add(link);
                this.linkableTBlock.InvalidateVisual();
            }
        }

        private void linkableTBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.docInfo.Element != null)
            {
                // Setting Text replaces the hyperlink inlines with plain text again.
                this.linkableTBlock.Text = this.docInfo.Element.name;
            }
        }

        /// <summary>
        /// CefSharp raises this event off the UI thread, so pageLoaded does its work through the
        /// dispatcher.
        /// </summary>
        private void webBrowser_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {  
            if(!e.IsLoading)
            {
                this.pageLoaded();
            }
        }
        //загрузка сайта завершена
        private void pageLoaded()
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                this.webBrowser.Visibility = Visibility.Visible;
                this.webBrowser.Focus();
                this.browserPanel.Visibility = Visibility.Hidden;
                this.manualAuthButton.Visibility = Visibility.Visible;
            }));
        }
        //применяем cef загрузку решения
        private void applyCefSettings()
        {
            // The GPU is disabled, audio muted and logging turned off for the sign-in browser.
            // Cef.Initialize can run only once per process, so it is called only from the
            // constructor.
            CefSettings settings = new CefSettings();
            settings.CefCommandLineArgs.Add("disable-gpu", "1");
            settings.CefCommandLineArgs.Add("mute-audio", "1");
            settings.CefCommandLineArgs.Remove("process-per-tab");
            settings.LogSeverity = LogSeverity.Disable;
            Cef.Initialize(settings);
        }

        /// <summary>
        /// The latest search thread, kept so that the next keystroke in filterTBox can abort it.
        /// </summary>
        private Thread searchThread;

        /// <summary>
        /// Maximizing is undone at once, so the window keeps its normal or compact size.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (this.WindowState == WindowState.Maximized)
                WindowState = WindowState.Normal;
        }
    }
    
}
