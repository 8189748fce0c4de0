/*
 * Holds the user's search settings: text, optional created and updated date ranges, the node types
 * to return, case sensitivity and a workbox flag. It also checks whether the input is usable
 * before a search runs.
 */
using System;
using System.Collections.Generic;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;

namespace Sitecore.PriveVo.Silverlight.Controls.Search
{
    public class SearchCriteria
    {

        public SearchCriteria(List<TreeNodeType> searchNodesType)
        {
            NodeType = searchNodesType;
        }


        public string Text { get; set; }
        public DateTime? CreatedStart { get; set; }
        public DateTime? CreatedEnd { get; set; }
        public DateTime? UpdatedStart { get; set; }
        public DateTime? UpdatedEnd { get; set; }
        public List<TreeNodeType> NodeType { get; set; }
        public bool CaseSensitive { get; set; }


        public bool SearchInRoot { get; set; }

        public PrintTreeNode SelectedNode { get; set; }

        public bool Workbox { get; set; }

        /// <summary>
        /// True only when no date bound is set and the text is empty or under 3 characters; "ab"
        /// alone is too short, but "ab" with CreatedStart set is not.
        /// </summary>
        public bool TextTooShort()
        {
            return CreatedStart == null && CreatedEnd == null && UpdatedStart == null && UpdatedEnd == null &&
                   (string.IsNullOrEmpty(Text) || Text.Length < 3);
        }

        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(Text) && CreatedStart == null && CreatedEnd == null && UpdatedStart == null && UpdatedEnd == null;
        }

        public bool CreatedDatesOverlap()
        {
            // If only one bound is set, the lifted comparison with null yields false, so a
            // half-open range never counts as overlapping.
            if (CreatedStart == null && CreatedEnd == null) return false;
            return CreatedStart >= CreatedEnd;
        }

        public bool UpdatedDatesOverlap()
        {
            if (UpdatedStart == null && UpdatedEnd == null) return false;
            return UpdatedStart >= UpdatedEnd;
        }
    }
}
