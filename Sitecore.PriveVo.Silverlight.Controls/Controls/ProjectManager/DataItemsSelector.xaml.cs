/*
 * A Silverlight user control for picking items from a tree that loads its children on demand,
 * collecting them in a list box and exposing them as a Guid-to-text dictionary. The constructor
 * applies skin styles, builds the tree, fills the list with the given selection and then
 * subscribes to tree expansion and child-node loading. When a node needs children, its ID is
 * stored, an animation starts and the desktop web service is called asynchronously. The completion
 * handler stops the animation and attaches the returned nodes under the stored ID. The add and
 * remove buttons edit the list and raise SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.WebServices.Proxy;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls.ProjectManager
{
    public partial class DataItemsSelector
    {
        #region Delegates
        public delegate void OnLogout();
        public delegate void OnSelectionChanged(object sender, EventArgs e);

        #endregion
        #region Properties and Fields

        #region DependencyProperties

        /// <summary>
        /// The change callback rebuilds the tree whenever a different PrintTree is assigned to
        /// ItemsTree.
        /// </summary>
        public static readonly DependencyProperty ItemsTreeProperty =
            DependencyProperty.Register("ItemsTree", typeof(PrintTree), typeof(DataItemsSelector), new PropertyMetadata(null, ItemsTreeChanged));
        
        /// <summary>
        /// Rebuilt on every read from the list box: each item's Tag holds the Guid key and its
        /// Content holds the text. ToDictionary throws on a repeated key, so the list must never
        /// hold the same ID twice, which ButtonAddClick checks.
        /// </summary>
        public Dictionary<Guid, string> SelectedItems
        {
            get
            {
                if (selectedDataItems.Items != null)
                    return (from ListBoxItem item in selectedDataItems.Items
                            select new
                            {
                                Key = (Guid)item.Tag,
                                Value = item.Content.ToString()
                            }).ToDictionary(keySelector => keySelector.Key, valueSelector => valueSelector.Value);

                // The same instance is returned on every call that reaches this line.
                return empty;

            }
        }

        public PrintTree ItemsTree
        {
            get { return (PrintTree)GetValue(ItemsTreeProperty); }
            set { SetValue(ItemsTreeProperty, value); }
        }

        /// <summary>
        /// Its UserName and UserId are sent with every child-node request, so it must be set before
        /// any node is expanded.
        /// </summary>
        public PrintUser CurrentUser { get; set; }

        #endregion

        private readonly Dictionary<Guid, string> empty = new Dictionary<Guid, string>();

        /// <summary>
        /// Written by the expand handler and read by the completion handler, so each reply is
        /// attached to whichever node was expanded last.
        /// </summary>
        private Guid currentExpandedNodeID;

        /// <summary>
        /// Created on the first mouse-wheel event and reused after that.
        /// </summary>
        System.Windows.Automation.Provider.IScrollProvider scrollProvider = null;

        /// <summary>
        /// Returns the ID of the last root node, or Guid.Empty when there are no roots. For
        /// example, with three roots it returns RootNodes[2].ID.
        /// </summary>
        private Guid SourceID
        {
            get
            {
                if (ItemsTree.RootNodes.Count > 0)
                {
                    return ItemsTree.RootNodes[ItemsTree.RootNodes.Count - 1].ID;
                }
                else
                {
                    return Guid.Empty;
                }
            }
        }

        #endregion

        public event OnLogout Logout;
        public event OnSelectionChanged SelectionChanged;

        #region Constructors and Destructors

        /// <summary>
        /// InitializeComponent must run first because SetStyle and the tree and list calls use its
        /// named elements.
        /// </summary>
        public DataItemsSelector(PrintUser currentUser, PrintTree itemsTree, Dictionary<Guid, string> selectedItems)
        {
            this.InitializeComponent();
            this.ItemsTree = itemsTree;
            this.CurrentUser = currentUser;
            SetStyle();
            trwDataItems.BuildTree(itemsTree);
            BuildListBox(selectedItems);

            // Every GetChildNodesCompleted raised by the object that ServiceHelper.DesktopService
            // returns reaches this control's handler.
            ServiceHelper.DesktopService.GetChildNodesCompleted += DesktopService_GetChildNodesCompleted;
            trwDataItems.ItemExpanded += TrwDataItems_ItemExpanded;
        }

        #endregion

        #region Private Methods
        #region DependencyProperties Methods :

        private static void ItemsTreeChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            var control = (DataItemsSelector)d;

            control.trwDataItems.BuildTree((PrintTree)args.NewValue);
        }

        #endregion

        /// <summary>
        /// Appends to whatever the list already holds; dictionary keys are unique, so this adds no
        /// duplicate IDs.
        /// </summary>
        private void BuildListBox(Dictionary<Guid, string> items)
        {
            foreach (KeyValuePair<Guid, string> item in items)
            {
                selectedDataItems.Items.Add(new ListBoxItem { Content = item.Value, Tag = item.Key });
            }
        }

        #region Set Style Method :

        private void SetStyle()
        {
            add.Style = SkinManager.UserSkin["ButtonStyle"] as System.Windows.Style;
            add.Content = new Image()
            {
                Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(SkinManager.Icons["MoveRight"].ToString(), UriKind.RelativeOrAbsolute))

            };
            remove.Style = SkinManager.UserSkin["ButtonStyle"] as System.Windows.Style;
            remove.Content = new Image()
            {
                Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(SkinManager.Icons["MoveLeft"].ToString(), UriKind.RelativeOrAbsolute))

            };            
            selectedDataItems.Style = SkinManager.UserSkin["DefaultListBoxStyle"] as System.Windows.Style;
            grdMain.Background = SkinManager.UserSkin["ControlBackgroundBrush"] as System.Windows.Media.SolidColorBrush;
            trwDataItems.Style = SkinManager.UserSkin["ContentTreeViewStyle"] as System.Windows.Style;
        }

        #endregion

        #region Event Method :
        /// <summary>
        /// Adds the node's FolderPath only if a node is selected and its ID is not yet listed, then
        /// selects the new last row.
        /// </summary>
        private void ButtonAddClick(object sender, RoutedEventArgs e)
        {
            if (trwDataItems.SelectedNode != null && !SelectedItems.ContainsKey(trwDataItems.SelectedNode.ID))
            {
                selectedDataItems.Items.Add(
                    new ListBoxItem { Content = trwDataItems.SelectedNode.FolderPath, Tag = trwDataItems.SelectedNode.ID });
                selectedDataItems.SelectedIndex = selectedDataItems.Items.Count - 1;
                if (SelectionChanged != null)
                {
                    SelectionChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// After removal, the selection moves to the last row. With 3 rows, removing any row leaves
        /// 2 and selects index 1; removing the only row sets the index to -1, which clears the
        /// selection.
        /// </summary>
        private void ButtonRemoveClick(object sender, RoutedEventArgs e)
        {
            if (selectedDataItems.SelectedIndex != -1)
            {
                selectedDataItems.Items.RemoveAt(selectedDataItems.SelectedIndex);
                selectedDataItems.SelectedIndex = selectedDataItems.Items.Count - 1;
                if (SelectionChanged != null)
                {
                    SelectionChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// Uses the list box's automation scroll pattern so the mouse wheel scrolls it. If no peer
        /// is created, a null provider is passed on.
        /// </summary>
        private void ListBoxMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (scrollProvider == null)
            {
                var listBoxAutomationPeer = (System.Windows.Automation.Peers.ListBoxAutomationPeer)System.Windows.Automation.Peers.FrameworkElementAutomationPeer.CreatePeerForElement(selectedDataItems);
                if (listBoxAutomationPeer != null)
                    scrollProvider = (System.Windows.Automation.Provider.IScrollProvider)listBoxAutomationPeer.GetPattern(System.Windows.Automation.Peers.PatternInterface.Scroll);
            }

            ScrollHelper.ScrollElement(scrollProvider, e);

        }

        /// <summary>
        /// Only expansions that still need their children trigger a service call, and only when
        /// StartExpandAnimation returns true.
        /// </summary>
        private void TrwDataItems_ItemExpanded(TreeViewItem trvItem, bool needNodes)
        {
            if (needNodes)
            {
                currentExpandedNodeID = ((PrintTreeNode)trvItem.Tag).ID;
                if (trwDataItems.StartExpandAnimation(currentExpandedNodeID))
                {
                    ServiceHelper.DesktopService.GetChildNodesAsync(((PrintTreeNode)trvItem.Tag).ID,
                                                                    CurrentUser.UserName,
                                                                    GlobalVariables.ContentLanguage,
                                                                    SourceID, CurrentUser.UserId);
                }
            }
        }

        /// <summary>
        /// Logout is raised when the call succeeded but the returned user status is not
        /// authenticated-and-logged. The node handling below still runs after it.
        /// </summary>
        void DesktopService_GetChildNodesCompleted(object sender, Sitecore.PriveVo.WebServices.Proxy.DesktopService.GetChildNodesCompletedEventArgs e)
        {
            if (Logout != null && e.Error == null && e.userStatusMessage != LicenseStatusMessage.UserAutentecatedAndLogged)
            {
                Logout();
            }

            // Nodes are added only when StopExpandAnimation accepts the stored ID and the reply
            // holds at least one node.
            if (trwDataItems.StopExpandAnimation(currentExpandedNodeID))
            {
                if (e.Error == null && e.Result != null && e.Result.Count > 0)
                {
                    trwDataItems.AddTreeNodes(currentExpandedNodeID, e.Result);
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs on every layout pass. For example, a 1280-pixel-wide root gives a width of 880, and
        /// any root width of 1000 or less gives 600.
        /// </summary>
        private void UserControlLayoutUpdated(object sender, EventArgs e)
        {
            if (Application.Current.RootVisual.RenderSize.Width > 1000)
                this.Width = Application.Current.RootVisual.RenderSize.Width - 400;
            else
                this.Width = 600;
        }
        #endregion
    }
}
