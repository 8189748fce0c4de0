/*
 * Value holder for one clipboard entry: the tree node, its operation type (such as Cut), and an
 * optional caller-defined tag that the clipboard checks never read.
 */
using Sitecore.PriveVo.Models.UI;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
	public class ClipboardItem
	{
		public ClipboardItem(PrintTreeNode item, ClipboardOperationType operationType)
		{
			Item = item;
			OperationType = operationType;
		}

		public ClipboardItem(PrintTreeNode item, ClipboardOperationType operationType, object tag) : this(item, operationType)
		{
			Tag = tag;
		}

		public PrintTreeNode Item { get; set; }

		public ClipboardOperationType OperationType { get; set; }

		public object Tag { get; set; }
	}
}
