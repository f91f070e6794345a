using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;
using IxviBex.common;

namespace OnshapeWPF.Common
{
    internal class NameParser
    {
        private const string replaceString = "_";


        /// <summary>
        /// Если имя файла содержит незаконные символы, то заменить их
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string checkFileNameToInvalidChars(string fileName)
        {
            // Both invalid-name and invalid-path sets are joined, so every such character becomes
            // "_". Duplicates in the class are harmless. A null fileName makes Regex.Replace
            // throw.
            var invalidChars =
            new string(Path.GetInvalidFileNameChars()) +
            new string(Path.GetInvalidPathChars());
            // Regex.Escape keeps characters such as "\" and "]" literal inside the character
            // class, so the set stays one class.
            Regex invalidFileRegex = new Regex(string.Format(@"[{0}]", Regex.Escape(invalidChars)));
            return invalidFileRegex.Replace(fileName, replaceString);
        }


        /// <summary>
        /// Привести кодировку строки input к utf-8
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string getUTF8enc(string input)
        {
            // Encoding.Unicode is also UTF-16LE, so the conversion round-trips and the text comes
            // back unchanged.
            var utf16 = Encoding.GetEncoding("UTF-16LE");
            var unicode = Encoding.Unicode;

            var utf16Bytes = utf16.GetBytes(input);

            return unicode.GetString(Encoding.Convert(utf16, unicode, utf16Bytes));
        }

        /// <summary>
        /// Если проект был не создан, а скопирован(сделан Save As), то его название будет иметь приписку ".stc". Исключаем её 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool checkDocumentNameIfCopied(ref string name )
        {
            var buf = name.ToLower();
            var res = buf;
            // The trailing "." needs at least one character after ".stc", so a name that only ends
            // in ".stc" does not match. "a.stc" is false, "a.stc (1)" is true.
            Regex rg = new Regex(@".*[.]stc.");

            int cnt = rg.Matches(buf).Count;
            if (cnt > 0)
            {
                // Every ".stc" is removed and one is appended at the end, in lower case. "Part.STC
                // copy" becomes "part copy.stc".
                var projName = buf.Replace(".stc", "");
                res = projName + ".stc";
                name = res;

                return true;
            }
            else
            {
                return false;
            }

        }


        /// <summary>
        /// Получить командную строку процесса Process.
        /// </summary>
        /// <param name="process"></param>
        /// <returns></returns>
        public static string getCommandLineFromProccess(Process process)
        {
            var result = "";
            try
            {
                // The WMI query returns at most one row per ProcessId. CommandLine may be null
                // when it cannot be read, and result then stays null.
                using (var searcher = new ManagementObjectSearcher(string.Format("SELECT CommandLine FROM Win32_Process WHERE ProcessId = {0}", process.Id)))
                using (var objects = searcher.Get().GetEnumerator())
                    if (objects.MoveNext()) result = objects.Current["CommandLine"]?.ToString();

                if (result == null)
                {
                    // Reading MainModule can throw for processes the caller cannot open. That
                    // exception is caught and logged, and null is returned.
                    var t = process.MainModule;
                }
                    
                    
            }
            catch (Exception ex)
            {
                // Any failure is only logged. Callers get "" or null, never an exception.
                Logger.writeToLog(ex);
            }
            return result;

        }
        /// <summary>
        /// Если название проекта пришло с добавлением .stc, то вернуть без в нижнем регистре
        /// </summary>
        /// <param name="projectName"></param>
        /// <returns></returns>
        public static string getOnlyProjectName(string projectName)
        {

            if (projectName != null)
            {
                // The test is case-sensitive but the removal runs after ToLower. "X.stc" becomes
                // "x", while "X.STC" becomes "x.stc".
                if (projectName.Contains(".stc"))
                    return projectName.ToLower().Replace(".stc", "");
                else
                    return projectName.ToLower();
            }
            else
            {
                return "";
            }
            

          
        }

        /// <summary>
        /// Если описание файла содержит в себе ссылку на внутреннюю структуру, то исключить описание ссылки и вернуть только название файла
        /// </summary>
        /// <param name="description"></param>
        /// <returns></returns>
        public static string getNameFromDescription(string description)
        {
            if (description != null)
            {
                // Substring(6) drops the first six characters, the length of "[stc] ". It assumes
                // the marker is at the start, even though Contains matches it anywhere.
                if (description.Contains("[stc] "))
                    return description.Substring(6);
                else
                    return description;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Проект имеет не дефолтное название
        /// </summary>
        /// <param name="projectName"></param>
        /// <returns></returns>
        public static bool projectIsRenamed(string projectName)
        {

            // Null counts as not renamed. The ordinal check means "X.STC" counts as renamed.
            if (projectName != null && !projectName.EndsWith(".stc", StringComparison.Ordinal))
                return true;
            else
                return false;
        }
    }
}
