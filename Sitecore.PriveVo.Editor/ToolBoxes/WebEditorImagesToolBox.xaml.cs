/*
 * Shows a stock-image browser: a folder tree beside a list of image thumbnails for the selected
 * node, with a refresh button and a loading overlay. The core is asked for the image tree both on
 * construction and in Reconstruct. While waiting, StartRefresh dims the panel and blocks input.
 * Reconstruct then checks that the tree exists and matches the content language, rebuilds the tree
 * control only if its roots differ from those shown, and calls CloseRefresh. Child loading and
 * item refreshes are passed out through the two public events together with the tree control, and
 * clicking a thumbnail hands its image node to the core.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Editor.ToolBoxes
{
    public partial class WebEditorImagesToolBox : UserControl, IToolBox, ILocalizable
    {

        #region Events

        /// <summary>
        /// Raised only when an expanded item still needs its child nodes; the handler gets the tree
        /// control so it can fill that item.
        /// </summary>
        public delegate void ImageTreeViewExpand(TreeViewItem trvItem, bool needNodes, TreeViewControl treeView);

        public event ImageTreeViewExpand TreeViewItemExpanded;

        /// <summary>
        /// Raised when the tree control reports an item refresh, so subscribers can reload that
        /// item's content.
        /// </summary>
        public delegate void ImageTreeViewItemRefresh(TreeViewItem trvItem, TreeViewControl treeView);

        public event ImageTreeViewItemRefresh TreeViewItemRefreshed;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="WebEditorImagesToolBox"/> class.
        /// </summary>
        public WebEditorImagesToolBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebEditorImagesToolBox"/> class.
        /// </summary>
        /// <param name="core">The core.</param>
        public WebEditorImagesToolBox(ICore core)
        {
            // The skin resources are added before InitializeComponent so that resource references
            // to these keys in the markup can be found while it loads.
            this.InsertSkinStyles();
            this.Core = core;
            this.InitializeComponent();

            this.imageTreeView.ItemExpanded += this.ImageTreeViewItemExpanded;
            this.imageTreeView.SelecteNodeChanged += this.ImageTreeViewSelectNode;
            this.imageTreeView.SizeChanged += this.ImageTreeViewSizeChanged;
            this.imageTreeView.ItemAdded += this.ImageTreeView_ItemAdded;
            this.imageTreeView.ItemRefreshed += this.ImageTreeViewItemRefreshed;
            this.SetStyles();
            this.SetLanguage();
            // Nothing is selected yet, so Guid.Empty is sent as the node id; the overlay started
            // next stays up until Reconstruct gets a usable tree.
            Core.RequestStockImagesTree(this, Guid.Empty);
            this.StartRefresh();
            this.SizeChanged += new SizeChangedEventHandler(WebEditorImagesToolBoxSizeChanged);
        }

        #endregion

        #region Public Props

        public Dictionary<string, string> Localization
        {
            get
            {
                // Returns the string table for the core's application type from the root visual,
                // or null when none is registered; SetLanguage indexes the result directly, so
                // this must be present by construction time.
                if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(this.Core.AppType))
                {
                    return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[this.Core.AppType];
                }

                return null;
            }
        }

        /// <summary>
        /// Gets or sets the tool box container.
        /// </summary>
        /// <value>The tool box container.</value>
        public ToolBoxContainer ToolBoxContainer { get; set; }

        /// <summary>
        /// Gets or sets the toolbar button.
        /// </summary>
        /// <value>The toolbar button.</value>
        public System.Windows.Controls.Primitives.ToggleButton ToolbarButton { get; set; }

        /// <summary>
        /// Gets or sets the core.
        /// </summary>
        /// <value>The core.</value>
        public ICore Core { get; set; }

        #region width and height props

        public double DisplayHeight
        {
            get
            {
                return this.Height;
            }
            set
            {
                this.Height = value;
            }
        }

        public double DisplayWidth
        {
            get
            {
                return this.Width;
            }
            set
            {
                this.Width = value;
            }
        }

        public double DisplayMinWidth
        {
            get
            {
                return this.MinWidth;
            }
        }

        public double DisplayMinHeight
        {
            get
            {
                return this.MinHeight;
            }
        }

        #endregion

        #endregion

        #region Interface implementation

        /// <summary>
        /// Reconstructs the specified core.
        /// </summary>
        /// <param name="core">The core.</param>
        public void Reconstruct(ICore core)
        {
            this.Core = core;
            // The tree is requested again when it is missing, has no roots, or its first root's
            // language differs from GlobalVariables.ContentLanguage; only the first root's
            // language is checked. The id of the selected node is sent, or Guid.Empty when nothing
            // is selected.
            if (core.StockImagesTree == null || core.StockImagesTree.RootNodes == null || core.StockImagesTree.RootNodes.Count <= 0 ||
                core.StockImagesTree.RootNodes[0].Language != GlobalVariables.ContentLanguage)
            {
                Core.RequestStockImagesTree(this, (imageTreeView.SelectedNode != null ? (Guid?)imageTreeView.SelectedNode.ID : null) ?? Guid.Empty);
                this.StartRefresh();
            }
            else
            {
                // The tree control is rebuilt only when the roots differ, so a repeated
                // Reconstruct with the same tree leaves the current items and selection in place.
                if (!this.IsSameRootInTree(core.StockImagesTree))
                {
                    this.BuildTree(core.StockImagesTree);
                }

                this.CloseRefresh();
            }
        }

        /// <summary>
        /// Builds the toolbar.
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        public void BuildToolbar(PrintToolBarItem toolbar)
        {
        }

        #endregion

        #region Controls handled events

        /// <summary>
        /// True only when the control shows as many root items as the new tree has roots and each
        /// item's PrintTreeNode Tag matches the root at the same index in both ID and Language. A
        /// null root list or a count mismatch gives false; for example, two shown roots against
        /// three new roots forces a rebuild.
        /// </summary>
        private bool IsSameRootInTree(PrintTree newImagesTree)
        {
            if (newImagesTree.RootNodes != null && this.imageTreeView.Items.Count == newImagesTree.RootNodes.Count)
            {
                for (var i = 0; i < newImagesTree.RootNodes.Count; i++)
                {
                    if (((PrintTreeNode)((TreeViewItem)this.imageTreeView.Items[i]).Tag).ID != newImagesTree.RootNodes[i].ID ||
                        ((PrintTreeNode)((TreeViewItem)this.imageTreeView.Items[i]).Tag).Language != newImagesTree.RootNodes[i].Language)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        private void WebEditorImagesToolBoxSizeChanged(object sender, SizeChangedEventArgs e)
        {
          // The tree may take at most 70% of the toolbox width but never less than 200; for
          // example, a width of 500 gives 350, and a width of 250 gives 200. The border is then
          // sized to the width left over.
          imageTreeView.MaxWidth = Math.Max(200, 0.7 * e.NewSize.Width);
          // Skipped when the toolbox is narrower than the tree, which would make the border width
          // negative.
          if (e.NewSize.Width < imageTreeView.ActualWidth)
          {
            return;
          }
          this.brdBorder.Width = e.NewSize.Width - imageTreeView.ActualWidth;
        }

        private void SetLanguage()
        {
            this.txtLoading.Text = this.Localization["/Dialogs/Refresh/Title"];
            ToolTipService.SetToolTip(this.btnRefresh, this.Localization["/Buttons/Refresh"]);
        }

        private void SetStyles()
        {
            this.scrMainScroll.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;
            this.btnRefresh.Style = SkinManager.UserSkin["ToolBarButtonStyle"] as Style;
            this.imgRefresh.Style = SkinManager.UserSkin["SmallToolBarIconHeightWidth"] as Style;
            this.imgRefresh.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(SkinManager.Icons["Refresh"].ToString(), UriKind.RelativeOrAbsolute));
        }

        private void InsertSkinStyles()
        {
            this.Resources.Add("ListViewItemStyle", SkinManager.UserSkin["ListViewItemStyle"]);
            this.Resources.Add("ShadowEffectC", (Color)SkinManager.UserSkin["ShadowEffectColor"]);
            this.Resources.Add("TextBlockMetaS", SkinManager.UserSkin["TextBlockMetaStyle"]);
            this.Resources.Add("TextBlockS", SkinManager.UserSkin["TextBlockStyle"]);
        }

        /// <summary>
        /// With needNodes the request goes to subscribers so they can load the children. Otherwise,
        /// if the item is already selected, selection is run again so the thumbnail list follows
        /// it.
        /// </summary>
        private void ImageTreeViewItemExpanded(TreeViewItem trvItem, bool needNodes)
        {
            if (needNodes)
            {
                if (this.TreeViewItemExpanded != null)
                {
                    this.TreeViewItemExpanded(trvItem, true, this.imageTreeView);
                }
            }
            else
            {
                if (trvItem.IsSelected)
                {
                    this.ImageTreeViewSelectNode(trvItem, false);
                }
            }
        }

        /// <summary>
        /// Only folder nodes stay in the tree; any other node is removed from its parent as soon as
        /// it is added, so images appear only in the thumbnail list.
        /// </summary>
        private void ImageTreeView_ItemAdded(TreeViewItem trvItem)
        {
            if (((PrintTreeNode)trvItem.Tag).NodeType == TreeNodeType.Folder)
            {
                return;
            }

            ((TreeViewItem)trvItem.Parent).Items.Remove(trvItem);
        }

        private void ImageTreeViewItemRefreshed(TreeViewItem trvItem)
        {
            if (this.TreeViewItemRefreshed != null)
            {
                this.TreeViewItemRefreshed(trvItem, this.imageTreeView);
            }
        }

        private void ImageTreeViewSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Same leftover-width rule as on toolbox resize, but it uses DisplayWidth, which is
            // the control's Width, instead of the new size.
            if (this.DisplayWidth < this.imageTreeView.ActualWidth)
            {
                return;
            }

            this.brdBorder.Width = this.DisplayWidth - this.imageTreeView.ActualWidth;
        }

        private List<PrintTreeNode> nodesToShowInDetails;

        /// <summary>
        /// Holds the nodes bound to the thumbnail list for the current selection.
        /// </summary>
        private void ImageTreeViewSelectNode(TreeViewItem sender, bool search)
        {
            if (sender == null)
            {
                return;
            }

            // The first selection of a collapsed node that has children only expands it and leaves
            // the thumbnail list unchanged.
            if (!sender.IsExpanded && sender.HasItems)
            {
                sender.IsExpanded = true;
                return;
            }

            this.nodesToShowInDetails = null;
            // A new list is assigned on each selection, so ItemsSource always receives a new
            // reference.
            this.nodesToShowInDetails = new List<PrintTreeNode>();
            // The list comes from the tree's SelectedNode, not from sender. An image node shows
            // itself; any other node shows its direct image children only. For example, a folder
            // with two images and one subfolder shows two thumbnails.
            if (this.imageTreeView.SelectedNode.NodeType == TreeNodeType.Image)
            {
                this.nodesToShowInDetails.Add(this.imageTreeView.SelectedNode);
            }
            else
            {
                foreach (var child in this.imageTreeView.SelectedNode.ChildNodes)
                {
                    if (child.NodeType == TreeNodeType.Image)
                    {
                        this.nodesToShowInDetails.Add(child);
                    }
                }
            }

            this.itcMainContainer.ItemsSource = this.nodesToShowInDetails;
        }

        private void BtnRefreshClick(object sender, RoutedEventArgs e)
        {
            // With a selection, only that node is refreshed and the thumbnails are cleared.
            // Without one, the whole tree is requested again; the selection is null there, so
            // Guid.Empty is sent. No loading overlay is started on this path.
            if (this.imageTreeView.SelectedNode != null)
            {
                this.imageTreeView.RefreshItem(this.imageTreeView.SelectedNode.ID);
                this.itcMainContainer.ItemsSource = null;
            }
            else
            {
                Core.RequestStockImagesTree(this, (imageTreeView.SelectedNode != null ? (Guid?)imageTreeView.SelectedNode.ID : null) ?? Guid.Empty);
            }
        }

        private void ItemClick(object sender, RoutedEventArgs e)
        {
            // Each thumbnail button carries its ImageTreeNode in Tag.
            Core.ChangeImage((ImageTreeNode)((Button)sender).Tag);
        }

        #endregion

        #region Private Methods
        private void BuildTree(PrintTree tree)
        {
            this.imageTreeView.BuildTree(tree, TreeNodeType.Folder, false);

            // The first root is selected after a build so the thumbnail list is filled at once.
            if (tree.RootNodes != null && tree.RootNodes.Count > 0)
            {
                this.imageTreeView.SelectItem(tree.RootNodes[0].ID, false);
            }

            this.DisplayWidth = this.Width;
        }

        private void StartRefresh()
        {
            // The whole panel is faded to 0.1 and stops taking input while loading; the loading
            // text is given its own opacity and hit testing.
            this.IsHitTestVisible = false;
            this.Opacity = 0.1;
            this.txtLoading.Visibility = Visibility.Visible;
            this.txtLoading.Opacity = 1;
            this.txtLoading.IsHitTestVisible = true;
        }

        private void CloseRefresh()
        {
            this.IsHitTestVisible = true;
            this.Opacity = 1;
            this.txtLoading.Visibility = Visibility.Collapsed;
        }

        #endregion

        #region Thumbnails Events
        private void ImageImageOpened(object sender, RoutedEventArgs e)
        {
            if (!(sender is Image))
            {
                return;
            }

            var imgparent = (sender as Image).Parent as Grid;
            if (imgparent == null)
            {
                return;
            }


            // Once a thumbnail's bitmap opens, the placeholder named "loading" in the same Grid is
            // removed; images not inside a Grid are left alone.
            var loadingElement = imgparent.FindName("loading") as FrameworkElement;
            if (loadingElement != null)
            {
                imgparent.Children.Remove(loadingElement);
            }
        }

        private void ImageImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // A thumbnail that fails to load shows the skin's NoPreview icon instead.
            if (sender is Image)
            {
                (sender as Image).Source =
                    new System.Windows.Media.Imaging.BitmapImage(
                        new System.Uri(SkinManager.Icons["NoPreview"].ToString(), UriKind.RelativeOrAbsolute));
            }
        }

        private void ScrollViewerMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The scroll provider is found once through the ScrollViewer's automation peer and
            // kept in scrollProvider for later wheel events. ScrollHelper is called even when no
            // provider was found.
            if (this.scrollProvider == null && sender is UIElement)
            {
                var peer = FrameworkElementAutomationPeer.CreatePeerForElement(sender as UIElement) as ScrollViewerAutomationPeer;
                if (peer != null)
                {
                    this.scrollProvider = peer.GetPattern(PatternInterface.Scroll) as IScrollProvider;
                }
            }

            ScrollHelper.ScrollElement(this.scrollProvider, e);
            // Marked handled so the wheel event goes no further up the tree.
            e.Handled = true;
        }

        private IScrollProvider scrollProvider;

        #endregion
    }
}
