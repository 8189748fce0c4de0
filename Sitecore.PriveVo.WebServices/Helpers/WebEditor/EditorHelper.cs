/*
 * Turns a stored snippet item and its descendants, read in one language, into a tree of print
 * web-editor objects. GetSnippet resolves the user, language, item and configured database, fills
 * the root snippet's properties and data assignment, and then hands its child list to TreeReader.
 * TreeReader maps each child's template name to a shape, frame, image or snippet object and
 * appends it to the list it was given. Image frames and snippets recurse into their own child
 * lists, while children of unrecognised templates are merged into the current list. The obsolete
 * overloads wrap a single data item id in a dictionary that maps it to itself.
 */
using System;
using System.Collections.Generic;
using Sitecore.Configuration;
using Sitecore.Security.Accounts;
using Sitecore.Globalization;
using Sitecore.Data.Items;
using Sitecore.Data;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Configuration;
using Sitecore.PriveVo.PublishingEngine;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.WebServices.Helpers.WebEditor
{
  public class EditorHelper
  {
    /// <summary>
    /// Kept for callers with one data item: the id is used as both key and value of the mapping.
    /// </summary>
    [Obsolete]
    public static PrintWebEditorItem GetSnippet(Guid snippetId, string userName, string lang, Guid dataItemId)
    {
      return GetSnippet(snippetId, userName, lang, new Dictionary<Guid, Guid>() { { dataItemId, dataItemId } });
    }

    /// <summary>
    /// Always returns a snippet object; if the item cannot be found in the language, the object
    /// comes back with only its default values and no children.
    /// </summary>
    public static PrintWebEditorItem GetSnippet(Guid snippetId, string userName, string lang, Dictionary<Guid, Guid> dataItemIds)
    {
      PrintWebEditorSnippet newSnippet = new PrintWebEditorSnippet();
      User sitecoreUserItem = UserHelper.GetUser(userName);
      Language sitecoreLanguage = Language.Parse(lang);
      Item snippetItem = SitecoreHelper.GetItem(new ID(snippetId), sitecoreLanguage);
      Database db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

      if (snippetItem != null)
      {
        // Only an item built on the P_Snippet template is treated as a complete template. The
        // chosen state is passed unchanged to every descendant through TreeReader.
        newSnippet.ItemState = (snippetItem.TemplateName == "P_Snippet" ? PrintWebEditorItemState.CompleteTemplate : PrintWebEditorItemState.Default);
        EditorItemHelper.FillObjectProperties(newSnippet, newSnippet.ItemState, snippetItem, sitecoreUserItem, db, Guid.Empty);
        newSnippet.MasterItemID = snippetId;
        EditorItemHelper.FillDataAssignment(newSnippet, snippetItem, dataItemIds);
        // Both fullContent and fullTraverse are true here, so the empty fetch list is never
        // consulted and every nested snippet and container is read.
        TreeReader(newSnippet.Items, snippetItem, sitecoreUserItem, new List<ID>(), true, true, sitecoreLanguage, newSnippet.ItemState, dataItemIds);
      }

      return newSnippet;
    }

    [Obsolete]
    public static void TreeReader(List<PrintWebEditorItem> hostList, Item sitecoreItem, User userItem, List<ID> itemsToFetch, bool fullContent, bool fullTraverse, Language language, PrintWebEditorItemState itemState, Guid tempDataItemId)
    {
      TreeReader(hostList, sitecoreItem, userItem, itemsToFetch, fullContent, fullTraverse, language, itemState, new Dictionary<Guid, Guid>() { { tempDataItemId, tempDataItemId } });
    }

    /// <summary>
    /// Recursive worker shared by GetSnippet and itself; hostList is the list that receives objects
    /// for this level. The database is looked up again on every recursive call.
    /// </summary>
    internal static void TreeReader(List<PrintWebEditorItem> hostList, Item sitecoreItem, User userItem, List<ID> itemsToFetch, bool fullContent, bool fullTraverse, Language language, PrintWebEditorItemState itemState, Dictionary<Guid, Guid> tempDataItemIds)
    {
      Database db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

      foreach (Item childItem in sitecoreItem.Children)
      {
        // If no version of the child exists in the requested language, the child as enumerated is
        // used instead.
        Item langVersion = SitecoreHelper.GetItem(childItem.ID, language) ?? childItem;
        // Children named "version", in any letter case, are skipped together with their subtrees.
        switch (langVersion.Name.ToLower())
        {
          case "version":
            continue;
        }

        switch (langVersion.TemplateName)
        {
          // Folders are skipped without being descended into, so nothing beneath a folder reaches
          // the editor tree.
          case "Folder":
            continue;
          case "P_Rectangle":
            PrintWebEditorRectangle rectangle = new PrintWebEditorRectangle();
            EditorItemHelper.FillObjectProperties(rectangle, itemState, langVersion, userItem, db, Guid.Empty);
            hostList.Add(rectangle);
            break;
          case "P_Ellipse":
            PrintWebEditorEllipse ellipse = new PrintWebEditorEllipse();
            EditorItemHelper.FillObjectProperties(ellipse, itemState, langVersion, userItem, db, Guid.Empty);
            hostList.Add(ellipse);
            break;
          case "P_Polygon":
            PrintWebEditorPolygon polygon = new PrintWebEditorPolygon();
            EditorItemHelper.FillObjectProperties(polygon, itemState, langVersion, userItem, db, Guid.Empty);
            // Polygons read from the tree are always marked closed, whatever the item's own data
            // says.
            polygon.Closed = true;
            hostList.Add(polygon);
            break;
          case "P_Line":
            PrintWebEditorLine line = new PrintWebEditorLine();
            EditorItemHelper.FillObjectProperties(line, itemState, langVersion, userItem, db, Guid.Empty);
            hostList.Add(line);
            break;
          case "P_Path":
            PrintWebEditorPath path = new PrintWebEditorPath();
            EditorItemHelper.FillObjectProperties(path, itemState, langVersion, userItem, db, Guid.Empty);
            hostList.Add(path);
            break;
          case "P_TextFrame":
            PrintWebEditorTextFrame textFrame = new PrintWebEditorTextFrame();
            EditorItemHelper.FillObjectProperties(textFrame, itemState, langVersion, userItem, db, Guid.Empty);
            EditorItemHelper.FillDataAssignment(textFrame, langVersion, tempDataItemIds);
            // Text content is loaded only when fullContent is set, while sticky notes below always
            // get their text.
            if (fullContent)
            {
              EditorItemHelper.FillTextFrameContent(langVersion, textFrame, userItem, db, language, Guid.Empty);
            }
            hostList.Add(textFrame);
            break;
          case "P_StickyNote":
            PrintWebEditorStickyNote stickyNote = new PrintWebEditorStickyNote();
            EditorItemHelper.FillObjectProperties(stickyNote, itemState, langVersion, userItem, db, Guid.Empty);
            EditorItemHelper.FillTextFrameContent(langVersion, stickyNote, userItem, db, language, Guid.Empty);
            hostList.Add(stickyNote);
            break;
          case "P_ImageFrame":
            PrintWebEditorImageFrame imageFrame = new PrintWebEditorImageFrame();
            EditorItemHelper.FillObjectProperties(imageFrame, itemState, langVersion, userItem, db, Guid.Empty);
            EditorItemHelper.FillDataAssignment(imageFrame, langVersion, tempDataItemIds);
            hostList.Add(imageFrame);
            // The frame's children are read into its Images list, and the same template switch
            // applies to them.
            EditorHelper.TreeReader(imageFrame.Images, langVersion, userItem, itemsToFetch, fullContent, fullTraverse, language, itemState, tempDataItemIds);
            break;
          case "P_Image":
            PrintWebEditorImage image = new PrintWebEditorImage();
            EditorItemHelper.FillObjectProperties(image, itemState, langVersion, userItem, db, Guid.Empty);
            EditorItemHelper.FillDataAssignment(image, langVersion, tempDataItemIds);
            // Image content is loaded whatever the value of fullContent.
            EditorItemHelper.FillImageContent(langVersion, image, userItem, db, language, Guid.Empty);
            hostList.Add(image);
            break;

          case "P_Snippet":
            // In a partial read, a nested snippet is kept only if its ID is in itemsToFetch. For
            // example, with fetch list [A], snippet A is built with its children and snippet B is
            // dropped along with its subtree.
            if (!fullTraverse)
            {
              if (!itemsToFetch.Exists(id => id == langVersion.ID))
                continue;
            }
            PrintWebEditorSnippet snippet = new PrintWebEditorSnippet();
            EditorItemHelper.FillObjectProperties(snippet, itemState, langVersion, userItem, db, Guid.Empty);
            EditorItemHelper.FillDataAssignment(snippet, langVersion, tempDataItemIds);
            hostList.Add(snippet);
            EditorHelper.TreeReader(snippet.Items, langVersion, userItem, itemsToFetch, fullContent, fullTraverse, language, itemState, tempDataItemIds);
            break;
          // An unrecognised template adds no object of its own. Its children are read into the
          // same hostList, which flattens such containers into the current level. In a partial
          // read, the container must itself be listed in itemsToFetch.
          default:
            if (!fullTraverse)
            {
              if (!itemsToFetch.Exists(id => id == langVersion.ID))
                continue;
            }

            EditorHelper.TreeReader(hostList, langVersion, userItem, itemsToFetch, fullContent, fullTraverse, language, itemState, tempDataItemIds);
            break;
        }
      }
    }
  }
}
