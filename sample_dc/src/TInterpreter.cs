/*
 * Plugs a line translator for a "CYCLE n (p1, p2, ...)" command into a host through
 * INCT_Interpreter. The host hands over its services through SetInterface and then calls
 * Initialize. TransLine parses a line with the small scanner methods, configures the
 * TDrillingCycles instance and queues a delayed command in the block-exec array. Later Interprete
 * finds that command and runs CmdDoDrillingCycle, which positions the tool and executes the cycle.
 * Interpreter is the entry class that hands out new translators.
 */
using System;
using System.Globalization;
using FentaDor;
using BrabeNex;
using TallaRex;

namespace sample_dc
{
    /// <summary>
    /// Index of each delayed command is stored as the exec param; Interprete only runs the entry
    /// whose param is dcDoDrillingCycle.
    /// </summary>
    public enum TDelayedCmd { dcDoDrillingCycle }

	// транслятор кадра
	public class TInterpreter : MarshalByRefObject, INCT_Interpreter
	{
        /// <summary>
        /// These host services arrive through SetInterface. DC is created in the constructor and
        /// initialised in Initialize. CurYPos is the Y position used for the next cycle's start
        /// point.
        /// </summary>
        INCT_BlockExecArray BEA;
        INCT_SysState SS;
        INCT_Equipment EQ;
        INCT_CLData CLD;
        INCT_Analyzer Analyzer;
        TDrillingCycles DC;
        double CurYPos;

        public TInterpreter() : base()
        {
            DC = new TDrillingCycles();
            CurYPos = 0;
        }

        /// <summary>
        /// Only drops the references to host services. NCT_FreeMemory waits for finalizers like
        /// this one.
        /// </summary>
        ~TInterpreter()
        {
            BEA = null;
            SS = null;
            EQ = null;
            CLD = null;
            Analyzer = null;
        }

        public string GetIdentifier()
        {
            return "{A1F9AC02-DD70-41E2-8139-A2C443F21F79}";
        }

        public INCT_RegisterList GetRegisters()
        {
            return null;
        }

        /// <summary>
        /// Each interface is tested separately, so one object implementing several of them fills
        /// several fields.
        /// </summary>
        public void SetInterface(object Intf)
        {
            if (Intf is INCT_BlockExecArray)
                BEA = Intf as INCT_BlockExecArray;

            if (Intf is INCT_SysState)
                SS = Intf as INCT_SysState;

            if (Intf is INCT_Equipment)
                EQ = Intf as INCT_Equipment;

            if (Intf is INCT_CLData)
                CLD = Intf as INCT_CLData;

            if (Intf is INCT_Analyzer)
                Analyzer = Intf as INCT_Analyzer;
        }

        #region Initialize

        // инициализация

        public void Initialize()
        {
			// Needs Analyzer, CLD and EQ to have been supplied through SetInterface. EndUpdate
			// sits in finally so it runs even if registering a delimiter throws.
			Analyzer.BeginUpdate();
            try
			{
				Analyzer.LineBeginWithNumber = false;

				Analyzer.Comments.Add("[", "]");   // комментарий -- "[" ... "]"
				Analyzer.Comments.Add("(*", "*)"); // комментарий -- "(*" ... "*)" !!!
				Analyzer.Comments.Add("!", "");    // комментарий -- "!" ... EOL
                Analyzer.Comments.Add("%", "");    // комментарий -- "%" ... EOL
                Analyzer.Comments.Add(";", "");    // комментарий -- ";" ... EOL !!!!

				Analyzer.Brackets.Add('(', ')'); // скобки -- "(" ... ")"	
			}
			finally
			{
				Analyzer.EndUpdate();
			}

			// Axis indexes are looked up from the equipment only now, after the analyzer setup.
			DC.Init(CLD, GetDCAxisIndexes());

		}

        #endregion

        public void NextOperation()
        {
        }

		/// <summary>
		/// NextLine and BreakLine always stay false. ProcessedChars stays 0 unless IsCycle
		/// recognises a full cycle command.
		/// </summary>
		public void TransLine(string CurrentLine, out int ProcessedChars, out bool NextLine, out bool BreakLine)
		{
            ProcessedChars = 0; 
            NextLine = false;
            BreakLine = false;

			// трансляция цикла
			IsCycle(CurrentLine, ref ProcessedChars);
        }


		/// <summary>
		/// No registers are defined: every address is reported as unknown with index -1.
		/// </summary>
		public bool DefineRegister(string Addr, out int Index)
        {
            Index = -1; 
            return false;
        }

        #region Interprete

