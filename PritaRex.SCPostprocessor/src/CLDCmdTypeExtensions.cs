/*
 * Extension predicates that group CLD command types: nine types count as motion commands, and only
 * Feedrate and Rapid count as motion velocity.
 */
namespace PritaRex.SCPostprocessor
{
    public static class CLDCmdTypeExtensions
    {
        /// <summary>
        /// Any command type not listed here, including a value matching no named member, is treated
        /// as non-motion.
        /// </summary>
        public static bool IsMovement(this CLDCmdType cmdType)
        {
            switch (cmdType)
            {
                case CLDCmdType.GoHome:
                case CLDCmdType.Origin:
                case CLDCmdType.From:
                case CLDCmdType.Goto:
                case CLDCmdType.MultiGoto:
                case CLDCmdType.PhysicGoto:
                case CLDCmdType.MultiArc:
                case CLDCmdType.Circle:
                case CLDCmdType.EDMMove:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsMoveVelocity(this CLDCmdType cmdType)
        {
            if ((cmdType == CLDCmdType.Feedrate) || (cmdType == CLDCmdType.Rapid))
                return true;
            else
                return false;
        }
    }
}
