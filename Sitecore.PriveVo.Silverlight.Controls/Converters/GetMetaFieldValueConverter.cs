/*
 * Turns a tree node's metadata into display text for bindings: the converter parameter picks one
 * meta entry by name and chooses whether its label or its value is shown.
 */
namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
  using System;
  using System.Globalization;
  using System.Linq;
  using System.Windows.Data;
  using Sitecore.PriveVo.Models.UI;

  public class GetMetaFieldValueConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null || !(value is PrintTreeNode) || parameter == null)
      {
        return string.Empty;
      }

      // Expected form is "flag,name": "true,Author" returns the Author entry's Value and
      // "false,Author" returns its DisplayName plus a colon; the flag must parse as a boolean.
      var parameters = parameter.ToString().Split(',');
      if (parameters.Length < 2)
      {
        return string.Empty;
      }

      var node = (PrintTreeNode)value;
      bool isValue = bool.Parse(parameters[0]);

      if (node.Meta != null)
      {
        // Names match ignoring case and the spaces around the name; a name with no entry gives an
        // empty string.
        var meta = node.Meta.SingleOrDefault(o => string.Compare(o.Name, parameters[1].Trim(), StringComparison.InvariantCultureIgnoreCase) == 0);

        if (meta == null)
        {
          return string.Empty;
        }

        if (!isValue)
        {
          return meta.DisplayName + ":";
        }

        return meta.Value;
      }

      return string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return string.Empty;
    }
  }
}
