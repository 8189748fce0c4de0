/*
 * A RadioButton for page selection that shows the template's ActiveRectangle when IsActivePage is
 * set and its NonEditableBorder when IsEditablePage is cleared. Values set before the template is
 * applied are kept in fields and pushed to the parts in OnApplyTemplate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Sitecore.PriveVo.Editor.Controls
{
  public class WebEditorPageRadioButton : RadioButton
  {
    private bool isActivePage; 

    public bool IsActivePage
    {
      get { return isActivePage; }
      set
      {
        isActivePage = value; 
        // The template parts are null until OnApplyTemplate runs, so until then the value is only
        // stored.
        if (activeRectangle != null)
        {
          activeRectangle.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }
      }
    }

    /// <summary>
    /// Defaults to true, so the non-editable border starts collapsed.
    /// </summary>
    private bool isEditablePage = true;

    public bool IsEditablePage
    {
      get { return isEditablePage; }
      set
      {
        isEditablePage = value;
        if (nonEditableBorder != null)
        {
          nonEditableBorder.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
        }
      }
    }

    private Rectangle activeRectangle;
    private Border nonEditableBorder;

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      activeRectangle = GetTemplateChild("ActiveRectangle") as Rectangle;
      nonEditableBorder = GetTemplateChild("NonEditableBorder") as Border;

      if (activeRectangle != null)
      {
        activeRectangle.Visibility = IsActivePage ? Visibility.Visible : Visibility.Collapsed;
      }
      else
      {
        // A template missing either part throws, and a missing ActiveRectangle throws before the
        // border's visibility is set.
        throw new Exception("Elements 'ActiveRectangle' doesn't exist in Custom Radio Button Template");
      }

      if (nonEditableBorder != null)
      {
        nonEditableBorder.Visibility = IsEditablePage ? Visibility.Collapsed : Visibility.Visible;
      }
      else
      {
        throw new Exception("Elements 'NonEditableBorder' doesn't exist in Custom Radio Button Template");
      }
    }
  }
}
