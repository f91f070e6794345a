/*
 * Orders licences so that those whose protection type converts to Account come before the others,
 * comparing the converted protection types of each pair.
 */
using System.Collections.Generic;
using LicenseManagerLib.Model.License;

namespace LicenseManagerGUI.Model.Comparators
{
    /// <summary>
    /// A comparer to sort lic accounts first
    /// </summary>
    internal class LicAccountFirstComparer : IComparer<LicenseManagerLib.Model.License.License>
    {
        /// <summary>
        /// Compare the two
        /// </summary>
        /// <param name="first">first</param>
        /// <param name="second">second</param>
        public int Compare(LicenseManagerLib.Model.License.License first, LicenseManagerLib.Model.License.License second)
        {
            // The ordering uses the converted ProtectionType values, not the raw protection
            // strings.
            var firstType = ProtectionTypeConverter.FromString(first.ProtectionType);
            var secondType = ProtectionTypeConverter.FromString(second.ProtectionType);
            
            // Two account licences compare equal; a non-account first against an account second
            // gives 1 and the mirror case -1, so account licences sort ahead.
            if (firstType == ProtectionType.Account && secondType == ProtectionType.Account) {
                return 0;
            } else if (firstType != ProtectionType.Account && secondType == ProtectionType.Account) {
                return 1;
            } else if (firstType == ProtectionType.Account && secondType != ProtectionType.Account) {
                return -1;
            }

            return 1;       
        }
    }
}
