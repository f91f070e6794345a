/*
 * File helpers that turn most failures into logged sentinel results instead of exceptions: an
 * empty string, -1 or null.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using SCStatistic.Controller.Log;
using SCStatistic.Model.Common;

namespace SCStatistic.Utils
{
    public class FileUtils
    {
        public static string CalculateMD5(string filename)
        {
            string result = "";
            try
            {
                using (var md5 = MD5.Create())
                {
                    using (var stream = File.OpenRead(filename))
                    {
                        // Hash bytes become dashed hex, then plain lowercase; bytes AB 01 give
                        // "AB-01", then "ab01", so a 16-byte digest yields 32 characters.
                        result = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            // An empty string means the file could not be opened or hashed.
            return result;
        }

        public static long GetFileSize(string FilePath)
        {
            // A missing directory yields -1, a missing file in an existing directory yields 0, so
            // 0 does not tell an empty file from an absent one.
            if (!Directory.Exists(Path.GetDirectoryName(FilePath)))
            {
                Logger.Log("Permission denied", LogMessageLevel.Info);
                return -1;
            }
            else if (File.Exists(FilePath))
            {
                return new FileInfo(FilePath).Length;
            }
            else return 0;
        }

        public static string GetFileName(string FilePath)
        {
            string ret = "";
            try
            {
                ret = Path.GetFileName(FilePath);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return ret;
        }

        public static string GetTemporaryDirectory()
        {
            string tempFolder = null;
            // GetTempPath ends with a separator, so plain concatenation names a subfolder.
            string tempDirectory = Path.GetTempPath() + PublicConstants.SCSTATISTIC_TEMP_FOLDER;
            try
            {
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(tempDirectory);
            }
            catch (Exception e)
            {
                Logger.Log("Create temp folder error", LogMessageLevel.Info);
                Logger.Error(e);
            }
            // Checking again after the catch makes the method return null whenever the folder
            // could not be made.
            if (!Directory.Exists(tempDirectory))
            {
                Logger.Log("Temp folder is not exists", LogMessageLevel.Info);
            }
            else
            {
                tempFolder = tempDirectory;
            }
            return tempFolder;
        }
    }
}
