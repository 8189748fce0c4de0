/*
 * Builds a Silverlight tree of items from PrintTree data, where each TreeViewItem keeps its
 * PrintTreeNode in Tag and shows a horizontal StackPanel header holding an icon and a text. A node
 * that reports children but has none loaded gets a hidden placeholder child, so it can be
 * expanded. On expand, ItemExpanded reports whether that placeholder is the only content, which
 * lets a handler load the children and hand them back through AddTreeNodes. Selection goes through
 * SelectItem and the SelectedTreeViewItem setter into OnSelectedItemChanged, which records the
 * selected, folder and parent nodes and raises SelecteNodeChanged with the pending search flag.
 * Lookups by Guid walk the whole item tree depth first.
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
using System.Windows.Threading;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using Sitecore.PriveVo.SkinManagement;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.Common;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public class ExtendedTreeView : TreeView
  {
    /// <summary>
    /// Set by SelectItem and read once by OnSelectedItemChanged, which passes it on to
    /// SelecteNodeChanged and resets it to false.
    /// </summary>
    private bool search;
    /// <summary>
    /// Last item assigned through the setter or reported by OnSelectedItemChanged; BuildTree uses
    /// it to restore the selection after a rebuild.
    /// </summary>
    private TreeViewItem selectedTreeViewItem;
    /// <summary>
    /// Created on the first mouse wheel event and reused after that.
    /// </summary>
    private IScrollProvider scrollProvider;

    #region delegates

    /// <summary>
    /// needNodes is true when the item still holds only the hidden placeholder, so its children
    /// have not been built yet.
    /// </summary>
    public delegate void OnItemExpanded(TreeViewItem trvItem, bool needNodes);

    public delegate void OnItemCollapsed(TreeViewItem trvItem);

    public delegate void SelecteNodeChangedHandler(TreeViewItem selectedItem, bool search);

    public delegate void OnItemAdded(TreeViewItem trvItem);

    #endregion

    #region Events

    #region Fields (4) 

    public event OnItemExpanded ItemExpanded;
    public event OnItemCollapsed ItemCollapsed;
    public event SelecteNodeChangedHandler SelecteNodeChanged;
    public event OnItemAdded ItemAdded;

    #endregion Fields 

    #endregion

    #region Public Properties

    #region Properties (1) 

    public PrintTreeNode SelectedNode { get; private set; }

    #endregion Properties 

    #endregion

    #region Public Properties

    #region Properties (4) 

    /// <summary>
    /// The getter reads the TreeView's own SelectedItem, while the setter stores into the backing
    /// field, so the two can differ until the delayed IsSelected below takes effect.
    /// </summary>
    public TreeViewItem SelectedTreeViewItem
    {
      get { 
        return SelectedItem as TreeViewItem;
      }
      set
      {
        selectedTreeViewItem = value;

        if (value != null)
        {
          // Make this item have focus to highlight it
          value.Focus();
          // Use System.Action as it is just cleaner to use than Func<bool> and
          // Func<TResult<bool>> within the method below
          ExecuteOnceNow(() =>
          {
            // Executed 16ms later, giving time for the highlight to be rendered
            value.IsSelected = true;
          },
          // Give the dispatcher some time for the rendering of the highlighted item to be resolved
          16);
          
          // SelectedNode is set here at once, before the timer marks the item selected;
          // OnSelectedItemChanged sets it again when the selection actually changes.
          SelectedNode = selectedTreeViewItem.Tag as PrintTreeNode;
          // Expands the item and every TreeViewItem above it, so the item is visible before it is
          // scrolled to.
          ExpandAll(value);
          ScrollToItem(value);
        }
        else
        {
          this.SelectedNode = null;
          this.ClearSelection();
        }
      }
    }

    public PrintTreeNode SelectedNodeFolder { get; private set; }

    public PrintTreeNode SelectedNodeParent { get; private set; }

    public bool UseSitecoreIcons { get; set; }

    #endregion Properties 

    #endregion

    /// <summary>
    /// Each call makes its own DispatcherTimer, so the action runs once on the UI thread no earlier
    /// than the given delay.
    /// </summary>
    public static void ExecuteOnceNow(Action action, int delayInMiliseconds)
    {
      //Creating a DispatcherTimer that runs only once
      var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(delayInMiliseconds) };
      //Handling the Tick event that is being raised when timer interval elapses
      timer.Tick += new EventHandler((s, args) =>
      {
        //Immediately stop the timer so it does not run again
        timer.Stop();
        //Invoke the actual Action
        action();
      });
      // Start the timer
      timer.Start();
    }

    #region Methods

    #region Public Methods


    

    public void SelectItem(Guid itemToSelect, bool searchParam)
    {
      search = searchParam;

      // Re-selecting the node that is already selected only raises SelecteNodeChanged again and
      // leaves the tree untouched.
      if (SelectedItem != null && SelectedNode.ID == itemToSelect)
      {
        OnSelectedNodeChanged(SelectedItem as TreeViewItem, searchParam);
        return;
      }

      TreeViewItem selectedItem = FindNode(itemToSelect);

      // An ID that is not found in the tree raises SelecteNodeChanged with a null item and no
      // search flag, and the current selection is kept.
      if (selectedItem == null && itemToSelect != Guid.Empty)
      {
        OnSelectedNodeChanged(null, false);
        return;
      }

      // Reached only when a match was found or the Guid is empty; an empty Guid with no matching
      // node assigns null, which clears the selection.
      if (selectedItem != null || itemToSelect == Guid.Empty)
      {
        //Set Selected
        SelectedTreeViewItem = selectedItem;
      }
    }

    /// <summary>
    /// FindNode by type looks only at top-level items and their direct children; no match assigns
    /// null and clears the selection.
    /// </summary>
    public void SelectItem(TreeNodeType type)
    {
      TreeViewItem selectedItem = FindNode(type);

      SelectedTreeViewItem = selectedItem;
    }

    /// <summary>
    /// Rebuilds every item from scratch and expands only the first root; the earlier selection is
    /// not restored.
    /// </summary>
    public void BuildTree(PrintTree tree)
    {
      Items.Clear();
      foreach (PrintTreeNode node in tree.RootNodes)
      {
        BuildTreeNode(Items, node, null);
      }

      //Expand root
      if (Items.Count > 0)
      {
        ((TreeViewItem)Items[0]).IsExpanded = true;
      }
    }

    public void BuildTree(PrintTree tree, TreeNodeType? type)
    {
      BuildTree(tree, type, true);
    }

    public void BuildTree(PrintTree tree, TreeNodeType? type, bool tryToSelectLastItem)
    {
      Items.Clear();
      foreach (PrintTreeNode node in tree.RootNodes)
      {
        BuildTreeNode(Items, node, type);
      }

      // The old item is detached by the rebuild, so the item carrying the same ID is looked up in
      // the new tree; if it is gone, the old item's parent chain is walked to the nearest ancestor
      // that still exists.
      if (selectedTreeViewItem != null && tryToSelectLastItem)
      {
        TreeViewItem item = this.FindNode(SelectedNode.ID);

        SelectedTreeViewItem = item ?? FindFirstExistingParentContainedInTree(selectedTreeViewItem);
      }
      else 
      {
        //Expand root
        if (Items.Count > 0)
        {
          ((TreeViewItem)Items[0]).IsExpanded = true;
        } 
      }
    }

    /// <summary>
    /// Dynamically build nodes
    /// </summary>
    /// <param name="hostCollection"></param>
    /// <param name="nodeToAdd"></param>
    public void BuildTreeNode(ItemCollection hostCollection, PrintTreeNode nodeToAdd, TreeNodeType? type)
    {
      // A node that does not match the type filter is skipped together with all its descendants,
      // so with a filter only matches reached through matching ancestors appear.
      if (!type.HasValue || (nodeToAdd.NodeType == type && type.HasValue))
      {
        TreeViewItem item = new TreeViewItem { Style = ItemContainerStyle };
        StackPanel sp = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Stretch };

        Image image = new Image { Style = SkinManager.UserSkin["SmallIconHeightWidth"] as Style };
        image.ImageFailed += IconImageFailed;
        image.SetBinding(Image.SourceProperty,
                         new Binding { Converter = new IconConverter(), ConverterParameter = UseSitecoreIcons, Source = nodeToAdd });
        image.Stretch = Stretch.Fill;

        TextBlock text = new TextBlock { Margin = new Thickness(5, 0, 0, 0), Text = nodeToAdd.UIName };

        sp.Children.Add(image);
        sp.Children.Add(text);

        item.Header = sp;
        item.Tag = nodeToAdd;


        // The placeholder has no Header and no Tag: it gives the item an expander,
        // TreeViewItemExpanded recognises it by its null Header, and TopDown never matches it.
        if (nodeToAdd.HasChildren && nodeToAdd.Children.Count == 0)
        {
          ItemCollection child = item.Items;
          TreeViewItem lazyItem = new TreeViewItem { Visibility = Visibility.Collapsed };
          child.Add(lazyItem);
        }

        item.Expanded += TreeViewItemExpanded;

        item.Collapsed += TreeViewItemCollapsed;

        hostCollection.Add(item);

        // Raised once the item sits in its host collection but before its children are built.
        if (ItemAdded != null)
        {
          ItemAdded(item);
        }

        if (nodeToAdd.Children != null && nodeToAdd.Children.Count > 0)
        {
          foreach (PrintTreeNode node in nodeToAdd.Children)
          {
            BuildTreeNode(item.Items, node, type);
          }
        }
      }
    }

    public void AddTreeNodes(Guid parentID, List<PrintTreeNode> treeNodes)
    {
      AddTreeNodes(parentID, treeNodes, false);
    }

    /// <summary>
    /// With addBusinessObjectsOnly true, only the PrintTreeNode data is updated and no visual items
    /// are built.
    /// </summary>
    public void AddTreeNodes(Guid parentID, List<PrintTreeNode> treeNodes, bool addBusinessObjectsOnly)
    {
      TreeViewItem node = FindNode(parentID);

      if (node != null)
      {
        //update cooresponding node
        PrintTreeNode printNode = node.Tag as PrintTreeNode;

        if (printNode != null)
        {
          printNode.ChildNodes = treeNodes;

          // A null or empty list marks the node as childless.
          if (treeNodes == null || treeNodes.Count == 0)
          {
            printNode.HasChildren = false;
          }
        }

        if (!addBusinessObjectsOnly)
        {
          //Rebuild tree children
          if (node.IsSelected && node.Items.Count > 0)
          {
            node.Items.Clear();
          }

          if (treeNodes != null)
          {
            foreach (PrintTreeNode child in treeNodes)
            {
              BuildTreeNode(node.Items, child, null);
            }
          }
        }
      }
    }

    public void ScrollToItem(TreeViewItem item)
    {
      // Does nothing when no scroll host is found.
      ScrollViewer scrollHost = this.GetScrollHost();
      if (scrollHost != null)
      {
        scrollHost.ScrollIntoView(item);
      }
    }

    /// <summary>
    /// Example: if the old selection C sits under B under A and the new tree has A but not B, B's
    /// ID is not found, the call recurses on B, and A's new item is returned. An item without a
    /// parent is looked up by its own ID.
    /// </summary>
    public TreeViewItem FindFirstExistingParentContainedInTree(TreeViewItem item)
    {
      if (item != null)
      {
        if (item.Parent == null)
        {
          PrintTreeNode itemNode = item.Tag as PrintTreeNode;
          return itemNode != null ? FindNode(itemNode.ID) : null;
        }

        PrintTreeNode parentNode = (item.Parent as TreeViewItem).Tag as PrintTreeNode;

        if (parentNode == null)
        {
          return null;
        }

        TreeViewItem n = FindNode(parentNode.ID);

        if (n != null)
        {
          return n;
        }

        return FindFirstExistingParentContainedInTree(item.Parent as TreeViewItem);
      }

      return null;
    }

    /// <summary>
    /// Expands the given item, then walks up through its TreeViewItem parents expanding each, and
    /// stops at the first parent that is not a TreeViewItem.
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

        ExpandAll(item.Parent as TreeViewItem);
      }
    }

    #endregion Public Methods 

    #region Private Methods

    /// <summary>
    /// Clearing the source leaves the icon empty when the image cannot be loaded.
    /// </summary>
    static void IconImageFailed(object sender, System.Windows.ExceptionRoutedEventArgs e)
    {
      ((Image)sender).Source = null;
    }

    /// <summary>
    /// Returns the first match in depth-first order; when IDs repeat, only the first one is
    /// returned.
    /// </summary>
    public TreeViewItem FindNode(Guid nodeToFind)
    {
      var items = this.TopDown(this.Items, nodeToFind);

      return items.FirstOrDefault();
    }

    /// <summary>
    /// Searches two levels only. Top-level Tags are cast without a null check, while child Tags are
    /// checked so the placeholder items are skipped.
    /// </summary>
    public TreeViewItem FindNode(TreeNodeType type)
    {
      foreach (TreeViewItem tvi in Items)
      {
        if (((PrintTreeNode)tvi.Tag).NodeType == type)
        {
          return tvi;
        }
        ItemCollection innerItems = tvi.Items;
        
        foreach (TreeViewItem tvic in innerItems)
        {
          if (tvic.Tag != null && ((PrintTreeNode)tvic.Tag).NodeType == type)
          {
            return tvic;
          }
        }
      }
      return null;
    }

    public T FindElementAt<T>(Point coordinates, UIElement container) where T : UIElement
    {
      // Hit-tests the point within the container and returns the first element of type T reported,
      // or null when there is none.
      return VisualTreeHelper.FindElementsInHostCoordinates(coordinates, container).FirstOrDefault(element => element is T) as T;
    }

    /// <summary>
    /// Puts a loading circle in front of the icon in the header built by BuildTreeNode. Returns
    /// false when the node is missing or is already animating.
    /// </summary>
    public bool StartExpandAnimation(Guid nodeID)
    {
      TreeViewItem node = this.FindNode(nodeID);

      if (node != null)
      {
        if (!(((StackPanel)node.Header).Children[0] is LoadingSmallCircle))
        {
          ((StackPanel)node.Header).Children.Insert(0, new LoadingSmallCircle());
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Removes the circle added by StartExpandAnimation; returns false when the node is missing or
    /// has no circle.
    /// </summary>
    public bool StopExpandAnimation(Guid nodeID)
    {
      TreeViewItem node = this.FindNode(nodeID);

      if (node != null)
      {
        if (((StackPanel)node.Header).Children[0] is LoadingSmallCircle)
        {
          ((StackPanel)node.Header).Children.RemoveAt(0);
          return true;
        }
      }

      return false;
    }
    #endregion Private Methods 

    #region Protected Methods
    #region Overrides

    protected virtual void OnItemExpand(TreeViewItem trvItem, bool nodesNeeded)
    {
      if (ItemExpanded != null)
      {
        ItemExpanded(trvItem, nodesNeeded);
      }
    }

    protected virtual void OnItemCollapse(TreeViewItem trvItem)
    {
      if (ItemCollapsed != null)
      {
        ItemCollapsed(trvItem);
      }
    }

    protected virtual void OnSelectedNodeChanged(TreeViewItem selectedItem, bool searchParam)
    {
      if (SelecteNodeChanged != null)
      {
        SelecteNodeChanged(selectedItem, searchParam);
      }
    }
    
    protected override void OnMouseWheel(MouseWheelEventArgs e)
    {
      base.OnMouseWheel(e);

      // The scroll pattern is taken from the tree's automation peer and cached for later wheel
      // events.
      if (scrollProvider == null)
      {
        TreeViewAutomationPeer peer = FrameworkElementAutomationPeer.CreatePeerForElement(this) as TreeViewAutomationPeer;

        if (peer != null)
        {
          scrollProvider = peer.GetPattern(PatternInterface.Scroll) as IScrollProvider;
        }
      }

      ScrollHelper.ScrollElement(scrollProvider, e);
      // Marking the event handled stops it from reaching parent elements.
      e.Handled = true;
    }

    protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
    {
      TreeViewItem item;

      if (e.NewValue is TreeViewItem)
      {
        item = e.NewValue as TreeViewItem;
      }
      else
      {
        // When the new value is not a TreeViewItem, for example null, this falls back to the
        // getter, which reads SelectedItem.
        item = SelectedTreeViewItem;
      }

      if (item != null)
      {

        selectedTreeViewItem = item;
        SelectedNode = (PrintTreeNode)item.Tag;
        TreeViewItem folderItem;

        // A folder counts as its own folder; any other node uses its direct parent, whatever that
        // parent's type is. Example: a non-folder node under another non-folder node gets that
        // parent as its folder.
        if (((PrintTreeNode)item.Tag).NodeType == TreeNodeType.Folder)
        {
          SelectedNodeFolder = (PrintTreeNode)item.Tag;
        } 
        else
        {
          folderItem = item.Parent as TreeViewItem;
          if (folderItem != null)
          {
            SelectedNodeFolder = (PrintTreeNode)folderItem.Tag;  
          }
          else
          {
            SelectedNodeFolder = null;
          }
        }

        TreeViewItem parentItem = item.Parent as TreeViewItem;
        if (parentItem != null)
        {
          SelectedNodeParent = (PrintTreeNode)parentItem.Tag;
        }
        else
        {
          SelectedNodeParent = null;
        }

        // The flag is reset before the event is raised, so it applies to a single change and a
        // handler that selects again starts with false.
        bool tmpSearchParam = search;
        search = false;
        OnSelectedNodeChanged(item, tmpSearchParam);
      }
      base.OnSelectedItemChanged(e);
    }

    #endregion Overrides 
    #endregion Protected Methods 

    #region Event Methods

    /// <summary>
    /// Lazy recursive pre-order walk that yields every item whose node ID matches; items without a
    /// Tag are skipped but their children are still searched.
    /// </summary>
    private IEnumerable<TreeViewItem> TopDown(ItemCollection collection, Guid nodeToFind)
    {
      foreach (TreeViewItem itm in collection)
      {
        if (itm.Tag != null)
        {
          if (((PrintTreeNode)itm.Tag).ID == nodeToFind)
          {
            yield return itm;
          }
        }

        foreach (TreeViewItem itm2 in TopDown(itm.Items, nodeToFind))
        {
          yield return itm2;
        }
      }
    }

    /* Event Methods */
    private void TreeViewItemExpanded(object sender, RoutedEventArgs e)
    {

      // Example: a node built with HasChildren true and no loaded children holds just the
      // placeholder, so needNodes is true; once real items have been built under it, the count or
      // the header test fails and it is false.
      bool needNodes = (((PrintTreeNode)((TreeViewItem)sender).Tag).Children == null || ((PrintTreeNode)((TreeViewItem)sender).Tag).Children.Count == 0)
                       && (((TreeViewItem)sender).Items != null && ((TreeViewItem)sender).Items.Count == 1
                        && ((TreeViewItem)((TreeViewItem)sender).Items[0]).Header == null);
      
      OnItemExpand(sender as TreeViewItem, needNodes);
    }

    private void TreeViewItemCollapsed(object sender, RoutedEventArgs e)
    {
      // The collapse is reported first, then any loading circle is removed, so a load that is
      // dropped leaves no spinner behind.
      OnItemCollapse(sender as TreeViewItem);

      PrintTreeNode node = ((TreeViewItem)sender).Tag as PrintTreeNode;

      if (node != null)
      {
        this.StopExpandAnimation(node.ID);
      }
    }
    #endregion Event Methods
    #endregion Methods
  }
}
