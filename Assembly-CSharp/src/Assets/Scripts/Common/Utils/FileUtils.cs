using System;
using System.IO;
using System.Linq;

namespace Assets.Scripts.Common.Utils
{
    /// <summary>
    /// File and file-name helpers.
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// Drops every character that a Windows file name may not hold.
        /// </summary>
        public static string GetStringWithoutIllegalChars(this string value)
        {
            if (value == null)
                return null;
            var illegal = Path.GetInvalidFileNameChars().Concat(new[] { '<', '>', ':', '"', '/', '\\', '|', '?', '*' }).ToArray();
            return new string(value.Where(c => !illegal.Contains(c) && c >= ' ').ToArray());
        }

        /// <summary>
        /// True when the file exists and another process holds it open.
        /// </summary>
        public static bool IsFileLocked(string path)
        {
            if (!File.Exists(path))
                return false;
            try
            {
                using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        public static bool IsFileNotExistsOrEmpty(string path) => string.IsNullOrEmpty(path) || !File.Exists(path) || new FileInfo(path).Length == 0;

        /// <summary>
        /// Creates a new, empty folder with a random name under the user's temp folder and returns its path.
        /// </summary>
        public static string CreateRandomTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
