using System.Drawing;
using System.Globalization;

namespace Sitecore.PriveVo.PublishingEngine.Helpers
{
  /// <summary>
  /// Reads colours as the clients write them.
  /// </summary>
  public static class ColorConvertor
  {
    /// <summary>
    /// Reads "#RRGGBB" or "#AARRGGBB" (the "#" may be left out) or a colour's name; Color.Empty when
    /// the text is none of these.
    /// </summary>
    public static Color HexColor(string hex)
    {
      if (string.IsNullOrEmpty(hex))
      {
        return Color.Empty;
      }

      var digits = hex.TrimStart('#');
      int argb;
      if ((digits.Length == 6 || digits.Length == 8) && int.TryParse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
      {
        return Color.FromArgb(digits.Length == 6 ? unchecked((int)0xFF000000) | argb : argb);
      }

      var named = Color.FromName(hex);
      return named.IsKnownColor ? named : Color.Empty;
    }
  }
}
