/*
 * Carries project data for a tree node: an ID number, start and due dates, a completion figure,
 * and paired references and names for a page, a snippet and a grid.
 */
using System;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.UI.TreeView
{
    [DataContract]
    public class ProjectTreeNode : PrintTreeNode
    {
        [DataMember]
        public string IDNumber { get; set; }
        /// <summary>
        /// StartDate and DueDate are not set in the constructor, so an unassigned value stays
        /// DateTime.MinValue, and nothing here checks that DueDate follows StartDate.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime DueDate { get; set; }
        /// <summary>
        /// No range is enforced, so any double is accepted as the completion figure.
        /// </summary>
        [DataMember]
        public double PercentageDone { get; set; }
        /// <summary>
        /// Page reference
        /// </summary>
        [DataMember]
        public Guid ItemReference { get; set; }
        /// <summary>
        /// Page name
        /// </summary>
        [DataMember]
        public string ItemReferenceName { get; set; }
        /// <summary>
        /// Snippet reference 
        /// </summary>
        [DataMember]
        public Guid MasterSnippetReference { get; set; }
        /// <summary>
        /// Snippet name
        /// </summary>
        [DataMember]
        public string MasterSnippetName { get; set; }
        /// <summary>
        /// Grid reference
        /// </summary>
        [DataMember]
        public Guid MasterGridReference { get; set; }
        /// <summary>
        /// Grid name
        /// </summary>
        [DataMember]
        public string MasterGridName { get; set; }
        /// <summary>
        /// PageNumber, PageRange and SpreadID are strings, so no numeric format or range is checked
        /// here.
        /// </summary>
        [DataMember]
        public string PageNumber { get; set; }
        [DataMember]
        public Guid MasterID { get; set; }

        [DataMember]
        public string PageRange { get; set; }

        [DataMember]
        public string SpreadID { get; set; }
        public ProjectTreeNode()
            : base()
        {
        }

    }
}
