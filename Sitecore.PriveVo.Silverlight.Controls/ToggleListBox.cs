namespace Sitecore.PriveVo.Silverlight.Controls
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// ToggleListBox
    /// </summary>
    public class ToggleListBox : ListBox
    {
        /// <summary>
        /// Occurs when an item is clicked or if the item's value is changed.
        /// </summary>
        public event SelectionChangedEventHandler ItemClickSelectionChanged;

        /// <summary>
        /// on item click selection changed event
        /// </summary>
        /// <param name="item">
        /// toggle list box item
        /// </param>
        public void OnItemClickSelectionChanged(ToggleListBoxItem item)
        {
            // Every click reports the clicked item as the only added item, with nothing removed,
            // whatever the list's actual selection.
            var removed = new List<ToggleListBoxItem>();
            var added = new List<ToggleListBoxItem> { item };

            // Copying the handler to a local means the null check and the call see the same
            // delegate.
            SelectionChangedEventHandler handler = this.ItemClickSelectionChanged;
            if (handler != null)
            {
                handler(this, (SelectionChangedEventArgs)System.Activator.CreateInstance(typeof(SelectionChangedEventArgs), removed, added));
            }
        }

        /// <summary>
        /// set item container style
        /// </summary>
        /// <returns>
        /// dependency object and the item container style
        /// </returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Each container gets a reference to this list box. ItemContainerStyle replaces the
            // container's style only when it is set.
            var cont = new ToggleListBoxItem(this);
            if (this.ItemContainerStyle != null)
            {
                cont.Style = this.ItemContainerStyle;
            }

            return cont;
        }
    }
}
