using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using ValvoNia.Helpers;
using ValvoNia.Model;
using ValvoNia.Model.Presenter;
using Status = SCStatistic.Model.Status;

namespace ValvoNia
{
    /// <summary>
    /// Lists the upload tasks and uploads each file, at most MaxParallelUploads at a time. Tasks
    /// that later program instances append to the queue file are picked up while it is open.
    /// </summary>
    public partial class MainWindow : Window
    {
        private const int MaxParallelUploads = 2;

        private readonly ObservableCollection<UploadingTaskPresenter> rows = new ObservableCollection<UploadingTaskPresenter>();
        private readonly TaskPoolEx pool = new TaskPoolEx(MaxParallelUploads);
        private readonly DispatcherTimer queueTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };

        public MainWindow(List<UploadingTask> uploadingTaskList)
        {
            InitializeComponent();
            UploadList.ItemsSource = rows;

            pool.Completed += (s, e) => Dispatcher.BeginInvoke(new Action(ShutDownWhenAllCompleted));
            Closed += (s, e) => App.ShutDown();

            AddTasks(uploadingTaskList);
            queueTimer.Tick += (s, e) => App.ExceptError(() => AddTasks(App.GetUploadTaskList(App.GetTempFilePath())));
            queueTimer.Start();

            // App makes this window and does not show it.
            Show();
            ShutDownWhenAllCompleted();
        }

        /// <summary>
        /// Adds the tasks not listed yet (same target, file and hash) and queues their upload.
        /// </summary>
        private void AddTasks(List<UploadingTask> uploadingTaskList)
        {
            foreach (var task in uploadingTaskList)
            {
                if (rows.Any(r => r.UploadingTask.EqualsUploading(task)))
                    continue;
                App.ExceptError(() =>
                {
                    var row = new UploadingTaskPresenter(task);
                    rows.Add(row);
                    Enqueue(row);
                });
            }
        }

        private void Enqueue(UploadingTaskPresenter row)
        {
            row.UploadingTask.cts = new CancellationTokenSource();
            row.Status = Status.Ready;
            row.Progress = 0;
            row.RaiseRefreshed();

            pool.Add(() => Task.Run(() =>
            {
                row.Status = Status.Uploading;
                row.RaiseRefreshed();
                row.Status = AttachmentUploader.Upload(row.UploadingTask, PublicConstants.URL_UPLOAD_SUPPORT_ATTACHMENT,
                    PublicConstants.APIKEY_UPLOAD_SUPPORT_ATTACHMENT, progress =>
                    {
                        row.Progress = progress;
                        row.RaiseRefreshed();
                    });
                row.RaiseRefreshed();
            }), row.UploadingTask.Id);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            var row = (UploadingTaskPresenter)((FrameworkElement)sender).DataContext;
            pool.RemoveTaskFromPool(row.UploadingTask.Id);
            row.UploadingTask.cts.Cancel();
            if (row.Status == Status.Ready)
            {
                row.Status = Status.Cancelled;
                row.RaiseRefreshed();
            }
        }

        private void Restart_Click(object sender, RoutedEventArgs e)
        {
            Enqueue((UploadingTaskPresenter)((FrameworkElement)sender).DataContext);
        }

        /// <summary>
        /// Called when the pool runs empty; cancelled and failed rows keep the window open for a
        /// restart.
        /// </summary>
        private void ShutDownWhenAllCompleted()
        {
            if (rows.All(r => r.Status == Status.Completed))
                App.ShutDown();
        }
    }
}
