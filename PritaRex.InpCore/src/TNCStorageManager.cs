/*
 * Creates NC storages backed by temporary files and registers output files, storage-backed or
 * external, in the shared InpCoreSharedData table. The current NCFileCount is the next free index.
 * Each registration writes its fields at that index and only then increments the count, so indices
 * follow creation order from whatever count already exists. Constructing a manager installs a
 * global TNCFilesManager tied to it, and finalization clears that global only if it still belongs
 * to this manager.
 */
using System.IO;
using PritaRex.SCPostprocessor;
using System.Collections.Generic;

namespace PritaRex.InpCore
{
	class TNCStorageManager : INCStorageManager
	{
		private string fTmpDir;
		/// <summary>
		/// Storages in creation order; IndexOfStorageID searches this list linearly by ID and
		/// returns -1 when no ID matches.
		/// </summary>
		public List<TNCStorage> fStorages;

		public TNCStorageManager(string tmpDir)
		{
			fTmpDir = tmpDir;
			fStorages = new List<TNCStorage>();
			// Replaces any existing global file manager, so the most recently constructed manager
			// wins.
			TNCFilesManager.Singletone = new TNCFilesManager(this);
		}
		~TNCStorageManager()
		{
			// Runs on finalization, at an unpredictable time, so the global file manager is cleared
			// only while it is still this manager's and not one a newer manager has set.
			if (TNCFilesManager.Singletone?.StorageManager == this)
				TNCFilesManager.Singletone = null;
			fStorages.Clear();
		}

		private int IndexOfStorageID(int id)
		{
			for (int i = 0; i < fStorages.Count; i++)
			{
				if (fStorages[i].ID == id)
					return i;
			}
			return -1;
		}

		public string MakeUniqueFileName()
		{
			// Path.GetRandomFileName only builds a random name and creates no file.
			return Path.Combine(fTmpDir, Path.GetRandomFileName());
		}

		private TNCStorage CreateStorage(TNCStorageType storageType)
		{
			var tmpFileName = MakeUniqueFileName();

			// The index is read before the storage is built and passed to it. For example, with
			// NCFileCount 2 the storage gets index 2 and the count becomes 3.
			int NCFileIndex = InpCoreSharedData.Singletone.NCFileCount;
			var NCStorage = new TNCStorage(this, storageType, NCFileIndex, tmpFileName);
			fStorages.Add(NCStorage);
			InpCoreSharedData.Singletone.SetNCFileTmpName(NCFileIndex, NCStorage.DataFileName);
			// The output name is recorded only when the storage created an NCFile; the binary flag
			// follows the storage type.
			if (NCStorage.NCFile != null)
			{
				InpCoreSharedData.Singletone.SetNCFileOutputName(NCFileIndex, NCStorage.NCFile.OutputFileName);
			}
			InpCoreSharedData.Singletone.SetNCFileIsBinary(NCFileIndex, storageType == TNCStorageType.readStorageTypeBinary);
			InpCoreSharedData.Singletone.SetNCFileDescription(NCFileIndex, "");
			InpCoreSharedData.Singletone.NCFileCount = NCFileIndex + 1;

			return NCStorage;
		}

		public IBinaryNCStorage CreateNewBinaryStorage()
		{
			return CreateStorage(TNCStorageType.readStorageTypeBinary);
		}

		public ITextNCStorage CreateNewTextStorage()
		{
			return CreateStorage(TNCStorageType.readStorageTypeText);
		}

		/// <summary>
		/// An external file has no storage and no temporary name, only a table entry marked as
		/// text. The returned index is the handle for SetNCFileOutputName and SetNCFileDescription.
		/// </summary>
		public int AddExternalFile(string outputFileName)
		{
			int NCFileIndex = InpCoreSharedData.Singletone.NCFileCount;

			InpCoreSharedData.Singletone.SetNCFileOutputName(NCFileIndex, outputFileName);
			InpCoreSharedData.Singletone.SetNCFileIsBinary(NCFileIndex, false);
			InpCoreSharedData.Singletone.SetNCFileDescription(NCFileIndex, "");

			InpCoreSharedData.Singletone.NCFileCount = NCFileIndex + 1;
			return NCFileIndex;
		}

		public int AddExternalBinaryFile(string outputFileName, string fileDescription)
		{
			int NCFileIndex = InpCoreSharedData.Singletone.NCFileCount;

			InpCoreSharedData.Singletone.SetNCFileOutputName(NCFileIndex, outputFileName);
			InpCoreSharedData.Singletone.SetNCFileIsBinary(NCFileIndex, true);
			InpCoreSharedData.Singletone.SetNCFileDescription(NCFileIndex, fileDescription);

			InpCoreSharedData.Singletone.NCFileCount = NCFileIndex + 1;
			return NCFileIndex;
		}

		/// <summary>
		/// id is an index into the shared file table, as returned by the AddExternal methods or
		/// assigned to a storage when it was created.
		/// </summary>
		public void SetNCFileOutputName(int id, string outputFileName)
		{
			InpCoreSharedData.Singletone.SetNCFileOutputName(id, outputFileName);
		}

		public void SetNCFileDescription(int id, string fileDescription)
		{
			InpCoreSharedData.Singletone.SetNCFileDescription(id, fileDescription);
		}
	}
}
