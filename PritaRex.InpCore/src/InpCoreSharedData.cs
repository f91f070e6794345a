/*
 * Shares run state between processes through a memory-mapped file of fixed size laid out at
 * constant byte offsets. The layout holds a header with signature, state, progress and translation
 * fields, followed by an array of fixed-size records for NC files. The constructor sweeps stale
 * sibling folders, then creates a per-process file named with the process id and maps it whole.
 * Every typed property reads or writes its slot through the generic value and string helpers. A
 * named mutex guards each access, and BeginUpdate/EndUpdate hold it across a batch of writes so
 * the setters skip their own locking.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Text;
using System.Threading;

namespace PritaRex.InpCore;

public class InpCoreSharedData : IDisposable
{
    const string cSharedFileName = "InpCoreSharedFile";
    /// <summary>
    /// Size of both the backing file and the single view; every offset below must stay under it.
    /// </summary>
    const int cSharedFileSize = 1024000;
    const int cWaitTimeout = 5000;
    /// <summary>
    /// Each string slot is 1028 bytes: a 4-byte UTF-8 byte count followed by room for 1024 bytes of
    /// text.
    /// </summary>
    const int cMaxPathSize = 1028;
    const int cSignature = 251735448;
    
    const int coSignatureOffset = 0;
    const int coStateOffset = 4;
    const int coProgressOffset = 8;
    const int coCLDProjectFileNameOffset = 16;
    /// <summary>
    /// Offsets chain from the previous slot, so resizing one field shifts all later ones. Worked
    /// through: CLD file 1044, command 1048, success flag 1052 (one byte), message list name 1053,
    /// message count 2081, NC file count 2085.
    /// </summary>
    const int coTranslatingCLDFileOffset = coCLDProjectFileNameOffset + cMaxPathSize;
    const int coTranslatingCLDCommandOffset = coTranslatingCLDFileOffset + 4;
    const int coIsTranslationSuccessOffset = coTranslatingCLDCommandOffset + 4;
    const int coMessageListFileNameOffset = coIsTranslationSuccessOffset + 1;
    const int coMessageCountOffset = coMessageListFileNameOffset + cMaxPathSize;
    const int coNCFileCountOffset = coMessageCountOffset + 4;
    /// <summary>
    /// The NC file record array starts at 3113; record 0 holds temp name 3113, output name 4141,
    /// binary flag 5169 and a description slot at 5170 spanning 8004 bytes.
    /// </summary>
    const int coNCFileTmpNameOffset = coNCFileCountOffset + cMaxPathSize;
    const int coNCFileOutputNameOffset = coNCFileTmpNameOffset + cMaxPathSize;
    const int coNCFileIsBinaryOffset = coNCFileOutputNameOffset + cMaxPathSize;
    const int coNCFileDescriptionOffset = coNCFileIsBinaryOffset + 1;
    const int coNCFileRecEnd = coNCFileDescriptionOffset + 4 + 8000;
    /// <summary>
    /// Record stride = 13174 − 3113 = 10061 bytes, and field f of record i sits at f's offset + i ×
    /// 10061. Record 100 ends at 1019274, inside the 1024000-byte map, while record 101 would end
    /// at 1029335, past it.
    /// </summary>
    const int cNCFileRecSize = coNCFileRecEnd - coNCFileTmpNameOffset;

    private static InpCoreSharedData fSingletone = null;

    bool fDisposed;
    string fSharedFileName;
    string fSharedFileDir;
    int fSharedFileSize;
    MemoryMappedFile fSharedFile;
    MemoryMappedViewAccessor fAccessor;
    Mutex fLockMutex;
    /// <summary>
    /// Plain field of this instance; it is not stored in the map.
    /// </summary>
    public bool IsBatchMode;

    /// <summary>
    /// Local copies of the last values this instance wrote; the matching getters return these
    /// rather than reading the map, so they don't see other processes' writes.
    /// </summary>
    int fTranslatingCLDFile;
    int fTranslatingCLDCommand;
    /// <summary>
    /// Nesting depth of BeginUpdate; while it is above zero the setters rely on the mutex already
    /// being held.
    /// </summary>
    int fUpdateCounter;

    public string SharedFileDir => fSharedFileDir;
    public string SharedFileName => fSharedFileName;
    public int SharedFileSize => fSharedFileSize;

    public InpCoreSharedData(string TempDir)
    {
        fDisposed = false;
        fSharedFileDir = TempDir;
        // Sweeps the parent of TempDir, not TempDir itself, before the new file is made.
        ClearOldFiles(Path.GetFullPath(TempDir + "\\.."));
        // The process id in the name gives each process its own file and mapping name, and the
        // mutex name below is derived from it too.
        string sFileName = cSharedFileName + Process.GetCurrentProcess().Id.ToString() + ".bin";
        fSharedFileName = Path.Combine(TempDir, sFileName);
        fSharedFileSize = cSharedFileSize;
        InpLog.Info("InpCoreSharedData: " + fSharedFileName);

        // Named mutex created unowned; any code opening the same name shares it, which serialises
        // access to the map.
        fLockMutex = new Mutex(false, sFileName + "_FileLock");

        Lock();
        try
        {
            // A leftover file with the same name is removed so that FileMode.CreateNew below does
            // not fail on it.
            if (File.Exists(fSharedFileName))
                File.Delete(fSharedFileName);
            Directory.CreateDirectory(TempDir);
            FileStream fs = new FileStream(fSharedFileName, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite);
            // Maps the full 1024000 bytes, growing the new empty file to that size.
            fSharedFile = MemoryMappedFile.CreateFromFile(fs, sFileName, fSharedFileSize,
                MemoryMappedFileAccess.ReadWrite, HandleInheritability.None, /*leaveOpen:*/ true);
            fAccessor = fSharedFile.CreateViewAccessor(0, fSharedFileSize, MemoryMappedFileAccess.ReadWrite);
        }
        finally { Unlock(); }

        // Set after Unlock because the property setter takes the mutex itself when no update is
        // open.
        Signature = cSignature;
    }

    ~InpCoreSharedData() { Dispose(); }

    public void Dispose()
    {
        if (fDisposed)
            return;

        // Set first so a repeated call, including the one from the finalizer, stops at the check
        // above.
        fDisposed = true;

        Lock();
        try
        {
            // Both are null when the constructor failed before mapping the file.
            fAccessor?.Dispose();
            fAccessor = null;
            fSharedFile?.Dispose();
            fSharedFile = null;
        }
        finally { Unlock(); }

        // The mutex goes last because the disposal above still locks with it.
        fLockMutex.Dispose();
        fLockMutex = null;
    }

    /// <summary>
    /// Deletes subdirectories of tmpDir whose names start with p and whose creation time is more
    /// than three hours old. For example, a folder created at 09:00 is removed by a run at 12:01
    /// but kept by a run at 11:59. Any exception is logged and ends the sweep.
    /// </summary>
    private void ClearOldFiles(string tmpDir)
    {
        try
        {
            if (!Directory.Exists(tmpDir))
                return;

            string[] AllDirs = Directory.GetDirectories(tmpDir, "p*");
                
            var ThisDateTime = DateTime.Now;
            var TimeOfLive = new TimeSpan(3, 0, 0);
            for (int I = 0; I < AllDirs.Length; I++)
            {
                string Dir = AllDirs[I];
                if (TimeSpan.Compare(ThisDateTime - Directory.GetCreationTime(Dir), TimeOfLive) > 0)
                    Directory.Delete(Dir, recursive: true);
            }
        }
        catch(Exception ex)
        {
            InpLog.Exception(ex);
        }
    }
        
    public static InpCoreSharedData Singletone => fSingletone;
    
    public static void InitSingletone(string TempDir)
    {
        fSingletone = new InpCoreSharedData(TempDir);
    }

    public static void FinalizeSingletone()
    {
        fSingletone?.Dispose();
        fSingletone = null;
    }

    /// <summary>
    /// Mutex ownership is per thread and recursive, so a thread inside BeginUpdate can still call
    /// the getters, which lock again, without deadlocking.
    /// </summary>
    public void Lock() => fLockMutex.WaitOne();
    public void Unlock() => fLockMutex.ReleaseMutex();

    private T GetSharedValue<T>(int Offset) where T : struct
    {
        T result = default(T);
        Lock();
        try
        {
            fAccessor.Read(Offset, out result);
        }
        finally { Unlock(); }
        return result;
    }

    /// <summary>
    /// Locks only outside an update; inside BeginUpdate/EndUpdate the outer lock covers the write.
    /// </summary>
    private void SetSharedValue<T>(int Offset, T Value) where T : struct
    {
        if (fUpdateCounter == 0)
            Lock();
        try
        {
            fAccessor.Write(Offset, ref Value);
        }
        finally { if (fUpdateCounter == 0) Unlock(); }
    }

    /// <summary>
    /// Reads the 4-byte length, then that many UTF-8 bytes; a length of zero or less yields an
    /// empty string.
    /// </summary>
    private string GetSharedString(int Offset)
    {
        string result = "";
        Lock();
        try
        {
            int len = fAccessor.ReadInt32(Offset);
            if (len > 0)
            {
                byte[] buf = new byte[len];
                fAccessor.ReadArray(Offset + 4, buf, 0, len);
                result = Encoding.UTF8.GetString(buf);
            }
        }
        finally { Unlock(); }
        return result;
    }

    /// <summary>
    /// Writes the UTF-8 byte count first and the bytes after it, so an empty string stores only a
    /// zero length. For example, "é1" encodes to 3 bytes: 3 goes at Offset and the bytes go at
    /// Offset+4.
    /// </summary>
    private void SetSharedString(int Offset, string Value)
    {
        if (fUpdateCounter == 0)
            Lock();
        try
        {
            byte[] buf = Encoding.UTF8.GetBytes(Value);
            int len = buf.Length;
            fAccessor.Write(Offset, len);
            if (len > 0)
                fAccessor.WriteArray(Offset + 4, buf, 0, len);
        }
        finally { if (fUpdateCounter == 0) Unlock(); }
    }

    public int Signature
    {
        get { return GetSharedValue<int>(coSignatureOffset); }
        // Private setter, so only the constructor stamps the signature.
        private set { SetSharedValue<int>(coSignatureOffset, value); }
    }

    public InpCoreState State
    {
        // Stored as its int value; the cast back does not check that the int is a defined member.
        get { return (InpCoreState)GetSharedValue<int>(coStateOffset); }
        set { SetSharedValue<int>(coStateOffset, (int)value); }
    }

    /// <summary>
    /// The double takes 8 bytes, offsets 8 to 15, just before the first string slot at 16.
    /// </summary>
    public double ProgressPercent
    {
        get { return GetSharedValue<double>(coProgressOffset); }
        set { SetSharedValue<double>(coProgressOffset, value); }
    }

    public string CLDProjectFile
    {
        get { return GetSharedString(coCLDProjectFileNameOffset); }
        set { SetSharedString(coCLDProjectFileNameOffset, value); }
    }

    /// <summary>
    /// Kept only in this instance, not in the shared map.
    /// </summary>
    public int CLDProjectIndex { get; set; }

    public int TranslatingCLDFile
    {
        get { return fTranslatingCLDFile; }
        set { SetSharedValue<int>(coTranslatingCLDFileOffset, value); fTranslatingCLDFile = value; }
    }

    public int TranslatingCLDCommand
    {
        get { return fTranslatingCLDCommand; }
        set { SetSharedValue<int>(coTranslatingCLDCommandOffset, value); fTranslatingCLDCommand = value; }
    }

    public bool IsTranslationSuccess
    {
        // A bool occupies one byte in the view, which is why the next slot starts one byte later.
        get { return GetSharedValue<bool>(coIsTranslationSuccessOffset); }
        set { SetSharedValue<bool>(coIsTranslationSuccessOffset, value); }
    }

    public string MessageListFileName
    {
        get { return GetSharedString(coMessageListFileNameOffset); }
        set { SetSharedString(coMessageListFileNameOffset, value); }
    }

    public int MessageCount
    {
        get { return GetSharedValue<int>(coMessageCountOffset);  }
        set { SetSharedValue<int>(coMessageCountOffset, value);  }
    }

    public int NCFileCount
    {
        get { return GetSharedValue<int>(coNCFileCountOffset); }
        set { SetSharedValue<int>(coNCFileCountOffset, value); }
    }

    /// <summary>
    /// The index is not range-checked here; the view accessor throws for positions past its
    /// capacity.
    /// </summary>
    public string GetNCFileTmpName(int index)
    {
        return GetSharedString(coNCFileTmpNameOffset + index * cNCFileRecSize);
    }

    public void SetNCFileTmpName(int index, string value)
    {
        SetSharedString(coNCFileTmpNameOffset + index * cNCFileRecSize, value);
    }

    public string GetNCFileOutputName(int index)
    {
        return GetSharedString(coNCFileOutputNameOffset + index * cNCFileRecSize);
    }

    public void SetNCFileOutputName(int index, string value)
    {
        SetSharedString(coNCFileOutputNameOffset + index * cNCFileRecSize, value);
    }

    public bool GetNCFileIsBinary(int index)
    {
        return GetSharedValue<bool>(coNCFileIsBinaryOffset + index * cNCFileRecSize);
    }

    public void SetNCFileIsBinary(int index, bool value)
    {
        SetSharedValue<bool>(coNCFileIsBinaryOffset + index * cNCFileRecSize, value);
    }

    public string GetNCFileDescription(int index)
    {
        return GetSharedString(coNCFileDescriptionOffset + index * cNCFileRecSize);
    }

    public void SetNCFileDescription(int index, string value)
    {
        SetSharedString(coNCFileDescriptionOffset + index * cNCFileRecSize, value);
    }

    /// <summary>
    /// Locks on the outermost call only and counts the nesting. Each call must be paired with
    /// EndUpdate on the same thread, since a Mutex can only be released by its owner.
    /// </summary>
    public void BeginUpdate()
    {
        if (fUpdateCounter == 0)
            Lock();
        fUpdateCounter++;
    }

    public void EndUpdate()
    {
        fUpdateCounter--;
        if (fUpdateCounter == 0)
            Unlock();
    }
}
