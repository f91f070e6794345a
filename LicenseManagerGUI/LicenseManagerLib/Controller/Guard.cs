using System;

namespace LicenseManagerLib.Controller
{
    public static class Guard
    {
        /// <summary>
        /// Throws when the condition a caller relies on does not hold.
        /// </summary>
        public static void CheckCondition(bool condition)
        {
            if (!condition)
            {
                throw new InvalidOperationException("Condition failed");
            }
        }
    }
}
