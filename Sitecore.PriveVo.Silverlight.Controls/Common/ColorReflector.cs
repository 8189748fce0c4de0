using System;
using System.Reflection;
using System.Windows.Media;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
	public class ColorReflector
	{
		public static Color GetThisColor(string colorString)
		{
			// Empty input, unknown names and failures all return transparent black (alpha 0).
			if (string.IsNullOrEmpty(colorString))
			{
				return Color.FromArgb(0, 0, 0, 0);
			}

			var typeCol = typeof(Colors);
			// Only the first letter is upper-cased, because the Colors property lookup is
			// case-sensitive. "red" finds Red, but "darkgray" still fails.
			if (Char.IsLetter(colorString[0]) && Char.IsLower(colorString[0]))
			{
				colorString = colorString.Substring(0, 1).ToUpperInvariant() + colorString.Substring(1);
			}
			var property = typeCol.GetProperty(colorString);
			if (property != null)
			{
				// Static property, so no target instance is passed.
				var color = typeCol.InvokeMember(colorString, BindingFlags.GetProperty, null, null, null);

				if (color != null)
				{
					return (Color)color;
				}

				return Color.FromArgb(0, 0, 0, 0);
			}

			return Color.FromArgb(0, 0, 0, 0);
		}

		/// <summary>
		/// Converts hexadecimal color values to its corresponding System.Windows.Media.Color value
		/// </summary>
		/// <param name="hex">a hexadecimal color value. Accepted formats: #RRGGBB, #AARRGGBB</param>
		/// <returns>A System.Windows.Media.Color value that represents the color</returns>
		public static Color HexColor(string hex)
		{
			if (string.IsNullOrEmpty(hex))
			{
				return Color.FromArgb(0, 0, 0, 0);
			}

			//If it is hex color - RrGgBb or AaRrGgBb
			if(hex.StartsWith("#"))
			{
				try
				{
					//remove the # at the front
					hex = hex.Replace("#", string.Empty);
					
					// Opaque unless an 8-character ARGB value supplies alpha.
					byte a = 255; //default value
					int start = 0;

					//handle ARGB strings (8 characters long)
					if (hex.Length == 8)
					{
						a = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
						start = 2;
					}

					//convert RGB characters to bytes
					byte r = byte.Parse(hex.Substring(start, 2), System.Globalization.NumberStyles.HexNumber);
					byte g = byte.Parse(hex.Substring(start + 2, 2), System.Globalization.NumberStyles.HexNumber);
					byte b = byte.Parse(hex.Substring(start + 4, 2), System.Globalization.NumberStyles.HexNumber);

					return Color.FromArgb(a, r, g, b);
				}
				catch (Exception)
				{
					return Color.FromArgb(0, 0, 0, 0);
				}
			}
			else //it is named color
			{
				return ColorReflector.GetThisColor(hex);
			}
		}
	}
}
