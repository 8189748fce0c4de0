/*
 * A workbox panel that shows an item's workflow name and state, and builds one button per workflow
 * command. A command button raises ExecuteCommand with InputeNodeID and the command stored in its
 * Tag. The start button raises WorkflowStart for the same item. Styles and the start icon come
 * from the user skin at construction, while InitLanguage must be called separately once AppType is
 * set. Text is only replaced for keys that exist in the table.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.Workflows;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public partial class WorkboxControl : UserControl, ILocalizable
  {
    public delegate void OnCommandCheck(Guid itemID, PrintWorkflowCommand command);

    public delegate void OnWorkflowStart(Guid itemID);

    public event OnCommandCheck ExecuteCommand;

    public event OnWorkflowStart WorkflowStart;

    #region Properties

    public Dictionary<string, string> Localization
    {
      get
      {
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(AppType))
          return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[AppType];
        return null;
      }
    }

    /// <summary>
    /// Identifies the item that the command and start events refer to; command clicks are ignored
    /// while it is Guid.Empty.
    /// </summary>
    public Guid InputeNodeID { get; set; }
    public PrintApplicationType AppType { get; set; }

    /// <summary>
    /// Guards against the text block being null, which returns an empty string and ignores writes.
    /// </summary>
    public string WorkFlow
    {
      get
      {
        if (txtWorkflow != null)
          return txtWorkflow.Text;
        return string.Empty;
      }

      set
      {
        if (txtWorkflow != null)
          txtWorkflow.Text = value;
      }
    }

    public string WorkFlowState
    {
      get
      {
        if (txtWorkflowState != null)
          return txtWorkflowState.Text;
        return string.Empty;
      }

      set
      {
        if (txtWorkflowState != null)
          txtWorkflowState.Text = value;
      }
    }

    #endregion

    #region Constructors

    public WorkboxControl()
    {
      InitializeComponent();
      InitStyles();
    }

    #endregion

    #region Public methods

    public void InitLanguage()
    {
      if (Localization.ContainsKey("/User Interface/Meta/Workflow State"))
        txtWorkflowStateTitle.Text = Localization["/User Interface/Meta/Workflow State"];
      if (Localization.ContainsKey("/User Interface/Meta/Workflow"))
        txtWorkflowTitle.Text = Localization["/User Interface/Meta/Workflow"];
      if (Localization.ContainsKey("/User Interface/Meta/Start"))
        txtStartButtonText.Text = Localization["/User Interface/Meta/Start"];
    }

    /// <summary>
    /// Lets the host show or hide the workflow-state panel.
    /// </summary>
    public void ChangeStkStateVisibility(Visibility visibility)
    {
      stkState.Visibility = visibility;
    }

    public void ChangeStkStartVisibility(Visibility visibility)
    {
      stkStart.Visibility = visibility;
    }

    /// <summary>
    /// Replaces all existing command buttons with new ones built from the list; a null or empty
    /// list just clears the panel.
    /// </summary>
    public void BuildWorkflowComands(List<PrintWorkflowCommand> toolBarItems)
    {
      stkCommands.Children.Clear();

      // Max button width or the actual width by (number of commands)
      var maxBtnWidth = toolBarItems != null && toolBarItems.Count > 0 ? Math.Max(80, Width / toolBarItems.Count - 20) : 0;

      if (toolBarItems != null)
        foreach (var tmpCommand in toolBarItems)
        {
          // Auto commands are skipped and get no button.
          if (tmpCommand.Auto)
            continue;
          // The command is kept in Tag so BtnItemClick can cast it back when the button is
          // clicked.
          var btnWorkflowCommand = new Button { Tag = tmpCommand, Style = SkinManager.UserSkin["CommandButton"] as Style };

          if (!string.IsNullOrEmpty(tmpCommand.Name))
            ToolTipService.SetToolTip(btnWorkflowCommand, tmpCommand.Name);

          // Only commands with an icon get visible content and an explicit width; others keep the
          // tooltip and default sizing.
          if (!string.IsNullOrEmpty(tmpCommand.Icon))
          {
            var tmpBi = new BitmapImage(new Uri(tmpCommand.Icon, UriKind.Relative));
            var tmpImg = new Image { Source = tmpBi, Style = SkinManager.UserSkin["SmallIconHeightWidth"] as Style, VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center };
            var tmpTb = new TextBlock { Text = tmpCommand.Name, Margin = new Thickness(5, 0, 0, 0), Style = SkinManager.UserSkin["TextBlockStyle"] as Style };
            var tmpStackPanel = new StackPanel { Orientation = Orientation.Horizontal };
            tmpStackPanel.Children.Add(tmpImg);
            tmpStackPanel.Children.Add(tmpTb);
            btnWorkflowCommand.Content = tmpStackPanel;
            // Sizes the button to the text width plus 32, capped at maxBtnWidth.
            btnWorkflowCommand.Width = Math.Min(maxBtnWidth, 32 + tmpTb.ActualWidth);
          }

          btnWorkflowCommand.Click += BtnItemClick;
          stkCommands.Children.Add(btnWorkflowCommand);
        }
    }

    private void BtnItemClick(object sender, RoutedEventArgs e)
    {
      var btn = sender as Button;
      if (ExecuteCommand != null && btn != null && btn.Tag != null && InputeNodeID != Guid.Empty)
        ExecuteCommand(InputeNodeID, (PrintWorkflowCommand)btn.Tag);
    }

    #endregion

    #region Private methods

    private void InitStyles()
    {
      mainBorder.Style = SkinManager.UserSkin["WorkboxStyle"] as Style;
      txtWorkflow.Style = SkinManager.UserSkin["TextBlockMetaStyle"] as Style;
      txtWorkflowTitle.Style = SkinManager.UserSkin["TextBlockMetaStyle"] as Style;
      txtWorkflowState.Style = SkinManager.UserSkin["TextBlockMetaStyle"] as Style;
      txtWorkflowStateTitle.Style = SkinManager.UserSkin["TextBlockMetaStyle"] as Style;
      btnStartWorkflow.Style = SkinManager.UserSkin["CommandButton"] as Style;
      // The Start icon is loaded from the skin's icon table as an absolute URI.
      imgStartButtonIcon.Source = new BitmapImage(new Uri(SkinManager.Icons["Start"].ToString(), UriKind.Absolute));
      imgStartButtonIcon.Style = SkinManager.UserSkin["SmallIconHeightWidth"] as Style;
      txtStartButtonText.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
    }

    #endregion

    #region Events

    private void BtnStartWorkflowClick(object sender, RoutedEventArgs e)
    {
      if (WorkflowStart != null)
        WorkflowStart(InputeNodeID);
    }

    /// <summary>
    /// If an image fails to load, its source is cleared so nothing broken is shown.
    /// </summary>
    private void ImageImageFailed(object sender, ExceptionRoutedEventArgs e)
    {
      ((Image)sender).Source = null;
    }

    #endregion
  }
}
