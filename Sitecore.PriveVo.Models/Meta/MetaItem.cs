/*
 * Serializable descriptions of editable metadata fields and of the choices they offer. MetaItem
 * holds a field's identity, value, type, selection and layout column. MetaSourceItem forms a tree
 * of selectable choices. CloneList copies a field list so one copy can be edited without changing
 * the other. It deep-copies the source and selected lists through MetaSourceItem.CloneItem, but
 * leaves SourceTree shared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;

namespace Sitecore.PriveVo.Models.Meta
{
    [DataContract]
    public class MetaItem
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public MetaItemType MetaType { get; set; }

        [DataMember]
        public int SelectedIndex { get; set; }

        [DataMember]
        public bool IsReadOnly { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public List<MetaSourceItem> SourceList { get; set; }

        [DataMember]
        public PrintTree SourceTree { get; set; }

        [DataMember]
        public List<MetaSourceItem> SelectedValues { get; set; }

        [DataMember]
        public int ColumnIdx { get; set; }

        /// <summary>
        /// Builds a new list with a new MetaItem per entry, keeping input order. Entries must be
        /// non-null, because each one is dereferenced.
        /// </summary>
        public static List<MetaItem> CloneList(List<MetaItem> metaList)
        {
            List<MetaItem> returnList = new List<MetaItem>();
            // A null input yields an empty list, not null, so callers can iterate the result
            // directly.
            if (metaList != null)
            {
                foreach (MetaItem originalItem in metaList)
                {
                    MetaItem cloneItem = new MetaItem();

                    cloneItem.ID = originalItem.ID;
                    cloneItem.Name = originalItem.Name;
                    cloneItem.Value = originalItem.Value;
                    cloneItem.MetaType = originalItem.MetaType;
                    cloneItem.SelectedIndex = originalItem.SelectedIndex;
                    cloneItem.IsReadOnly = originalItem.IsReadOnly;
                    cloneItem.DisplayName = originalItem.DisplayName;
                    cloneItem.ColumnIdx = originalItem.ColumnIdx;

                    // A null SourceList stays null in the clone, and an empty one becomes a new
                    // empty list. SelectedValues below follows the same rule.
                    if (originalItem.SourceList != null)
                    {
                        cloneItem.SourceList = new List<MetaSourceItem>();
                        foreach(MetaSourceItem sourceItem in originalItem.SourceList)
                        {
                            // Each choice is deep-copied, including its whole ChildList subtree.
                            // For example, two choices with one child each produce four new
                            // MetaSourceItem objects.
                            MetaSourceItem cloneSourceItem = MetaSourceItem.CloneItem(sourceItem);

                            cloneItem.SourceList.Add(cloneSourceItem);
                        }
                    } 

                    if (originalItem.SelectedValues != null)
                    {
                        cloneItem.SelectedValues = new List<MetaSourceItem>();
                        foreach (MetaSourceItem selectedValue in originalItem.SelectedValues)
                        {
                            MetaSourceItem cloneSelectedValue = MetaSourceItem.CloneItem(selectedValue);

                            cloneItem.SelectedValues.Add(cloneSelectedValue);
                        }
                    }

                    // Only the reference is copied, so the original and the clone point at the
                    // same PrintTree, and a change to that tree shows in both.
                    cloneItem.SourceTree = originalItem.SourceTree;

                    returnList.Add(cloneItem);
                }
            }
            return returnList;
        }
    }

    /// <summary>
    /// A selectable choice for a metadata field. ChildList lets choices nest into a tree of any
    /// depth.
    /// </summary>
    [DataContract]
    public class MetaSourceItem
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Icon { get; set; }
        [DataMember]
        public bool IsSelected { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public Object Tag { get; set; }
        [DataMember]
        public List<MetaSourceItem> ChildList { get; set; }

        /// <summary>
        /// Copies the scalar members, then recurses into ChildList, so recursion depth equals tree
        /// depth. A null sourceItem is dereferenced at once.
        /// </summary>
        public static MetaSourceItem CloneItem(MetaSourceItem sourceItem)
        {
            // Tag is copied by reference, so the clone shares whatever object the original
            // carried.
            MetaSourceItem cloneItem = new MetaSourceItem() { ID = sourceItem.ID, Name = sourceItem.Name, IsSelected = sourceItem.IsSelected, Title = sourceItem.Title, Icon = sourceItem.Icon, Description = sourceItem.Description, Tag=sourceItem.Tag};
            if (sourceItem.ChildList != null)
            {
                cloneItem.ChildList = new List<MetaSourceItem>();
                foreach (MetaSourceItem childItem in sourceItem.ChildList)
                {
                    cloneItem.ChildList.Add(CloneItem(childItem));
                }
            }

            return cloneItem;
        }
    }
}
