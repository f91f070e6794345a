/*
 * Provides small color helpers. Two extension methods adjust single colors, and
 * FindMostCommonColor picks the most frequent color from an array, falling back to the default OSD
 * color.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Common.Utils
{
	public static class ColorUtils
	{
		/// <summary>
		/// Maps each RGB channel c to 0.2 + 0.99c and keeps alpha; for example, 0 becomes 0.2, 0.5
		/// becomes 0.695 and 1 becomes 1.19, with no clamping.
		/// </summary>
		public static Color SprutifyColor(this Color color)
		{
			return new Color
			{
				a = color.a,
				r = 0.2f + 0.99f * color.r,
				g = 0.2f + 0.99f * color.g,
				b = 0.2f + 0.99f * color.b
			};
		}

		/// <summary>
		/// Color is a struct passed by value, so the caller's color is untouched and the changed
		/// copy is returned.
		/// </summary>
		public static Color ChangeAlpha(this Color color, float alpha)
		{
			color.a = alpha;
			return color;
		}

		public static Color FindMostCommonColor(Color[] colors)
		{
			if (colors == null || colors.Length == 0)
			{
				return PublicConstants.OSDDefaultColor;
			}
			try
			{
				// OrderByDescending is stable, so on a tie the color seen first wins; for example,
				// [red, blue, blue, red] returns red.
				return colors.GroupBy((Color value) => value).OrderByDescending((IGrouping<Color, Color> group) => group.Count()).First().First();
			}
			catch (Exception e)
			{
				Controller.Common.MLogger.Error(e);
			}
			return PublicConstants.OSDDefaultColor;
		}
	}
}
