/*
 * Picks a display color for an axis from its address or its name. The letters X, Y, Z, A, B and C
 * map to fixed palette colors from PublicConstants, and anything else gets the default OSD color.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Model;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Assets.Scripts.Helper.Colors
{
    public class NodeColorizer
    {
        public static Color GetOptimalColorByAddress(string Address)
        {
            // Digits and other non-letters are stripped first. Letters are then tested in the
            // fixed order x, y, z, a, b, c, ignoring case, and the first one found anywhere wins;
            // for example "A1X" becomes "AX" and gets the X color, not the A color.
            Regex rgx = new Regex("[^a-zA-Z]");
            string sres = rgx.Replace(Address, "");
            sres = sres.Trim();
            if (sres.ToLower().Contains("x"))
            {
                return PublicConstants.TelbeRaClassicXColor;
            }
            else if (sres.ToLower().Contains("y"))
            {
                return PublicConstants.TelbeRaClassicYColor;
            }
            else if (sres.ToLower().Contains("z"))
            {
                return PublicConstants.TelbeRaClassicZColor;
            }
            else if (sres.ToLower().Contains("a"))
            {
                return PublicConstants.TelbeRaClassicAColor;
            }
            else if (sres.ToLower().Contains("b"))
            {
                return PublicConstants.TelbeRaClassicBColor;
            }
            else if (sres.ToLower().Contains("c"))
            {
                return PublicConstants.TelbeRaClassicCColor;
            }
            return PublicConstants.OSDDefaultColor;
        }

        public static Color GetOptimalColorByName(string Name)
        {
            Regex rgx = new Regex("[^a-zA-Z]");
            // Unlike the address version, the name must reduce to exactly one letter. The word
            // "axis" is removed, then non-letters, so "Axis Y" gives "y" and the Y color, while
            // "XY" or "Axis 2" leaves two letters or none and gets the default color.
            string sres = Name.ToLower().Replace("axis", "");
            sres = rgx.Replace(sres, "");
            sres = sres.Trim();
            if (sres.Length == 1)
            {
                if (sres.ToLower().Equals("x"))
                {
                    return PublicConstants.TelbeRaClassicXColor;
                }
                else if (sres.ToLower().Equals("y"))
                {
                    return PublicConstants.TelbeRaClassicYColor;
                }
                else if (sres.ToLower().Equals("z"))
                {
                    return PublicConstants.TelbeRaClassicZColor;
                }
                else if (sres.ToLower().Equals("a"))
                {
                    return PublicConstants.TelbeRaClassicAColor;
                }
                else if (sres.ToLower().Equals("b"))
                {
                    return PublicConstants.TelbeRaClassicBColor;
                }
                else if (sres.ToLower().Equals("c"))
                {
                    return PublicConstants.TelbeRaClassicCColor;
                }
            }
            return PublicConstants.OSDDefaultColor;
        }
    }
}
