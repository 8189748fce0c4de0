using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using Microsoft.Practices.Prism.Events;
using System.Windows.Controls.Primitives;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
    public partial class TreeViewControl : UserControl, IPartImportsSatisfiedNotification
    {
        public delegate void SelecteNodeChangedHandler(TreeViewItem sender, bool search);
        public delegate void OnItemExpanded(TreeViewItem trvItem, bool needNodes);
        public delegate void OnItemAdded(TreeViewItem trvItem);
        public delegate void OnItemRefreshed(TreeViewItem trvItem);
        public delegate void OnItemDragStarting(TreeViewItem trvItem, ItemDragEventArgs args);
        public delegate void OnItemDropped(TreeViewItem droppedItem, TreeViewItem droppedOverItem);

        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(string), typeof(TreeViewControl),null);
        public string HeaderTitle
        {
            get { return (string)GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        private bool hideHeader;
        private bool hideFooter;
        private Point lastRightClick;
        private double actualWidthBeforeCollapsing;
        private double actualThumbWidthBeforeCollapsing;
        private bool isDroppable;
        private bool isDraggable;
        public bool IsDraggable
        {
            get { return isDraggable; }
            set { isDraggable = value; }
        }

        /// <summary>
        /// Setting this also sets AllowDrop on the drag-drop target, so the two never disagree.
        /// </summary>
        public bool IsDroppable
        {
            get { return isDroppable; }
            set { isDroppable = value; dragDropTarget.AllowDrop = value; }
        }

        #region Events


        public event SelecteNodeChangedHandler SelecteNodeChanged;
        public event OnItemExpanded ItemExpanded;
        public event OnItemAdded ItemAdded;
        public event OnItemRefreshed ItemRefreshed;
        public event OnItemDragStarting ItemDragStarting;
        public event OnItemDropped ItemDropped;

        #endregion

        #region Properties
        public PrintTreeNode SelectedNode
        {
            get
            {
                return trwMain.SelectedNode;
            }
        }
        public PrintTreeNode SelectedNodeParent
        {
            get
            {
                return trwMain.SelectedNodeParent;
            }
        }
        public PrintTreeNode SelectedNodeFolder
        {
            get
            {
                return trwMain.SelectedNodeFolder;
            }
        }
        public ItemCollection Items
        {
            get
            {
                return trwMain.Items;
            }
        }

        /// <summary>
        /// Informs whether the header of the Tree is hidden
        /// </summary>
        public bool HideHeader
        {
            // One-way: false is ignored, so a hidden header is never shown again through this
            // property. Whichever of header and footer is hidden second also clears the left
            // border, so the order of the two calls doesn't matter.
            get
            {
                return hideHeader;
            }
            set
            {
                if (value)
                {
                    headerBorder.Visibility = Visibility.Collapsed;
                    trwMain.BorderThickness = new Thickness(0, 0, 0, 0);
                    var cornerRadius = mainBorder.CornerRadius;
                    cornerRadius.TopLeft = 0;
                    cornerRadius.TopRight = 0;
                    mainBorder.CornerRadius = cornerRadius;

                    var borderThickness = mainBorder.BorderThickness;
                    borderThickness.Top = 0;

                    //In case the footer is also hidden 
                    if (hideFooter)
                    {
                        borderThickness.Left = 0;
                    }

                    mainBorder.BorderThickness = borderThickness;
                    hideHeader = true;
                }
            }
        }

        /// <summary>
        /// Setup the visualization state of the expando button
        /// </summary>
        public Visibility ExpandButtonVisibility
        {
            get { return (Visibility)GetValue(ExpandButtonVisibilityProperty); }
            set { SetValue(ExpandButtonVisibilityProperty, value); }
        }

        public static readonly DependencyProperty ExpandButtonVisibilityProperty =
            DependencyProperty.Register("ExpandButtonVisibility",
            typeof(Visibility),
            typeof(TreeViewControl),null);

        /// <summary>
        /// Informs whether the footer of the Tree is hidden
        /// </summary>
        public bool HideFooter
        {
            get
            {
                return hideFooter;
            }
            // One-way like HideHeader: false leaves the footer hidden.
            set
            {
                if (value)
                {
                    footerBorder.Visibility = Visibility.Collapsed;
                    trwMain.BorderThickness = new Thickness(0, 0, 0, 0);
                    var cornerRadius = mainBorder.CornerRadius;
                    cornerRadius.BottomLeft = 0;
                    cornerRadius.BottomRight = 0;
                    mainBorder.CornerRadius = cornerRadius;

                    var borderThickness = mainBorder.BorderThickness;
                    borderThickness.Bottom = 0;

                    //in case the Header is also hidden
                    if (hideHeader)
                    {
                        borderThickness.Left = 0;
                    }

                    mainBorder.BorderThickness = borderThickness;
                    hideFooter = true;
                }
            }
        }

        /// <summary>
        /// Informs whether the size thumb of the Tree is hidden
        /// </summary>
        public bool HideResizeThumb
        {
            get
            {
                return tbmResizeThumb.Visibility == Visibility.Collapsed;
            }
            set
            {
                tbmResizeThumb.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets or sets the style of the size thumb of the Tree
        /// </summary>
        public Style ResizeThumbStyle
        {
            get
            {
                return tbmResizeThumb.Style;
            }
            set
            {
                tbmResizeThumb.Style = value;
            }
        }

        /// <summary>
        /// Gets or sets the context menu of the Tree
        /// </summary>
        public ContextMenuControl ContextMenu { get; set; }

        #endregion

        public TreeViewControl()
        {
            InitializeComponent();
            System.ComponentModel.Composition.CompositionInitializer.SatisfyImports(this);

            SetStyle();

            this.trwMain.Loaded += TrwMainLoaded;
            this.trwMain.MouseLeftButtonUp += TrwMainMouseLeftButtonUp;
            // Passing true makes this handler run even when an item has already handled the press,
            // so IsDraggable is still set.
            this.trwMain.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(TrwMainMouseLeftButtonDown), true);
            this.trwMain.SelecteNodeChanged += TrwMainSelecteNodeChanged;
            this.trwMain.ItemAdded += TrwMainItemAdded;

            this.ContextMenu = new ContextMenuControl();
            // The menu's height feeds the overflow check in PositionContextMenu, so a size change
            // repositions it.
            this.ContextMenu.listBoxItems.SizeChanged += ContextMenuListBoxItemsSizeChanged;
            this.trwMain.ItemExpanded += TrwMainItemExpanded;
            this.trwMain.ItemCollapsed += TrwMainItemCollapsed;
            this.MouseRightButtonUp += TreeViewControlMouseRightButtonUp;
            this.MouseRightButtonDown += TreeViewControlMouseRightButtonDown;
        }

        static void TreeViewControlMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This event has to be marked in order to prevent the regular right mouse menu of the browser to appear and take 
            // the control off, so the dragging is not possible
            e.Handled = true;
        }

        private void SetStyle()
        {
            //Get the skin
            trwMain.Style = SkinManager.UserSkin["TreeViewStyle"] as Style;
            tbmResizeThumb.Style = SkinManager.UserSkin["GridSizeThumb"] as Style;
            btnExpandoButton.Style = SkinManager.UserSkin["ColorsButton"] as Style;
            mainBorder.Style = SkinManager.UserSkin["RoundedContainerBorderStyle"] as Style;
            headerBorder.Style = SkinManager.UserSkin["RoundedHeaderBorderStyle"] as Style;
            headerTitle.Style = SkinManager.UserSkin["HeaderTextBlockStyle"] as Style;
            headerBorderSecondColor.Style = SkinManager.UserSkin["RoundedHeaderSecondBorderStyle"] as Style;
            footerBorder.Style = SkinManager.UserSkin["RoundedFooterBorderStyle"] as Style;
            footerBorderSecondColor.Style = SkinManager.UserSkin["RoundedFooterSecondBorderStyle"] as Style;
            btnExpand.Template = SkinManager.UserSkin["ExpandLeftToggleButtonTemplate"] as ControlTemplate;
        }

        /// <summary>
        /// Build a Tree and position it using ItemCollection feature and ritgh alignment
        /// </summary>
        /// <param name="tree">Items for the tree</param>
        public void BuildTree(PrintTree tree)
        {
            BuildTree(tree, null);
        }

        /// <summary>
        /// Build and reposition the tree in the list of items and placing the elements in the corresponding
        /// alignment, left or right
        /// </summary>
        /// <param name="tree">Items for the tree</param>
        /// <param name="type">Select only the items corresponding with this type of TreeNodeType</param>
        public void BuildTree(PrintTree tree, TreeNodeType? type)
        {
            trwMain.BuildTree(tree, type);
        }

        /// <summary>
        /// Build and reposition the tree in the list of items and placing the elements in the corresponding
        /// alignment, left or right
        /// </summary>
        /// <param name="tree">Items for the tree</param>
        /// <param name="type">Select only the items corresponding with this type of TreeNodeType</param>
        /// <param name="tryToSelectLastItem">Indicate if it is needed to try to find the last item selected</param>
        public void BuildTree(PrintTree tree, TreeNodeType? type, bool tryToSelectLastItem)
        {
            trwMain.BuildTree(tree, type, tryToSelectLastItem);
        }

        /// <summary>
        /// Allow to programatically select a single item
        /// </summary>
        /// <param name="itemToSelect">item to be selected</param>
        public void SelectItem(Guid itemToSelect, bool search)
        {
            trwMain.SelectItem(itemToSelect, search);
        }

        public bool ItemExist(Guid itemToSelect)
        {
            return trwMain.FindNode(itemToSelect) != null ? true : false;
        }

        public TreeViewItem GetItem(Guid itemID)
        {
            return trwMain.FindNode(itemID);
        }
        /// <summary>
        /// A nested item is removed from its parent ItemsControl. An item with no ItemsControl
        /// parent is removed from the top level.
        /// </summary>
        public void RemoveItem(Guid itemID)
        {
            var existedItem = trwMain.FindNode(itemID);
            ItemsControl owner = existedItem != null ? existedItem.Parent as ItemsControl : null;
            (owner ?? trwMain).Items.Remove(existedItem);
        }
        /// <summary>
        /// Identify an element for the given coordinates in the given container
        /// </summary>
        /// <param name="coordinates">Mouse coordinates</param>
        /// <param name="container">Container in which the element is searched</param>
        /// <returns>The tree item found at the given coordinates, or null</returns>
        public TreeViewItem FindElementAt(Point coordinates, UIElement container)
        {
            return trwMain.FindElementAt<TreeViewItem>(coordinates, container);
        }

        /// <summary>
        /// Allow to programatically select a single item of the given type if exist
        /// </summary>
        /// <param name="type">type of items to be selected</param>
        public void SelectItem(TreeNodeType type)
        {
            trwMain.SelectItem(type);
        }

        /// <summary>
        /// Starts the progress indicator it being used in the node with the given id 
        /// </summary>
        /// <param name="nodeID">id of the node containing the expandable item</param>
        /// <returns>True if there was a ProgressIndicator in the corresponding node</returns>
        public bool StartExpandAnimation(Guid nodeID)
        {
            return trwMain.StartExpandAnimation(nodeID);
        }

        /// <summary>
        /// Stops the progress indicator it being used in the node with the given id 
        /// </summary>
        /// <param name="nodeID">id of the node containing the current selected item</param>
        /// <returns>True if there was a ProgressIndicator in the corresponding node</returns>
        public bool StopExpandAnimation(Guid nodeID)
        {
            return trwMain.StopExpandAnimation(nodeID);
        }

        /// <summary>
        /// Allows to get the parent node of the specified type, stating from the current selected node
        /// It could beself
        /// </summary>
        /// <param name="nodeType">The node type of the desired parent</param>
        /// <returns>The identified parent node, if not null</returns>
        public PrintTreeNode FindSelectedNodeParentOfType(TreeNodeType nodeType)
        {
            // The walk starts at the selected item itself. Every Tag on the way must be a
            // PrintTreeNode. Returns null when nothing is selected or no ancestor has the type.
            TreeViewItem item = trwMain.SelectedTreeViewItem;
            while (item != null && ((PrintTreeNode)item.Tag).NodeType != nodeType)
            {
                item = trwMain.FindFirstExistingParentContainedInTree(item);
            }

            return item == null ? null : item.Tag as PrintTreeNode;
        }

        #region IPartImportsSatisfiedNotification Members

        /// <summary>
        /// Tell the UI Control that the module has finished to load
        /// </summary>
        public void OnImportsSatisfied()
        {
        }

        #endregion

        /// <summary>
        /// Called when a Expanding operation has ended in the node with the given nodeID, 
        /// so the tree can add the given nodes and stop the progress that it was showing while
        /// loading
        /// </summary>
        /// <param name="nodeID">ID of the node requested to expand</param>
        /// <param name="result">Required nodes for this expanding</param>
        public void ExpandFinished(Guid nodeID, List<PrintTreeNode> result)
        {
            ExpandFinished(nodeID, result, false);
        }

        /// <summary>
        /// Called when a Expanding operation has ended in the node with the given nodeID, 
        /// so the tree can add the given nodes and stop the progress that it was showing while
        /// loading
        /// </summary>
        /// <param name="nodeID">ID of the node requested to expand</param>
        /// <param name="result">Required nodes for this expanding</param>
        public void ExpandFinished(Guid nodeID, List<PrintTreeNode> result, bool addBusinessObjectsOnly)
        {
            // Nodes are added only if an expand indicator was running for this node; otherwise the
            // result is dropped.
            if (trwMain != null && trwMain.StopExpandAnimation(nodeID))
            {
                trwMain.AddTreeNodes(nodeID, result, addBusinessObjectsOnly);
            }
        }

        /// <summary>
        /// Allows to programmatically force the update of the given item
        /// It fires the event ItemRefreshed passing the UI item of the given ID, so the controller
        /// can process the refreshed operation over the requested item
        /// </summary>
        /// <param name="itemToRefresh">The ID of the requested item to refresh</param>
        public void RefreshItem(Guid itemToRefresh)
        {
            // Nothing is raised without a subscriber or when the ID is not found. The selected
            // container is used directly when its node has the ID.
            if (ItemRefreshed != null)
            {
                if (SelectedNode != null && SelectedNode.ID == itemToRefresh)
                {
                    if (trwMain.SelectedTreeViewItem != null)
                    {
                        ItemRefreshed(trwMain.SelectedTreeViewItem);
                    }
                }
                else
                {
                    var itemRefreshed = trwMain.FindNode(itemToRefresh);
                    if (itemRefreshed != null)
                    {
                        ItemRefreshed(itemRefreshed);
                    }
                }
            }
        }

        #region EventHandler
        private void PositionContextMenu(TreeNodeType type, Point p)
        {
            // Kept so the menu can be placed again at the same point when its size changes.
            lastRightClick = p;
            // Update the Horizontal offset of the contentMenu to ensure it appears in the proper place
            ContextMenu.contextMenu.HorizontalOffset = p.X;
            //Calculate downside overflow
            double diff = (p.Y + ContextMenu.listBoxItems.ActualHeight) - Application.Current.RootVisual.RenderSize.Height;
            //Update the Vertical offset of the contentMenu to ensure it appears in the proper place
            if (diff > 0)
            {
                // If the menu would pass the bottom of the root visual, it moves up by the
                // overflow plus 30. With Y = 500, menu height 200 and root height 600, diff is 100
                // and the offset is 370.
                ContextMenu.contextMenu.VerticalOffset = (p.Y - diff) - 30;
            }
            else
            {
                ContextMenu.contextMenu.VerticalOffset = p.Y;
            }
            //Display it 
            ContextMenu.Show(type);
        }

        void ContextMenuListBoxItemsSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Needs a selected node; the menu is placed again at the last right-click point.
            PositionContextMenu(SelectedNode.NodeType, lastRightClick);
        }

        /// <summary>
        /// Hide the context menu on click
        /// </summary>
        void TrwMainMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //In case a drag was just catched
            if (ContextMenu != null)
            {
                ContextMenu.Hide();
            }
            // Releasing the left button ends drag eligibility until the next press on the tree.
            IsDraggable = false;
        }

        void TrwMainMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            IsDraggable = true;
        }

        void DragDropTargetItemDragStarting(object sender, ItemDragEventArgs e)
        {
            // A drag starts only with a subscriber and a left press on the tree still held. Any
            // other drag is cancelled and marked handled.
            if (ItemDragStarting != null && IsDraggable)
            {
                ItemDragStarting(this.trwMain.SelectedTreeViewItem, e);
            }
            else
            {
                e.Cancel = true;
                e.Handled = true;
            }
        }

        void TreeViewControlMouseRightButtonUp(object sender, MouseButtonEventArgs args)
        {
            UIElement rootVisual = Application.Current.RootVisual;
            TreeViewItem item = this.trwMain.FindElementAt<TreeViewItem>(args.GetPosition(rootVisual), this.trwMain);

            //If some item was Selected, then Select it and show the Context Menu
            if (item != null)
            {
                // The hit item is looked up again by its node ID, and the menu opens only if that
                // lookup finds it.
                item = this.trwMain.FindNode(((PrintTreeNode)item.Tag).ID);
                if (item != null)
                {
                    this.trwMain.SelectedTreeViewItem = item;
                    PositionContextMenu(SelectedNode.NodeType, args.GetPosition(rootVisual));
                }
            }
            else
            {
                ContextMenu.Hide();
            }
            //Avoid the regular context mnu to be opened
            args.Handled = true;
        }

        void TrwMainSelecteNodeChanged(TreeViewItem sender, bool search)
        {
            if (SelecteNodeChanged != null)
            {
                SelecteNodeChanged(sender, search);
            }
        }

        void TrwMainItemAdded(TreeViewItem sender)
        {
            if (ItemAdded != null)
            {
                ItemAdded(sender);
            }
        }

        #endregion

        void TrwMainLoaded(object sender, RoutedEventArgs e)
        {
            //After load, set a mouse event for mouse move in root visual
            Application.Current.RootVisual.MouseMove += RootVisualMouseMove;
        }

        /// <summary>
        /// Hide the context menu whenever is out of the tree bounds
        /// </summary>
        void RootVisualMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.GetPosition(trwMain).X > trwMain.ActualWidth || e.GetPosition(trwMain).X < 0 ||
                    e.GetPosition(trwMain).Y > trwMain.ActualHeight || e.GetPosition(trwMain).Y < 0)
                {
                    ContextMenu.Hide();
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Expands from the collapsed width back to the width saved at collapse, over 400 ms. With
        /// borders of 1 and thumb margins of 2 on each side, that starts at 46. Content is shown at
        /// once here, while collapsing hides it only when the animation ends.
        /// </summary>
        private void BtnExpandUnchecked(object sender, RoutedEventArgs e)
        {

            // Specify the Storyboard animation for Button maximization *

            DoubleAnimation da = new DoubleAnimation()
            {
                From = ((40 + (mainBorder.BorderThickness.Left +
                    mainBorder.BorderThickness.Right +
                    tbmResizeThumb.Margin.Left + tbmResizeThumb.Margin.Right))),
                To = actualWidthBeforeCollapsing,
                Duration = new Duration(TimeSpan.FromMilliseconds(400))
            };
            AnimationHelpers.BeginAnimation(this, WidthProperty, da);

            DoubleAnimation da2 = new DoubleAnimation()
            {
                From = 0,
                To = actualThumbWidthBeforeCollapsing,
                Duration = new Duration(TimeSpan.FromMilliseconds(400))
            };
            AnimationHelpers.BeginAnimation(tbmResizeThumb, WidthProperty, da2);

            btnExpand.SetValue(Grid.ColumnSpanProperty, 1);
            btnExpand.Margin = new Thickness(0, 0, 5, 0);

            headerTitle.Visibility = Visibility.Visible;
            this.trwMain.Visibility = Visibility.Visible;
            btnExpandoButton.Visibility = Visibility.Collapsed;
        }

        private void BtnExpandChecked(object sender, RoutedEventArgs e)
        {
            // Specify the Storyboard animation for Button minimization *
            actualWidthBeforeCollapsing = this.ActualWidth;
            actualThumbWidthBeforeCollapsing = tbmResizeThumb.ActualWidth;
            var da = new DoubleAnimation()
            {
                From = actualWidthBeforeCollapsing,
                To = (40 + (mainBorder.BorderThickness.Left +
                    mainBorder.BorderThickness.Right +
                    tbmResizeThumb.Margin.Left + tbmResizeThumb.Margin.Right)),
                Duration = new Duration(TimeSpan.FromMilliseconds(400))
            };

            // Content is hidden only after the shrink finishes, in MimimizeCompleted.
            da.Completed += MimimizeCompleted;
            AnimationHelpers.BeginAnimation(this, WidthProperty, da);

            var da2 = new DoubleAnimation()
            {
                From = actualThumbWidthBeforeCollapsing,
                To = 0,
                Duration = new Duration(TimeSpan.FromMilliseconds(400))
            };
            AnimationHelpers.BeginAnimation(tbmResizeThumb, WidthProperty, da2);

            btnExpand.SetValue(Grid.ColumnSpanProperty, 2);
            btnExpand.Margin = new Thickness(0, 0, 7, 0);
        }
        private void MimimizeCompleted(object sender, EventArgs e)
        {
            headerTitle.Visibility = Visibility.Collapsed;
            this.trwMain.Visibility = Visibility.Collapsed;
            btnExpandoButton.Visibility = Visibility.Visible;
        }

        private void TbmResizeThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            // A drag that would reach MaxWidth is ignored rather than clamped.
            if (this.ActualWidth + e.HorizontalChange < this.MaxWidth)
            {
                if (this.ActualWidth + e.HorizontalChange < 100)
                {
                    // Setting IsChecked runs BtnExpandChecked at once, which saves the current
                    // width. The next lines release the drag, then overwrite that width so
                    // expanding restores 300, or MaxWidth if that is smaller.
                    btnExpand.IsChecked = true;
                    tbmResizeThumb.ReleaseMouseCapture();
                    actualWidthBeforeCollapsing = Math.Min(300, this.MaxWidth);
                }
                else
                {
                    this.Width += e.HorizontalChange;
                }
            }
        }

        /// <summary>
        /// The expando button is shown only while collapsed; unchecking starts the expand
        /// animation.
        /// </summary>
        private void BtnExpandoButtonClick(object sender, RoutedEventArgs e)
        {
            btnExpand.IsChecked = false;

        }

        #region Tree View Items events

        private void TrwMainItemExpanded(TreeViewItem trvItem, bool needNodes)
        {
            if (ItemExpanded != null)
            {
                this.ItemExpanded(trvItem, needNodes);
            }
            // Expanding or collapsing an item clears the drag flag, so a drag that starts
            // afterwards is cancelled.
            IsDraggable = false;
        }

        private void TrwMainItemCollapsed(TreeViewItem trvItem)
        {
            IsDraggable = false;
        }
        #endregion
    }
}
