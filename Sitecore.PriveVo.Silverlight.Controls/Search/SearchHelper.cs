/*
 * Searches a tree of PrintTreeNode items for nodes that pass a SearchCriteria. One path first
 * flattens the tree into every descendant of the requested types and then filters that list with
 * MatchList. The other path, FindNodes, tests a starting node and walks down through folders,
 * testing each node as it goes. Both use MatchCriteria, which in workbox mode checks only type and
 * workflow state, and otherwise requires type, text and both date ranges to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;

namespace Sitecore.PriveVo.Silverlight.Controls.Search
{
    public class SearchHelper
    {
        /// <summary>
        /// The root nodes themselves are never added; only their descendants of the given types are
        /// collected.
        /// </summary>
        public static List<PrintTreeNode> BuildSearchList(PrintTree printTree, List<TreeNodeType> type)
        {
            var searchList = new List<PrintTreeNode>();
            foreach (var printTreeNode in printTree.RootNodes)
            {
                BuildSearchListRecursive(printTreeNode, searchList, type);
            }
            return searchList;
        }

        private static void BuildSearchListRecursive(PrintTreeNode printTreeNode, List<PrintTreeNode> resultList, List<TreeNodeType> type)
        {
            // Each call adds the matching direct children, then descends into every child that has
            // children of its own, whatever its type.
            var resultNodes = printTreeNode.ChildNodes.Where(s => type.Any(c => c == s.NodeType)).ToList();
            resultList.AddRange(resultNodes);
            var recurcielNodes = printTreeNode.ChildNodes.Where(s => s.ChildNodes != null && s.ChildNodes.Count>0).ToList();
            foreach (var recurcielNode in recurcielNodes)
            {
                BuildSearchListRecursive(recurcielNode, resultList, type);
            }
        }
        
        public static List<PrintTreeNode> MatchList(List<PrintTreeNode> searchList, SearchCriteria criteria)
        {
            return searchList.Where(s => MatchCriteria(s, criteria)).ToList();
        }

        /// <summary>
        /// Unlike BuildSearchList, the starting node itself is tested and can appear first in the
        /// result.
        /// </summary>
        public static List<PrintTreeNode> FindNodes(PrintTreeNode searchNode,
                                            SearchCriteria criteria)
        {
            var resultList = new List<PrintTreeNode>();
            if (MatchCriteria(searchNode, criteria))
            {
                resultList.Add(searchNode);
            }

            RecurciveFind(criteria, searchNode, resultList);
            
            return resultList;
        }

        private static void RecurciveFind(SearchCriteria criteria, PrintTreeNode searchNode,
                                                 List<PrintTreeNode> resultList)
        {
            //find matched nodes
            var resultNodes = searchNode.ChildNodes.Where(s => MatchCriteria(s, criteria)).ToList();
            resultList.AddRange(resultNodes);

            //call recurciviley this function for each child node
            var recurcielNodes = searchNode.ChildNodes.Where(s => s.NodeType.Equals(TreeNodeType.Folder)).ToList();
            foreach (var recurcielNode in recurcielNodes)
            {
                RecurciveFind(criteria, recurcielNode, resultList);
            }
        }

        private static bool MatchCriteria(PrintTreeNode node, SearchCriteria criteria)
        {
            // Workbox mode ignores text and dates: a node of a requested type matches only if it
            // is unapproved and has a workflow state with at least one command.
            if (criteria.Workbox)
            {
                return criteria.NodeType.Any(c => c == node.NodeType) &&
                                        !node.Approved && 
                                        node.WorkflowState != null && 
                                        node.WorkflowState.Commands.Count > 0;
            }
            return criteria.NodeType.Any(c => c == node.NodeType) &&
                                        MatchText(node, criteria) &&
                                        MatchCreatedDates(node, criteria) &&
                                        MatchUpdatedDates(node, criteria);
        }

        /// <summary>
        /// Bounds are inclusive and an open end becomes DateTime.MinValue or MaxValue; with only
        /// CreatedEnd set to 5 June, a node created on 1 January matches and one created on 6 June
        /// does not.
        /// </summary>
        private static bool MatchCreatedDates(PrintTreeNode node, SearchCriteria criteria)
        {
            if (criteria.CreatedStart == null && criteria.CreatedEnd == null) return true;
            var from = DateTime.MinValue;
            if (criteria.CreatedStart.HasValue) { from = criteria.CreatedStart.Value; }
            var to = DateTime.MaxValue;
            if (criteria.CreatedEnd.HasValue) { to = criteria.CreatedEnd.Value; }

            return node.CreatedDate >= from && node.CreatedDate <= to;
        }

        private static bool MatchUpdatedDates(PrintTreeNode node, SearchCriteria criteria)
        {
            if (criteria.UpdatedStart == null && criteria.UpdatedEnd == null) return true;
            var from = DateTime.MinValue;
            if (criteria.UpdatedStart.HasValue) { from = criteria.UpdatedStart.Value; }
            var to = DateTime.MaxValue;
            if (criteria.UpdatedEnd.HasValue) { to = criteria.UpdatedEnd.Value; }

            return node.UpdatedDate >= from && node.UpdatedDate <= to;
        }

        private static bool MatchText(PrintTreeNode node, SearchCriteria criteria)
        {
            // Empty text matches every node, so a search on dates alone works.
            if (string.IsNullOrEmpty(criteria.Text)) return true;
            // A node matches on its name or on any Text or Memo meta value; other meta types are
            // never searched.
            return MatchesTextCriteria(criteria, node.Name) || MetaMatch(node, criteria);
        }

        private static bool MetaMatch(PrintTreeNode node, SearchCriteria criteria)
        {
            if (node.Meta == null) return false;
            return node.Meta.Any(s => (s.MetaType == MetaItemType.Text || s.MetaType == MetaItemType.Memo) && MatchesTextCriteria(criteria, s.Value));
        }


        private static bool MatchesTextCriteria(SearchCriteria criteria, string searchedText)
        {
            // The case-insensitive branch lowercases both strings with the current culture before
            // the substring test.
            return criteria.CaseSensitive
                       ? searchedText.Contains(criteria.Text)
                       : searchedText.ToLower().Contains(criteria.Text.ToLower());
        }

     
      
    }
}
