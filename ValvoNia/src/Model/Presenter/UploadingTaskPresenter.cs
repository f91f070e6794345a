/*
 * Wraps an UploadingTask with the values a list row binds to. Name and size are fixed at
 * construction, while status, progress and the row flags are set from outside. Setting Status or
 * Progress raises no notification by itself. Callers must call RaiseRefreshed afterwards so
 * bindings re-read those values and the derived NeedRestart and MayCancel flags.
 */
using System;
using ValvoNia.Helpers.ViewConverters;
using System.ComponentModel;
using Status = SCStatistic.Model.Status;

namespace ValvoNia.Model.Presenter
{
    public class UploadingTaskPresenter : INotifyPropertyChanged
    {
        public UploadingTask UploadingTask 
        {
            get;
            private set;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Reads the file's size once through FileInfo, so the file must exist at FilePath when the
        /// presenter is created. Size is not updated afterwards.
        /// </summary>
        public UploadingTaskPresenter(UploadingTask uploadingTask)
        {
            this.UploadingTask = uploadingTask;
            this.Size = FileSizeConverter.GetSize(this.UploadingTask.FilePath);
            this.Name = FileNameConverter.GetFileName(this.UploadingTask.FilePath);
        }

        public bool NeedHide
        {
            get;
            set;
        }

        public int RowIndex
        {
            get;
            set;
        }

        public String Name
        {
            get;
            private set;
        }

        public String Size
        {
            get;
            private set;
        }

        public Status Status
        {
            get;
            set;
        }

        public int Progress
        {
            get;
            set;
        }

        /// <summary>
        /// True only for Error or Cancelled. MayCancel covers Ready and Uploading, so Completed
        /// enables neither flag.
        /// </summary>
        public bool NeedRestart
        {
            get
            {
                return this.Status == Status.Error || this.Status == Status.Cancelled;
            }
        }

        public bool MayCancel
        {
            get
            {
                return this.Status == Status.Ready || this.Status == Status.Uploading;
            }
        }

        /// <summary>
        /// Announces the two settable values and the two flags derived from Status; NeedHide and
        /// RowIndex are not announced here.
        /// </summary>
        public void RaiseRefreshed()
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Status"));
            OnPropertyChanged(new PropertyChangedEventArgs("Progress"));
            OnPropertyChanged(new PropertyChangedEventArgs("NeedRestart"));
            OnPropertyChanged(new PropertyChangedEventArgs("MayCancel"));
        }
    }
}
