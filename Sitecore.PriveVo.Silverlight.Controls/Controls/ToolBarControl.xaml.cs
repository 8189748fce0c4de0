/*
 * Builds a Silverlight toolbar from a tree of PrintToolBarItem groups. Each top-level group's
 * child items go into an ItemsControl wrapped in two nested borders that draw skin-coloured
 * separators. A rich text editor toolbar can be appended once, and BuildToolBar adds it back after
 * each rebuild because the rebuild clears the panel first. Button clicks are forwarded through
 * ItemClick with the button's Tag as the command string. IsSmallSize should be set before
 * BuildToolBar, because the group heights and styles are chosen at build time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public partial class ToolBarControl
  {
    private bool isSmallSize;

    public ToolBarControl()
    {
      InitializeComponent();
    }

    public delegate void OnItemClick(string command);

    public event OnItemClick ItemClick;

    /// <summary>
    /// Holds the wrapped rich text toolbar once it is built. A non-null value blocks a second build
    /// and lets BuildToolBar append it again after clearing the panel.
    /// </summary>
    private Border richTextToolBarContainer;

    /// <summary>
    /// The getter always returns false. The setter acts only on true, so setting false does not
    /// restore the top borders.
    /// </summary>
    public bool RemoveTopBorders
    {
      get
      {
        return false;
      }

      set
      {
        if (value)
        {
          topBorder.BorderThickness = new Thickness(0);
          topBorderSecondColor.BorderThickness = new Thickness(0);
        }
      }
    }

    /// <summary>
    /// The getter always returns false. The setter collapses the expander button on true and shows
    /// it on false.
    /// </summary>
    public bool RemoveExpanderButton
    {
      get
      {
        return false;
      }

      set
      {
        ToolBarExpander.SetExpanderButtonVisibility(value ? Visibility.Collapsed : Visibility.Visible);
      }
    }

    /// <summary>
    /// Small size uses 39 for both the scroll minimum height and the expanded height, while normal
    /// size uses 75 and 80. Groups that are already built keep their heights until BuildToolBar
    /// runs again.
    /// </summary>
    public bool IsSmallSize
    {
      get
      {
        return isSmallSize;
      }
      set
      {
        isSmallSize = value;
        mainScroll.MinHeight = IsSmallSize ? 39 : 75;
        ToolBarExpander.ExpandedHeight = IsSmallSize ? 39 : 80;
      }
    }

    public RichTextEditor.RichTextEditorToolBar RichTextToolBar { get; private set; }

    public void BuildToolBar(PrintToolBarItem toolBarGroup)
    {
      // Clearing also removes the rich text container, which is added back at the end of this
      // method.
      stkMainContainer.Children.Clear();

      if (toolBarGroup != null && toolBarGroup.ChildItems != null)
      {
        var mainContainerStyle = IsSmallSize ? this.Resources["stlToolBarGroupSmall"] as Style : this.Resources["stlToolBarGroup"] as Style;
        double barHeight = IsSmallSize ? 31 : 64;
        double barTopMargin = IsSmallSize ? 4 : 8;

        // Each top-level child becomes one group whose buttons come from its own ChildItems. For
        // example, three groups get separators after the first two only.
        for (int i = 0; i < toolBarGroup.ChildItems.Count; i++)
        {
          var mainContainer = new ItemsControl
                                {
                                  Style = mainContainerStyle,
                                  ItemsSource = toolBarGroup.ChildItems[i].ChildItems
                                };

          // Both borders draw a 1-pixel right edge in different skin brushes, giving a two-tone
          // separator between groups.
          var idividualBorder = new Border
                                  {
                                    BorderThickness = new Thickness(0, 0, 1, 0),
                                    BorderBrush = (SkinManager.UserSkin["ControlBorderBrush"] as SolidColorBrush)
                                  };

          var individualContainer = new Border
                                      {
                                        Margin = new Thickness(0, barTopMargin, 0, barTopMargin),
                                        Height = barHeight,
                                        BorderThickness = new Thickness(0, 0, 1, 0),
                                        BorderBrush = (SkinManager.UserSkin["SeparatorSecondBorderBrush"] as SolidColorBrush)
                                      };

          // The last group gets no trailing separator.
          if (i == toolBarGroup.ChildItems.Count - 1)
          {
            idividualBorder.BorderThickness = new Thickness(0);
            individualContainer.BorderThickness = new Thickness(0);
          }

          idividualBorder.Child = mainContainer;
          individualContainer.Child = idividualBorder;
          stkMainContainer.Children.Add(individualContainer);
        }
      }

      if (richTextToolBarContainer != null)
      {
        stkMainContainer.Children.Add(richTextToolBarContainer);
      }
    }

    public void BuildRichTextEditorToolBar(PrintToolBarItem richTextToolBar, PrintApplicationType appType)
    {
      // Only the first call builds the toolbar. Later calls return at once and leave the first
      // toolbar in place.
      if (richTextToolBarContainer != null)
      {
        return;
      }

      var idividualBorder = new Border
                                 {
                                   BorderThickness = new Thickness(1, 0, 0, 0),
                                   BorderBrush = (SkinManager.UserSkin["ControlBorderBrush"] as SolidColorBrush)
                                 };

      // Uses the normal-size height of 64 and margins of 8 whatever IsSmallSize is. Its left-edge
      // borders put the separator before the rich text toolbar.
      var individualContainer = new Border
                                  {
                                    Margin = new Thickness(0, 8, 0, 8),
                                    Height = 64,
                                    BorderThickness = new Thickness(1, 0, 0, 0),
                                    BorderBrush = (SkinManager.UserSkin["SeparatorSecondBorderBrush"] as SolidColorBrush)
                                  };

      RichTextToolBar = new RichTextEditor.RichTextEditorToolBar
                          {
                            Name = "RichTextToolBar",
                            Width = 220,
                            Margin = new Thickness(10, 0, 10, 0)
                          };

      this.RichTextToolBar.BuildToolBar(richTextToolBar);

      idividualBorder.Child = this.RichTextToolBar;
      individualContainer.Child = idividualBorder;

      richTextToolBarContainer = individualContainer;
      stkMainContainer.Children.Add(richTextToolBarContainer);
    }

    private void BtnItemClick(object sender, RoutedEventArgs e)
    {
      // Ignores clicks from senders that are not a Button or from buttons without a Tag. The Tag's
      // ToString value becomes the command.
      if (ItemClick != null && sender != null && sender is Button && ((Button)sender).Tag != null)
      {
        ItemClick(((Button)sender).Tag.ToString());
      }
    }

    private void BtnItemLoaded(object sender, RoutedEventArgs e)
    {
      // Removes a tooltip whose text is empty, so no blank tooltip appears on hover.
      if (ToolTipService.GetToolTip((Button)sender) != null && String.IsNullOrEmpty(ToolTipService.GetToolTip((Button)sender).ToString()))
      {
        ToolTipService.SetToolTip((Button)sender, null);
      }
    }

    /// <summary>
    /// Clears the source of an image that fails to load.
    /// </summary>
    private void ImageImageFailed(object sender, ExceptionRoutedEventArgs e)
    {
      ((Image)sender).Source = null;
    }

    private void ToolBarExpanderExpanded(object sender, RoutedEventArgs e)
    {
      // In the expanded state the bottom borders show a 1-pixel top line, and collapsing removes
      // it again.
      if (bottomBorder != null)
      {
        bottomBorder.BorderThickness = new Thickness(0, 1, 0, 0);
      }

      if (bottomBorderSecondColor != null)
      {
        bottomBorderSecondColor.BorderThickness = new Thickness(0, 1, 0, 0);
      }
    }

    private void ToolBarExpanderCollapsed(object sender, RoutedEventArgs e)
    {
      if (bottomBorder != null)
      {
        bottomBorder.BorderThickness = new Thickness(0);
      }

      if (bottomBorderSecondColor != null)
      {
        bottomBorderSecondColor.BorderThickness = new Thickness(0);
      }
    }

    private void TxtTitleLoaded(object sender, RoutedEventArgs e)
    {
      var textBlock = (TextBlock)sender;
      // Unsubscribes first so the text is formatted only once, even if the block is loaded again.
      textBlock.Loaded -= TxtTitleLoaded;
      ButtonTextHelper.FormatToolbarText(textBlock);
    }
  }
}