        // выбраны данные:
        public void BeforeInterprete()
        {
        }

        /// <summary>
        /// Only entries of type exObj whose param holds dcDoDrillingCycle run a cycle. Everything
        /// else is ignored.
        /// </summary>
        public void Interprete(int ExecNum)
        {
			INCT_BlockExecObject obj = BEA.Get(ExecNum);
			try
			{
				if (obj.ExecType != TNCExecObj.exObj)
					return;

				// Reverses the storage in AddDelayedCmd, where the enum value was boxed as an
				// IntPtr.
				if ((TDelayedCmd)(int)obj.ExecParam != TDelayedCmd.dcDoDrillingCycle)
					return;

				CmdDoDrillingCycle();
			}
			finally
			{
				obj = null;
			}

        }

        public void AfterInterprete()
        {
        }

        public bool EndOfProgram()
        {
            return false;
		}

        #endregion

        public void AddDelayedCmd(TDelayedCmd Cmd)
        {
            BEA.Add(TNCExecObj.exObj, (IntPtr)(int)Cmd);
        }


        #region Analyze routines 

        /// <summary>
        /// Advances the shared cursor past whitespace. All scanners call it first, so the cursor
        /// moves past spaces even when they then fail.
        /// </summary>
        public void SkipSpaces(string ALine, ref int ANumChars)
        {
            while ((ANumChars < ALine.Length) && Char.IsWhiteSpace(ALine[ANumChars]))
                ANumChars++;
        }

        /// <summary>
        /// Takes the run of letters at the cursor. On "  CYCLE 1" it returns "CYCLE" with the
        /// cursor at 7. With no letter it returns false and leaves the cursor after the spaces.
        /// </summary>
        public bool GetIdent(in string ALine, out string AIdent, ref int ANumChars)
        {
            SkipSpaces(ALine, ref ANumChars);

            string Ident = "";
            int Pos = ANumChars;

            while ((Pos < ALine.Length) && Char.IsLetter(ALine[Pos]))
            {
                Ident += ALine[Pos].ToString();
                Pos++;
            }

            if (Ident == "")
            {
                AIdent = "";
                return false;
            }

            AIdent = Ident;
            ANumChars = Pos;
            return true;
        }

        /// <summary>
        /// For "CYCLE 2 (" scanned from position 5 it reads "2" and moves the cursor to 7.
        /// </summary>
        public bool GetInteger(in string ALine, out int ANum, ref int ANumChars)
        {
            SkipSpaces(ALine, ref ANumChars);

            string Number = "";
            int Pos = ANumChars;

            while ((Pos < ALine.Length) && (Char.IsNumber(ALine[Pos]) || ALine[Pos].Equals("-")))
            {
                Number += ALine[Pos].ToString();
                Pos++;
            }

            // An empty or unparsable run makes Parse throw. The method then returns false with
            // ANum 0 and the cursor left after the spaces.
            try
            {
                ANum = Int32.Parse(Number);
                ANumChars = Pos;
                return true;
            }
            catch
            {
                ANum = 0;
                return false;
            }
        }

        /// <summary>
        /// Takes exactly ANum characters if that many remain. With length 5, cursor 4 and ANum 1,
        /// the test 5 &gt; 4 passes and the last character is returned.
        /// </summary>
        public bool GetSym(in string ALine, in int ANum, out string ASym, ref int ANumChars)
        {
            SkipSpaces(ALine, ref ANumChars);

            if (ALine.Length > ANumChars + ANum - 1)
            {
                ASym = ALine.Substring(ANumChars, ANum);
                ANumChars += ANum;
                return true;
            }

            ASym = "";
            return false;
        }

        /// <summary>
        /// Collects digits, '-' and '.' and parses them with the invariant culture, so "-120.5"
        /// works regardless of locale. A run like "1-2" fails to parse and returns false.
        /// </summary>
        public bool GetDouble(in string ALine, out double ANum, ref int ANumChars)
        {
            SkipSpaces(ALine, ref ANumChars);

            string Number = "";
            int Pos = ANumChars;

            while ((Pos < ALine.Length) && (Char.IsNumber(ALine[Pos]) || (ALine[Pos] == '-') || (ALine[Pos] == '.')))
            {
                Number += ALine[Pos].ToString();
                Pos++;
            }

            try
            {
                ANum = Double.Parse(Number, CultureInfo.InvariantCulture);
                ANumChars = Pos;
                return true;
            }
            catch
            {
                ANum = 0;
                return false;
            }
        }

