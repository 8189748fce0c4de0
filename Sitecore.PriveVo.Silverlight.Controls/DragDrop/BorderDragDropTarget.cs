/*
 * A drop target that accepts TreeViewItem data over a Canvas. It reports the Canvas as holding no
 * item containers: the count is zero, index and item lookups return null, and removal is refused.
 * Adding, inserting and removing items leave the Canvas unchanged here.
 */
using System.Windows.Controls;

namespace Sitecore.PriveVo.Silverlight.Controls.DragDrop
{
    /// <summary>
    /// Adds support for dragging TreeViewItems into a Canvas
    /// </summary>
    public class BorderDragDropTarget : DragDropTarget<Canvas, TreeViewItem>
    {
        protected override void AddItem(Canvas itemsControl, object data)
        {
        }

        protected override bool CanAddItem(Canvas itemsControl, object data)
        {
            // Only TreeViewItem payloads count as droppable; any other data is refused.
            return data is TreeViewItem;
        }

        protected override bool CanRemove(Canvas itemsControl)
        {
            return false;
        }

        protected override TreeViewItem ContainerFromIndex(Canvas itemsControl, int index)
        {
            return null;
        }

        protected override int GetItemCount(Canvas itemsControl)
        {
            return 0;
        }

        protected override Panel GetItemsHost(Canvas itemsControl)
        {
            // The Canvas's parent is used as the items host. The result is null when that parent
            // is not a Panel.
            return itemsControl.Parent as Panel;
        }

        protected override int? IndexFromContainer(Canvas itemsControl, TreeViewItem itemContainer)
        {
            return null;
        }

        protected override void InsertItem(Canvas itemsControl, int index, object data)
        {
        }

        protected override bool IsItemContainerOfItemsControl(Canvas itemsControl, System.Windows.DependencyObject itemContainer)
        {
            return false;
        }

        protected override object ItemFromContainer(Canvas itemsControl, TreeViewItem itemContainer)
        {
            return null;
        }

        protected override void RemoveItem(Canvas itemsControl, object data)
        {
        }
    }
}
