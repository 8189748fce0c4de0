namespace Sitecore.PriveVo.Editor.ToolBoxes
{
	using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Automation.Peers;
  using System.Windows.Automation.Provider;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Input;
  using Models.Interfaces;
  using Models.UI;
  using Silverlight.Controls;
  using Silverlight.Controls.Common;
  using Silverlight.Controls.Common.WebEditor;
  using SkinManagement;
  using CoreItems;
  using DrawingItems;

  public partial class WebEditorStylesToolBox : UserControl, IToolBox, ILocalizable
  {
    #region Private members

    /// <summary>
    /// The scroll provider.
    /// </summary>
    /// <remarks>
    /// Need for mouse wheel scrolling on ListBoxItem elements.
    /// </remarks>
    private IScrollProvider scrollProvider;

    #endregion

    public WebEditorStylesToolBox()
    {
      // This constructor leaves Core null and applies no skin styles.
      InitializeComponent();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="WebEditorStylesToolBox"/> class.
    /// </summary>
    /// <param name="parentItem">The parent item.</param>
    /// <param name="core">The core.</param>
    public WebEditorStylesToolBox(PrintToolBarItem parentItem, ICore core)
    {
      // Skin resources are registered before InitializeComponent so the markup loaded there can
      // find them under these keys.
      Resources.Add("CButtonStyle", SkinManager.UserSkin["ColorsButton"]);
      Resources.Add("TextBlockS", SkinManager.UserSkin["TextBlockStyle"]);
      Resources.Add("ScrollViewerStyle", SkinManager.UserSkin["ScrollViewerStyle"]);

      Core = core;

      InitializeComponent();

      SetStyles();

      SetTabHeaders(parentItem);

      // Reconstruct fills and shows the tabs, so it must run after InitializeComponent has created
      // them and after the skin styles are applied.
      Reconstruct(Core);
    }

    #region ILocalizable Items

    public Dictionary<string, string> Localization
    {
      get
      {
        // Null when the root visual holds no localization for the core's AppType.
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(Core.AppType))
        {
          return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[Core.AppType];
        }

        return null;
      }
    }

    #endregion

    #region IToolBox Items

    /// <summary>
    /// Gets or sets the tool box container.
    /// </summary>
    /// <value>The tool box container.</value>
    public ToolBoxContainer ToolBoxContainer { get; set; }

    /// <summary>
    /// Gets or sets the toolbar button.
    /// </summary>
    /// <value>The toolbar button.</value>
    public ToggleButton ToolbarButton { get; set; }

    /// <summary>
    /// Gets or sets the core.
    /// </summary>
    /// <value>The core.</value>
    public ICore Core { get; set; }

    /// <summary>
    /// Gets or sets the height of the tool box display.
    /// </summary>
    /// <value>The height of the tool box display.</value>
    public double DisplayHeight
    {
      get { return Height; }
      set { Height = value; }
    }

    /// <summary>
    /// Gets or sets the width of the tool box display.
    /// </summary>
    /// <value>The width of the tool box display.</value>
    public double DisplayWidth
    {
      get { return Width; }
      set { Width = value; }
    }

    public double DisplayMinWidth
    {
      get { return MinWidth; }
    }

    public double DisplayMinHeight
    {
      get { return MinHeight; }
    }

    /// <summary>
    /// Builds the toolbar.
    /// </summary>
    /// <param name="toolbar">The toolbar.</param>
    public void BuildToolbar(PrintToolBarItem toolbar)
    {
    }

    /// <summary>
    /// Reconstructs the tool box using the specified core
    /// </summary>
    /// <param name="core">The core in which the tool box exists.</param>
    public void Reconstruct(ICore core)
    {
      // The core must be a WebEditorCore; the casts below throw otherwise.
      Core = core;

      // Construct tabs
      if (((WebEditorCore)core).DocumentParagraphStyles.Count > 0)
      {
        tabParStyles.Visibility = Visibility.Visible;
        itcParStylesContainer.ItemsSource = ((WebEditorCore)core).DocumentParagraphStyles.Values;
      }
      else
      {
        // Collapsing the tab leaves its previous ItemsSource in place.
        tabParStyles.Visibility = Visibility.Collapsed;
      }

      if (((WebEditorCore)core).DocumentCharacterStyles.Count > 0)
      {
        tabChrStyles.Visibility = Visibility.Visible;
        itcChrStylesContainer.ItemsSource = ((WebEditorCore)core).DocumentCharacterStyles.Values;
      }
      else
      {
        tabChrStyles.Visibility = Visibility.Collapsed;
      }

      SetSelectedTab();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Sets the selected tab.
    /// </summary>
    private void SetSelectedTab()
    {
      // Set selected tab
      switch (((WebEditorCore)Core).StylesToolboxSelectedDocumentStyle)
      {
        // The remembered choice lives on the core so it survives Reconstruct. "Table" and any
        // unknown value leave the current selection.
        case "Table":
          break;
        case "Paragraph":
          tbcMain.SelectedItem = tabParStyles;
          break;
        case "Character":
          tbcMain.SelectedItem = tabChrStyles;
          break;
      }

      // Falls back to the first visible tab when nothing is selected or the remembered tab is
      // collapsed. With no visible tab, the selection stays as it was.
      if (!(tbcMain.SelectedItem is TabItem) || ((TabItem)tbcMain.SelectedItem).Visibility == Visibility.Collapsed)
      {
        // Find first visible tab and set it as active
        foreach (TabItem item in tbcMain.Items)
        {
          if (item.Visibility == Visibility.Visible)
          {
            tbcMain.SelectedItem = item;
            return;
          }
        }
      }
    }

    /// <summary>
    /// Sets the skin styles of the tabs.
    /// </summary>
    private void SetStyles()
    {
      tbcMain.Style = SkinManager.UserSkin["TabControlStyle"] as Style;
      tabParStyles.Style = tabChrStyles.Style = SkinManager.UserSkin["TabItemStyle"] as Style;
    }

    /// <summary>
    /// Sets the tab headers.
    /// </summary>
    /// <param name="parentItem">The parent item.</param>
    private void SetTabHeaders(PrintToolBarItem parentItem)
    {
      // Without child items, the headers from the markup stay.
      if (parentItem.ChildItems == null)
      {
        return;
      }

      foreach (PrintToolBarItem item in parentItem.ChildItems)
      {
        switch (item.Command)
        {
          case "Table":
            break;
          case "Paragraph":
            tabParStyles.Header = item.Title;
            break;
          case "Character":
            tabChrStyles.Header = item.Title;
            break;
        }
      }
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// Handles the MouseWheel event of the scrollViewer control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Input.MouseWheelEventArgs"/> instance containing the event data.</param>
    private void ScrollViewerMouseWheel(object sender, MouseWheelEventArgs e)
    {
      // The scroll provider is built once, from the first sender that raises this event, and is
      // reused for later events from any sender. The cast requires the sender's automation peer to
      // be a ScrollViewerAutomationPeer.
      if (scrollProvider == null && sender is UIElement)
      {
        var peer = (ScrollViewerAutomationPeer)FrameworkElementAutomationPeer.CreatePeerForElement(sender as UIElement);
        if (peer != null)
        {
          scrollProvider = peer.GetPattern(PatternInterface.Scroll) as IScrollProvider;
        }
      }

      ScrollHelper.ScrollElement(scrollProvider, e);
    }

    /// <summary>
    /// Handles the Click event of the style control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
    private void StyleClick(object sender, RoutedEventArgs e)
    {
      // Applies only while the text tool is active, a text box is selected and the clicked
      // button's Tag carries a WebEditorTextStyle; otherwise the click does nothing.
      if (Core.SelectedTool == WebEditorSelectedTool.TextTool &&
          Core.SelectedItem is WebEditorTextBox &&
          ((Button)sender).Tag is WebEditorTextStyle)
      {
        ((WebEditorTextBox)Core.SelectedItem).ChangeTextSelectionStyle((WebEditorTextStyle)((Button)sender).Tag);
      }
    }

    private void TbcMainSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      var tabType = string.Empty;

      if (sender != null && ((TabControl)sender).SelectedItem != null)
      {
        // The tab name maps back to the string SetSelectedTab reads. An unknown name stores an
        // empty string, which SetSelectedTab ignores. This handler also runs when SetSelectedTab
        // changes the selection.
        switch (((TabItem)((TabControl)sender).SelectedItem).Name)
        {
          case "tabParStyles":
            tabType = "Paragraph";
            break;
          case "tabChrStyles":
            tabType = "Character";
            break;
          case "tabTabStyles":
            tabType = "Table";
            break;
        }

        ((WebEditorCore)Core).StylesToolboxSelectedDocumentStyle = tabType;
      }
    }

    #endregion
  }
}
