/*
 * Maps a bool to Visible when true and to Collapsed when false; ConvertBack always returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Sitecore.PriveVo.Editor.Common
{
  public class PreviewImageButtonCheckedConverter: IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // A value that is not a boxed bool makes the cast throw.
      return ((bool)value) ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return null;
    }
  }
}
