/*
 * Holds one upload's progress and status, set only within the assembly.
 */
using System;

namespace ValvoNia
{
    public class UploadingFile
    {
        public int Progress { get; internal set; }
        public string Status { get; internal set; }

        public UploadingFile() { }
    }    
}
