namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
  using System;
  using System.Globalization;
  using System.Windows.Data;
  using Sitecore.PriveVo.Models.UI;

  /// <summary>
  /// Checks the tool button of the tool the editor starts with, the selection tool.
  /// </summary>
  public class RadioCheckedConvertor : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      var item = value as PrintToolBarItem;
      // Only the item whose command is SelectToolBarMenu is checked. Null or a value that is not a
      // PrintToolBarItem gives false.
      return item != null && item.Command == "SelectToolBarMenu";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }
  }
}
