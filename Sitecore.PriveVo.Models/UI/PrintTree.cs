/*
 * Holds a print tree as a serializable list of root nodes. The constructor creates the empty list,
 * and AddRootNode appends to it in call order.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.UI.TreeView;


namespace Sitecore.PriveVo.Models.UI
{
    [DataContract]
    public class PrintTree : BasePrintItem
    {
        public PrintTree()
            : base()
        {
            this.RootNodes = new List<PrintTreeNode>();
        }

        [DataMember]
        public List<PrintTreeNode> RootNodes { get; set; }

        public void AddRootNode(PrintTreeNode itemToAdd)
        {
            // Appends without checking for null or duplicates; throws if RootNodes was set to null
            // through the setter.
            this.RootNodes.Add(itemToAdd);
        }

    }
}
