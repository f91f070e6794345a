/*
 * Wraps one file queued for upload so a grid row can show its name, size and state. The
 * constructor copies the path from the given upload task and derives the display name and size
 * from it, while Completed, IsArchiving and Error are read live from that task on every access.
 * None of the setters raise PropertyChanged, so the row only refreshes when a caller invokes
 * UpdateFileSizeAndStatus or RaiseRefreshed. SupportRequest uses IsProjectFile to drop project
 * archives from an upload when asked.
 */
using ObmeMex.Utils;
using System;
using System.ComponentModel;
using System.IO;

namespace ObmeMex.Model
{
    /// <summary>
    /// Прикрепленный файл
    /// </summary>
    public class AttachedFile : INotifyPropertyChanged
    {
        //Полный путь файлу
        public String FilePath { get; internal set; }

        //Имя файла
        public String Name { get; internal set; }

        //Размер файла
        public String Size { get; internal set; }

        public int RowIndex { get; set; }

        public InputUploadingTask InputUploadingTask { get; set; }

        /// <summary>
        /// Reads straight through to the upload task, so InputUploadingTask must be set before this
        /// or IsArchiving is read.
        /// </summary>
        public bool Completed
        {
            get 
            {
                return InputUploadingTask.Completed;
            }
        }
        public bool IsArchiving
        {
            get { return !InputUploadingTask.Completed; }
        }
        /// <summary>
        /// When the task has no zip step the file is reported as error-free; otherwise the zip
        /// step's own flag is returned.
        /// </summary>
        public bool Error {
            get
            {
                if(InputUploadingTask.ZipAndAttachFile != null)
                {
                    return InputUploadingTask.ZipAndAttachFile.Error;
                }
                return false;
            }
        }


        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="inputUploadingTask">Задача загрузки файла</param>
        public AttachedFile(InputUploadingTask inputUploadingTask)
        {
            // FilePath is assigned first because Name and Size are both derived from it on the
            // next lines.
            this.InputUploadingTask = inputUploadingTask;
            this.FilePath = inputUploadingTask.FilePath;
            this.Name = Common.GetFileName(this.FilePath);
            this.Size = Common.GetSize(this.FilePath);
        }
        /// <summary>
        /// Обновление размера файла
        /// </summary>
        public void UpdateFileSizeAndStatus()
        {
            // Size is re-read from the path rather than cached, so a file that changed since
            // construction shows its current size once the notifications go out.
            this.Size = Common.GetSize(this.FilePath);
            RaiseRefreshed();
        }
        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Обновление связанной grid таблицы AttachedFilesGridView
        /// </summary>
        public void RaiseRefreshed()
        {
            // Each name must match a property exactly, since the setters themselves never notify;
            // a binding on a property not named here keeps its old value.
            OnPropertyChanged(new PropertyChangedEventArgs("Completed"));
            OnPropertyChanged(new PropertyChangedEventArgs("IsArchiving"));
            OnPropertyChanged(new PropertyChangedEventArgs("Size"));
        }

        /// <summary>
        /// Проверка файла, является ли файл проектом *_Project.zip
        /// </summary>
        public Boolean IsProjectFile()
        {
            // Lower-casing makes the suffix match case-insensitive: "Job_Project.ZIP" becomes
            // "job_project.zip" and matches, and so does any name merely ending in "project.zip",
            // such as "myproject.zip".
            return Path.GetFileName(this.FilePath).ToLower().EndsWith("project.zip");
        }
        public Boolean IsSettingsFile()
        {
            return Path.GetFileName(this.FilePath).ToLower().EndsWith("settings.zip");
        }

        public Boolean IsLogsFile()
        {
            return Path.GetFileName(this.FilePath).ToLower().EndsWith("logs.zip");
        }


    }
}
