/*
 * Holds a named colour scheme for a mechanism's nodes as hex strings without a leading '#', and
 * converts them to Unity colours on request. GetColorStr picks the first, last, interior or
 * default string by node index. The other getters parse these strings, falling back to white when
 * parsing fails.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Model.Skins
{
    public class MechanismSkin
    {
        public string Name { get; set; } = "Skin";

        public List<string> ColorsStr { get; set; } = new();

        public string FirstNodeColorStr { get; set; } = ColorUtility.ToHtmlStringRGB(Color.white);

        public string LastNodeColorStr { get; set; } = ColorUtility.ToHtmlStringRGB(Color.white);

        public string DefaultColorStr { get; set; } = ColorUtility.ToHtmlStringRGB(Color.white);

        private Color defaultColor = Color.white;
        
        private Color ConvertToColor(string str)
        {
            if (ColorUtility.TryParseHtmlString("#" + str, out Color res))
                return res;
            return defaultColor;
        }
        public Color GetFirstNodeColor()
        {
            return ConvertToColor(FirstNodeColorStr);
        }

        public Color GetLastNodeColor()
        {
            return ConvertToColor(LastNodeColorStr);
        }

        public Color GetDefaultColor()
        {
            return ConvertToColor(DefaultColorStr);
        }

        public List<Color> GetColors()
        {
            List<Color> colors = new List<Color>();
            // Converts every list entry, including the two ends, which GetColorStr replaces with
            // FirstNodeColorStr and LastNodeColorStr.
            foreach (string colorStr in ColorsStr)
            {
                colors.Add(ConvertToColor(colorStr));
            }

            return colors;
        }

        public Color GetColor(int nodeIndex)
        {
            if (ColorUtility.TryParseHtmlString("#" + GetColorStr(nodeIndex), out Color res))
                return res;
            return Color.white;
        }

        public string GetColorStr(int nodeIndex)
        {
            // For four stored colours, index 0 gives FirstNodeColorStr, 3 gives LastNodeColorStr,
            // 1 and 2 read the list, and any other index gives DefaultColorStr. With an empty
            // list, index -1 matches Count - 1 and returns LastNodeColorStr.
            if (nodeIndex == 0)
                return FirstNodeColorStr;
            if (nodeIndex == ColorsStr.Count - 1)
                return LastNodeColorStr;
            if (nodeIndex > 0 && nodeIndex < ColorsStr.Count - 1)
                return ColorsStr[nodeIndex];

            return DefaultColorStr;
        }
    }
}
