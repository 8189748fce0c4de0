using Sitecore.PriveVo.Models.UI.TreeView;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sitecore.PriveVo.MediaManagement.Classes
{
    class ConvertAndDownloadManager
    {
        /// <summary>
        /// Determines whether this instance can add more items to the convert list.
        /// </summary>
        /// <returns></returns>
        internal static bool CanAddMore()
        {
            // A missing list counts as empty. With MaxUploadsCount 5, count 4 allows one more; 5
            // does not.
            if (GlobalValues.ConvertList == null || GlobalValues.ConvertList.Count < GlobalValues.MaxUploadsCount)
            { return true; }
            return false;
        }
        /// <summary>
        /// Items the exist in convert list.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        internal static bool ItemExistsInConvertList(ImageTreeNode item)
        {
            if (GlobalValues.ConvertList == null)
            {
                return false;
            }
            // Matches by ID, not object reference.
            return GlobalValues.ConvertList.Any(node => node.ID == item.ID);
        }
        /// <summary>
        /// Adds the item to convert list.
        /// </summary>
        /// <param name="item">The item.</param>
        internal static void AddItemToConvertList(ImageTreeNode item)
        {
            if (GlobalValues.ConvertList == null)
            {
                GlobalValues.ConvertList = new List<ImageTreeNode>();
            }
            // No limit or duplicate check here; CanAddMore and ItemExistsInConvertList cover
            // those.
            GlobalValues.ConvertList.Add(item);
        }
        /// <summary>
        /// Removes the item from convert list.
        /// </summary>
        /// <param name="item">The item.</param>
        internal static void RemoveItemFromConvertList(ImageTreeNode item)
        {
            if (GlobalValues.ConvertList == null)
            {
                return;
            }
            var res = GlobalValues.ConvertList.Where(p => p.ID != item.ID);
            
            // Every node with a matching ID is dropped and the list is replaced by a new instance.
            GlobalValues.ConvertList = res.ToList();
        }
    }
}
