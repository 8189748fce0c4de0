/*
 * Numeric up-down control that colours its text box caret with the skin's text field colour once
 * its template is applied.
 */
using Sitecore.PriveVo.SkinManagement;
using System.Windows.Controls;
using System.Windows.Media;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public class NumericUpDownControl : NumericUpDown
  {
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      var textBox = GetTemplateChild("Text") as TextBox;
      if (textBox != null)
      {
        textBox.CaretBrush = new SolidColorBrush((Color)SkinManager.UserSkin["TextFieldColor"])
        {
          Opacity = 1
        };
      }
      else
      {
        // The template must contain a TextBox named Text; without it, applying the template fails.
        throw new System.Exception("Element 'Text' doesn't exist in NumericUpDown Template");
      }
    }
  }
}
