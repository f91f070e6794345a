using System;
using SCStatistic.Utils;

namespace ValvoNia.Utils
{
    public class Common
    {
        /// <summary>
        /// Lowercase hex MD5 of the file, or "" when it cannot be read (SCStatistic's FileUtils).
        /// </summary>
        public static string CalculateMD5(string filePath)
        {
            return FileUtils.CalculateMD5(filePath);
        }

        /// <summary>
        /// Byte count as shown in the size column, e.g. "512 B", "1.5 KB", "12 MB".
        /// </summary>
        public static string BytesToString(long byteCount)
        {
            string[] suffixes = { "B", "KB", "MB", "GB", "TB" };
            double value = byteCount;
            int order = 0;
            while (Math.Abs(value) >= 1024 && order < suffixes.Length - 1)
            {
                value /= 1024;
                order++;
            }
            return Math.Round(value, 1) + " " + suffixes[order];
        }
    }
}
