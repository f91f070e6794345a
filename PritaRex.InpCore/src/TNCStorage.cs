using System.Collections.Generic;
using System.IO;
using System.Text;
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
	enum TNCStorageType
	{
		readStorageTypeBinary,
		readStorageTypeText
	}

	/// <summary>
	/// Content of one NC file while it is written. The content is kept in one fragment (fragment 0,
	/// offset = character or byte index) and Flush writes it whole to DataFileName, the temporary
	/// file the host reads through the shared data. Labels keep their place when text is pasted or
	/// cut before them; a label standing exactly where text is pasted stays before it when it snaps
	/// left and moves behind it when it snaps right.
	/// </summary>
	class TNCStorage : ITextNCStorage, IBinaryNCStorage
	{
		private TNCStorageManager fManager;
		private TNCStorageType fStorageType;
		private StringBuilder fText;
		private List<byte> fBytes;
		private List<TFloatingNCLabel> fLabels;
		private TBoundaryNCLabel fStartLabel;
		private TBoundaryNCLabel fEndLabel;

		public TNCStorage(TNCStorageManager manager, TNCStorageType storageType, int ncIndex, string tmpFile)
		{
			fManager = manager;
			fStorageType = storageType;
			ID = ncIndex;
			DataFileName = tmpFile;
			if (storageType == TNCStorageType.readStorageTypeText)
				fText = new StringBuilder();
			else
				fBytes = new List<byte>();
			fLabels = new List<TFloatingNCLabel>();
			fStartLabel = new TBoundaryNCLabel(this, true);
			fEndLabel = new TBoundaryNCLabel(this, false);
		}

		public int ID { get; private set; }
		public string DataFileName { get; private set; }
		public TNCFile NCFile { get; set; }

		public int Length { get => (fText != null) ? fText.Length : fBytes.Count; }

		public TNCStoragePos StorageStartPos { get => new TNCStoragePos(0, 0); }
		public TNCStoragePos StorageEndPos { get => new TNCStoragePos(0, (uint)Length); }

		public INCLabel StartLabel { get => fStartLabel; }
		public INCLabel EndLabel { get => fEndLabel; }

		public INCLabel CreateLabel()
		{
			TFloatingNCLabel label = new TFloatingNCLabel(this, StorageEndPos);
			fLabels.Add(label);
			return label;
		}

		/// <summary>
		/// With a single fragment a label has one place whatever its snap mode, so there is nothing
		/// to move; the mode is used when text is pasted at the label.
		/// </summary>
		public void CheckLabelSnap(TFloatingNCLabel label)
		{
		}

		public void RemoveLabel(TFloatingNCLabel label)
		{
			fLabels.Remove(label);
		}

		public void Flush()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(DataFileName)));
			if (fText != null)
				File.WriteAllText(DataFileName, fText.ToString(), Encoding.UTF8);
			else
				File.WriteAllBytes(DataFileName, fBytes.ToArray());
		}

		private int PosOf(INCLabel pos)
		{
			return (int)((TNCLabel)pos).Position.Offset;
		}

		/// <summary>
		/// Moves the labels behind an insertion of count items at index at.
		/// </summary>
		private void ShiftLabels(int at, int count)
		{
			foreach (TFloatingNCLabel label in fLabels)
			{
				int p = (int)label.Position.Offset;
				if (p > at || (p == at && label.SnapMode == NCLabelSnapMode.nclsmRight))
					label.SetPosition(new TNCStoragePos(0, (uint)(p + count)));
			}
		}

		/// <summary>
		/// Labels inside the cut part move to its start; labels after it move back.
		/// </summary>
		private void CutLabels(int at, int count)
		{
			foreach (TFloatingNCLabel label in fLabels)
			{
				int p = (int)label.Position.Offset;
				if (p > at)
					label.SetPosition(new TNCStoragePos(0, (uint)((p > at + count) ? p - count : at)));
			}
		}

		public void AppendText(string s)
		{
			int at = fText.Length;
			fText.Append(s);
			ShiftLabels(at, s.Length);
		}

		public string ReadText(INCLabel pos, int charCount)
		{
			return fText.ToString(PosOf(pos), charCount);
		}

		public void PasteText(INCLabel pos, string s)
		{
			int at = PosOf(pos);
			fText.Insert(at, s);
			ShiftLabels(at, s.Length);
		}

		public string CutText(INCLabel pos, int charCount)
		{
			int at = PosOf(pos);
			string res = fText.ToString(at, charCount);
			fText.Remove(at, charCount);
			CutLabels(at, charCount);
			return res;
		}

		public void AppendBytes(byte[] b)
		{
			int at = fBytes.Count;
			fBytes.AddRange(b);
			ShiftLabels(at, b.Length);
		}

		public byte[] ReadBytes(INCLabel pos, int byteCount)
		{
			return fBytes.GetRange(PosOf(pos), byteCount).ToArray();
		}

		public void PasteBytes(INCLabel pos, byte[] b)
		{
			int at = PosOf(pos);
			fBytes.InsertRange(at, b);
			ShiftLabels(at, b.Length);
		}

		public byte[] CutBytes(INCLabel pos, int byteCount)
		{
			int at = PosOf(pos);
			byte[] res = fBytes.GetRange(at, byteCount).ToArray();
			fBytes.RemoveRange(at, byteCount);
			CutLabels(at, byteCount);
			return res;
		}
	}
}
