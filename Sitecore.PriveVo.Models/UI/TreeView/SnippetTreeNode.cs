/*
 * A PrintTreeNode subtype that adds no members, so it differs from its base only in its type.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.UI.TreeView
{
    [DataContract]
    public class SnippetTreeNode : PrintTreeNode
    {

    }
}
