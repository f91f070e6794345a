/*
 * Defines the JSON shapes for archiving work: a list of archives to build, each with its target
 * path and content entries, plus plain file paths to attach. JsonProperty names map the C#
 * properties to the keys in the JSON file, while Completed, Error and Cancelled carry run-time
 * state; AttachedFile reads Error through its upload task.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ObmeMex.Model
{
    class InputZipAndAttachFileList
    {
        [JsonProperty("ZipAndAttachFileList")]
        public List<ZipAndAttachFile> ZipAndAttachFileList { get; internal set; }

        [JsonProperty("AttachFileList")]
        public List<String> AttachFileList { get; internal set; }

    }
    public class ZipAndAttachFile
    {
        [JsonProperty("fileNameWithPath")]
        public string ZipFilePath { get; internal set; }

        /// <summary>
        /// Each entry names a path, its type and an extension mask filter.
        /// </summary>
        [JsonProperty("folderList")]
        public List<ZipContent> content { get; internal set; }

        public bool Completed { get; internal set; }

        public bool Error { get; internal set; }

        /// <summary>
        /// Флаг того что нужно прервать работу SCFileZipper
        /// </summary>
        public bool Cancelled { get; set; }
    }

    public class ZipContent 
    {
        [JsonProperty("path")]
        public string Filename { get; internal set; }

        [JsonProperty("type")]
        public string Type { get; internal set; }

        [JsonProperty("fileMask")]
        public string ExtFilter { get; internal set; }

    }

}
