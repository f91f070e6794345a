using OnshapeWPF.Api.ConsoleApp;
using System.Collections.Generic;

namespace OnshapeWPF.Common
{
    /// <summary>
    /// Результат разбора командной строки
    ///  Args - полный массив не обработанных значений, переданных приложению
    ///  NextArg - номер следующего аргумента из массива аргументов
    ///  Command - распознанная команда
    ///  Options - распознанные параметры 
    ///  Values - список значений (которые не были распознаны как команды или значения аргументов)
    /// </summary>
    class ParsedCommandLine
    {
        /// <summary>
        /// NextArg indexes into Args. Options maps an option name to every value given for it, so a
        /// repeated option keeps all its values.
        /// </summary>
        public string[] Args { get; set; }
        public int NextArg { get; set; }
        public Command Command { get; set; }
        public Dictionary<string, List<string>> Options { get; set; }
        public List<string> Values { get; set; }
    }
}