        /// <summary>
        /// Tracing "CYCLE 1 (10, -120)": the identifier matches case-insensitively, type 1 is read,
        /// then "(", then 10 with "," and -120 with ")". Each value is passed to SetNextParameter.
        /// A delayed command is then queued and ProcessedChars is set just past ")".
        /// </summary>
        public bool IsCycle(string ALine, ref int ProcessedChars)
        {
            string Ident;
            int CycleType;
            double Param;
            bool PrmOk;

            int ANumChars = 0;

            #region код проверки и трансляции
            bool Result = false;

            // проверка идентификатора
            if (!GetIdent(in ALine, out Ident, ref ANumChars))
                return Result;

            if (String.Compare(Ident, "CYCLE", StringComparison.OrdinalIgnoreCase) != 0)
                return Result;

            // определяем тип цикла
            if (!GetInteger(in ALine, out CycleType, ref ANumChars))
                return Result;

            // выбираем открывающую скобку
            if (!GetSym(in ALine, 1, out Ident, ref ANumChars))
                return Result;

            if (Ident != "(")
                return Result;

            try
            {
                try
                {
                    DC.SetCycleNum(CycleType);

				    #region код проверки и трансляции
				    do
                    {
                        // выбираем число
                        PrmOk = GetDouble(ALine, out Param, ref ANumChars);
                        // An empty slot such as in "(,5)" is passed on as NoValue, so the former
                        // keeps its current value for that position.
                        if (!PrmOk)
                            // значение параметра отсутствует
                            Param = 0;

                        // определяем разделитель
                        if (!GetSym(ALine, 1, out Ident, ref ANumChars))
                            return Result;

                        // Any separator other than a comma or ")" rejects the whole line.
                        if ((Ident != ",") && (Ident != ")"))
                            return Result;

                        DC.SetNextParameter(!PrmOk, Param);

                    } while (Ident != ")");

                    // все нормально, добавляем элемент в список задержанных обработок
                    AddDelayedCmd(TDelayedCmd.dcDoDrillingCycle);
            
                    ProcessedChars = ANumChars;
                    Result         = true;

                    #endregion
                }
			    finally
			    {
                    // Every early return and every exception leaves Result false, so the
                    // half-configured cycle is discarded.
                    if (!Result)
                        DC.Cancel();
			    }
            }
            catch
            {
                // Catches failures such as ApplicationException for an unknown cycle number,
                // reporting no characters processed.
                ProcessedChars = 0;
                return Result;
            }

			return Result;
            #endregion
        }

        #endregion

        #region Cycles 

		/// <summary>
		/// Requires EQ. The indexes come from the equipment's axis names.
		/// </summary>
		public TallaRex.TNCDCAxisIndexes GetDCAxisIndexes()
        {
            TallaRex.TNCDCAxisIndexes Res = new TallaRex.TNCDCAxisIndexes();

            Res.X = EQ.GetAxisIndex("X");
            Res.Y = EQ.GetAxisIndex("Y");
            Res.Z = EQ.GetAxisIndex("Z");

            return Res;
        }

        /// <summary>
        /// Moves X to 0, Y to CurYPos and Z to the base level in one gtmTooltip block. Needs a
        /// selected cycle because GetBaseLevel reads its plane.
        /// </summary>
        public void SetInitialPos()
        {
            CLD.OpenMultiMotion(TNCGotoMode.gtmTooltip);
            CLD.AddMotion(EQ.GetAxisIndex("X"), 0);
            CLD.AddMotion(EQ.GetAxisIndex("Y"), CurYPos);
            CLD.AddMotion(EQ.GetAxisIndex("Z"), DC.GetBaseLevel());
            CLD.CloseMultiMotion();

            // Successive cycles start at Y 0, 100, 200 and so on.
            CurYPos += 100;
        }

        /// <summary>
        /// Runs from Interprete after IsCycle has selected and filled the cycle. DoCycle clears the
        /// cycle when it finishes.
        /// </summary>
        public void CmdDoDrillingCycle()
        {
            // переход в начальное положение
            SetInitialPos();

            DC.SetInitLevel();
            DC.DoCycle();
            
        }

        #endregion

    }

	// основной класс сервиса
    public class Interpreter : MarshalByRefObject
    {
        /// <summary>
        /// Each call returns a fresh translator with its own cycle state and Y counter.
        /// </summary>
        public INCT_Interpreter NCT_GetInterface()
        {
            // создает транслятор 
            return new TInterpreter();
        }

        /// <summary>
        /// Forces a collection and waits for pending finalizers, so released translators run their
        /// finalizers before this returns.
        /// </summary>
        public void NCT_FreeMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }


}
