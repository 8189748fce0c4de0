/*
 * A TabItem that applies an optional corner radius to its template's selected and unselected top
 * borders. It throws when the template lacks either border.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public class TemplatableTabItem : TabItem
  {
    /// <summary>
    /// When null, the template's own corner radii are kept.
    /// </summary>
    public CornerRadius? TabItemHeaderCornerRadius { get; set; }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      var tabItemSelectedBorder = GetTemplateChild("BorderTopSelected") as Border;
      var tabItemUnselectedBorder = GetTemplateChild("BorderTopUnselected") as Border;

      // Both border parts are required even if no radius is set.
      if (tabItemSelectedBorder != null && tabItemUnselectedBorder != null)
      {
        if (TabItemHeaderCornerRadius != null)
        {
          tabItemSelectedBorder.CornerRadius = TabItemHeaderCornerRadius.Value;
          tabItemUnselectedBorder.CornerRadius = TabItemHeaderCornerRadius.Value;
        }
      }
      else
      {
        throw new Exception("Elements 'BorderTopSelected' and 'BorderTopUnselected' doesn't exist in TabControl Template");
      }
    }
  }
}
