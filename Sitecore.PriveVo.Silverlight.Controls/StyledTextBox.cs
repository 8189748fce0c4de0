using System.Windows.Controls;
using System.Windows.Media;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  /// <summary>
  /// This class is needed since
  /// Silverlight theme engine behaviour is different than in Expression and VS
  /// Collor and some other properties defined in App resources are not overrided
  /// by the ones defined in Theme glue style.
  /// Write this control fix that problem when in design time!!!
  /// </summary>
  public class StyledTextBox : TextBox
  {
    public StyledTextBox()
    {
      // In the constructor IsReadOnly still holds its default, so the brush is set even when
      // read-only is applied later.
      if (!this.IsReadOnly)
      {
        // The skin resource "TextFieldColor" must be a Color, or the cast throws.
        this.CaretBrush = new SolidColorBrush((Color)SkinManager.UserSkin["TextFieldColor"])
                            {
                              Opacity = 1
                            };
      }
    }
  }
}
