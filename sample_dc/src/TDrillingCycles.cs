/*
 * Turns one parsed drilling-cycle definition into tool motions along the Z axis. Init supplies the
 * motion sink and axis indexes. SetCycleNum creates the cycle former and SetNextParameter fills
 * its values. DoCycle then drives the peck sequence through GotoLevel and always clears the cycle
 * afterwards. GetBaseLevel and SetInitLevel place Z relative to the current position, depending on
 * the cycle's plane.
 */
using System;

using FentaDor;
using TallaRex;

namespace sample_dc
{
    /// <summary>
    /// Fixed cycle constants. PlaneStep is the Z offset GetBaseLevel applies to the current level.
    /// MaxDetp is both the depth of each peck and the remaining-distance threshold that ends the
    /// peck loop in DoCycle.
    /// </summary>
    internal sealed class DrillTestParams
    {
        #region константы цикла

        public const double PlaneStep = 50;
        public const double MaxDetp   = 50;
        #endregion
    }


    public class TDrillingCycles
    {
        /// <summary>
        /// _CLD_ and DCAxes are set only by Init and must be present before any motion method runs.
        /// Cycle is null until SetCycleNum succeeds and is reset by Cancel.
        /// </summary>
        private INCT_CLData        _CLD_;
        private INCT_TNC_DrillingCycle Cycle;
        private TNCDCAxisIndexes   DCAxes;

        public TDrillingCycles()
        {
        }

        public void Init(INCT_CLData iCLD, TNCDCAxisIndexes indx)
        { 
            _CLD_ = iCLD;
            DCAxes = indx;
        }
        
        public void Cancel()
        {
            Cycle = null;
        }

        /// <summary>
        /// Any previous cycle is dropped first. Num 1 builds a simple cycle and 2 a cycle with
        /// shift. Any other number throws ApplicationException and leaves Cycle null.
        /// </summary>
        public void SetCycleNum(int Num)
        {
            if (Cycle != null)
            {
                Cycle = null;
            }

            switch (Num)
            {
                case 1:
                    Cycle = (INCT_TNC_DrillingCycle)_CLD_.CreateDrillingCycleFormer(TNCDrillingCycleType.dctSimple);
                    break;
                case 2:
                    Cycle = (INCT_TNC_DrillingCycle)_CLD_.CreateDrillingCycleFormer(TNCDrillingCycleType.dctWithShift);
                    break;
                default:
                    throw new ApplicationException();
            }
        }


        /// <summary>
        /// The value goes to whichever property Cycle.FreeParams names at call time. If FreeParams
        /// names none of these five, the value is dropped. NoValue skips the assignment, so the
        /// former keeps its current value for that slot.
        /// </summary>
        public void SetNextParameter(bool NoValue, double Value)
        {
            if (Cycle == null)
                throw new ApplicationException();

            if (NoValue)
                return;

            switch (Cycle.FreeParams)
            {
                case _TNC_CYCLE_FREE_PARAMS_.fpClearPlaneLevel:
                    Cycle.ClearPlaneLevel = Value;
                    break;
                case _TNC_CYCLE_FREE_PARAMS_.fpFinalLevel:
                    Cycle.FinalLevel = Value;
                    break;
                case _TNC_CYCLE_FREE_PARAMS_.fpDwellingTimeChip:
                    Cycle.DwellingTimeChip = Value;
                    break;
                case _TNC_CYCLE_FREE_PARAMS_.fpDwellingTimeLevel:
                    Cycle.DwellingTimeLevel = Value;
                    break;
                case _TNC_CYCLE_FREE_PARAMS_.fpExtractSpeed:
                    Cycle.ExtractSpeed = Value;
                    break;
            }
        }

        /// <summary>
        /// Requires a cycle from SetCycleNum, otherwise it throws before any motion.
        /// </summary>
        public void DoCycle()
        {
            double LongStep = 0;
            double Level    = 0;

            if (Cycle == null)
                throw new ApplicationException();
            
            try
            {
                SetInitLevel();

                // The step points from the clearance plane toward FinalLevel. With ClearPlaneLevel 0
                // and FinalLevel -120, LongStep is 50, so Level goes 0, -50, -100.
                LongStep = (Cycle.FinalLevel < Cycle.ClearPlaneLevel) ? DrillTestParams.MaxDetp : -DrillTestParams.MaxDetp;
                Level    = Cycle.ClearPlaneLevel;

                // Continuing the example: each pass dips to the next level, backs up, returns and
                // then goes to FinalLevel -120. At Level -100 the remaining 20 is under 50, so the
                // loop ends. A distance under 50 from the start skips the loop entirely.
                while (Math.Abs(Level - Cycle.FinalLevel) >= DrillTestParams.MaxDetp)
                {
                    GotoLevel(Level - LongStep);
                    GotoLevel(Level);

                    // время задержки
                    if (Cycle.FreeParams == _TNC_CYCLE_FREE_PARAMS_.fpDwellingTimeLevel)
                    {
                    }

                    Level = Level - LongStep;
                    GotoLevel(Level);

                    // Skips the extra move when the stepped level already landed exactly on
                    // FinalLevel.
                    if (Cycle.FinalLevel != Level)
                        GotoLevel(Cycle.FinalLevel);

                    // время задержки
                    if (Cycle.FreeParams == _TNC_CYCLE_FREE_PARAMS_.fpDwellingTimeChip)
                    {
                    }
                }
                
                // Retract: with FinalLevel -120 and LongStep 50 the tool goes to -70, then to the
                // clearance plane 0.
                GotoLevel(Cycle.FinalLevel + LongStep);
                GotoLevel(Cycle.ClearPlaneLevel);

            }
            finally
            {
                // Runs even if a motion call throws, so SetCycleNum must be called again before
                // the next DoCycle.
                Cancel();
            }
        }

        /// <summary>
        /// Issues one multi-motion block that moves only the Z axis, in gtmPhysic mode.
        /// </summary>
        public void GotoLevel(double H)
        {
            _CLD_.OpenMultiMotion(FentaDor.TNCGotoMode.gtmPhysic);
            _CLD_.AddMotion(DCAxes.Z, H);
            _CLD_.CloseMultiMotion();
        }


        #region В каком плане выполнять цикл !!! 

        public double GetCurrentLevel()
        {
            return _CLD_.GetAxisValue(DCAxes.Z);
        }


        /// <summary>
        /// Reads Cycle.PlaneType, so a cycle must be selected. With current Z 10, planes YZ and ZX
        /// give 60 and XY gives -40. Any other plane type returns the current level unchanged.
        /// </summary>
        public double GetBaseLevel()
        {
            double Z = -DrillTestParams.PlaneStep;

			double TmpValue = GetCurrentLevel();

			switch (Cycle.PlaneType)
			{
				case TNCPlaneType.ptYZ:
					TmpValue -= Z;
					break;

				case TNCPlaneType.ptZX:
					TmpValue -= Z;
					break;

				case TNCPlaneType.ptXY:
					TmpValue += Z;
					break;
			}

			return TmpValue;
        }


        /// <summary>
        /// Moves Z to GetBaseLevel in gtmTooltip mode. The base is computed from the Z at call
        /// time.
        /// </summary>
        public void SetInitLevel()
        {
            _CLD_.OpenMultiMotion(FentaDor.TNCGotoMode.gtmTooltip);
            _CLD_.AddMotion(DCAxes.Z, GetBaseLevel());	 
            _CLD_.CloseMultiMotion();
        }
        #endregion
    }
}
