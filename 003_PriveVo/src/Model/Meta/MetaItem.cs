/*
 * Describes meta fields, their choice sources (a flat list, a tree and the selected values) and
 * static helpers that copy them. CloneList builds new MetaItem objects and fills fresh SourceList
 * and SelectedValues lists through CloneItem. CloneItem in turn recursively copies each ChildList.
 * SourceTree and Tag are shared by reference, so those parts of a clone still point at the
 * originals.
 */
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using System.Collections.Generic;
using System.Runtime.Serialization;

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

        #region Source

        [DataMember]
        public List<MetaSourceItem> SourceList { get; set; }

        [DataMember]
        public PrintTree SourceTree { get; set; }

        [DataMember]
        public List<MetaSourceItem> SelectedValues { get; set; }

        #endregion

        [DataMember]
        public int ColumnIdx { get; set; }

        /// <summary>
        /// Always returns a new list, never null; a null input yields an empty list. A null entry
        /// inside metaList throws NullReferenceException when its members are read.
        /// </summary>
        public static List<MetaItem> CloneList(List<MetaItem> metaList)
        {
            List<MetaItem> newList = new List<MetaItem>();
            if (metaList != null)
            {
                MetaItem newMetaItem;
                MetaSourceItem newMetaSourceItem;
                MetaSourceItem newMetaSelectedItem;
                foreach (MetaItem metaItem in metaList)
                {
                    // Scalar members are copied by value here, while the source collections are
                    // handled separately below.
                    MetaItem tmpMetaItem = new MetaItem
                    {
                        ID = metaItem.ID,
                        Name = metaItem.Name,
                        Value = metaItem.Value,
                        MetaType = metaItem.MetaType,
                        SelectedIndex = metaItem.SelectedIndex,
                        IsReadOnly = metaItem.IsReadOnly,
                        DisplayName = metaItem.DisplayName,
                        ColumnIdx = metaItem.ColumnIdx
                    };

                    newMetaItem = tmpMetaItem;
                    // A null SourceList stays null in the clone instead of becoming empty, so
                    // callers can still tell "no source" from "empty source".
                    if (metaItem.SourceList != null)
                    {
                        newMetaItem.SourceList = new List<MetaSourceItem>();

                        foreach (MetaSourceItem metaSourceItem in metaItem.SourceList)
                        {
                            newMetaSourceItem = MetaSourceItem.CloneItem(metaSourceItem);
                            newMetaItem.SourceList.Add(newMetaSourceItem);
                        }
                    }

                    // SelectedValues is cloned independently of SourceList, so matching entries in
                    // the two lists become separate objects in the copy.
                    if (metaItem.SelectedValues != null)
                    {
                        newMetaItem.SelectedValues = new List<MetaSourceItem>();

                        foreach (MetaSourceItem metaSourceItem in metaItem.SelectedValues)
                        {
                            newMetaSelectedItem = MetaSourceItem.CloneItem(metaSourceItem);
                            newMetaItem.SelectedValues.Add(newMetaSelectedItem);
                        }
                    }

                    // The tree is not copied. Changes made through the clone's SourceTree also
                    // appear in the original MetaItem.
                    newMetaItem.SourceTree = metaItem.SourceTree;

                    newList.Add(newMetaItem);
                }
            }
            return newList;
        }
    }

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
        public object Tag { get; set; }

        [DataMember]
        public List<MetaSourceItem> ChildList { get; set; }

        /// <summary>
        /// Copies one source item and, recursively, its whole ChildList subtree, so the recursion
        /// depth equals the tree depth. Tag is shared by reference, and a null sourceItem throws.
        /// </summary>
        public static MetaSourceItem CloneItem(MetaSourceItem sourceItem)
        {
            MetaSourceItem newItem = new MetaSourceItem
            {
                ID = sourceItem.ID,
                Name = sourceItem.Name,
                IsSelected = sourceItem.IsSelected,
                Title = sourceItem.Title,
                Icon = sourceItem.Icon,
                Description = sourceItem.Description,
                Tag = sourceItem.Tag
            };
            // As in CloneList, a null ChildList is kept as null rather than replaced with an empty
            // list.
            if (sourceItem.ChildList != null)
            {
                newItem.ChildList = new List<MetaSourceItem>();
                foreach (MetaSourceItem childItem in sourceItem.ChildList)
                {
                    newItem.ChildList.Add(CloneItem(childItem));
                }
            }
            

            return newItem;
        }
    }
}
