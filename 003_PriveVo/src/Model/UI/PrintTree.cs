/*
 * A named tree, inheriting BasePrintItem, whose top level is a list of PrintTreeNode roots.
 */
using System.Collections.Generic;
using Sitecore.PriveVo.Models.Enums;
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Common;

namespace Sitecore.PriveVo.Models.UI
{
    [DataContract]
    public class PrintTree : BasePrintItem
    {
        public PrintTree()
        {
            // The data contract serializer skips constructors, so after deserialization RootNodes
            // comes only from the payload. It is null if absent, and then AddRootNode throws.
            this.RootNodes = new List<PrintTreeNode>();
        }

        [DataMember]
        public List<PrintTreeNode> RootNodes { get; set; }

        public void AddRootNode(PrintTreeNode itemToAdd)
        {
            this.RootNodes.Add(itemToAdd);
        }
    }
}
