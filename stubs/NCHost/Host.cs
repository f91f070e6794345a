// Stand-in for the CNC machine simulator that loads the NC interpreter plug-ins (not in the repo).
// It drives a plug-in in the order the plug-ins' code and comments give: GetIdentifier,
// GetRegisters (its SysState is built from them), SetInterface once per service, Initialize; then
// per program line TransLine, word analysis with DefineRegister, BeforeInterprete, Interprete for
// every exec entry (also those added during the loop), AfterInterprete, EndOfProgram; and
// NCT_FreeMemory at the end. A plug-in named as parent (for sample_inheritance) is created, initialised and handed
// to the plug-in through SetInterface.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using FentaDor;

namespace NCHost
{
    public class Host
    {
        readonly TextWriter Out;
        readonly List<ExecEntry> Exec = new List<ExecEntry>();
        readonly SysState SS = new SysState();
        Analyzer An;

        public Host(TextWriter output) { Out = output; }

        void Log(string s) { Out.WriteLine(s); }

        /// <summary>Creates the plug-in's public Interpreter class found in the assembly at the path.</summary>
        object LoadEntry(string path)
        {
            var asm = Assembly.LoadFrom(Path.GetFullPath(path));
            var type = asm.GetExportedTypes().First(t => t.Name == "Interpreter" && t.GetMethod("NCT_GetInterface") != null);
            Log("loaded " + type.FullName + " from " + Path.GetFileName(path));
            return Activator.CreateInstance(type);
        }

        static INCT_Interpreter GetInterface(object entry) { return (INCT_Interpreter)entry.GetType().GetMethod("NCT_GetInterface").Invoke(entry, null); }

        static void FreeMemory(object entry) { entry.GetType().GetMethod("NCT_FreeMemory").Invoke(entry, null); }

        /// <summary>Runs the program; false when a line gave an error.</summary>
        public bool Run(string pluginPath, string parentPath, IEnumerable<string> lines)
        {
            bool ok = true;
            object entry = LoadEntry(pluginPath), parentEntry = parentPath == null ? null : LoadEntry(parentPath);
            var ip = GetInterface(entry);
            var parent = parentEntry == null ? null : GetInterface(parentEntry);
            Log("GetIdentifier -> " + ip.GetIdentifier() + (parent == null ? "" : ", parent " + parent.GetIdentifier()));
            SS.AddList(ip.GetRegisters());
            if (parent != null) SS.AddList(parent.GetRegisters());
            Log("registers: " + string.Join(" ", SS.Regs.Select(r => r.Idx + ":" + r.Def.Addr + "/" + r.Name)));

            var eq = new Equipment(Log);
            var cld = new CLData(Log);
            An = new Analyzer(Log);
            foreach (var it in new[] { parent, ip })
            {
                if (it == null) continue;
                it.SetInterface(new BlockExecArray(Exec, it, Log));
                it.SetInterface(SS);
                it.SetInterface(eq);
                it.SetInterface(cld);
                it.SetInterface(An);
                if (it == ip && parent != null) it.SetInterface(parent);
                it.Initialize();
            }

            int n = 0;
            foreach (var line in lines)
            {
                n++;
                if (line.Trim().Length == 0) continue;
                Log("> " + line);
                try
                {
                    if (!Block(ip, line)) ok = false;
                }
                catch (Exception ex)
                {
                    if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                    Log("error: line " + n + ": " + ex.GetType().Name + ": " + ex.Message);
                    ok = false;
                }
                if (ip.EndOfProgram())
                {
                    Log("EndOfProgram -> True");
                    break;
                }
            }
            FreeMemory(entry);
            if (parentEntry != null) FreeMemory(parentEntry);
            return ok;
        }

