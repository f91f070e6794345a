using System;
using System.Collections.Generic;
using System.IO;

namespace PritaRex.SCPostprocessor
{
    /// <summary> Side of the neighbouring text a label keeps to when text is pasted at it </summary>
    public enum NCLabelSnapMode
    {
        nclsmLeft,
        nclsmRight
    }

    // ----------------------------------------------------------------
    /// <summary> Position in an NC storage that follows later edits </summary>
    // ----------------------------------------------------------------
    public interface INCLabel
    {
        NCLabelSnapMode SnapMode { get; set; }
        void SnapToLeft();
        void SnapToRight();
        /// <summary> Free text for the postprocessor's needs </summary>
        string Comment { get; set; }
        /// <summary> Free data for the postprocessor's needs </summary>
        object Data { get; set; }
    }

    // ----------------------------------------------------------------
    /// <summary> Store of the content of one NC file, kept by the host </summary>
    // ----------------------------------------------------------------
    public interface INCStorage
    {
        /// <summary> Index of the storage in the host's list of NC files </summary>
        int ID { get; }
        /// <summary> NC file written into this storage </summary>
        TNCFile NCFile { get; set; }
        /// <summary> Length of the content (bytes or characters) </summary>
        int Length { get; }
        INCLabel StartLabel { get; }
        INCLabel EndLabel { get; }
        /// <summary> New label at the current end of the content </summary>
        INCLabel CreateLabel();
        /// <summary> Writes buffered content through to the host's data file </summary>
        void Flush();
    }

    /// <summary> Text NC program; the text counterpart of IBinaryNCStorage </summary>
    public interface ITextNCStorage : INCStorage
    {
        void AppendText(string s);
        string ReadText(INCLabel pos, int charCount);
        void PasteText(INCLabel pos, string s);
        string CutText(INCLabel pos, int charCount);
    }

    /// <summary> Owner of NC files; the postprocessor is the default one </summary>
    public interface INCFileOwner
    {
    }

    // ----------------------------------------------------------------
    /// <summary> The host's list of NC output files and their storages </summary>
    // ----------------------------------------------------------------
    public interface INCStorageManager
    {
        string MakeUniqueFileName();
        IBinaryNCStorage CreateNewBinaryStorage();
        ITextNCStorage CreateNewTextStorage();
        /// <summary> Lists a file the postprocessor writes itself; returns its index </summary>
        int AddExternalFile(string outputFileName);
        int AddExternalBinaryFile(string outputFileName, string fileDescription);
        void SetNCFileOutputName(int id, string outputFileName);
        void SetNCFileDescription(int id, string fileDescription);
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// NC output file of the postprocessor. Its content goes into a storage of the host's storage
    /// manager, and TNCFilesManager.SaveOuputFiles writes it to OutputFileName.
    /// </summary>
    // ----------------------------------------------------------------
    public class TNCFile
    {
        private string fOutputFileName;

        public TNCFile(string OutputFileName, bool IsBinary = false, INCFileOwner Owner = null)
        {
            TNCFilesManager mgr = TNCFilesManager.Singletone;
            this.Owner = Owner ?? mgr.DefaultNCFilesOwner;
            if (IsBinary)
                Storage = mgr.StorageManager.CreateNewBinaryStorage();
            else
                Storage = mgr.StorageManager.CreateNewTextStorage();
            Storage.NCFile = this;
            this.OutputFileName = OutputFileName;
            mgr.AddFile(this);
        }

        public INCFileOwner Owner { get; }
        public INCStorage Storage { get; }

        /// <summary> Setting it also renames the file in the host's list </summary>
        public string OutputFileName
        {
            get { return fOutputFileName; }
            set
            {
                fOutputFileName = value;
                TNCFilesManager.Singletone.StorageManager.SetNCFileOutputName(Storage.ID, value);
            }
        }

        /// <summary> Appends text; a binary file throws InvalidCastException </summary>
        public void Write(string s) { ((ITextNCStorage)Storage).AppendText(s); }

        public void WriteLine(string s) { Write(s + Environment.NewLine); }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// NC files of the postprocessing run. The host creates it over its storage manager and sets
    /// Singletone; Flush runs during translation and SaveOuputFiles at its end.
    /// </summary>
    // ----------------------------------------------------------------
    public class TNCFilesManager
    {
        private List<TNCFile> fFiles = new List<TNCFile>();

        public static TNCFilesManager Singletone { get; set; }

        public TNCFilesManager(INCStorageManager StorageManager)
        {
            this.StorageManager = StorageManager;
        }

        public INCStorageManager StorageManager { get; }

        /// <summary> Owner given to new NC files that name none </summary>
        public INCFileOwner DefaultNCFilesOwner { get; set; }

        internal void AddFile(TNCFile file) { fFiles.Add(file); }

        public void Flush()
        {
            foreach (TNCFile file in fFiles)
                file.Storage.Flush();
        }

        /// <summary> Writes the content of every NC file to its output file </summary>
        public void SaveOuputFiles()
        {
            foreach (TNCFile file in fFiles)
            {
                file.Storage.Flush();
                if (file.Storage is ITextNCStorage text)
                    File.WriteAllText(file.OutputFileName, text.ReadText(text.StartLabel, text.Length));
                else if (file.Storage is IBinaryNCStorage bin)
                    File.WriteAllBytes(file.OutputFileName, bin.ReadBytes(bin.StartLabel, bin.Length));
            }
        }
    }
}
