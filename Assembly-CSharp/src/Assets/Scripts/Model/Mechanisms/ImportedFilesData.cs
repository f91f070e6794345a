/*
 * Holds the paths gathered for an import (cache files and folders, CAD files, OSD files), image
 * paths grouped by node index, a saved matrix and a flag for copying CAD files. AddNodeImage and
 * GetNodeIdxByFileName keep and search the per-node groups. CreateClone returns a copy whose lists
 * and NodeImages groups are new objects. Emptiness depends only on OSDFiles.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Model.Mechanisms
{
    public class ImportedFilesData
    {
        public List<string> CacheFiles { get; private set; } = new List<string>();
        public List<string> CacheFolders { get; private set; } = new List<string>();
        public List<string> CADFiles { get; private set; } = new List<string>();
        public List<string> OSDFiles { get; private set; } = new List<string>();
        public List<NodeImages> NodesImages { get; private set; } = new List<NodeImages>();

        public Matrix4x4 SavedMatrix { get; set; } = Matrix4x4.zero;
        public bool NeedCopyCADFilesToSchemeDir { get; set; } = true;

        /// <summary>
        /// Only OSDFiles counts, so data that has cache, CAD or image entries but no OSD files
        /// still reports empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return OSDFiles.Count == 0; }
        }

        public void AddNodeImage(int idx, string pathToFile)
        {
            // Find returns the first group with this index, so adding through this method keeps
            // one group per index.
            NodeImages nodeImage = NodesImages.Find(n => n.NodeIndex == idx);

            if (nodeImage != null)
            {
                nodeImage.ImagesFileNames.Add(pathToFile);
            }
            else
            {
                NodesImages.Add(new NodeImages(idx, pathToFile));
            }
        }

        public int GetNodeIdxByFileName(string fileName)
        {
            foreach (NodeImages nodeImage in NodesImages)
            {
                foreach (string filePath in nodeImage.ImagesFileNames)
                {
                    // The comparison ignores case but compares whole paths, so "A.png" matches
                    // "a.PNG" but not "dir/a.png"; the first matching group wins.
                    if (filePath.ToLower().Equals(fileName.ToLower()))
                    {
                        return nodeImage.NodeIndex;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// The copied strings are immutable, so copying the lists is enough; NodeImages groups are
        /// mutable and are cloned one by one.
        /// </summary>
        public ImportedFilesData CreateClone()
        {
            ImportedFilesData clone = new ImportedFilesData
            {
                SavedMatrix = SavedMatrix,
                NeedCopyCADFilesToSchemeDir = NeedCopyCADFilesToSchemeDir
            };

            foreach (string file in CacheFiles) {
                clone.CacheFiles.Add(file);
            }

            foreach (string folder in CacheFolders) {
                clone.CacheFolders.Add(folder);
            }

            foreach (string cadFile in CADFiles) {
                clone.CADFiles.Add(cadFile);
            }

            foreach (string osdFileName in OSDFiles) {
                clone.OSDFiles.Add(osdFileName);
            }

            foreach (NodeImages nodeImg in NodesImages) {
                clone.NodesImages.Add(nodeImg.CreateClone());
            }

            return clone;
        }

        /// <summary>
        /// Lets callers write "if (data)" as a null test.
        /// </summary>
        public static implicit operator bool(ImportedFilesData data)
        {
            return data != null;
        }

    }
}
