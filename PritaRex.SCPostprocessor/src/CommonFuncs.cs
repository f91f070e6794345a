/*
 * Helper functions for postprocessor scripts: lenient number parsing, current date and time
 * strings, trace output, and typed prompts that ask the user for a value. Every InputBox overload
 * follows one pattern: copy the ref argument into a local, register it with an IInputBox from the
 * configured factory together with a callback that overwrites the local, call Show, then copy the
 * local back into the ref argument.
 */
using System;
using PritaRex.VecMatrLib;
using PritaRex.STDefLib;
using System.Xml.XPath;
using System.Diagnostics;

namespace PritaRex.SCPostprocessor
{
    public static class CommonFuncs
    {
        /// <summary>
        /// A parse failure returns 0, which cannot be told apart from a successfully parsed zero.
        /// </summary>
        public static InpNumber Num(string str) 
        { 
            double res;
            if (STDef.STTryStrToFloat(str, out res))
                return new InpNumber(res);
            else
                return new InpNumber(0);
        }
        /// <summary>
        /// CurDate and CurTime use the current culture's short date and long time patterns, so the
        /// text varies with regional settings.
        /// </summary>
        public static string CurDate() { return System.DateTime.Now.Date.ToShortDateString(); }
        public static string CurTime() { return System.DateTime.Now.ToLongTimeString(); }
        /// <summary>
        /// Local time to milliseconds; the trailing Z is not a format specifier and is copied
        /// literally.
        /// </summary>
        public static string CurISODate() { return System.DateTime.Now.ToString("yyyy-MM-ddTHH\\:mm\\:ss.fffZ"); }

        /// <summary>
        /// Joins the non-null arguments with no separator into one Trace line, e.g. Print("X=", 5,
        /// null) writes X=5; a null array writes nothing, while a call with no arguments writes an
        /// empty line.
        /// </summary>
        public static void Print(params object[] args)
        {
            string s ="";
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i] != null) { s += args[i].ToString(); };
                }
                Trace.WriteLine(s);
            }
        }

        /// <summary>
        /// Must be set before any InputBox call: while it is null CreateInputBox returns null and
        /// the overloads below throw NullReferenceException on their first member access.
        /// </summary>
        public static IInputBoxFactory InputBoxFactory { get; set; } = null;

        public static IInputBox CreateInputBox() { return InputBoxFactory?.CreateInputBox(); }

        /// <summary>
        /// value changes only if the callback has run by the time Show returns; otherwise it keeps
        /// its input.
        /// </summary>
        public static void InputBox(string caption, ref string value)
        {
            string val = value;
            IInputBox inputBox = CreateInputBox();
            inputBox.AddStringProp(caption, val, (newValue) => { val = newValue; });
            inputBox.Show();
            value = val;
        }

        /// <summary>
        /// possibleValues is passed on unchanged to AddStringProp; nothing here checks the result
        /// against it.
        /// </summary>
        public static void InputBox(string caption, ref string value, params string[] possibleValues)
        {
            string val = value;
            IInputBox inputBox = CreateInputBox();
            inputBox.AddStringProp(caption, val, (newValue) => { val = newValue; }, possibleValues);
            inputBox.Show();
            value = val;
        }

        public static void InputBox(string caption, ref double value)
        {
            double val = value;
            IInputBox inputBox = CreateInputBox();
            inputBox.AddDoubleProp(caption, val, (newValue) => { val = newValue; });
            inputBox.Show();
            value = val;
        }

        public static void InputBox(string caption, ref double value, params double[] possibleValues)
        {
            double val = value;
            IInputBox inputBox = CreateInputBox();
            inputBox.AddDoubleProp(caption, val, (newValue) => { val = newValue; }, possibleValues);
            inputBox.Show();
            value = val;
        }

        public static void InputBox(string caption, ref int value)
        {
            int val = value;
            IInputBox inputBox = CreateInputBox();
            inputBox.AddIntegerProp(caption, val, (newValue) => { val = newValue; });
            inputBox.Show();
            value = val;
        }

        public static void InputBox(string caption, ref int value, params int[] possibleValues)
        {
            int val = value;
            IInputBox inputBox = CreateInputBox();
            inputBox.AddIntegerProp(caption, val, (newValue) => { val = newValue; }, possibleValues);
            inputBox.Show();
            value = val;
        }

        public static void InputBox(string caption, ref bool value)
        {
            bool val = value;
            IInputBox inputBox = CreateInputBox();
            inputBox.AddBooleanProp(caption, val, (newValue) => { val = newValue; });
            inputBox.Show();
            value = val;
        }

        public static void InputBox(string caption, ref bool value, params bool[] possibleValues)
        {
            bool val = value;
            IInputBox inputBox = CreateInputBox();
            inputBox.AddBooleanProp(caption, val, (newValue) => { val = newValue; }, possibleValues);
            inputBox.Show();
            value = val;
        }

    }
}
