using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  /// <summary>
  /// View types.
  /// </summary>
  public enum ViewType
  {
    /// <summary>The thumbnails.</summary>
    Thumbnails = 1,

    /// <summary>The details.</summary>
    Details,

    /// <summary>The grid.</summary>
    Grid
  }

  /// <summary>
  /// Tumbnail view type.
  /// </summary>
  public enum ThumbnailViewType
  {
    /// <summary>The images.</summary>
    Images = 1,

    /// <summary>The projects.</summary>
    Projects,

    /// <summary>The saved documents.</summary>
    SavedDocuments,

    /// <summary>The tasks.</summary>
    Tasks,

    /// <summary>Small thumbnails.</summary>
    Small,

    /// <summary>High-quality thumbnails.</summary>
    HighQuality
  }

  /// <summary>
  /// Class, that represents the Page Browser control.
  /// </summary>
  public partial class PageBrowser : UserControl, IDialogControl, ILocalizable
  {
    /// <summary>
    /// The scroll provider.
    /// </summary>
    private System.Windows.Automation.Provider.IScrollProvider scrollProvider;

    /// <summary>
    /// Item opening event handler.
    /// </summary>
    /// <param name="page">
    /// The selected element.
    /// </param>
    /// <param name="documentID">
    /// The document ID.
    /// </param>
    public delegate void OnItemOpen(PrintTreeNode page, Guid documentID);

    /// <summary>
    /// Item opening event handler.
    /// </summary>
    private OnItemOpen onItemOpen;

    /// <summary>
    /// The ImageTargetDelegate
    /// </summary>
    /// <param name="trvItem">The Treeviewitem</param>
    /// <param name="needNodes">if set to <c>true</c> [need nodes].</param>
    /// <param name="treeView">The tree view.</param>
    public delegate void ImageTreeViewExpand(TreeViewItem trvItem, bool needNodes, TreeViewControl treeView);

    /// <summary>
    /// The itemtarget delegate
    /// </summary>
    private ImageTreeViewExpand imageTreeViewExpand;
    
    /// <summary>
    /// The image source updated.
    /// </summary>
    /// <param name="trvItem">The TreeViewItem </param>
    /// <param name="treeView">Treeview</param>
    public delegate void ImageTreeViewItemRefresh(TreeViewItem trvItem, TreeViewControl treeView);

    /// <summary>
    /// Variable for refresh event
    /// </summary>
    private ImageTreeViewItemRefresh imageTreeViewItemRefresh;

    /// <summary>
    /// Meta data request handler.
    /// </summary>
    /// <param name="node">The node.</param>
    public delegate void OnMetaRequested(PrintTreeNode node);

    /// <summary>
    /// The onMetaRequested
    /// </summary>
    private OnMetaRequested onMetaRequested;

    /// <summary>
    /// Close Handler
    /// </summary>
    private CloseHandler onClosing;

    /// <summary>
    /// Initializes a new instance of the <see cref="PageBrowser"/> class.
    /// </summary>
    public PageBrowser()
    {
      // This constructor adds no skin resources and no tree view handlers, and AppType keeps its
      // default value.
      this.InitializeComponent();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PageBrowser"/> class.
    /// </summary>
    /// <param name="appType">Type of the app.</param>
    public PageBrowser(PrintApplicationType appType)
    {
      // Skin resources are added before InitializeComponent so they already exist when the markup
      // is loaded. Resources.Add throws on a duplicate key, so this runs once per instance.
      this.InsertSkinStyles();
      
      // AppType must be set before SetLanguage, because Localization picks its table by AppType.
      this.AppType = appType;

      // Required to initialize variables
      this.InitializeComponent();

      // The tree view only exists after InitializeComponent, so handlers are attached here.
      this.projectTreeView.ItemExpanded += this.ProjectTreeViewItemExpanded;

      this.projectTreeView.SelecteNodeChanged += this.ProjectTreeViewSelectNode;

      this.projectTreeView.SizeChanged += this.ProjectTreeViewSizeChanged;

      this.projectTreeView.ItemAdded += this.ProjectTreeViewItemAdded;

      this.projectTreeView.ItemRefreshed += this.ProjectTreeViewItemRefreshed;

      // Set loading styles
      this.SetStyles();

      // Set language
      this.SetLanguage();

      // Show loading...
      this.StartRefresh();
     }

    /// <summary>
    /// Opens the item.
    /// </summary>
    public event OnItemOpen OpenItem
    {
      // This is a lock-free add. If another thread replaced the field between the read and the
      // exchange, CompareExchange returns a different delegate and the loop rebuilds from the new
      // value. Delegate.Combine with a null field returns just the new handler. The other events
      // below use the same pattern.
      add
      {
        OnItemOpen handler;
        OnItemOpen newHandler;
        do
        {
          handler = this.onItemOpen;
          newHandler = (OnItemOpen)Delegate.Combine(handler, value);
        }
        while (System.Threading.Interlocked.CompareExchange(ref this.onItemOpen, newHandler, handler) != handler);
      }

      // Delegate.Remove drops the last matching occurrence and returns the list unchanged if the
      // handler is absent. Removing the only handler leaves the field null, which the raise sites
      // check for.
      remove
      {
        OnItemOpen handler;
        OnItemOpen newHandler;
        do
        {
          handler = this.onItemOpen;
          newHandler = (OnItemOpen)Delegate.Remove(handler, value);
        }
        while (System.Threading.Interlocked.CompareExchange(ref this.onItemOpen, newHandler, handler) != handler);
      }
    }

    /// <summary>
    /// Gets or sets TreeView item click delegate.
    /// </summary>
    public event ImageTreeViewExpand TreeViewItemExpanded
    {
      add
      {
        ImageTreeViewExpand handler;
        ImageTreeViewExpand newHandler;
        do
        {
          handler = this.imageTreeViewExpand;
          newHandler = (ImageTreeViewExpand)Delegate.Combine(handler, value);
        } 
        while (System.Threading.Interlocked.CompareExchange(ref this.imageTreeViewExpand, newHandler, handler) != handler);
      }

      remove
      {
        ImageTreeViewExpand handler;
        ImageTreeViewExpand newHandler;
        do
        {
          handler = this.imageTreeViewExpand;
          newHandler = (ImageTreeViewExpand)Delegate.Remove(handler, value);
        } 
        while (System.Threading.Interlocked.CompareExchange(ref this.imageTreeViewExpand, newHandler, handler) != handler);
      }
    }

    /// <summary>
    /// Gets or sets source of the updated image.
    /// </summary>
    public event ImageTreeViewItemRefresh TreeViewItemRefreshed
    {
      add
      {
        ImageTreeViewItemRefresh handler;
        ImageTreeViewItemRefresh newHandler;
        do
        {
          handler = this.imageTreeViewItemRefresh;
          newHandler = (ImageTreeViewItemRefresh)Delegate.Combine(handler, value);
        }
        while (System.Threading.Interlocked.CompareExchange(ref this.imageTreeViewItemRefresh, newHandler, handler) != handler);
      }

      remove
      {
        ImageTreeViewItemRefresh handler;
        ImageTreeViewItemRefresh newHandler;
        do
        {
          handler = this.imageTreeViewItemRefresh;
          newHandler = (ImageTreeViewItemRefresh)Delegate.Remove(handler, value);
        }
        while (System.Threading.Interlocked.CompareExchange(ref this.imageTreeViewItemRefresh, newHandler, handler) != handler);
      }
    }

    /// <summary>
    /// Occurs when [on meta requested].
    /// </summary>
    public event OnMetaRequested MetaRequested
    {
      add
      {
        OnMetaRequested handler;
        OnMetaRequested newHandler;
        do
        {
          handler = this.onMetaRequested;
          newHandler = (OnMetaRequested)Delegate.Combine(handler, value);
        }
        while (System.Threading.Interlocked.CompareExchange(ref this.onMetaRequested, newHandler, handler) != handler);
      }

      remove
      {
        OnMetaRequested handler;
        OnMetaRequested newHandler;
        do
        {
          handler = this.onMetaRequested;
          newHandler = (OnMetaRequested)Delegate.Remove(handler, value);
        }
        while (System.Threading.Interlocked.CompareExchange(ref this.onMetaRequested, newHandler, handler) != handler);
      }
    }

    /// <summary>
    /// Occurs when [on closing].
    /// </summary>
    public event CloseHandler OnClosing
    {
      add
      {
        CloseHandler handler;
        CloseHandler newHandler;
        do
        {
          handler = this.onClosing;
          newHandler = (CloseHandler)Delegate.Combine(handler, value);
        }
        while (System.Threading.Interlocked.CompareExchange(ref this.onClosing, newHandler, handler) != handler);
      }

      remove
      {
        CloseHandler handler;
        CloseHandler newHandler;
        do
        {
          handler = this.onClosing;
          newHandler = (CloseHandler)Delegate.Remove(handler, value);
        }
        while (System.Threading.Interlocked.CompareExchange(ref this.onClosing, newHandler, handler) != handler);
      }
    }

    /// <summary>
    /// Gets or sets the parent control.
    /// </summary>
    public UserControl ParentControl { get; set; }

    /// <summary>
    /// Gets or sets the type of the app.
    /// </summary>
    /// <value>The type of the app.</value>
    public PrintApplicationType AppType { get; set; }

    /// <summary>
    /// Gets the localization.
    /// </summary>
    /// <value>Localization.</value>
    public Dictionary<string, string> Localization
    {
      get
      {
        // RootVisual must implement ILocalizableRoot or this cast throws. The property returns
        // null when no table exists for AppType, and indexing that null throws.
        var localizableRoot = (ILocalizableRoot)Application.Current.RootVisual;
        if (localizableRoot.Localizations.ContainsKey(this.AppType))
        {
          return localizableRoot.Localizations[this.AppType];
        }

        return null;
      }
    }

    /// <summary>
    /// Gets the selected node.
    /// </summary>
    /// <value>The selected node.</value>
    public PrintTreeNode SelectedNode
    {
      get
      {
        return this.projectTreeView.SelectedNode;
      }
    }

    /// <summary>
    /// Gets or sets the content language.
    /// </summary>
    /// <value>The content language.</value>
    public string ContentLanguage { get; set; }

    /// <summary>
    /// Closes this instance.
    /// </summary>
    public void Close()
    {
      if (this.onClosing != null)
      {
        this.onClosing();
      }
    }

    /// <summary>
    /// Called when enter is pressed in a dialog.
    /// </summary>
    public void OnEnter()
    {
      // Enter only opens when the details panel is visible, which happens only after a Page node
      // is selected. The null arguments are unused by the handler.
      if (this.stkPageDetails.Visibility == Visibility.Visible)
      {
        this.BtnOpenPageClick(null, null);
      }
    }

    /// <summary>
    /// Loads the page details.
    /// </summary>
    /// <param name="tree">The image sources.</param>
    public void BuildTree(PrintTree tree)
    {
      this.projectTreeView.BuildTree(tree, null);
      // Ends the loading overlay started in the constructor.
      this.CloseRefresh();
    }

    /// <summary>
    /// Selects the tree view item.
    /// </summary>
    /// <param name="itemToSelect">The item to select.</param>
    /// <param name="search">if set to <c>true</c> [search].</param>
    public void SelectTreeViewItem(Guid itemToSelect, bool search)
    {
      this.projectTreeView.SelectItem(itemToSelect, search);
    }

    /// <summary>
    /// Loads the page meta.
    /// </summary>
    /// <param name="item">The page.</param>
    public void LoadMeta(PrintTreeNode item)
    {
      this.cncPageDesc.Content = item;
      // Ends the overlay started when the metadata was requested.
      this.CloseRefresh();
    }

    /// <summary>
    /// Sets the language.
    /// </summary> 
    private void SetLanguage()
    {
      // The refresh title and button keys are required, and a missing key throws
      // KeyNotFoundException. The open-button text is optional and keeps its markup value when
      // absent.
      this.txtLoading.Text = this.Localization["/Dialogs/Refresh/Title"];
      ToolTipService.SetToolTip(this.btnRefresh, this.Localization["/Buttons/Refresh"]);
      if (this.Localization.ContainsKey("/Buttons/Open"))
      {
        this.txtOpenPageButtonText.Text = this.Localization["/Buttons/Open"];
      }
    }

    /// <summary>
    /// Insert skin specific styles in resources
    /// </summary>
    private void InsertSkinStyles()
    {
      this.Resources.Add("ListViewItemStyle", SkinManager.UserSkin["ListViewItemStyle"]);

      // The skin entry must be a Color, or this cast throws.
      this.Resources.Add("ShadowEffectC", (Color)SkinManager.UserSkin["ShadowEffectColor"]);

      this.Resources.Add("TextBlockMetaS", SkinManager.UserSkin["TextBlockMetaStyle"]);
      this.Resources.Add("TextBlockS", SkinManager.UserSkin["TextBlockStyle"]);
      this.Resources.Add("ImgBorderBrush", SkinManager.UserSkin["ControlItemHoverSelectedColor"]);
    }

    /// <summary>
    /// Handles the SizeChanged event of the ProjectTreeView_SizeChanged control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
    private void ProjectTreeViewSizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Sets the border to the width the tree leaves free, for example 800 - 300 = 500. This is
      // skipped when the tree is wider than the control, so the width is never negative.
      if (this.ActualWidth >= this.projectTreeView.ActualWidth)
      {
        this.brdBorder.Width = this.ActualWidth - this.projectTreeView.ActualWidth;
      }
    }

    /// <summary>
    /// Handles TreeViewItem expanded.
    /// </summary>
    /// <param name="trvItem">Tree view item that was expanded.</param>
    /// <param name="needNodes">if set to <c>true</c> [need nodes].</param>
    private void ProjectTreeViewItemExpanded(TreeViewItem trvItem, bool needNodes)
    {
      // When children are needed, loading is delegated to TreeViewItemExpanded subscribers.
      // Otherwise a selected item is run through selection again.
      if (needNodes)
      {
        if (this.imageTreeViewExpand != null)
        {
          this.imageTreeViewExpand(trvItem, true, this.projectTreeView);
        }
      }
      else
      {
        if (trvItem.IsSelected)
        {
          ProjectTreeViewSelectNode(trvItem, false);
        }
      }
    }

    /// <summary>
    /// Removes hidden items from the tree.
    /// </summary>
    /// <param name="trvItem">The TreeViewItem that was added.</param>
    private void ProjectTreeViewItemAdded(TreeViewItem trvItem)
    {
      // If it holds data node that should be hidden then remove it from the tree
      var printTreeNode = (PrintTreeNode)trvItem.Tag;
      // Empty and Book nodes are removed as soon as they are added, so they never show in the
      // tree. Tag must hold a PrintTreeNode, because the cast throws otherwise.
      if (printTreeNode.NodeType == TreeNodeType.Empty
        || printTreeNode.NodeType == TreeNodeType.Book)
      {
        this.projectTreeView.Items.Remove(this.projectTreeView.GetItem(((BasePrintItem)trvItem.Tag).ID));
      }
    }

    private void ProjectTreeViewItemRefreshed(TreeViewItem trvItem)
    {
      if (this.imageTreeViewItemRefresh != null)
      {
        this.imageTreeViewItemRefresh(trvItem, this.projectTreeView);
      }
    }

    /// <summary>
    /// Handles TreeViewItem click.
    /// </summary>
    /// <param name="sender">The TreeViewItem </param>
    /// <param name="search">if set to <c>true</c> [search].</param>
    private void ProjectTreeViewSelectNode(TreeViewItem sender, bool search)
    {
      // if node is collapsed and has children, expand node and return
      if (!sender.IsExpanded && sender.HasItems)
      {
        // A collapsed node with children only expands on this click. The details or gallery update
        // on a later click, once the node is expanded or has no children.
        sender.IsExpanded = true;
      }
      else
      {
        // Page nodes switch to the details panel. Every other node type shows its children in the
        // gallery.
        if (this.projectTreeView.SelectedNode.NodeType == TreeNodeType.Page)
        {
          this.stkPageDetails.Visibility = Visibility.Visible;
          this.itcMainContainer.Visibility = Visibility.Collapsed;
          if (this.projectTreeView.SelectedNode.NodeType == TreeNodeType.Page)
          {
            this.cncPageDesc.Style = this.Resources["cctPage"] as Style;
            // The overlay started here stays until LoadMeta is called with the requested metadata.
            this.StartRefresh();
            if (this.onMetaRequested != null)
            {
              this.onMetaRequested(this.projectTreeView.SelectedNode);
            }
          }
          else
          {
            this.cncPageDesc.Style = this.Resources["cctDocument"] as Style;
            this.cncPageDesc.Content = this.projectTreeView.SelectedNode;
          }
        }
        else
        {
          this.stkPageDetails.Visibility = Visibility.Collapsed;
          this.itcMainContainer.Visibility = Visibility.Visible;
          // Rebind controls
          this.itcMainContainer.ItemsSource = this.projectTreeView.SelectedNode.ChildNodes;
        }
      }
    }

    /// <summary>
    /// Refreshes the selected item.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    private void BtnRefreshClick(object sender, RoutedEventArgs e)
    {
      // Does nothing when no node is selected.
      if (this.projectTreeView.SelectedNode != null)
      {
        this.projectTreeView.RefreshItem(this.projectTreeView.SelectedNode.ID);
      }
    }

    /// <summary>
    /// Starts the refresh.
    /// </summary>
    private void StartRefresh()
    {
      // Dims the whole control and blocks input until CloseRefresh is called. The calls do not
      // nest, so a single CloseRefresh ends any number of StartRefresh calls.
      this.IsHitTestVisible = false;
      this.Opacity = 0.1;
      this.txtLoading.Visibility = Visibility.Visible;
      this.txtLoading.Opacity = 1;
      this.txtLoading.IsHitTestVisible = true;
    }

    /// <summary>
    /// Closes the refresh.
    /// </summary>
    private void CloseRefresh()
    {
      // The loading text's opacity and hit testing are not reset here, because StartRefresh sets
      // them again each time.
      this.IsHitTestVisible = true;
      this.Opacity = 1;
      this.txtLoading.Visibility = Visibility.Collapsed;
    }
    
    /// <summary>
    /// Handles the ImageFailed event of the image control.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.ExceptionRoutedEventArgs"/> instance containing the event data.</param>
    private void ImageImageFailed(object sender, ExceptionRoutedEventArgs e)
    {
      if (sender is Image)
      {
        (sender as Image).Source = new BitmapImage(new Uri(SkinManager.Icons["NoPreview"].ToString(), UriKind.RelativeOrAbsolute));

        // The button is disabled only when the image sits in a StackPanel inside a Grid inside a
        // Button. This keeps an item without a preview from being clicked. Any other nesting keeps
        // only the placeholder icon.
        if ((sender as Image).Parent is StackPanel
              && ((sender as Image).Parent as StackPanel).Parent is Grid
              && (((sender as Image).Parent as StackPanel).Parent as Grid).Parent is Button)
        {
          ((((sender as Image).Parent as StackPanel).Parent as Grid).Parent as Button).IsEnabled = false;
        }
      }
    }

    /// <summary>
    /// Scrolls item galleries vertically.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.Input.MouseWheelEventArgs"/> instance containing the event data.</param>
    private void ScrollViewerMouseWheel(object sender, MouseWheelEventArgs e)
    {
      // The scroll provider is built from the first ScrollViewer that raises this event and reused
      // for every later wheel event, whatever the sender. If no peer is created it stays null and
      // is tried again on the next event.
      if (this.scrollProvider == null)
      {
        var scrollPeer = (System.Windows.Automation.Peers.ScrollViewerAutomationPeer)System.Windows.Automation.Peers.FrameworkElementAutomationPeer.CreatePeerForElement((ScrollViewer)sender);
        if (scrollPeer != null)
        {
          this.scrollProvider = (System.Windows.Automation.Provider.IScrollProvider)scrollPeer.GetPattern(System.Windows.Automation.Peers.PatternInterface.Scroll);
        }
      }
      
      ScrollHelper.ScrollElement(this.scrollProvider, e);
      // Marks the wheel event handled so it does not bubble on to outer scroll containers.
      e.Handled = true;
    }

    /// <summary>
    /// Handles the Click event of the Item control.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    private void ItemClick(object sender, RoutedEventArgs e)
    {
      // The button's Tag must be a ProjectTreeNode. The item is selected in the tree by ID rather
      // than by changing the view directly.
      projectTreeView.SelectItem(((ProjectTreeNode)((Button)sender).Tag).ID, false);
    }

    /// <summary>
    /// Handles the Click event of the BtnOpen control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
    private void BtnOpenPageClick(object sender, RoutedEventArgs e)
    {
      // Only nodes with a master ID can be opened; otherwise a warning is shown and the dialog
      // stays open. The selected node must be a ProjectTreeNode or the cast throws. The dialog
      // closes before OpenItem is raised. If no Document ancestor is found, it closes without
      // raising OpenItem.
      if (((ProjectTreeNode)this.projectTreeView.SelectedNode).MasterID != Guid.Empty)
      {
        this.Close();
        if (this.onItemOpen != null)
        {
          var node = projectTreeView.FindSelectedNodeParentOfType(TreeNodeType.Document);
          if (node != null)
          {
            this.onItemOpen(this.projectTreeView.SelectedNode, node.ID);
          }
        }
      }
      else
      {
        MessageBoxControl.Show(
          Localization["/Captions/Warning"],
          Localization["/User Interface/Editor Control/No Document Master"],
          this, MessageBoxType.Warning, AppType);
      }
    }

    /// <summary>
    /// Handles the SizeChanged event of the UserControl control.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
    private void UserControlSizeChanged(object sender, SizeChangedEventArgs e)
    {
      // set treeview max width
      this.projectTreeView.MaxWidth = Math.Max(200, 0.7 * e.NewSize.Width);

      // MaxWidth above is the larger of 200 and 70% of the new width: 1000 gives 700, 250 gives
      // 200. The border takes the rest, and only when the result is non-negative: 1000 wide with a
      // 300 tree gives 700.
      if (e.NewSize.Width >= this.projectTreeView.ActualWidth)
      {
        this.brdBorder.Width = e.NewSize.Width - this.projectTreeView.ActualWidth;
      }
    }

    private void SetStyles()
    {
      // The "as Style" cast yields null when a skin entry is not a Style, which clears the style.
      this.brdMain.Style = SkinManager.UserSkin["RoundedContainerBorderStyle"] as Style;
      this.toolbarBorder.Style = SkinManager.UserSkin["RoundedHeaderBorderStyle"] as Style;
      this.toolbarBorderSecondColor.Style = SkinManager.UserSkin["RoundedHeaderSecondBorderStyle"] as Style;
      this.btnRefresh.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      this.btnOpenPage.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      this.itcMainScrollbar.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;
      this.txtLoading.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
    }
  }
}
