/*
 * Shows a hierarchy of PrintWebEditorItem models as TreeViewItems, each carrying its model in Tag,
 * and keeps SelectedNode and SelectedNodeParent in step with the selection. BuildTree rebuilds all
 * containers from a model root. Lookups (FindNode, TopDown) walk those containers by ID or item
 * type rather than walking the model. Selecting through SelectedTreeViewItem focuses, expands
 * ancestors and scrolls at once, but sets IsSelected on a timer tick; OnSelectedItemChanged then
 * updates the state and raises SelecteNodeChanged. A right click hit-tests the item under the
 * pointer, selects it and opens the shared ContextMenu there; the menu is hidden on a left click
 * or when the pointer leaves the control's bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Models.WebEditor.Enums;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using Sitecore.PriveVo.SkinManagement;
using System.Windows.Threading;

namespace Sitecore.PriveVo.Editor.Controls
{
  public class WebEditorTreeView : TreeView
  {
    /// <summary>
    /// Last container passed to the SelectedTreeViewItem setter or seen by OnSelectedItemChanged;
    /// BuildTree(tree, type) checks it to decide whether to restore a selection after rebuilding.
    /// </summary>
    private TreeViewItem selectedTreeViewItem;

    private IScrollProvider scrollProvider;

    /// <summary>
    /// Root-visual coordinates of the last menu placement, reused when the menu's item list resizes
    /// so the menu is placed again at the same point.
    /// </summary>
    private Point lastRightClick;

    public delegate void SelecteNodeChangedHandler(TreeViewItem selectedItem);

    public event SelecteNodeChangedHandler SelecteNodeChanged;

    public delegate void OnItemAdded(TreeViewItem trvItem);

    public event OnItemAdded ItemAdded;

    #region Properties

    public ContextMenuControl ContextMenu { get; set; }

    public PrintWebEditorItem SelectedNode { get; private set; }

    /// <summary>
    /// The getter reads the TreeView's own SelectedItem, so right after the setter runs it still
    /// returns the previous item until the deferred IsSelected takes effect.
    /// </summary>
    public TreeViewItem SelectedTreeViewItem
    {
      get { return SelectedItem as TreeViewItem; }
      set
      {
        selectedTreeViewItem = value;
        if (value != null)
        {
          value.Focus();

          // IsSelected is set on a one-shot timer 16 ms later, so the expansion and scrolling
          // below run first; OnSelectedItemChanged then fires from that tick.
          ExecuteOnceNow(() => { value.IsSelected = true; }, 16);

          SelectedNode = selectedTreeViewItem.Tag as PrintWebEditorItem;
          // Opens the item and every ancestor so the item is visible before ScrollToItem asks its
          // automation peer to scroll.
          ExpandAll(value);
          ScrollToItem(value);
        }
        else
        {
          this.SelectItem(null);
        }
      }
    }

    public PrintWebEditorItem SelectedNodeParent { get; private set; }

    #endregion

    /// <summary>
    /// Runs the action once on the UI dispatcher after the delay; the tick handler stops the timer
    /// before invoking, so it never repeats, and each call makes its own timer.
    /// </summary>
    public static void ExecuteOnceNow(Action action, int delayInMiliseconds)
    {
      DispatcherTimer t = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(delayInMiliseconds) };
      t.Tick += (s, args) => { t.Stop(); action(); };
      t.Start();
    }

    #region Public methods

    /// <summary>
    /// When the given ID is already selected, the selection is not set again and the change event
    /// is raised directly so listeners are still notified; otherwise the first container with that
    /// ID in depth-first order is selected, and no match clears the selection through the setter's
    /// null branch.
    /// </summary>
    public void SelectItem(Guid itemToSelect)
    {
      if (this.SelectedItem != null && this.SelectedNode.ID == itemToSelect)
      {        
        OnSelectedNodeChanged((TreeViewItem) this.SelectedItem);
        return;
      }
     
      TreeViewItem item = this.FindNode(itemToSelect);
      this.SelectedTreeViewItem = item;
    }

    /// <summary>
    /// Selects the item of the specified type.
    /// </summary>
    /// <param name="type">The type.</param>
    public void SelectItem(PrintWebEditorItemType type)
    {
      // Goes through FindNode(type), which looks only at top-level items and their direct
      // children.
      var item = this.FindNode(type);
      this.SelectedTreeViewItem = item;
    }

    public void BuildTree(PrintWebEditorItem tree)
    {
      this.Items.Clear();
      this.BuildTreeNode(this.Items, tree, null);

      //expand only root (under media root)
      if (this.Items.Count > 0)
      {
        // Only the first top-level item is opened; ExpandAll walks upward, so its descendants
        // below the first level stay collapsed.
        this.ExpandAll(this.Items[0] as TreeViewItem);
      }
    }

    public void BuildTree(PrintWebEditorItem tree, PrintWebEditorItemType? type)
    {
      this.Items.Clear();

      this.BuildTreeNode(this.Items, tree, type);
      // A selection that existed before the rebuild is restored by looking up SelectedNode's ID
      // among the new containers; if that ID is gone nothing is reselected and the root is not
      // expanded either.
      if (selectedTreeViewItem != null)
      {
        var itm = FindNode(SelectedNode.ID);
        if (itm != null)
        {
          this.SelectedTreeViewItem = itm;
        }
      }
      else
      //expand only root (under media root)
        if (this.Items.Count > 0)
        {
          this.ExpandAll(this.Items[0] as TreeViewItem);
        }
    }


    public void BuildTreeNode(ItemCollection hostCollection, PrintWebEditorItem nodeToAdd, PrintWebEditorItemType? type)
    {
      // A deleted node is skipped together with its whole subtree.
      if (nodeToAdd.ItemState == PrintWebEditorItemState.Deleted)
      {
        return;
      }

      // With a type filter only matching nodes get containers, and children are visited only
      // beneath a matching node, so a match under a non-matching parent is left out; with null
      // every non-deleted node is added.
      if (type == null || nodeToAdd.Type == type && type != null)
      {
        var trvItem = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Stretch };
        var img = new Image
        {
          Style = SkinManager.UserSkin["SmallIconHeightWidth"] as Style,
          Stretch = Stretch.Fill
        };
        img.ImageFailed += IconImageFailed;

        // The icon comes from IconConverter bound to the model item itself; if loading fails,
        // IconImageFailed clears the source.
        img.SetBinding(Image.SourceProperty, new Binding()
        {
          Converter = new IconConverter(),
          ConverterParameter = true,
          Source = nodeToAdd
        });

        var txt = new TextBlock() { Margin = new Thickness(5, 0, 0, 0), Text = nodeToAdd.UIName };
        trvItem.Children.Add(img);
        trvItem.Children.Add(txt);

        // Tag holds the model item; selection, FindNode, TopDown and the right-click handler all
        // read it back from here.
        TreeViewItem item = new TreeViewItem { Style = this.ItemContainerStyle, Header = trvItem, Tag = nodeToAdd };

        // Put templae into the collection
        hostCollection.Add(item);
        
        // ItemAdded fires once the container is in its host collection but before its children are
        // built.
        if (ItemAdded != null)
        {
          ItemAdded(item);
        }
        
        if (nodeToAdd.Items != null && nodeToAdd.Items.Count > 0)
        {
          foreach (var t in nodeToAdd.Items)
          {
            this.BuildTreeNode(item.Items, t, type);
          }
        }
      }
    }

    public void ScrollToItem(TreeViewItem item)
    {
      // Scrolling goes through the item's UI automation ScrollItem pattern; if the peer or the
      // pattern is not available, nothing happens.
      var peerStyle = FrameworkElementAutomationPeer.CreatePeerForElement(item) as TreeViewItemAutomationPeer;

      if (peerStyle != null)
      {
        var style = peerStyle.GetPattern(PatternInterface.ScrollItem) as IScrollItemProvider;

        if (style != null)
        {
          style.ScrollIntoView();
        }
      }
    }

    #endregion
    #region Private Methods

    /// <summary>
    /// Expands the item, then each TreeViewItem ancestor by following Parent upward until a parent
    /// is not a TreeViewItem; descendants are not touched.
    /// </summary>
    public void ExpandAll(TreeViewItem item)
    {
      if (item != null)
      {          
        item.IsExpanded = true;
      }
      if (item != null && item.Parent is TreeViewItem)
      {
        (item.Parent as TreeViewItem).IsExpanded = true;
        this.ExpandAll(item.Parent as TreeViewItem);
      }
    }

    /// <summary>
    /// Expands the item and, recursively, every container below it.
    /// </summary>
    public void ExpandAllChildren(TreeViewItem item)
    {
      if (item != null)
      {
        item.IsExpanded = true;
      }
      if (item != null && item.Items != null)
      {
        foreach (TreeViewItem i in item.Items)
        {
          this.ExpandAllChildren(i);
        }
      }
    }


    /// <summary>
    /// Lazy depth-first, pre-order search: a parent is yielded before its matching descendants, and
    /// callers using FirstOrDefault stop at the first hit.
    /// </summary>
    public IEnumerable<TreeViewItem> TopDown(ItemCollection collection, PrintWebEditorItemType type)
    {
      foreach (TreeViewItem itm in collection)
      {
        if ((itm.Tag as PrintWebEditorItem).Type == type)
        {
          yield return itm;
        }
        var itms = itm.Items;

        foreach (var child in this.TopDown(itms, type))
        {
          yield return child;
        }
      }
    }

    public IEnumerable<TreeViewItem> TopDown(ItemCollection collection, Guid nodeToFind)
    {
      foreach (TreeViewItem itm in collection)
      {
        // Containers without a Tag are passed over, but their children are still searched.
        if (itm.Tag != null && (itm.Tag as PrintWebEditorItem).ID == nodeToFind)
        {
          yield return itm;
        }
        var itms = itm.Items;

        foreach (var child in this.TopDown(itms, nodeToFind))
        {
          yield return child;
        }
      }
    }

    public TreeViewItem FindNode(Guid nodeToFind)
    {
      var result = TopDown(this.Items, nodeToFind);
      return result.FirstOrDefault();
    }

    /// <summary>
    /// Checks each top-level item, then its direct children, before moving to the next top-level
    /// item; deeper levels are not searched, and null comes back when nothing matches.
    /// </summary>
    public TreeViewItem FindNode(PrintWebEditorItemType type)
    {

      foreach (TreeViewItem itm in this.Items)
      {
        if ((itm.Tag as PrintWebEditorItem).Type == type)
        {
          return itm;
        }

        var itms = itm.Items;

        foreach (TreeViewItem i in itms)
        {
          if ((i.Tag as PrintWebEditorItem).Type == type)
          {
            return i;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Finds the first element at the specified position,
    /// within the visual tree of the specified element.
    /// </summary>
    /// <typeparam name="T">The type of UIItem to find (must inherit from UIElement).</typeparam>
    /// <param name="coordinates">The coordinates of the point in parent space.</param>
    /// <param name="container">The parent.</param>
    /// <returns>The element at the specified coordinates.</returns>
    public T FindElementAt<T>(Point coordinates, UIElement container) where T : UIElement
    {
      var elements = VisualTreeHelper.FindElementsInHostCoordinates(coordinates, container);

      // There are redundant elements for layout rounding, so make sure
      // an element matches the desired type before returning it.
      return (T)elements.FirstOrDefault(element => element is T);
    }


    protected virtual void OnSelectedNodeChanged(TreeViewItem selectedItem)
    {
      if (this.SelecteNodeChanged != null)
      {
        SelecteNodeChanged(selectedItem);
      } 
    }

    #endregion

    #region Methods

    protected override void OnMouseWheel(MouseWheelEventArgs e)
    {
      base.OnMouseWheel(e);

      // The scroll provider is taken from the tree's automation peer on the first wheel event and
      // cached for later ones.
      if (this.scrollProvider == null)
      {
        var peerIList = FrameworkElementAutomationPeer.CreatePeerForElement(this) as TreeViewAutomationPeer;
        if (peerIList != null)
        {
          this.scrollProvider = (IScrollProvider)peerIList.GetPattern(PatternInterface.Scroll);
        }
      }

      ScrollHelper.ScrollElement(this.scrollProvider, e);
      // Marked handled so the wheel event goes no further up the element tree.
      e.Handled = true;
    }

    protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
    {
      TreeViewItem item;
      // A new value that is not a TreeViewItem, such as null, falls back to the current
      // SelectedItem container.
      if (e.NewValue is TreeViewItem)
      {
        item = e.NewValue as TreeViewItem;
      }
      else
      {
        item = this.SelectedTreeViewItem;
      }

      if (item != null)
      {
        this.selectedTreeViewItem = item;
        this.SelectedNode = item.Tag as PrintWebEditorItem;

        // Parent gives the containing TreeViewItem for nested items; for a top-level item it is
        // not a TreeViewItem, so SelectedNodeParent becomes null.
        TreeViewItem parent = item.Parent as TreeViewItem;

        if (parent != null)
        {
          this.SelectedNodeParent = parent.Tag as PrintWebEditorItem;
        }
        else
        {
          this.SelectedNodeParent = null;
        }
        // Listeners are notified before the base class raises its own SelectedItemChanged.
        this.OnSelectedNodeChanged(item);
        
      }

      base.OnSelectedItemChanged(e);
    }

    #endregion

    public WebEditorTreeView()
    {
      this.Loaded += WebEditorTreeViewLoaded;

      this.MouseLeftButtonUp += WebEditorTreeViewMouseLeftButtonUp;
      this.ContextMenu = new ContextMenuControl();
      // Whenever the menu's item list changes size, the menu is placed again at lastRightClick,
      // since its height feeds the overflow check.
      ContextMenu.MenuItems.SizeChanged += ContextMenuListBoxItemsSizeChanged;
      this.MouseRightButtonUp += WebEditorTreeViewMouseRightButtonUp;
      this.MouseRightButtonDown += WebEditorTreeViewMouseRightButtonDown;
    }

    void WebEditorTreeViewLoaded(object sender, RoutedEventArgs e)
    {
      // Pointer moves are watched on the root visual, so the menu can be hidden even while the
      // pointer is over other controls.
      Application.Current.RootVisual.MouseMove += RootVisualMouseMove;
    }

    /// <summary>
    /// Closes the menu if the mouse is moved outside the control.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void RootVisualMouseMove(object sender, MouseEventArgs e)
    {
      try
      {
        // Example: with ActualWidth 200, a pointer at X = 210 or X = -5 relative to the tree hides
        // the menu; any exception thrown while checking is swallowed.
        if (e.GetPosition(this).X > this.ActualWidth || e.GetPosition(this).X < 0 || e.GetPosition(this).Y > this.ActualHeight || e.GetPosition(this).Y < 0)
        {
          this.ContextMenu.Hide();
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Handles the MouseLeftButtonUp event of the WebEditorTreeView control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">Event arguments.</param>
    void WebEditorTreeViewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      if (this.ContextMenu != null)
      {
        this.ContextMenu.Hide();
      }
    }

    /// <summary>
    /// Handles the MouseRightButtonDown event of the WebEditorTreeView control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">Event arguments.</param>
    void WebEditorTreeViewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Handling the right button down suppresses the default Silverlight menu and lets
      // MouseRightButtonUp reach the handler below.
      e.Handled = true;
    }

    void WebEditorTreeViewMouseRightButtonUp(object sender, MouseButtonEventArgs args)
    {
      UIElement visualRoot = Application.Current.RootVisual;
      // Hit-tests the pointer in root-visual coordinates inside this tree and takes the first
      // TreeViewItem found.
      TreeViewItem item = FindElementAt<TreeViewItem>(args.GetPosition(visualRoot), this);
      
      if (item != null)
      {
        var itm = item.Tag as PrintWebEditorItem;
        if (itm != null)
        {
          // The container is looked up again by its model ID, which yields the first container
          // with that ID in depth-first order.
          item = this.FindNode(itm.ID);
        }
        if (item != null)
        {
          this.SelectedTreeViewItem = item;

          // The menu variant follows the type of the item just selected, and the click point is
          // kept for later placement.
          this.PositionContextMenu(this.SelectedNode.Type, args.GetPosition(visualRoot));
        }
      }
      else
      {
        this.ContextMenu.Hide();
      }

      args.Handled = true;
    }

    void ContextMenuListBoxItemsSizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Re-runs placement with the stored click point, so the overflow check uses the menu's new
      // height.
      PositionContextMenu(this.SelectedNode.Type, this.lastRightClick);
    }

    /// <summary>
    /// Positions the context menu for the given PrintWebEditorItemType.
    /// </summary>
    /// <param name="type">The type of item the context menu is being requested for.</param>
    /// <param name="p">The coordinates in the root visual where the user right clicked.</param>
    private void PositionContextMenu(PrintWebEditorItemType type, Point p)
    {
      this.lastRightClick = p;

      this.ContextMenu.Menu.HorizontalOffset = p.X;

      // If the menu would go off the screen, move it up
      double verticalOffset = p.Y + ContextMenu.MenuItems.ActualHeight - Application.Current.RootVisual.RenderSize.Height;

      // Example: a click at Y 500 with menu height 200 and root height 600 gives an overflow of
      // 100, so the menu starts at 500 - 100 - 30 = 370 and ends 30 above the bottom edge.
      if (verticalOffset > 0)
      {
        this.ContextMenu.Menu.VerticalOffset = p.Y - verticalOffset - 30;
      }
      else
      {
        this.ContextMenu.Menu.VerticalOffset = p.Y;
      }

      // Header and footer items get their own menu variants; every other type shares the element
      // menu.
      switch (type)
      {
        case PrintWebEditorItemType.Header:
          this.ContextMenu.Show(Sitecore.PriveVo.Models.Enums.TreeNodeType.WebEditorHeader);
          break;
        case PrintWebEditorItemType.Footer:
          this.ContextMenu.Show(Sitecore.PriveVo.Models.Enums.TreeNodeType.WebEditorFooter);
          break;
        default:
          this.ContextMenu.Show(Sitecore.PriveVo.Models.Enums.TreeNodeType.WebEditorElement);
          break;
      }
    }

    private void IconImageFailed(object sender, ExceptionRoutedEventArgs e)
    {
      // A failed icon load leaves the image empty rather than showing a broken source.
      if (sender is Image)
      {
        (sender as Image).Source = null;
      }
    }

  }
}
