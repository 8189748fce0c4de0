/*
 * Shows a skinned popup list of toolbar items and reports the chosen item's command through
 * ItemClick. The list comes either from a dictionary keyed by tree node type or from a list passed
 * in directly. Picking an entry raises the event, clears the selection and hides the popup, so the
 * same entry can be picked again next time. Mouse enter and leave on the list keep IsMouseOver
 * current, so callers can ask whether the pointer is over the menu.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.SkinManagement;
using System.Windows.Media;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using System.Windows.Input;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public partial class ContextMenuControl : UserControl
  {
    private Dictionary<TreeNodeType, List<PrintToolBarItem>> menuSources;

    public delegate void OnItemClick(string command);

    public event OnItemClick ItemClick;

    public bool IsMouseOver { get; private set; }

    public Popup Menu
    {
      get
      {
        return contextMenu;
      }
    }

    public ListBox MenuItems
    {
      get
      {
        return listBoxItems;
      }
    }

    /// <summary>
    /// The getter recreates an empty dictionary if null was assigned, so Show(TreeNodeType) never
    /// looks up a key in a null dictionary.
    /// </summary>
    public Dictionary<TreeNodeType,List<PrintToolBarItem>> MenuSources
    {
      get
      {
        if (menuSources == null)
        {
          menuSources = new Dictionary<TreeNodeType, List<PrintToolBarItem>>();
        }
        return menuSources;
      }
      set
      {
        menuSources = value;
      }
    }

    public ContextMenuControl()
    {
      InitializeComponent();
      MenuSources = new Dictionary<TreeNodeType, List<PrintToolBarItem>>();
      listBoxItems.MouseEnter += ContextMenuControlMouseEnter;
      listBoxItems.MouseLeave += ContextMenuControlMouseLeave;
      listBoxItems.SelectionChanged += ListBoxItemsSelectionChanged;
      // Both styles come from the current user skin; if a resource is not a Style, the as cast
      // leaves the property null.
      listBoxItems.Style = SkinManager.UserSkin["ContextMenuStyle"] as Style;
      listBoxItems.ItemContainerStyle = SkinManager.UserSkin["ContextMenuItemStyle"] as Style;
    }

    public void Show(TreeNodeType type)
    {
      // A node type with no entry clears the ItemsSource value instead of keeping the previous
      // list, so the menu is empty and closes below.
      if (MenuSources.ContainsKey(type))
      {
        listBoxItems.ItemsSource = MenuSources[type];
      }
      else
      {
        listBoxItems.ClearValue(ItemsControl.ItemsSourceProperty);
      }
      // MoveNext on a fresh enumerator tests for at least one item without counting them all; for
      // example, an empty list for the type collapses the control and closes the popup.
      if (listBoxItems.ItemsSource != null && listBoxItems.ItemsSource.GetEnumerator().MoveNext())
      {
        Visibility = Visibility.Visible;
        contextMenu.IsOpen = true;
      }
      else
      {
        Visibility = Visibility.Collapsed;
        contextMenu.IsOpen = false;
      }
    }

    public void Show(List<PrintToolBarItem> items)
    {
      listBoxItems.ItemsSource = items;
      // Same open rule as the other overload: a null or empty list closes the popup instead of
      // opening it with nothing in it.
      if (listBoxItems.ItemsSource != null && listBoxItems.ItemsSource.GetEnumerator().MoveNext())
      {
        Visibility = Visibility.Visible;
        contextMenu.IsOpen = true;
      }
      else
      {
        Visibility = Visibility.Collapsed;
        contextMenu.IsOpen = false;
      }
    }

    public void Hide()
    {
      contextMenu.IsOpen = false;
      Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Applies skin brushes and styles to the parts of each item template as they load. The two
    /// separator borders are told apart by name, and a border with any other name keeps its brush.
    /// </summary>
    private void ListItemLoaded(object sender, RoutedEventArgs e)
    {
      if (sender is TextBlock)
      {
        (sender as TextBlock).Foreground = SkinManager.UserSkin["ItemTextBrush"] as SolidColorBrush; 
      }
      else if (sender is Border)
      {
        var border = sender as Border;
        if (border.Name == "separatorLeftBorder")
        {
          border.BorderBrush = SkinManager.UserSkin["SeparatorMasterBorderBrush"] as SolidColorBrush;
        }
        else if(border.Name == "separatorRightBorder")
        {
          border.BorderBrush = SkinManager.UserSkin["SeparatorSecondBorderBrush"] as SolidColorBrush;
        }
      }
      else if(sender is Image)
      {
        (sender as Image).Style = SkinManager.UserSkin["SmallIconHeightWidth"] as Style; 
      }
    }

    private void ContextMenuControlMouseLeave(object sender, MouseEventArgs e)
    {
      IsMouseOver = false;
    }

    private void ContextMenuControlMouseEnter(object sender, MouseEventArgs e)
    {
      IsMouseOver = true;
    }

    /// <summary>
    /// Acts only when an item was added, so setting SelectedItem to null below, which raises
    /// SelectionChanged again with nothing added, does not fire ItemClick a second time. With no
    /// handler attached, nothing happens and the item stays selected.
    /// </summary>
    private void ListBoxItemsSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if(ItemClick != null && e.AddedItems.Count > 0)
      {
        var si = listBoxItems.SelectedItem as PrintToolBarItem;
        ItemClick(si.Command);
        // Clearing the selection means choosing the same entry again still counts as a change and
        // fires ItemClick.
        listBoxItems.SelectedItem = null;
        Hide();
      }
    }

  }
}
