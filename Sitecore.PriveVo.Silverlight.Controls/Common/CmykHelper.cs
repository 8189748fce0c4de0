/*
 * Converts CMYK color text or byte values into an opaque RGB Color. The string form falls back to
 * the caller's default color on any format or parse error, including a null string.
 */
using System;
using System.Windows.Media;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
	public class CmykHelper
	{
		public static Color Convert(string cmyk, Color defaultColor)
		{
			try
			{
				// Accepts four tokens starting with c, m, y and k in that order. Tokens are split
				// on spaces or, failing that, on semicolons, and each number starts at the token's
				// third character.
				var cmykString = cmyk.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (cmykString.Length != 4 ||
				   cmykString[0].Substring(0, 1) != "c" || cmykString[1].Substring(0, 1) != "m" ||
				   cmykString[2].Substring(0, 1) != "y" || cmykString[3].Substring(0, 1) != "k")
				{
					cmykString = cmyk.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				}

				if (cmykString.Length != 4 ||
				   cmykString[0].Substring(0, 1) != "c" || cmykString[1].Substring(0, 1) != "m" ||
				   cmykString[2].Substring(0, 1) != "y" || cmykString[3].Substring(0, 1) != "k")
				{
					return defaultColor;
				}

				// A token shorter than three characters, or a value outside 0–255, throws and
				// lands in the catch, which returns the default.
				var cyan = byte.Parse(cmykString[0].Substring(2, cmykString[0].Length - 2));
				var magenta = byte.Parse(cmykString[1].Substring(2, cmykString[1].Length - 2));
				var yellow = byte.Parse(cmykString[2].Substring(2, cmykString[2].Length - 2));
				var key = byte.Parse(cmykString[3].Substring(2, cmykString[3].Length - 2));
				return Convert(cyan, magenta, yellow, key);
			}
			catch (Exception)
			{
				return defaultColor;
			}
		}

		/// <summary>
		/// Inputs are percentages, and K is folded into each channel before inverting. Example:
		/// c=50, m=0, y=0, k=20 gives c=0.6 and m=y=0.2, so RGB is 102, 204, 204.
		/// </summary>
		public static Color Convert(byte cyan, byte magenta, byte yellow, byte key)
		{
			double c = System.Convert.ToDouble(cyan) / 100;
			double m = System.Convert.ToDouble(magenta) / 100;
			double y = System.Convert.ToDouble(yellow) / 100;
			double k = System.Convert.ToDouble(key) / 100;

			//adjust
			c = c * (1 - k) + k;
			m = m * (1 - k) + k;
			y = y * (1 - k) + k;

			//to RGB
			var r = (1 - c) * 255;
			var g = (1 - m) * 255;
			var b = (1 - y) * 255;

			return Color.FromArgb(255, (byte)r, (byte)g, (byte)b);
		}
	}
}
