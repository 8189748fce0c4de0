/*
 * Presents the library as a tree of folders, print designs and snippets, lets print designs and
 * snippets be dragged, and shows a preview popup while the pointer is near the top of such a node.
 * The core-taking constructor adds skin resources, loads the markup, wires tree and popup events,
 * applies styles and localized texts, asks the core for its toolbar and library tree, and dims the
 * control with StartRefresh. Only Reconstruct, once it receives a tree in the current content
 * language, calls CloseRefresh and builds the tree. Expand and refresh events from the tree
 * control are passed on to subscribers of this toolbox's own events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
using Sitecore.PriveVo.Silverlight.Controls.ProjectManager;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Editor.ToolBoxes
{
    public partial class WebEditorLibraryToolBox : IToolBox, ILocalizable
    {
        /// <summary>
        /// A single popup instance serves every previewed node; it is refilled with the hovered
        /// node and moved each time it is shown.
        /// </summary>
        private BaloonPopUp dropTreePopupPreview;
        private List<TreeNodeType> nodesWithPreview; // the node types that show a preview popup

        /// <summary>
        /// The node under the pointer and the node the popup was last opened for; comparing the two
        /// keeps the popup from being rebuilt on every mouse move over the same node.
        /// </summary>
        private TreeViewItem currentNodeMouseOver;
        private TreeViewItem previousNodeMouseOver;

        /// <summary>
        /// needNodes is true when the expanded item still has to be filled with child nodes;
        /// subscribers also receive the tree control the item belongs to.
        /// </summary>
        public delegate void LibraryTreeViewExpand(TreeViewItem trvItem, bool needNodes, TreeViewControl treeView);

        public event LibraryTreeViewExpand TreeViewItemExpanded;

        public delegate void LibraryTreeViewItemRefresh(TreeViewItem trvItem, TreeViewControl treeView);

        public event LibraryTreeViewItemRefresh TreeViewItemRefreshed;

        #region Constructors

        /// <summary>
        /// Loads only the markup: no events are wired, no skin resources or preview types are set,
        /// and nothing is requested from a core.
        /// </summary>
        public WebEditorLibraryToolBox()
        {
            InitializeComponent();
        }

        public WebEditorLibraryToolBox(ICore core)
        {
            // PrintDesign and Snippet are the node types that get a preview and the only
            // PrintTreeNode types allowed to start a drag.
            nodesWithPreview = new List<TreeNodeType> { TreeNodeType.PrintDesign, TreeNodeType.Snippet };

            // Skin resources must be in Resources before InitializeComponent so the markup can
            // refer to them, while SetStyles and SetLanguage come after it because they use named
            // elements that exist only once the markup is loaded.
            InsertSkinStyles();
            Core = core;
            InitializeComponent();
            libraryTreeView.ItemExpanded += LibraryTreeViewItemExpanded;
            libraryTreeView.ItemDragStarting += LibraryTreeViewItemDragStarting;
            libraryTreeView.SelecteNodeChanged += LibraryTreeViewSelectNode;
            libraryTreeView.MouseMove += LibraryTreeViewMouseMove;
            // The tree's context menu reports the chosen command as a string, which
            // ContextMenuItemClick matches by name.
            libraryTreeView.ContextMenu.ItemClick += ContextMenuItemClick;
            libraryTreeView.ItemRefreshed += LibraryTreeViewItemRefreshed;

            dropTreePopupPreview = new BaloonPopUp();
            dropTreePopupPreview.MouseLeavePopup += DropTreePopupPreviewMouseLeavePopup;

            SetStyles();
            SetLanguage();
            Core.RequestToolbar(this, PrintToolbar.WebEditorLibraryToolBox);
            // Guid.Empty is passed because nothing is selected yet, the same value the refresh
            // paths send when there is no selected node.
            Core.RequestLibraryTree(this, Guid.Empty);
            // The control stays dimmed and ignores input until Reconstruct accepts a tree and
            // calls CloseRefresh.
            StartRefresh();
            libraryTreeView.IsDraggable = true;
            libraryTreeView.IsDroppable = true;
        }

        #endregion

        #region ILocalizable Properties

        /// <summary>
        /// Translations are looked up by the core's application type in the root visual's table, so
        /// the root visual must implement ILocalizableRoot. When no entry exists the result is
        /// null, and SetLanguage indexes into the result directly, so an entry for Core.AppType is
        /// expected.
        /// </summary>
        public Dictionary<string, string> Localization
        {
            get
            {
                //
                // Need to cast our root visual to ILocalizableRoot so that we can get to the Localizations
                // dictionary. It contains all the translations for all local stored applications.
                //
                return ((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(Core.AppType) ? ((ILocalizableRoot)Application.Current.RootVisual).Localizations[Core.AppType] : null;
            }
        }

        #endregion

        #region IToolBox Properties

        public ToolBoxContainer ToolBoxContainer { get; set; }
        public ToggleButton ToolbarButton { get; set; }
        public ICore Core { get; set; }

        public double DisplayHeight
        {
            get { return Height; }
            set { Height = value; }
        }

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

        #endregion

        #region IToolBox Methods

        /// <summary>
        /// Uses the core's tree only if it exists, has at least one root, and its first root is in
        /// the current content language. Otherwise a new tree is requested with the selected node's
        /// ID, or Guid.Empty when nothing is selected, and the control is dimmed again.
        /// </summary>
        public void Reconstruct(ICore core)
        {
            Core = core;
            if ((core.LibraryTree != null) && (core.LibraryTree.RootNodes != null) && (core.LibraryTree.RootNodes.Count > 0) && (core.LibraryTree.RootNodes[0].Language == GlobalVariables.ContentLanguage))
            {
                // The tree is rebuilt only when its roots differ from those already shown, so an
                // unchanged tree keeps its current expanded and selected items.
                if (!IsSameRootInTree(core.LibraryTree))
                {
                    BuildTree(core.LibraryTree);
                }
                CloseRefresh();
            }
            else
            {
                Core.RequestLibraryTree(this, libraryTreeView.SelectedNode != null ? libraryTreeView.SelectedNode.ID : Guid.Empty);
                StartRefresh();
            }
        }

        /// <summary>
        /// Folder and Snippet nodes share one list of menu items: the toolbar's child items, or an
        /// empty list when the toolbar or its children are null.
        /// </summary>
        public void BuildToolbar(PrintToolBarItem toolbar)
        {
            var items = toolbar != null && toolbar.ChildItems != null ? toolbar.ChildItems : new List<PrintToolBarItem>();
            libraryTreeView.ContextMenu.MenuSources.Add(TreeNodeType.Folder, items);
            libraryTreeView.ContextMenu.MenuSources.Add(TreeNodeType.Snippet, items);
        }

        #endregion

        /// <summary>
        /// Only a PrintTreeNode tag of another type is cancelled, so items with a null Tag or a Tag
        /// of any other kind can still be dragged.
        /// </summary>
        private void LibraryTreeViewItemDragStarting(TreeViewItem trvItem, ItemDragEventArgs args)
        {
            //
            // Only print design and repository nodes can be dragged.
            //
            if (trvItem != null)
            {
                if (trvItem.Tag is PrintTreeNode && (trvItem.Tag as PrintTreeNode).NodeType != TreeNodeType.PrintDesign && (trvItem.Tag as PrintTreeNode).NodeType != TreeNodeType.Snippet)
                {
                    args.Cancel = true;
                    args.Handled = true;
                }
            }
        }

        /// <summary>
        /// Keeps the tree exactly as wide as the toolbox whenever the toolbox is resized.
        /// </summary>
        private void WebEditorLibrarySizeChanged(object sender, SizeChangedEventArgs e)
        {
            libraryTreeView.Width = e.NewSize.Width;
        }

        #region Methods

        /// <summary>
        /// Only Apply is handled, and only for a selected Folder or Snippet node; other commands
        /// and node types do nothing. SelectedNode is read without a null check, so a node must be
        /// selected when Apply arrives.
        /// </summary>
        private void ContextMenuItemClick(string command)
        {
            switch (command)
            {
                case "Apply":
                    switch (libraryTreeView.SelectedNode.NodeType)
                    {
                        case TreeNodeType.Folder:
                        case TreeNodeType.Snippet:
                            Core.ChangeDataItem(libraryTreeView.SelectedNode);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Compares shown roots with the new roots by position: the counts must match and every
        /// index must have the same ID and Language. For shown roots A, B and new roots A, C the
        /// loop returns false at index 1; a null RootNodes also gives false. Each shown item's Tag
        /// must be a PrintTreeNode.
        /// </summary>
        private bool IsSameRootInTree(PrintTree newLibraryTree)
        {
            if ((newLibraryTree.RootNodes != null) && (libraryTreeView.Items.Count == newLibraryTree.RootNodes.Count))
            {
                for (int i = 0; i < newLibraryTree.RootNodes.Count; i++)
                {
                    if (((PrintTreeNode)((TreeViewItem)libraryTreeView.Items[i]).Tag).ID != newLibraryTree.RootNodes[i].ID || ((PrintTreeNode)((TreeViewItem)libraryTreeView.Items[i]).Tag).Language != newLibraryTree.RootNodes[i].Language)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        #endregion

        #region Style

        /// <summary>
        /// Sets the language.
        /// </summary>
        private void SetLanguage()
        {
            // Both texts are read by key from Localization with no fallback, so each key must
            // exist in the table.
            txtLoading.Text = Localization[@"/Dialogs/Refresh/Title"];
            ToolTipService.SetToolTip(btnRefresh, Localization[@"/Buttons/Refresh"]);
        }

        /// <summary>
        /// Sets the skin styles of the toolbar.
        /// </summary>
        private void SetStyles()
        {
            toolbarBorder.Style = SkinManager.UserSkin["RoundedHeaderBorderStyle"] as Style;
            toolbarBorderSecondColor.Style = SkinManager.UserSkin["RoundedHeaderSecondBorderStyle"] as Style;
            btnRefresh.Style = SkinManager.UserSkin["ToolBarButtonStyle"] as Style;
            imgRefresh.Style = SkinManager.UserSkin["SmallToolBarIconHeightWidth"] as Style;
            // The refresh icon's location comes from the skin's icon table and can be relative or
            // absolute.
            imgRefresh.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(SkinManager.Icons["Refresh"].ToString(), UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Inserts the skin styles.
        /// </summary>
        private void InsertSkinStyles()
        {
            // ShadowEffectColor is cast to Color, so that skin entry must hold a Color value.
            Resources.Add("ListViewItemStyle", SkinManager.UserSkin["ListViewItemStyle"]);
            Resources.Add("ShadowEffectC", (Color)SkinManager.UserSkin["ShadowEffectColor"]);
            Resources.Add("TextBlockMetaS", SkinManager.UserSkin["TextBlockMetaStyle"]);
            Resources.Add("TextBlockS", SkinManager.UserSkin["TextBlockStyle"]);
            Resources.Add("TreeViewStyle", SkinManager.UserSkin["TreeViewStyle"]);
        }

        #endregion

        /// <summary>
        /// The tree control builds the items, and the first root is then selected when the tree has
        /// any roots.
        /// </summary>
        private void BuildTree(PrintTree tree)
        {
            libraryTreeView.BuildTree(tree);
            if ((tree.RootNodes != null) && (tree.RootNodes.Count > 0))
            {
                libraryTreeView.SelectItem(tree.RootNodes[0].ID, false);
            }

            DisplayWidth = Width;
        }

        /// <summary>
        /// Hides the preview once the pointer leaves the popup itself.
        /// </summary>
        private void DropTreePopupPreviewMouseLeavePopup(BaloonPopUp sender)
        {
            dropTreePopupPreview.Hide();
        }

        /// <summary>
        /// Finds the node under the pointer using coordinates relative to the root visual. The
        /// popup hides when there is no node or the node's type is not listed in nodesWithPreview.
        /// For a preview node it is shown again only when the node changed or the popup is hidden,
        /// and only while the pointer is less than 30 units below the node's top edge.
        /// </summary>
        private void LibraryTreeViewMouseMove(object sender, MouseEventArgs e)
        {
            currentNodeMouseOver = libraryTreeView.FindElementAt(e.GetPosition(Application.Current.RootVisual), this);

            if (currentNodeMouseOver == null)
            {
                dropTreePopupPreview.Hide();
            }

            bool isNodeForPreview = false;

            if ((currentNodeMouseOver != null) && nodesWithPreview != null && (nodesWithPreview.Count > 0))
            {
                isNodeForPreview = nodesWithPreview.Contains(((PrintTreeNode)currentNodeMouseOver.Tag).NodeType);
                if (!isNodeForPreview)
                {
                    dropTreePopupPreview.Hide();
                }
            }

            if (currentNodeMouseOver != null)
            {
                if (isNodeForPreview)
                {
                    if ((currentNodeMouseOver != previousNodeMouseOver) || (!dropTreePopupPreview.IsVisible))
                    {
                        previousNodeMouseOver = currentNodeMouseOver;
                        dropTreePopupPreview.Hide();
                        var coords = currentNodeMouseOver.GetBoundsRelativeTo(Application.Current.RootVisual);
                        if (coords.HasValue)
                        {
                            if (e.GetPosition(currentNodeMouseOver).Y < 30)
                            {
                                // The popup opens to the right when the node's left edge is nearer
                                // the root's left edge than the popup container's width, and to
                                // the left otherwise; with a container width of 300, a node at X
                                // 120 gets RightAlignment and one at X 450 gets LeftAlignment.
                                if (coords.Value.X < dropTreePopupPreview.ControlContainerWidth)
                                {
                                    dropTreePopupPreview.TreeNode = currentNodeMouseOver.Tag as PrintTreeNode;
                                    dropTreePopupPreview.Show(coords.Value, Alignment.RightAlignment);
                                }
                                else
                                {
                                    dropTreePopupPreview.TreeNode = currentNodeMouseOver.Tag as PrintTreeNode;
                                    dropTreePopupPreview.Show(coords.Value, Alignment.LeftAlignment);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Select item in the tree or expand it for getting tree nodes
        /// </summary>
        /// <param name="trvItem">item</param>
        /// <param name="needNodes">need to expand item or get tree nodes?</param>
        private void LibraryTreeViewItemExpanded(TreeViewItem trvItem, bool needNodes)
        {
            // When nodes are needed, filling the item is left to TreeViewItemExpanded subscribers,
            // and nothing loads if there are none. Otherwise a selected item is passed to
            // LibraryTreeViewSelectNode, which expands it.
            if (needNodes)
            {
                if (TreeViewItemExpanded != null)
                {
                    TreeViewItemExpanded(trvItem, true, libraryTreeView);
                }
            }
            else
            {
                if (trvItem.IsSelected)
                {
                    LibraryTreeViewSelectNode(trvItem, false);
                }
            }
        }

        /// <summary>
        /// When item refreshing then fill his childs.
        /// </summary>
        /// <param name="trvItem">item in tree</param>
        private void LibraryTreeViewItemRefreshed(TreeViewItem trvItem)
        {
            // Passes the refreshed item and the tree control to subscribers; nothing happens when
            // no one is subscribed.
            if (TreeViewItemRefreshed != null)
            {
                TreeViewItemRefreshed(trvItem, libraryTreeView);
            }
        }

        /// <summary>
        /// Select tree node from the library tree
        /// </summary>
        private void LibraryTreeViewSelectNode(TreeViewItem sender, bool search)
        {
            // Expands the node only when it is collapsed and already has child items; a node with
            // no loaded children stays collapsed.
            if (sender != null)
            {
                if (!sender.IsExpanded)
                {
                    if (sender.HasItems)
                    {
                        sender.IsExpanded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the button click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void BtnRefreshClick(object sender, RoutedEventArgs e)
        {
            // Requests the tree again with the selected node's ID, or Guid.Empty when nothing is
            // selected, and dims the control until Reconstruct accepts a tree.
            Core.RequestLibraryTree(this, libraryTreeView.SelectedNode != null ? libraryTreeView.SelectedNode.ID : Guid.Empty);
            StartRefresh();
        }

        /// <summary>
        /// Turns off input for the whole control and fades it to 0.1 opacity, then makes the
        /// loading text visible with its own opacity and hit testing turned back on.
        /// </summary>
        private void StartRefresh()
        {
            IsHitTestVisible = false;
            Opacity = 0.1;
            txtLoading.Visibility = Visibility.Visible;
            txtLoading.Opacity = 1.0;
            txtLoading.IsHitTestVisible = true;
        }

        /// <summary>
        /// Brings back input and full opacity and collapses the loading text again.
        /// </summary>
        private void CloseRefresh()
        {
            IsHitTestVisible = true;
            Opacity = 1.0;
            txtLoading.Visibility = Visibility.Collapsed;
        }
    }
}
