/*
 * Manages popup tool boxes inside one Grid. OpenPopup hooks a container's events, measures it,
 * adds a shadow, places it in the grid with a top-left margin, animates it open and records it
 * under its toggle button. Events raised by the container come back to the private handlers, which
 * keep moves and resizes inside the grid, toggle minimizing and set the z-order. Closing only
 * shrinks width and height to zero, so the container stays in the grid and the dictionary;
 * OpenHiddenPopup depends on this to reopen it at its last margin.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
using Sitecore.PriveVo.SkinManagement;

#endregion

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  public class ToolBoxManager
  {
    /// <summary>
    /// Nothing in this class removes entries, so a closed popup stays reachable for reopening.
    /// Dictionary.Add throws for an existing key, so a button must not go through OpenPopup twice.
    /// </summary>
    private readonly Dictionary<System.Windows.Controls.Primitives.ToggleButton, ToolBoxContainer> toolBoxesList =
      new Dictionary<System.Windows.Controls.Primitives.ToggleButton, ToolBoxContainer>();

    #region Constructors and Destructors

    /// <summary>
    /// Every popup is added to this grid, and the move and resize checks are bounded by its
    /// ActualWidth and ActualHeight.
    /// </summary>
    public ToolBoxManager(Grid uiWrapper)
    {
      UiWrapper = uiWrapper;
    }

    #endregion

    #region Properties

    public Grid UiWrapper { get; set; }

    #endregion

    #region Members

    /// <summary>
    /// With no position the popup is centred: a grid of 800x600 and a desired size of 300x200 give
    /// left (800-300)/2 = 250 and top (600-200)/2 = 200.
    /// </summary>
    public void OpenPopup(ToolBoxContainer controlContainer, Point? openPositionAccordingToUiWrapper = null)
    {
      controlContainer.MovePopup += ControlContainerMovePopup;
      controlContainer.MinimizePopup += ControlContainerMinimizePopup;
      controlContainer.SelectPopup += ControlContainerSelectPopup;
      controlContainer.ClosePopup += ControlContainerClosePopup;
      controlContainer.ResizePopup += ControlContainerResizePopup;

      #region Initialize The Control

      // Measuring with unlimited space yields the natural size, which is stored as the size every
      // later animation targets.
      var measureSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
      controlContainer.Measure(measureSize);
      controlContainer.DisplayHeight = controlContainer.DesiredSize.Height;
      controlContainer.DisplayWidth = controlContainer.DesiredSize.Width;

      #endregion

      #region Shadow Effect

      controlContainer.Effect = new DropShadowEffect
      {
        Color = (Color)SkinManager.UserSkin["ShadowEffectColor"],
        ShadowDepth = 4.0,
        Direction = 320.0,
        BlurRadius = 10.0
      };

      #endregion

      UiWrapper.Children.Add(controlContainer);

      // Left and top alignment make Margin.Left and Margin.Top act as x and y coordinates, which
      // all the move code relies on.
      controlContainer.HorizontalAlignment = HorizontalAlignment.Left;
      controlContainer.VerticalAlignment = VerticalAlignment.Top;

      double toolBoxLeft = (openPositionAccordingToUiWrapper.HasValue
        ? openPositionAccordingToUiWrapper.Value.X
        : (UiWrapper.ActualWidth - controlContainer.DisplayWidth) / 2.0);
      double toolBoxTop = (openPositionAccordingToUiWrapper.HasValue
        ? openPositionAccordingToUiWrapper.Value.Y
        : (UiWrapper.ActualHeight - controlContainer.DisplayHeight) / 2.0);

      AnimateOpening(controlContainer, toolBoxLeft, toolBoxTop);

      #region Add The clicked ToggleButton And the ToolBoxContainer To The List

      // A container without a ToolbarButton is not tracked, so closing, reopening, repositioning
      // and z-ordering by the other methods never reach it.
      if (controlContainer.ToolbarButton != null)
      {
        toolBoxesList.Add(controlContainer.ToolbarButton, controlContainer);
      }

      #endregion

      #region Select The Popup

      // This runs after AnimateOpening set a z-index of 1, and lifts the new popup to 10. It keeps
      // that value until a select or another opening resets every tracked popup.
      Canvas.SetZIndex(controlContainer, 10);

      #endregion
    }

    /// <summary>
    /// An unknown button is ignored. The container is only animated to zero size; its events stay
    /// hooked.
    /// </summary>
    public void ClosePopup(System.Windows.Controls.Primitives.ToggleButton toolBarSender)
    {
      if (toolBoxesList.ContainsKey(toolBarSender))
      {
        AnimateClosing(toolBoxesList[toolBarSender]);
      }
    }

    /// <summary>
    /// Only clears IsChecked on each button and starts no closing animation itself.
    /// </summary>
    public void CloseAllPopups()
    {
      foreach (var kvp in toolBoxesList)
      {
        kvp.Key.IsChecked = false;
      }
    }

    /// <summary>
    /// Each container gets a new animation copying only From, To and the duration's TimeSpan.
    /// Duration.TimeSpan throws when the given duration has no time span, so the animation needs an
    /// explicit one.
    /// </summary>
    public void AnimateAllOpenPopups(DependencyProperty property, DoubleAnimation animation)
    {
      DoubleAnimation daOfWidth, daOfHeight;
      foreach (var kvp in toolBoxesList)
      {
        daOfHeight = new DoubleAnimation { From = animation.From, To = animation.To, Duration = new Duration(animation.Duration.TimeSpan) };
        daOfWidth = daOfHeight;
        AnimationHelpers.BeginAnimation(kvp.Value, property, daOfWidth);
      }
    }

    /// <summary>
    /// Reopens at the stored margin, growing to HeaderHeight instead of DisplayHeight if the popup
    /// was minimized.
    /// </summary>
    public void OpenHiddenPopup(System.Windows.Controls.Primitives.ToggleButton toolBarSender)
    {
      if (toolBoxesList.ContainsKey(toolBarSender))
      {
        AnimateOpening(toolBoxesList[toolBarSender], toolBoxesList[toolBarSender].Margin.Left,
                       toolBoxesList[toolBarSender].Margin.Top);
      }
    }

    /// <summary>
    /// Returns true for any tracked button, whether its popup is currently shown or shrunk.
    /// </summary>
    public bool CheckForHiddenToolbox(System.Windows.Controls.Primitives.ToggleButton toolBarSender)
    {
      return toolBoxesList.ContainsKey(toolBarSender);
    }

    /// <summary>
    /// Shifts every tracked popup by the same offset, without the bounds checks that a single move
    /// applies.
    /// </summary>
    public void RepositionAllPopups(double horizontalChange, double verticalChange)
    {
      foreach (var kvp in toolBoxesList)
      {
        kvp.Value.Margin = new Thickness(kvp.Value.Margin.Left + horizontalChange,
                                         kvp.Value.Margin.Top + verticalChange, 0, 0);
      }
    }

    /// <summary>
    /// Every tracked container must have a non-null Toolbox.
    /// </summary>
    public void ReconstructAllToolBoxes(ICore core)
    {
      foreach (var kvp in toolBoxesList)
      {
        kvp.Value.Toolbox.Reconstruct(core);
      }
    }

    #endregion

    #region EventHandler

    /// <summary>
    /// Height and width are handled separately. With Toolbox.DisplayHeight 200, minimum 150 and a
    /// change of -60, 140 is not above 150, so the height stays. With Height 300, Margin.Top 100, a
    /// change of 50 and a grid height of 500, 450 &lt; 500, so the height grows.
    /// </summary>
    private void ControlContainerResizePopup(ToolBoxContainer sender, double horizontalChange, double verticalChange)
    {
      if (sender.Toolbox.DisplayHeight + verticalChange > sender.Toolbox.DisplayMinHeight)
      {
        if (sender.Height + sender.Margin.Top + verticalChange < UiWrapper.ActualHeight)
        {
          sender.Toolbox.DisplayHeight += verticalChange;
          sender.Height = sender.DisplayHeight = sender.Height + verticalChange;
        }
      }

      if (sender.Toolbox.DisplayWidth + horizontalChange > sender.Toolbox.DisplayMinWidth)
      {
        if (sender.Width + sender.Margin.Left + horizontalChange < UiWrapper.ActualWidth)
        {
          sender.Toolbox.DisplayWidth += horizontalChange;
          sender.Width = sender.DisplayWidth = sender.Width + horizontalChange;
        }
      }
    }

    /// <summary>
    /// Unchecks the button but does not animate the popup closed here.
    /// </summary>
    private void ControlContainerClosePopup(
      System.Windows.Controls.Primitives.ToggleButton toggleButtonSender)
    {
      toggleButtonSender.IsChecked = false;
    }

    /// <summary>
    /// Resets each tracked popup to z-index 0, then raises the sender to 1.
    /// </summary>
    private void ControlContainerSelectPopup(ToolBoxContainer sender)
    {
      foreach (var kvp in toolBoxesList)
      {
        Canvas.SetZIndex(kvp.Value, 0);
      }
      Canvas.SetZIndex(sender, 1);
    }

    /// <summary>
    /// Toggles between HeaderHeight and DisplayHeight over 400 ms. The flag flips at once rather
    /// than when the animation ends.
    /// </summary>
    private void ControlContainerMinimizePopup(ToolBoxContainer sender)
    {
      DoubleAnimation doubleAnimationOfHeight;
      if (sender.Minimized)
      {
        doubleAnimationOfHeight = new DoubleAnimation
                                    {
                                      From = sender.HeaderHeight,
                                      To = sender.DisplayHeight,
                                      Duration = new Duration(TimeSpan.FromMilliseconds(400))
                                    };

        AnimationHelpers.BeginAnimation(sender, FrameworkElement.HeightProperty, doubleAnimationOfHeight);

        sender.Minimized = false;
      }
      else
      {
        doubleAnimationOfHeight = new DoubleAnimation
                                    {
                                      From = sender.DisplayHeight,
                                      To = sender.HeaderHeight,
                                      Duration = new Duration(TimeSpan.FromMilliseconds(400))
                                    };

        AnimationHelpers.BeginAnimation(sender, FrameworkElement.HeightProperty, doubleAnimationOfHeight);

        sender.Minimized = true;
      }
    }

    /// <summary>
    /// All four checks must pass or the whole move is dropped, including the other axis. With a
    /// grid width of 800, left 500, width 300 and a change of +10, 810 is not below 800, so nothing
    /// moves.
    /// </summary>
    private void ControlContainerMovePopup(ToolBoxContainer sender, double horizontalChange, double verticalChange)
    {
      if (sender.Margin.Left + sender.Width + horizontalChange < UiWrapper.ActualWidth)
      {
        if (sender.Margin.Top + sender.Height + verticalChange < UiWrapper.ActualHeight)
        {
          if (sender.Margin.Left + horizontalChange >= 0)
          {
            if (sender.Margin.Top + verticalChange >= 0)
            {
              sender.Margin = new Thickness(sender.Margin.Left + horizontalChange,
                sender.Margin.Top + verticalChange, 0, 0);
            }
          }
        }
      }
    }

    #endregion

    #region Private Members

    /// <summary>
    /// Sets the position first, then grows height and width from 0 over 400 ms.
    /// </summary>
    private void AnimateOpening(ToolBoxContainer toolBoxContainer, double x, double y)
    {
      //Positioning

      toolBoxContainer.Margin = new Thickness(x, y, 0, 0);

      //Opening Animation

      DoubleAnimation da = new DoubleAnimation
                                              {
                                                From = 0,
                                                To = toolBoxContainer.Minimized ? toolBoxContainer.HeaderHeight : toolBoxContainer.DisplayHeight,
                                                Duration = new Duration(TimeSpan.FromMilliseconds(400))
                                              };

      AnimationHelpers.BeginAnimation(toolBoxContainer, FrameworkElement.HeightProperty, da);

      da = new DoubleAnimation
           {
             From = 0,
             To = toolBoxContainer.DisplayWidth,
             Duration = new Duration(TimeSpan.FromMilliseconds(400))
           };

      AnimationHelpers.BeginAnimation(toolBoxContainer, FrameworkElement.WidthProperty, da);

      //Select the toolbox

      foreach (var kvp in toolBoxesList)
      {
        // The opened container is raised to 1 even when it is not tracked.
        Canvas.SetZIndex(kvp.Value, 0);
      }
      Canvas.SetZIndex(toolBoxContainer, 1);
    }

    /// <summary>
    /// Starts from the current rendered size. Minimized is left unchanged, so a reopened popup
    /// keeps its collapsed state.
    /// </summary>
    private void AnimateClosing(ToolBoxContainer toolBoxContainer)
    {
      DoubleAnimation da = new DoubleAnimation
      {
        From = toolBoxContainer.ActualHeight,
        To = 0,
        Duration = new Duration(TimeSpan.FromMilliseconds(400))
      };

      AnimationHelpers.BeginAnimation(toolBoxContainer, FrameworkElement.HeightProperty, da);

      da = new DoubleAnimation
      {
        From = toolBoxContainer.ActualWidth,
        To = 0,
        Duration = new Duration(TimeSpan.FromMilliseconds(400))
      };

      AnimationHelpers.BeginAnimation(toolBoxContainer, FrameworkElement.WidthProperty, da);
    }
    #endregion
  }
}
