// Stands in for the Silverlight Toolkit's drag-and-drop API (System.Windows.Controls.Toolkit.dll):
// Microsoft.Windows.DragEventArgs/DragDropEffects, the DragDrop attached events and the DragDropTarget controls. Compile-only.
// The event args' Handled is WPF's RoutedEventArgs.Handled.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Windows
{
  [Flags]
  public enum DragDropEffects
  {
    None = 0,
    Copy = 1,
    Move = 2,
    Link = 4,
    Scroll = -2147483648,
    All = -2147483645
  }

  public class DragEventArgs : RoutedEventArgs
  {
    public IDataObject Data { get; internal set; }

    public DragDropEffects Effects { get; set; }

    public DragDropEffects AllowedEffects { get; internal set; }

    /// <summary>
    /// Throws in this stub, while the Toolkit's GetPosition gives the drag position relative to the
    /// given element.
    /// </summary>
    public Point GetPosition(UIElement relativeTo)
    {
      throw new NotSupportedException();
    }
  }

  public delegate void DragEventHandler(object sender, DragEventArgs e);

  public static class DragDrop
  {
    /// <summary>
    /// Both handler methods throw in this stub, while the Toolkit's add or remove a Drop handler on
    /// the element.
    /// </summary>
    public static void AddDropHandler(DependencyObject element, DragEventHandler handler)
    {
      throw new NotSupportedException();
    }

    public static void RemoveDropHandler(DependencyObject element, DragEventHandler handler)
    {
      throw new NotSupportedException();
    }
  }
}

namespace System.Windows.Controls
{
  using Microsoft.Windows;

  public class Selection
  {
    public object Item { get; set; }

    public int? Index { get; set; }
  }

  public class SelectionCollection : Collection<Selection>
  {
  }

  public class ItemDragEventArgs : RoutedEventArgs
  {
    public object Data { get; set; }

    public DependencyObject DragSource { get; set; }

    public DragDropEffects Effects { get; set; }

    public DragDropEffects AllowedEffects { get; set; }

    public bool Cancel { get; set; }
  }

  public delegate void ItemDragEventHandler(object sender, ItemDragEventArgs e);

  public abstract class DragDropTarget<TItemsControlType, TItemContainerType> : ContentControl
    where TItemsControlType : UIElement
    where TItemContainerType : UIElement
  {
    public DragDropEffects AllowedSourceEffects { get; set; }

    /// <summary>
    /// This stub never raises any of these events, while the Toolkit's target raises them as items
    /// are dragged and dropped.
    /// </summary>
    public event ItemDragEventHandler ItemDragStarting;

    public event ItemDragEventHandler ItemDragCompleted;

    public new event Microsoft.Windows.DragEventHandler DragEnter;

    public new event Microsoft.Windows.DragEventHandler DragOver;

    public new event Microsoft.Windows.DragEventHandler DragLeave;

    public new event Microsoft.Windows.DragEventHandler Drop;

    protected abstract void AddItem(TItemsControlType itemsControl, object data);

    protected abstract bool CanAddItem(TItemsControlType itemsControl, object data);

    protected abstract bool CanRemove(TItemsControlType itemsControl);

    protected abstract TItemContainerType ContainerFromIndex(TItemsControlType itemsControl, int index);

    protected abstract int GetItemCount(TItemsControlType itemsControl);

    protected abstract Panel GetItemsHost(TItemsControlType itemsControl);

    protected abstract int? IndexFromContainer(TItemsControlType itemsControl, TItemContainerType itemContainer);

    protected abstract void InsertItem(TItemsControlType itemsControl, int index, object data);

    protected abstract bool IsItemContainerOfItemsControl(TItemsControlType itemsControl, DependencyObject itemContainer);

    protected abstract object ItemFromContainer(TItemsControlType itemsControl, TItemContainerType itemContainer);

    protected abstract void RemoveItem(TItemsControlType itemsControl, object data);
  }

  /// <summary>
  /// Every override throws, so this target handles no TreeView drag, unlike the Toolkit's, which
  /// moves tree items.
  /// </summary>
  public class TreeViewDragDropTarget : DragDropTarget<TreeView, TreeViewItem>
  {
    protected override void AddItem(TreeView itemsControl, object data) => throw new NotSupportedException();

    protected override bool CanAddItem(TreeView itemsControl, object data) => throw new NotSupportedException();

    protected override bool CanRemove(TreeView itemsControl) => throw new NotSupportedException();

    protected override TreeViewItem ContainerFromIndex(TreeView itemsControl, int index) => throw new NotSupportedException();

    protected override int GetItemCount(TreeView itemsControl) => throw new NotSupportedException();

    protected override Panel GetItemsHost(TreeView itemsControl) => throw new NotSupportedException();

    protected override int? IndexFromContainer(TreeView itemsControl, TreeViewItem itemContainer) => throw new NotSupportedException();

    protected override void InsertItem(TreeView itemsControl, int index, object data) => throw new NotSupportedException();

    protected override bool IsItemContainerOfItemsControl(TreeView itemsControl, DependencyObject itemContainer) => throw new NotSupportedException();

    protected override object ItemFromContainer(TreeView itemsControl, TreeViewItem itemContainer) => throw new NotSupportedException();

    protected override void RemoveItem(TreeView itemsControl, object data) => throw new NotSupportedException();
  }
}
