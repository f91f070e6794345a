/*
 * Records CAD file paths as a 'CADFiles' child of a mechanism node. It adds one numbered String
 * child per listed file that exists on disk, and each child holds the file name together with its
 * parent directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Common.Utils;
using System.Runtime.CompilerServices;

namespace Assets.Scripts.Serialization.MachineScheme.MachineSchemeData
{
    public class MechanismData
    {

        /// <summary>
        /// Adds a block of CAD piece files to the mechanism node
        /// </summary>
        public static SCType AddCADFilesBlock(SCType parent, List<string> files)
        {
            SCType cadFilesParent = parent.AddChildType("CADFiles", "", "String");
            int cadFileID = 0;
            foreach (var file in files)
            {
                string filePath = file;
                // Paths not found on disk are skipped before the counter advances, so the names
                // stay contiguous: if the second file is missing, the third becomes CADFile2.
                if (!System.IO.File.Exists(filePath)) continue;
                cadFileID++;
                var fileNode = cadFilesParent.AddChildType("CADFile" + cadFileID, "", "String");
                fileNode.DefaultValue = MachineNodeData.GetFileNameWithParentDir(filePath);
            }
            return cadFilesParent;
        }
    }
}
