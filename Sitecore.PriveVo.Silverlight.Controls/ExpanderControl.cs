using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public class ExpanderControl : Expander
  {
    #region Members

    private ToggleButton expanderToggleButton;
    private string tooltip;
    /// <summary>
    /// Defaults to Visible, so the button shows unless SetExpanderButtonVisibility is called.
    /// </summary>
    private Visibility visibility;

    #endregion Members

    #region Constructors

    /// <summary>
    /// The expander starts out expanded.
    /// </summary>
    public ExpanderControl()
    {
      this.IsExpanded = true;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets or sets the height of the expanded.
    /// </summary>
    /// <value>The height of the expanded.</value>
    public double ExpandedHeight
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the height of the collapsed.
    /// </summary>
    /// <value>The height of the collapsed.</value>
    public double CollapsedHeight
    {
      get;
      set;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Sets the expander button tool tip.
    /// </summary>
    /// <param name="expanderTooltip">The expander tooltip.</param>
    public void SetExpanderButtonToolTip(string expanderTooltip)
    {
      // Stored so OnApplyTemplate can apply it if the template is not loaded yet. An empty value
      // is kept but never applied.
      tooltip = expanderTooltip;
      if (expanderToggleButton != null && !string.IsNullOrEmpty(expanderTooltip))
      {
        ToolTipService.SetToolTip(expanderToggleButton, expanderTooltip);
      }
    }

    /// <summary>
    /// Sets the expander button visibility.
    /// </summary>
    /// <param name="expanderButtonVisibility">The expander button visibility.</param>
    public void SetExpanderButtonVisibility(Visibility expanderButtonVisibility)
    {
      // Stored so OnApplyTemplate can apply it if the template is not loaded yet; applied right
      // away otherwise.
      visibility = expanderButtonVisibility;
      if (expanderToggleButton != null)
      {
        expanderToggleButton.Visibility = expanderButtonVisibility;
      }
    }

    /// <summary>
    /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
    /// </summary>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // The template must contain a ToggleButton named "ExpanderButton", or this throws.
      expanderToggleButton = GetTemplateChild("ExpanderButton") as ToggleButton;
      if (expanderToggleButton != null)
      {
        if (!string.IsNullOrEmpty(tooltip))
        {
          ToolTipService.SetToolTip(expanderToggleButton, tooltip);
        }
        expanderToggleButton.Visibility = visibility;
      }
      else
      {
        throw new Exception("Elements 'ExpanderButton' doesn't exist in TabControl Template");
      }

      // Needs the template to be applied, because it reads template parts.
      SetExpansionHeightAnimation();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// An ExpandedHeight of 0 leaves the template's animations untouched. Otherwise it rewrites the
    /// Height animations of the Expanded and Collapsed states. For example, CollapsedHeight 20 and
    /// ExpandedHeight 200 make Expanded animate from 20 to 200, and Collapsed from 200 to 20.
    /// </summary>
    private void SetExpansionHeightAnimation()
    {
      if (GetTemplateChild("expanderGrid") is Grid expandingGrid && ExpandedHeight != 0)
      {
        foreach (VisualStateGroup vsg in VisualStateManager.GetVisualStateGroups(expandingGrid))
        {
          if (vsg.Name.Equals("ExpansionStates"))
          {
            foreach (VisualState vs in vsg.States)
            {
              if (vs.Name.Equals("Expanded"))
              {
                foreach (Timeline timeLine in vs.Storyboard.Children)
                {
                  // Only animations whose target path is exactly "(UIElement.Height)" are changed.
                  if (timeLine is DoubleAnimation && Storyboard.GetTargetProperty(timeLine).Path.Equals("(UIElement.Height)"))
                  {
                    (timeLine as DoubleAnimation).From = CollapsedHeight;
                    (timeLine as DoubleAnimation).To = ExpandedHeight;
                  }
                }
              }
              if (vs.Name.Equals("Collapsed"))
              {
                foreach (Timeline timeLine in vs.Storyboard.Children)
                {
                  if (timeLine is DoubleAnimation && Storyboard.GetTargetProperty(timeLine).Path.Equals("(UIElement.Height)"))
                  {
                    (timeLine as DoubleAnimation).From = ExpandedHeight;
                    (timeLine as DoubleAnimation).To = CollapsedHeight;
                  }
                }
              }
            }
          }
        }
      }
    }

    #endregion
  }
}
