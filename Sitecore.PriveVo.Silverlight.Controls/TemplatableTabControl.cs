using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  /// <summary>
  /// TabsMargin and TabHeaderStyle are read only when the template is applied. Later changes take
  /// effect on the next apply.
  /// </summary>
  public class TemplatableTabControl : TabControl
  {
    #region Properties

    public Thickness TabsMargin { get; set; }

    public Style TabHeaderStyle { get; set; }

    #endregion

    #region Public methods

    /// <summary>
    /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
    /// </summary>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      Border topBorder = GetTemplateChild("TemplateTopBorderSecondColor") as Border;
      TabPanel tabPanel = GetTemplateChild("TabPanelTop") as TabPanel;

      if (topBorder != null)
      {
        // A null style keeps the template's own border style.
        if (TabHeaderStyle != null)
        {
          topBorder.Style = TabHeaderStyle;
        }

        // The margin is applied only when the top border also exists. A missing tab panel is
        // tolerated, but a missing border throws.
        if (tabPanel != null)
        {
          tabPanel.Margin = TabsMargin;
        }
      }
      else
      {
        throw new Exception("Element 'TemplateTopBorder' doesn't exist in TabControl Template");
      }
    }

    #endregion
  }
}
