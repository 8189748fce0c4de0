/*
 * Picks the image source for an item from its type: a SkinManager icon where a registered name
 * applies, otherwise the item's own icon path, and an empty string when nothing fits. A boolean
 * converter parameter forces the item's own icon for tree nodes and web editor items. Types are
 * tested in order, so a toolbar item or panel whose skin icon is not registered falls through the
 * later checks and ends with an empty string.
 */
namespace Sitecore.PriveVo.Silverlight.Controls.Converters
{
  using System;
  using System.Globalization;
  using System.Windows.Data;
  using Sitecore.PriveVo.Models.Enums;
  using Sitecore.PriveVo.Models.Meta;
  using Sitecore.PriveVo.Models.UI;
  using Sitecore.PriveVo.Models.UI.TreeView;
  using Sitecore.PriveVo.Models.WebEditor;
  using Sitecore.PriveVo.SkinManagement;

  public class IconConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      bool forceIcon = false;

      if (parameter != null)
      {
        // A missing or non-boolean parameter leaves forceIcon false.
        bool.TryParse(parameter.ToString(), out forceIcon);
      }

      if (value is MetaSourceItem)
      {
        MetaSourceItem item = value as MetaSourceItem;

        if (!string.IsNullOrEmpty(item.Icon) && SkinManager.Icons.Contains(item.Icon))
        {
          return SkinManager.Icons[item.Icon];
        }

        // A meta source item returns its Icon text unchanged when that text names no registered
        // skin icon, including when it is null or empty.
        return item.Icon;
      }

      if (value is PrintToolBarItem)
      {
        var item = value as PrintToolBarItem;

        if (!string.IsNullOrEmpty(item.SkinIcon) && SkinManager.Icons.Contains(item.SkinIcon))
        {
          return SkinManager.Icons[item.SkinIcon];
        }
      }

      if (value is PrintPanel)
      {
        var item = value as PrintPanel;

        if (!string.IsNullOrEmpty(item.SkinIcon) && SkinManager.Icons.Contains(item.SkinIcon))
        {
          return SkinManager.Icons[item.SkinIcon];
        }
      }

      if (value is PrintTreeNode)
      {
        PrintTreeNode item = value as PrintTreeNode;

        // Search, workflow and no-selection nodes take their skin icon even when forced. For
        // example, a Document node with parameter "True" skips the switch and returns its
        // IconPath, while with no parameter it returns the "Document" skin icon.
        if (!forceIcon || item.NodeType == TreeNodeType.Search || item.NodeType == TreeNodeType.Workflow || item.NodeType == TreeNodeType.NoSelection)
        {
          switch (item.NodeType)
          {
            case TreeNodeType.ProjectRoot:
            case TreeNodeType.VirtualPath:
            case TreeNodeType.VirtualDocument:
              // Each case breaks out when the skin lacks the named icon, so control reaches the
              // final return of the node's IconPath.
              if (SkinManager.Icons.Contains("Folder"))
              {
                return SkinManager.Icons["Folder"];
              }

              break;
            case TreeNodeType.Document:
              if (SkinManager.Icons.Contains("Document"))
              {
                return SkinManager.Icons["Document"];
              }

              break;
            case TreeNodeType.MediaFile:
              if (SkinManager.Icons.Contains("Document"))
              {
                return SkinManager.Icons["Document"];
              }

              break;
            case TreeNodeType.Image:
              if (SkinManager.Icons.Contains("PhotoScenery"))
              {
                return SkinManager.Icons["PhotoScenery"];
              }

              break;
            case TreeNodeType.Search:
              if (SkinManager.Icons.Contains("Search"))
              {
                return SkinManager.Icons["Search"];
              }

              break;
            case TreeNodeType.Workflow:
              if (SkinManager.Icons.Contains("Workflow"))
              {
                return SkinManager.Icons["Workflow"];
              }

              break;
            case TreeNodeType.NoSelection:
              if (SkinManager.Icons.Contains("NoSelection"))
              {
                return SkinManager.Icons["NoSelection"];
              }

              break;
          }
        }
        else if (value is ProjectTreeNode)
        {
          return (value as ProjectTreeNode).IconPath;
        }

        return item.IconPath;
      }

      if (value is PrintWebEditorItem)
      {
        // Without forcing, a web editor item gets no icon and ends with an empty string.
        if (forceIcon)
        {
          return (value as PrintWebEditorItem).IconPath;
        }
      }

      return string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }
  }
}
