/*
 * Holds a single clipboard entry (a tree node, its operation type and an optional tag) and answers
 * whether pasting it onto a target node is allowed. Each add replaces whatever was held, so the
 * stack never holds more than one item. The paste checks look only at the held entry and return
 * false when nothing is held. PopItem and PeekItem throw on an empty stack, so IsStackEmpty should
 * be checked before calling them.
 */
using System.Collections.Generic;
using System.Linq;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
	public class ClipboardOperations
	{
		private Stack<ClipboardItem> clipboardStack;

		public ClipboardOperations()
		{
			clipboardStack = new Stack<ClipboardItem>(1);
		}

		public bool IsStackEmpty()
		{
			return clipboardStack.Count == 0;
		}

		public void AddToClipBoard(PrintTreeNode item, ClipboardOperationType operationType)
		{
			var clipboardItem = new ClipboardItem(item, operationType);
			this.AddToStack(clipboardItem);
		}

		public void AddToClipBoard(PrintTreeNode item, ClipboardOperationType operationType, object tag)
		{
			var clipboardItem = new ClipboardItem(item, operationType, tag);
			this.AddToStack(clipboardItem);
		}

		public ClipboardItem PopItem()
		{
			return clipboardStack.Pop();
		}

		public ClipboardItem PeekItem()
		{
			return clipboardStack.Peek();
		}

		/// <summary>
		/// True only when the held entry is an Item-type node whose ID equals the target's ID.
		/// </summary>
		public bool IsSelfPaste(PrintTreeNode toItem)
		{
			ClipboardItem clipboardItem = null;
			if (clipboardStack.Count > 0)
			{
				clipboardItem = clipboardStack.Peek();
			}

			if (clipboardItem == null)
			{
				return false;
			}

			if (clipboardItem.Item.NodeType != TreeNodeType.Item)
			{
				return false;
			}

			var parentID = toItem.ID;
			var itemID = clipboardItem.Item.ID;

			//Is it same as the selected item
			if (itemID == parentID)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// True when the target appears as an Item-type node anywhere below the held item, meaning
		/// the paste would put a node inside its own subtree.
		/// </summary>
		public bool IsCircularPaste(PrintTreeNode toItem)
		{
			ClipboardItem clipboardItem = null;
			if (clipboardStack.Count > 0)
			{
				clipboardItem = clipboardStack.Peek();
			}

			if (clipboardItem == null)
			{
				return false;
			}

			if (clipboardItem.Item.NodeType != TreeNodeType.Item)
			{
				return false;
			}

			return IsChildItem(toItem, clipboardItem.Item);
		}

		/// <summary>
		/// For a cut only: true when the held node is already a direct child of the paste folder.
		/// The match is by ID, without regard to node type.
		/// </summary>
		public bool IsCutOfChild(PrintTreeNode pasteFolder)
		{
			ClipboardItem clipboardItem = null;
			if (clipboardStack.Count > 0)
			{
				clipboardItem = clipboardStack.Peek();
			}

			if (clipboardItem == null)
			{
				return false;
			}

			if (clipboardItem.OperationType != ClipboardOperationType.Cut)
			{
				return false;
			}

			return pasteFolder.ChildNodes.Any(n => n.ID == clipboardItem.Item.ID);
		}

		private void AddToStack(ClipboardItem clipboardItem)
		{
			clipboardStack = new Stack<ClipboardItem>(1);
			clipboardStack.Clear();
			clipboardStack.Push(clipboardItem);
		}

		/// <summary>
		/// Depth-first search that checks the direct children first, then recurses into every child
		/// whatever its type; only Item-type nodes can match.
		/// </summary>
		private bool IsChildItem(PrintTreeNode toItem, PrintTreeNode item)
		{
			var hasChild = item.ChildNodes.Any(node => node.NodeType == TreeNodeType.Item && node.ID == toItem.ID);

			if (hasChild)
			{
				return true;
			}

			foreach (PrintTreeNode childNode in item.ChildNodes)
			{
				if (IsChildItem(toItem, childNode))
				{
					return true;
				}
			}

			return false;
		}
	}
}
