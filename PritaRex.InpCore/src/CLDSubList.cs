/*
 * Gathers the project's NCSub files into subroutine entries and runs their translation. CLDSubList
 * scans the project once, in file order, and creates a CLDSub for each matching file. Each CLDSub
 * takes its name from the file caption and its code from the file ID. Translation is keyed by that
 * code: CLDSub.Translate calls back into the list, which finds the first sub with the code, hands
 * that file's index to the ICLDTranslator and, by default, marks the sub as translated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PritaRex.SCPostprocessor;
using STDef = PritaRex.STDefLib.STDef;

namespace PritaRex.InpCore
{
  public class CLDSub : ICLDSub
  {
    CLDSubList fOwner;
    int fFileIndex;
    int fSubCode;

    /// <summary>
    /// If the file lookup gives null, Name stays "" and the code stays -1. An ID of "12" gives code
    /// 12, and a non-numeric ID gives -1.
    /// </summary>
    public CLDSub(CLDSubList owner, int fileIndex)
    {
      fOwner = owner;
      fFileIndex = fileIndex;
      Name = "";
      fSubCode = -1;

      var cldFile = CLDFile;
      if (cldFile != null)
      {
        Name = cldFile.Caption;
        if (!int.TryParse(cldFile.ID, out fSubCode)) fSubCode = -1;
      }

      StartCaption = "";
      EndCaption = "";
      Translated = false;
    }

    public int FileIndex => fFileIndex;

    public string Name { get; set; }

    public int SubCode => fSubCode;

    public int Tag { get; set; }

		public object Data { get; set; }

		public string StartCaption { get; set; }

		public string EndCaption { get; set; }

		public INCLabel StartLabel { get; set; }

		public INCLabel EndLabel { get; set; }

		public bool Translated { get; internal set; }

		/// <summary>
		/// Resolved through the owner's project on every access; only the index is stored.
		/// </summary>
		public ICLDFile CLDFile => fOwner.Project.CLDFiles[fFileIndex];

    /// <summary>
    /// Translation goes by SubCode, so when several subs share a code, the first of them in the
    /// list is the one translated.
    /// </summary>
    public void Translate()
    {
      fOwner.Translate(this.SubCode);
    }

    public void Translate(bool markTranslated)
    {
      fOwner.Translate(this.SubCode, markTranslated);
    }

  }

  public class CLDSubList : ICLDSubList
  {
    CLDProject fProject;
    ICLDTranslator fCLDTranslator;
    List<CLDSub> fSubs;

    public CLDSubList(CLDProject project, ICLDTranslator cldTranslator)
    {
      fProject = project;
      fCLDTranslator = cldTranslator;
      fSubs = new List<CLDSub>(){ };

      // Subs are appended in file-index order, so positions in the list follow that order.
      for (int i = 0; i < fProject.FileCount; i++)
      {
        if (fProject[i].FileType == CLDFileType.NCSub)
        {
          CLDSub item = new CLDSub(this, i);
          fSubs.Add(item);
        }
      }
    }

    public CLDProject Project => fProject;

    public int SubCount => fSubs.Count;

		/// <summary>
		/// An out-of-range index returns null instead of throwing.
		/// </summary>
		public ICLDSub GetSubByIndex(int index)
		{
      if ((index < 0) || (index >= fSubs.Count)) return null;
			return fSubs[index];
		}

    public ICLDSub GetSubByCLDFileIndex(int cldFileIndex)
		{
			for (int i=0; i < fSubs.Count; i++)
			{
				CLDSub item = fSubs[i];
				if (item.FileIndex == cldFileIndex) return item;
			}
			return null;
		}

    int IndexOfSubCode(int cldSubCode)
    {
      for (int i = 0; i < fSubs.Count; i++)
      {
        if (fSubs[i].SubCode == cldSubCode) return i;
      }
      return -1;
    }

    /// <summary>
    /// Keyed by sub code, not by position; an unknown code returns null.
    /// </summary>
    public ICLDSub this[int cldSubCode] 
    {
      get
      {
        int index = IndexOfSubCode(cldSubCode);

        if (index >= 0) return fSubs[index];
        return null;
      }

    }

    /// <summary>
    /// The translator's break flag is checked before each sub, and subs already marked as
    /// translated are skipped, so a repeated call only processes the remaining subs.
    /// </summary>
    public void Translate()
    {
      for (int i = 0; i < fSubs.Count; i++)
      {
        if (fCLDTranslator.IsBreakedTranslation) break;
        CLDSub item = fSubs[i];
        if (!item.Translated)
        {
          Translate(item.SubCode);
        }
      }
    }

    public void Translate(int cldSubCode)
    {
      Translate(cldSubCode, true);
    }

    /// <summary>
    /// An unknown code returns without doing anything. With markTranslated false, the sub stays
    /// eligible for the bulk Translate.
    /// </summary>
    public void Translate(int cldSubCode, bool markTranslated)
    {
      int index = IndexOfSubCode(cldSubCode);
      if (index < 0) return;
      CLDSub sub = fSubs[index];
      // Uses the ICLDFile's own Index rather than the stored list position.
      fCLDTranslator.TranslateCLDFile(sub.CLDFile.Index);
      if (markTranslated)
      {
        sub.Translated = true;
      }
    }

  }

}