        bool Block(INCT_Interpreter ip, string line)
        {
            bool ok = true;
            Exec.Clear();
            int processed;
            bool nextLine, breakLine;
            ip.TransLine(line, out processed, out nextLine, out breakLine);
            if (processed > 0) Log("TransLine -> " + processed + " chars taken");

            foreach (var w in Words(line.Substring(Math.Min(processed, line.Length))))
            {
                if (w.Error != null) { Log("error: " + w.Error); ok = false; continue; }
                int index;
                bool defined = ip.DefineRegister(w.Addr, out index);
                if (defined) Log("DefineRegister(" + w.Addr + ") -> " + SS.Regs[index].Name);
                else index = FindRegister(w);
                if (index < 0) { Log("error: unknown word " + w.Addr + w.Value); ok = false; continue; }
                var br = SS.Regs[index];
                double v = 0;
                if (w.Value.Length > 0) v = double.Parse(w.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                br.Flt = v;
                br.Int = (int)Math.Truncate(v);
                Exec.Add(new ExecEntry { Type = TNCExecObj.exReg, Param = new IntPtr(index) });
            }
            if (Exec.Count == 0) return ok;

            ip.BeforeInterprete();
            for (int i = 0; i < Exec.Count; i++)
                ip.Interprete(i);
            ip.AfterInterprete();
            return ok;
        }

        /// <summary>Matches a word by address and, where the register lists values, by value.</summary>
        int FindRegister(Word w)
        {
            foreach (var r in SS.Regs)
            {
                var d = r.Def;
                if (!string.Equals(d.Addr, w.Addr, StringComparison.OrdinalIgnoreCase)) continue;
                if ((d.ValueAvail == TNCValueAvailType.vatOnlyAddr) != (w.Value.Length == 0)) continue;
                if (d.Values != null && d.Values.Count > 0 && w.Value.Length > 0)
                {
                    double v = double.Parse(w.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                    bool found = false;
                    for (int i = 0; i < d.Values.Count; i++) found |= d.Values[i] == v;
                    if (!found) continue;
                }
                return r.Idx;
            }
            return -1;
        }

        public class Word { public string Addr, Value = "", Error; }

        /// <summary>Splits the rest of a line into address/value words, by the analyser settings the plug-in made.</summary>
        IEnumerable<Word> Words(string s)
        {
            var addrs = SS.Regs.Select(r => r.Def.Addr).Where(a => !string.IsNullOrEmpty(a)).Distinct().OrderByDescending(a => a.Length).ToList();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                var cm = An.CommentList.Where(p => string.CompareOrdinal(s, i, p.Key, 0, p.Key.Length) == 0).OrderByDescending(p => p.Key.Length).ToList();
                if (cm.Count > 0)
                {
                    int end = cm[0].Value.Length == 0 ? -1 : s.IndexOf(cm[0].Value, i + cm[0].Key.Length, StringComparison.Ordinal);
                    if (end < 0) yield break;
                    i = end + cm[0].Value.Length;
                    continue;
                }
                if (An.QuoteList.Contains(c) || An.BracketList.Any(b => b.Key == c))
                {
                    yield return new Word { Error = "quoted text and bracket expressions are not evaluated: " + s.Substring(i) };
                    yield break;
                }
                if (!char.IsLetter(c))
                {
                    yield return new Word { Error = "unexpected '" + c + "' in " + s };
                    yield break;
                }
                int j = i;
                while (j < s.Length && char.IsLetter(s[j])) j++;
                string addr = addrs.FirstOrDefault(a => string.Compare(s, i, a, 0, a.Length, StringComparison.OrdinalIgnoreCase) == 0
                    && (i + a.Length >= s.Length || !char.IsLetter(s[i + a.Length]))
                    && (An.RegistersCanEndWithNumber || a.All(char.IsLetter)));
                if (addr == null) addr = s.Substring(i, j - i);
                i += addr.Length;
                if (An.CanUseEqualToAssignRegister && i < s.Length && s[i] == '=') i++;
                j = i;
                if (j < s.Length && (s[j] == '-' || s[j] == '+')) j++;
                while (j < s.Length && (char.IsDigit(s[j]) || s[j] == '.')) j++;
                yield return new Word { Addr = addr.ToUpperInvariant(), Value = s.Substring(i, j - i) };
                i = j;
            }
        }
    }
}
