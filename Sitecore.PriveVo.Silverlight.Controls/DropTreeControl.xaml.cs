using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls.Common;

using Sitecore.PriveVo.WebServices.Proxy;
using DesktopService = Sitecore.PriveVo.WebServices.Proxy.DesktopService;
using Sitecore.PriveVo.Silverlight.Controls.ProjectManager;
using System.Windows.Controls.Primitives;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
    public partial class DropTreeControl : UserControl
    {
        #region [Declare delegate]

        /// <summary>
        /// Raised with the newly selected node after the selected properties have been updated.
        /// </summary>
        public delegate void OnSelectedItemChanged(PrintTreeNode newSelection);

        #endregion

        #region [Declare private variables]

        /// <summary>
        /// Created on the first mouse wheel over the tree and reused afterwards.
        /// </summary>
        private IScrollProvider scrollProvider;
        private ExtendedTreeView dropTree;
        private BaloonPopUp dropTreePopupPreview;
        private TreeViewItem currentNodeMouseOver;
        private TreeViewItem previousNodeMouseOver;
        /// <summary>
        /// Preview balloons are shown by default. The value is read only when the tree first loads.
        /// </summary>
        private bool showPopupPreview = true;
        #endregion

        #region [Declare dependency properties]

        /// <summary>
        /// Registered without metadata, so none of these properties has a change callback.
        /// </summary>
        public static readonly DependencyProperty SelectedItemNodeProperty =
           DependencyProperty.Register("SelectedItemNode", typeof(PrintTreeNode),
           typeof(DropTreeControl), null);

        public static readonly DependencyProperty SelectedItemIDProperty =
           DependencyProperty.Register("SelectedItemID", typeof(Guid),
           typeof(DropTreeControl), null);

        public static readonly DependencyProperty SelectedItemTextProperty =
          DependencyProperty.Register("SelectedItemText", typeof(string),
          typeof(DropTreeControl), null);

        public static readonly DependencyProperty ComboBoxItemsSourceProperty =
           DependencyProperty.Register("ComboBoxItemsSource", typeof(PrintTree),
           typeof(DropTreeControl), null);

        #endregion

        #region [Declare delegate]

        public event OnSelectedItemChanged SelectedItemChanged;

        #endregion

        #region [Declare public properties]

        /// <summary>
        /// Gets or sets NodesWithPreview.
        /// </summary>
        public List<TreeNodeType> NodesWithPreview { get; set; }

        /// <summary>
        /// Gets or sets UserName.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets CurrentUser.
        /// </summary>
        public PrintUser CurrentUser { get; set; }

        /// <summary>
        /// Gets or sets AppType.
        /// </summary>
        public PrintApplicationType AppType { get; set; }

        /// <summary>
        /// Gets or sets ComboBoxItemsSource.
        /// </summary>
        public PrintTree ComboBoxItemsSource
        {
            get
            {
                return (PrintTree)GetValue(ComboBoxItemsSourceProperty);
            }
            set
            {
                SetValue(ComboBoxItemsSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets selectedItemNode.
        /// </summary>
        public PrintTreeNode SelectedItemNode
        {
            get
            {
                return (PrintTreeNode)GetValue(SelectedItemNodeProperty);
            }
            set
            {
                SetValue(SelectedItemNodeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets SelectedItemID.
        /// </summary>
        public Guid SelectedItemID
        {
            get
            {
                return (Guid)GetValue(SelectedItemIDProperty);
            }
            set
            {
                SetValue(SelectedItemIDProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets SelectedItemText.
        /// </summary>
        public string SelectedItemText
        {
            get
            {
                return (string)GetValue(SelectedItemTextProperty);
            }
            set
            {
                SetValue(SelectedItemTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ShowPopupPreview.
        /// </summary>
        public bool ShowPopupPreview
        {
            get
            {
                return this.showPopupPreview;
            }

            set
            {
                this.showPopupPreview = value;
            }
        }

        #endregion

        #region [Declare private properties]

        /// <summary>
        /// Gets SourceID.
        /// </summary>
        private Guid SourceID
        {
            get
            {
                if (ComboBoxItemsSource != null && ComboBoxItemsSource.RootNodes.Count > 0)
                {
                    // The last root node's ID is used as the source sent with child requests. It
                    // is Guid.Empty when there is no source or it has no roots.
                    return ComboBoxItemsSource.RootNodes[ComboBoxItemsSource.RootNodes.Count - 1].ID;
                }
                else
                {
                    return Guid.Empty;
                }
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DropTreeControl"/> class. Class Constructor.
        /// </summary>
        public DropTreeControl()
        {
            //Add theme resources
            this.NodesWithPreview = new List<TreeNodeType> { TreeNodeType.DocumentTemplate, TreeNodeType.Template };
            // The skin resources are added before InitializeComponent so that the XAML's resource
            // lookups can find them. Adding the same key twice throws.
            this.Resources.Add("ItemTextBrush", SkinManager.UserSkin["ItemTextBrush"]);
            this.Resources.Add("ControlBackgroundBrush", SkinManager.UserSkin["ControlBackgroundBrush"]);
            this.Resources.Add("ComboToggleStyle", SkinManager.UserSkin["ComboToggleStyle"]);
            this.Resources.Add("TreeViewStyle", SkinManager.UserSkin["TreeViewStyle"]);
            this.Resources.Add("ComboBoxStyle", SkinManager.UserSkin["ComboBoxStyle"]);
            this.Resources.Add("RoundRectangleStyle", SkinManager.UserSkin["RoundRectangleStyle"]);

            // After loading, the control subscribes to the shared service's child-node
            // completions. UserState carries the expanded node's ID so that results can be matched
            // to their node.
            this.InitializeComponent();

            // Get child nodes events
            ServiceHelper.DesktopService.GetChildNodesCompleted +=
                new EventHandler<DesktopService.GetChildNodesCompletedEventArgs>(this.DesktopServiceGetChildNodesCompleted);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DropTreeControl"/> class.
        /// </summary>
        /// <param name="currentUser">
        /// The current user.
        /// </param>
        public DropTreeControl(PrintUser currentUser)
            : this()
        {
            // The default constructor runs first, so resources and the service subscription are
            // already in place.
            this.CurrentUser = currentUser;
        }


        #region [Events]

        /// <summary>
        /// Handles the GetChildNodesCompleted event of the desktop service.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">GetChildNodesCompletedEventArgs.</param>
        private void DesktopServiceGetChildNodesCompleted(object sender, DesktopService.GetChildNodesCompletedEventArgs e)
        {
            // An error is shown only when the tree was waiting on that node ID, that is, when
            // StopExpandAnimation returns true for it.
            if (e.Error == null)
            {
                this.ChildNodesCompleted(e.UserState, e.Result);
            }
            else if (this.dropTree != null && e.UserState is Guid && this.dropTree.StopExpandAnimation((Guid)e.UserState))
            {
                MessageBox.Show(e.Error.Message);
            }
        }

        /// <summary>
        /// Children the nodes completed.
        /// </summary>
        /// <param name="userState">State of the user.</param>
        /// <param name="nodes">The nodes.</param>
        private void ChildNodesCompleted(object userState, List<PrintTreeNode> nodes)
        {
            // Results are dropped when the tree is not loaded yet or the state is not a node ID. A
            // null or empty list only stops the animation.
            if (this.dropTree != null && userState is Guid)
            {
                if (this.dropTree.StopExpandAnimation((Guid)userState))
                {
                    // Add child nodes;
                    if (nodes != null && nodes.Count > 0)
                    {
                        this.dropTree.AddTreeNodes((Guid)userState, nodes);
                    }
                }
            }
        }

        /// <summary>
        /// Event raised when selected tree node change.
        /// Handles the SelectedItemChanged event of the trv control.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// DependencyPropertyChangedEventArgs.
        /// </param>
        private void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Nothing is raised when the node's ID equals the current SelectedItemID, so selecting
            // the same ID again sends no notification.
            if (this.dropTree.SelectedItem != null && this.SelectedItemID != this.dropTree.SelectedNode.ID)
            {
                this.SelectedItemNode = this.dropTree.SelectedNode;
                this.SelectedItemID = this.dropTree.SelectedNode.ID;
                // The text shows FolderPath when present and falls back to UIName.
                this.SelectedItemText = !string.IsNullOrEmpty(this.dropTree.SelectedNode.FolderPath) ? this.dropTree.SelectedNode.FolderPath : this.dropTree.SelectedNode.UIName;
                this.cmbDropTree.IsDropDownOpen = false;

                #region [Notify]

                if (this.SelectedItemChanged != null)
                {
                    this.SelectedItemChanged(this.SelectedItemNode);
                }

                #endregion
            }

            // The preview is hidden on every selection change, including one with no notification.
            if (this.dropTreePopupPreview != null)
            {
                this.dropTreePopupPreview.Hide();
            }
        }

        /// <summary>
        /// Combox Mouse wheel.
        /// Handle the event MouseWheel to override default behavior.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// e.
        /// </param>
        private void TreeViewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The automation peer is asked once. If there is none, the provider stays null and is
            // passed on as null.
            if (this.scrollProvider == null)
            {
                TreeViewAutomationPeer peer = (TreeViewAutomationPeer)FrameworkElementAutomationPeer.CreatePeerForElement(this.dropTree);
                if (peer != null)
                {
                    this.scrollProvider = (IScrollProvider)peer.GetPattern(PatternInterface.Scroll);
                }
            }

            ScrollHelper.ScrollElement(this.scrollProvider, e);
        }

        /// <summary>
        /// Handles the DropTreeControl Loaded event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// RoutedEventArgs.
        /// </param>
        private void TreeViewLoaded(object sender, RoutedEventArgs e)
        {
            // The tree is wired up only on its first Loaded. A source set after that is not built
            // here.
            if (this.dropTree == null)
            {
                this.dropTree = sender as ExtendedTreeView;
                if (this.dropTree == null)
                {
                    return;
                }

                this.dropTree.ItemExpanded += this.DropTreeItemExpanded;

                if (this.ComboBoxItemsSource != null)
                {
                    this.dropTree.BuildTree(this.ComboBoxItemsSource);
                    // Marks the node whose ID matches SelectedItemID.
                    this.dropTree.SelectedTreeViewItem = this.dropTree.FindNode(this.SelectedItemID);

                    // Mouse tracking and the balloon exist only when previews were enabled at
                    // first load.
                    if (this.ShowPopupPreview)
                    {
                        this.dropTree.MouseMove += this.DropTreeMouseMove;

                        this.dropTreePopupPreview = new BaloonPopUp();
                        this.dropTreePopupPreview.MouseLeavePopup += this.DropTreePopupPreviewMouseLeavePopup;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the ItemExpanded event of the DropTree control.
        /// </summary>
        /// <param name="trvItem">
        /// The trv item.
        /// </param>
        /// <param name="needNodes">
        /// The need nodes.
        /// </param>
        private void DropTreeItemExpanded(TreeViewItem trvItem, bool needNodes)
        {
            // A request is sent only when children are needed and StartExpandAnimation accepts the
            // node ID. The node's Tag must be a PrintTreeNode, and CurrentUser must be set. The
            // node ID is also passed as UserState.
            if (needNodes && this.dropTree.StartExpandAnimation((trvItem.Tag as PrintTreeNode).ID))
            {
                ServiceHelper.DesktopService.GetChildNodesAsync(
                    (trvItem.Tag as PrintTreeNode).ID, this.CurrentUser.UserName, GlobalVariables.ContentLanguage, this.SourceID, this.CurrentUser.UserId, (trvItem.Tag as PrintTreeNode).ID);
            }
        }

        /// <summary>
        /// Dros the tree popup preview mouse leave popup.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void DropTreePopupPreviewMouseLeavePopup(BaloonPopUp sender)
        {
            this.dropTreePopupPreview.Hide();
        }

        /// <summary>
        /// Handles the MouseMove event of the DropTree control.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// MouseEventArgs.
        /// </param>
        private void DropTreeMouseMove(object sender, MouseEventArgs e)
        {
            // Get node type; return if node type is not in the list NodesWithPreview
            this.currentNodeMouseOver = this.dropTree.FindElementAt<TreeViewItem>(e.GetPosition(Application.Current.RootVisual), this);
            // This is a hit test at the pointer in root visual coordinates. The balloon is hidden
            // when no tree item is under the pointer.
            if (this.currentNodeMouseOver == null)
            {
                this.dropTreePopupPreview.Hide();
            }

            // Check whether this node is Page (can show preview) or not.
            bool hasPreview = false;
            if (this.currentNodeMouseOver != null && this.NodesWithPreview != null && this.NodesWithPreview.Count > 0)
            {
                // The item's Tag must be a PrintTreeNode.
                hasPreview = this.NodesWithPreview.Contains((this.currentNodeMouseOver.Tag as PrintTreeNode).NodeType);
                if (!hasPreview)
                {
                    this.dropTreePopupPreview.Hide();
                }
            }

            // Show Preview Popup
            if (this.currentNodeMouseOver != null)
            {
                if (hasPreview)
                {
                    // If dropTreePopupPreview already showing for this TreeViewItem currentNodeMouseOver, then do nothing
                    // If not yet showing or previous showing is different with currentNodeMouseOver, then hide and show again
                    if ((this.currentNodeMouseOver != this.previousNodeMouseOver) || !this.dropTreePopupPreview.IsVisible)
                    {
                        this.previousNodeMouseOver = this.currentNodeMouseOver;
                        this.dropTreePopupPreview.Hide();
                        Rect? rect = this.currentNodeMouseOver.GetBoundsRelativeTo(Application.Current.RootVisual);
                        if (rect.HasValue)
                        {
                            // Item bounds include expanded children, so the balloon opens only
                            // while the pointer is within 30 px of the item's top, over its own
                            // row.
                            if (e.GetPosition(this.currentNodeMouseOver).Y < 30)
                            {
                                // The balloon goes right when there is not enough room to the
                                // left. For example, an item at x = 120 with a container 250 wide
                                // shows it on the right.
                                if (rect.Value.X < this.dropTreePopupPreview.controlContainer.Width)
                                {
                                    this.dropTreePopupPreview.TreeNode = this.currentNodeMouseOver.Tag as PrintTreeNode;
                                    this.dropTreePopupPreview.Show(rect.Value, Alignment.RightAlignment);
                                }
                                else
                                {
                                    this.dropTreePopupPreview.TreeNode = this.currentNodeMouseOver.Tag as PrintTreeNode;
                                    this.dropTreePopupPreview.Show(rect.Value, Alignment.LeftAlignment);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the MouseLeave event of the CmbDropTree control.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// MouseEventArgs.
        /// </param>
        private void CmbDropTreeMouseLeave(object sender, MouseEventArgs e)
        {
            // The balloon is separate from the combo box, so it is hidden explicitly when the
            // pointer leaves.
            if (this.dropTreePopupPreview != null)
            {
                this.dropTreePopupPreview.Hide();
            }
        }

        /// <summary>
        /// Handles the Closed event of the Popup control.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// EventArgs.
        /// </param>
        private void PopupClosed(object sender, EventArgs e)
        {
            // Closing the dropdown also hides a balloon that is still open.
            if (this.dropTreePopupPreview != null)
            {
                this.dropTreePopupPreview.Hide();
            }
        }
        #endregion
    }
}
