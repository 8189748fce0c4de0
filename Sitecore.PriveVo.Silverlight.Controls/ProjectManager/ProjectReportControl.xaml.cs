/*
 * Builds a report panel for one tree node, which shows the node's workflow progress and, per
 * report item, a header button with a preview image, name and path. Each header button has a
 * collapsed list of usage buttons below it, which the header click expands or collapses with
 * height and visibility animations. Clicking a usage button raises SnippetClick with the
 * PrintTreeNode stored in the button's Tag. Text and styles come from the root visual's
 * PrintExplorer localizations and the user skin, and both are applied in the constructor.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.Projects;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.Workflows;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls.ProjectManager
{
  public partial class ProjectReportControl : UserControl, ILocalizable, IDialogControl
  {
    /// <summary>
    /// Signature for SnippetClick; the argument is the usage node whose button was clicked.
    /// </summary>
    public delegate void OnSnippetClick(PrintTreeNode sender);

    /// <summary>
    /// Backing delegate for SnippetClick, replaced as a whole by the add and remove accessors and
    /// read by BtnUsageClick.
    /// </summary>
    private OnSnippetClick _snippetClick;
    private CloseHandler _onClosing;

    /// <summary>
    /// InitStyles and InitLanguage touch named XAML elements, so they must run after
    /// InitializeComponent has created them.
    /// </summary>
    public ProjectReportControl(PrintUser user)
    {
      InitializeComponent();
      InitStyles();
      InitLanguage();
      this.CurrentUser = user;
    }

    /// <summary>
    /// Combines the handler into a new delegate and publishes it with Interlocked.CompareExchange;
    /// if another thread changed the field in between, the loop retries from the value it saw, so
    /// no subscription is lost.
    /// </summary>
    public event OnSnippetClick SnippetClick
    {
      add
      {
        OnSnippetClick snippetClick;
        OnSnippetClick previousSnippetClick = _snippetClick;
        do
        {
          snippetClick = previousSnippetClick;
          OnSnippetClick newSnippetClick =
            (OnSnippetClick)Delegate.Combine(snippetClick, value);
          previousSnippetClick = System.Threading.Interlocked.CompareExchange<OnSnippetClick>(ref _snippetClick,
            newSnippetClick, snippetClick);
        } while ((object)previousSnippetClick != (object)snippetClick);

      }
      // Mirrors the add accessor with Delegate.Remove; removing a handler that was never added
      // leaves the delegate unchanged.
      remove
      {
        OnSnippetClick snippetClick;
        OnSnippetClick previousSnippetClick = _snippetClick;
        do
        {
          snippetClick = previousSnippetClick;
          OnSnippetClick newSnippetClick =
            (OnSnippetClick)Delegate.Remove(snippetClick, value);
          previousSnippetClick = System.Threading.Interlocked.CompareExchange<OnSnippetClick>(ref _snippetClick,
            newSnippetClick, snippetClick);
        } while ((object)previousSnippetClick != (object)snippetClick);

      }
    }

    /// <summary>
    /// Uses the same compare-and-swap retry loop as SnippetClick to keep concurrent subscriptions
    /// from overwriting each other.
    /// </summary>
    public event CloseHandler OnClosing
    {
      add
      {
        CloseHandler closing;
        CloseHandler previousClosing = _onClosing;
        do
        {
          closing = previousClosing;
          CloseHandler newClosing =
            (CloseHandler)Delegate.Combine(closing, value);
          previousClosing = System.Threading.Interlocked.CompareExchange<CloseHandler>(ref _onClosing,
            newClosing, closing);
        } while ((object)previousClosing != (object)closing);

      }
      remove
      {
        CloseHandler closing;
        CloseHandler previousClosing = _onClosing;
        do
        {
          closing = previousClosing;
          CloseHandler newClosing =
            (CloseHandler)Delegate.Remove(closing, value);
          previousClosing = System.Threading.Interlocked.CompareExchange<CloseHandler>(ref _onClosing,
            newClosing, closing);
        } while ((object)previousClosing != (object)closing);

      }
    }

    #region Public Properties

    /// <summary>
    /// Yields null when the root visual has no PrintExplorer entry. Callers index the result
    /// directly, so those localizations must be loaded before the control is built.
    /// </summary>
    public Dictionary<string, string> Localization
    {
      get
      {
        return ((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.PrintExplorer) ? ((ILocalizableRoot)Application.Current.RootVisual).Localizations[PrintApplicationType.PrintExplorer] : null;
      }
    }

    public UserControl ParentControl { get; set; }

    /// <summary>
    /// Gets or sets the current user.
    /// </summary>
    /// <value>The current user.</value>
    public PrintUser CurrentUser
    {
      get;
      set;
    }

    /// <summary>
    /// Set to true by InitProjectReport; nothing in this class resets it.
    /// </summary>
    public bool ReportLoaded { get; set; }

    #endregion
    #region Public Methods

    public void Close()
    {

    }

    public void OnEnter()
    {

    }

    /// <summary>
    /// Clears any previous report and builds one bordered two-row grid per item: the header button
    /// goes in row 0 and a collapsed usage list goes in row 1.
    /// </summary>
    public void InitProjectReport(List<PrintReportItem> list)
    {
      ReportLoaded = true;
      stkImages.Children.Clear();
      foreach (var item in list)
      {
        var itemBorder = new Border() { Style = SkinManager.UserSkin["RoundedBorderStyle"] as Style, HorizontalAlignment = HorizontalAlignment.Stretch, Margin = new Thickness(0, 5, 0, 0) };
        var itemContainer = new Grid();
        itemContainer.RowDefinitions.Add(new RowDefinition());
        itemContainer.RowDefinitions.Add(new RowDefinition());

        var headerControl = GetReportItemButton(item);
        itemContainer.Children.Add(headerControl);
        Grid.SetRow(headerControl, 0);

        // The name is "stkUsages" followed by the item ID, the same string BtnImageHeaderClick
        // forms from the header button's Tag to locate this panel.
        var usageContainer = new StackPanel() { Name = "stkUsages" + item.ID, Orientation = Orientation.Vertical, Visibility = Visibility.Collapsed };
        foreach (var usage in item.UsagesList)
        {
          usageContainer.Children.Add(GetReportItemUsageButton(usage));
        }
        itemContainer.Children.Add(usageContainer);
        Grid.SetRow(usageContainer, 1);

        itemBorder.Child = itemContainer;
        stkImages.Children.Add(itemBorder);
      }
    }

    /// <summary>
    /// Derives the progress from the current state's 1-based position in the workflow's state list.
    /// For example, with 4 states and the current one third, the position is 3 and the result is
    /// 50%. If the current state is the fourth and Final, the result is 100%; if it is the fourth
    /// but not Final, the result is 75%.
    /// </summary>
    public void InitReport(PrintTreeNode currentItem)
    {
      // Without a workflow or a current state, the progress box is hidden and the texts are left
      // as they were.
      if (currentItem.Workflow == null || currentItem.WorkflowState == null)
      {
        brdWorkflow.Visibility = Visibility.Collapsed;
        return;
      }

      double stateFactor = 0d;
      int count = 0;
      int workflowPostion = 1;

      // The position starts at 1 and grows by one for each state before the match. If no state
      // matches, it ends at count + 1.
      if (currentItem.Workflow.States != null)
      { count = currentItem.Workflow.States.Count; 
        foreach (var item in currentItem.Workflow.States)
        {
          if (item.ID == currentItem.WorkflowState.ID)
          {
              break;
          }

          workflowPostion++;
        }
      }

      // An unmatched state, or a null state list (count 0), fails this check, so the percentage
      // shows 0 and txtStateNum keeps its previous text.
      if (workflowPostion > 0 && workflowPostion <= count)
      {
        if (workflowPostion == count && currentItem.WorkflowState.Final)
        {
          stateFactor = 100d;
        }
        else 
        {
          stateFactor = (double)(workflowPostion - 1) / (double)count * 100;
        }

        // The localized pattern receives the position and count as format arguments 0 and 1.
        txtStateNum.Text = string.Format(Localization["/User Interface/Meta/Report/Progress Label"], workflowPostion, count);
      }

      // Shows at most two decimals and drops trailing zeros, so the second of 3 states gives
      // 33.33% and the first of any list gives 0%.
      txtPercent.Text = string.Format("{0:0.##}", stateFactor) + "%";
      txtState.Text = currentItem.WorkflowStateName;
    }

    #endregion
    #region Private Methods

    /// <summary>
    /// Attached to every header and usage image; it takes no action when an image fails to load.
    /// </summary>
    private static void ImageImageFailed(object sender, ExceptionRoutedEventArgs e)
    {
    }

    private void InitLanguage()
    {
      this.txtStateTitle.Text = Localization["/User Interface/Meta/Report/Workflow State"];
      this.txtPercentTitle.Text = Localization["/User Interface/Meta/Report/Percent"];
      this.txtProgressTitle.Text = Localization["/User Interface/Meta/Report/Progress"];
    }

    /// <summary>
    /// Each lookup uses an as-cast, so a skin entry that is missing or not a Style sets the
    /// element's Style to null.
    /// </summary>
    private void InitStyles()
    {
      this.txtPercent.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      this.txtPercentTitle.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      this.txtProgressTitle.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      this.txtState.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      this.txtStateNum.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      this.txtStateTitle.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      this.brdWorkflow.Style = SkinManager.UserSkin["WorkboxStyle"] as Style;
    }

    /// <summary>
    /// Lays out an 80-pixel image column beside a star-sized column for the name and path. The
    /// button's Tag holds the item ID so that the header click can find the matching usage panel.
    /// </summary>
    private Button GetReportItemButton(PrintReportItem repItem)
    {
      var btnInnerGr = new Grid();
      btnInnerGr.ColumnDefinitions.Add(new ColumnDefinition(){Width = new GridLength(80)});
      btnInnerGr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

      //echo images
      var imagePanel = new StackPanel(){ Orientation = Orientation.Horizontal, VerticalAlignment = VerticalAlignment.Top};
      var echo = new Image
      {
        Height = 60,
        Margin = new Thickness(5, 5, 10, 5),
        Stretch = Stretch.Uniform,
      };
      echo.ImageFailed += ImageImageFailed;

      // The converter turns the item ID into the image address, with 60 passed as its parameter,
      // the same value as the image height.
      BitmapImage image = new BitmapImage(new Uri(new ImageSourceConverter().Convert(repItem.ID, null, 60, null).ToString()));
      // Bypasses the image cache so each report load fetches the preview again, rather than
      // reusing an earlier bitmap with the same address.
      image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
      echo.Source = image;
      var dropShadow = new DropShadowEffect
      {
        Color = (Color)SkinManager.UserSkin["ShadowEffectColor"],
        ShadowDepth = 4,
        Direction = 320,
        BlurRadius = 4,
      };
      echo.Effect = dropShadow;

      imagePanel.Children.Add(echo);

      btnInnerGr.Children.Add(imagePanel);

      //echo infos
      var infoPanel = new StackPanel() { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Left, Orientation = Orientation.Vertical };
      //name
      var txtName = new TextBlock()
      {
        Text = repItem.Name,
        Style = SkinManager.UserSkin["TextBlockStyle"] as Style,
        FontWeight = FontWeights.Bold
      };
      infoPanel.Children.Add(txtName);
      
      //path
      var txtPath = new TextBlock()
      {
        Text = repItem.Path,
        Style = SkinManager.UserSkin["TextBlockMetaStyle"] as Style,
        Margin = new Thickness(0,5,0,0)
      };
      infoPanel.Children.Add(txtPath);

      //final echo button object
      btnInnerGr.Children.Add(infoPanel);
      Grid.SetColumn(infoPanel, 1);
      var btnItem = new Button()
      {
        Tag = repItem.ID,
        Style = SkinManager.UserSkin["ListViewItemStyle"] as Style,  
        HorizontalAlignment = HorizontalAlignment.Stretch,
        HorizontalContentAlignment = HorizontalAlignment.Left,
        Content = btnInnerGr
      };

      btnItem.Click += BtnImageHeaderClick;

      return btnItem;
    }

    /// <summary>
    /// Builds one 25-pixel-high row with the node's icon and UI name, with the folder path as a
    /// tooltip. The node itself is stored in Tag for BtnUsageClick.
    /// </summary>
    private Button GetReportItemUsageButton(PrintTreeNode usageItem)
    {
      var cntPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Stretch };
      var img = new Image()
      {
        Style = SkinManager.UserSkin["SmallIconHeightWidth"] as Style,
        Stretch = Stretch.Fill
      };
      img.ImageFailed += ImageImageFailed;
      // Binds the icon to the node through IconConverter with the parameter true, so the source is
      // produced by the converter rather than taken from a node property.
      img.SetBinding(Image.SourceProperty, new Binding { Converter = new IconConverter(), ConverterParameter = true, Source = usageItem });

      var txtName = new TextBlock()
      {
        Margin = new Thickness(5, 0, 0, 0),
        Text = usageItem.UIName,
        Style = SkinManager.UserSkin["TextBlockStyle"] as Style
      };

      cntPanel.Children.Add(img);
      cntPanel.Children.Add(txtName);

      var btnItem = new Button()
      {
        Tag = usageItem,
        Style = SkinManager.UserSkin["ListViewItemStyle"] as Style,
        HorizontalAlignment = HorizontalAlignment.Stretch,
        HorizontalContentAlignment = HorizontalAlignment.Left,
        Height = 25,
        Margin = new Thickness(5,0,0,0),
        Content = cntPanel
      };

      btnItem.Click += BtnUsageClick;
      ToolTipService.SetToolTip(btnItem, usageItem.FolderPath);
      return btnItem;
    }

    /// <summary>
    /// Passes the clicked button's Tag to the SnippetClick subscribers; if the Tag is not a
    /// PrintTreeNode, the as-cast passes null.
    /// </summary>
    private void BtnUsageClick(object sender, RoutedEventArgs e)
    {
      if (_snippetClick != null && sender is Button)
      {
        _snippetClick.Invoke((sender as Button).Tag as PrintTreeNode);
      } 
    }

    private void BtnImageHeaderClick(object sender, RoutedEventArgs e)
    {
      // Looks up the usage panel by the name built in InitProjectReport; if no panel is found, the
      // click does nothing.
      var stk = this.stkImages.FindName("stkUsages" + ((Button)sender).Tag) as StackPanel;
      if (stk != null)
      {
        // The panel's full height is estimated as 25 pixels per usage button. The animation time
        // is twice that height, clamped to 200–600 ms: 3 usages give 75 px and 200 ms, 10 give 250
        // px and 500 ms, and 20 give 600 ms.
        double stkHeight = stk.Children.Count * 25;
        double aniTime = Math.Min(Math.Max(200, stkHeight * 2), 600);

        //Show/Hide Usages
        if (stk.Visibility == Visibility.Collapsed)
        {
          var growAnimation = new DoubleAnimation { From = 0, To = stkHeight, Duration = new Duration(TimeSpan.FromMilliseconds(aniTime)) };
          var visibilityAnimation = new ObjectAnimationUsingKeyFrames { Duration = new Duration(TimeSpan.FromMilliseconds(0)) };
          var discreteObjectKeyFrame = new DiscreteObjectKeyFrame
          {
            KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0)),
            Value = "Visible"
          };
          visibilityAnimation.KeyFrames.Add(discreteObjectKeyFrame);

          // Visibility switches to Visible at time zero, before the height grows, so the panel is
          // shown while it expands.
          AnimationHelpers.BeginAnimation(stk, StackPanel.VisibilityProperty, visibilityAnimation);
          AnimationHelpers.BeginAnimation(stk, StackPanel.HeightProperty, growAnimation);
        }
        else
        {
          //animation
          var shrinkAnimation = new DoubleAnimation { From = stkHeight, To = 0, Duration = new Duration(TimeSpan.FromMilliseconds(aniTime)) };
          var visibilityAnimation = new ObjectAnimationUsingKeyFrames { Duration = new Duration(TimeSpan.FromMilliseconds(aniTime)) };
          var discreteObjectKeyFrame = new DiscreteObjectKeyFrame
          {
            KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(aniTime)),
            Value = "Collapsed"
          };
          visibilityAnimation.KeyFrames.Add(discreteObjectKeyFrame);

          // The height shrinks first, and Visibility changes to Collapsed only at the end of the
          // same duration, so the panel stays visible while it shrinks and ends in the Collapsed
          // state that the next click checks.
          AnimationHelpers.BeginAnimation(stk, StackPanel.HeightProperty, shrinkAnimation);
          AnimationHelpers.BeginAnimation(stk, StackPanel.VisibilityProperty, visibilityAnimation);
        }
      }
    }

    #endregion
  }
}
