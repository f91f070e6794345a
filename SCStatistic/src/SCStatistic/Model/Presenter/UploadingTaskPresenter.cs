/*
 * Wraps an UploadingTask for display. Name and size are read once from the file when the wrapper
 * is built. Status and progress can be changed, and a caller sets them and then publishes them
 * through RaiseRefreshed.
 */
using SCStatistic.Utils;
using System;
using System.ComponentModel;

namespace SCStatistic.Model.Presenter
{
    public class UploadingTaskPresenter : INotifyPropertyChanged
    {
        public UploadingTask UploadingTask { get; private set; }
        public UploadingTaskPresenter(UploadingTask uploadingTask)
        {
            this.UploadingTask = uploadingTask;
            // Size is fixed here as text, so later changes to the file on disk are not reflected.
            this.Size = FileUtils.GetFileSize(this.UploadingTask.FilePath).ToString();
            this.Name = FileUtils.GetFileName(this.UploadingTask.FilePath);
        }

        public string Name { get; private set; }
        public string Size { get; private set; }
        public Status Status { get; set; }
        public int Progress { get; set; }

        /// <summary>
        /// The Status and Progress setters raise nothing themselves, so callers must invoke this
        /// after changing them for bound views to update.
        /// </summary>
        public void RaiseRefreshed()
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Status"));
            OnPropertyChanged(new PropertyChangedEventArgs("Progress"));
            OnPropertyChanged(new PropertyChangedEventArgs("NeedRestart"));
            OnPropertyChanged(new PropertyChangedEventArgs("MayCancel"));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }
    }

}
