/*
 * A report entry with id, name, path, description and the tree nodes where it is used. It carries
 * no data contract attributes.
 */
namespace Sitecore.PriveVo.Models.Projects
{
    using System;
    using System.Collections.Generic;
    using Sitecore.PriveVo.Models.UI;

    public class PrintReportItem
    {

        public Guid ID { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string Description { get; set; }
        public List<PrintTreeNode> UsagesList { get; set; }
    }
}
