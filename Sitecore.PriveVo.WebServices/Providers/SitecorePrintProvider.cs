/*
 * Implements the print-service provider by forwarding each call to static managers. Project trees,
 * page types, reports and searches go to ProjectManager; item create, rename, copy, cut, delete
 * and page creation go to ItemManager; web-editor documents and pages go to DocumentsManager;
 * previews and PDF output go to PublishManager. The class keeps no fields. Only a few methods add
 * logic of their own: SaveMetaFields turns an exception into a logged error string, MoveItem
 * renumbers pages after moving a page item, GetImageTree picks between a project-specific image
 * root and the general image tree, and GetImageChildNodes turns failures into an empty list.
 */
using System;
using System.Collections.Generic;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.Models.Projects;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.WebServices.Logging;
using Sitecore.PriveVo.WebServices.Helpers;
using Sitecore.PriveVo.WebServices.Helpers.ImageTree;
using Sitecore.PriveVo.WebServices.Helpers.ProcessingJobs;
using Sitecore.PriveVo.WebServices.Helpers.WebEditor;
using Sitecore.PriveVo.WebServices.Providers.PrintProviderUtils;
using log4net.spi;

namespace Sitecore.PriveVo.WebServices.Providers
{
  public class SitecorePrintProvider : PrintServiceProvider
  {
    public override Dictionary<string, string> GetPrintEditorSettings()
    {
      return ItemManager.GetPrintEditorSettings();
    }

    public override PrintTree GetProjectTree(string userName, Guid nodeToExpandId, string contentLanguage)
    {
      // Differs from GetPageBrowserProjectTree only in the false flag passed to ProjectManager.
      // The same pairing holds between GetProjectChildNodes and GetBrowserProjectChildNodes.
      return ProjectManager.GetProjectTree(userName, nodeToExpandId, false, contentLanguage);
    }

    public override List<PrintTreeNode> GetProjectChildNodes(Guid nodeId, string userName, string contentLanguage)
    {
      return ProjectManager.GetChildNodes(nodeId, userName, false, contentLanguage);
    }

    public override PrintTree GetPageBrowserProjectTree(string userName, Guid nodeToExpandId, string contentLanguage)
    {
      // Uses the same ProjectManager call as GetProjectTree, but with the flag set to true.
      return ProjectManager.GetProjectTree(userName, nodeToExpandId, true, contentLanguage);
    }

    public override List<PrintTreeNode> GetBrowserProjectChildNodes(Guid nodeId, string userName, string contentLanguage)
    {
      return ProjectManager.GetChildNodes(nodeId, userName, true, contentLanguage);
    }

    public override PrintTreeNode GetNodeWithChildNodes(Guid nodeId, string userName, string language)
    {
      // Always passes true as the final argument, so callers cannot change that option.
      return ProjectManager.GetNodeWithChildNodes(nodeId, userName, language, true);
    }

    public override PrintWebEditorDocument GetDocument(string documentPath, string username, string language, bool fullContent)
    {
      // The caller's fullContent choice is forwarded, together with a fixed true argument.
      return DocumentsManager.GetDocument(documentPath, username, language, fullContent, true);
    }

    public override PrintWebEditorPage GetPage(string pageId, string username, string language, bool fullContent)
    {
      return DocumentsManager.GetPage(pageId, username, language, fullContent, true);
    }

    public override int SaveDocument(PrintWebEditorDocument documentToSave, string username, out Dictionary<Guid, Guid> insertedItemIDs, out Dictionary<Guid, int> savePagesStatus)
    {
      // The returned int and both out dictionaries are produced by DocumentsManager.SaveDocument.
      // insertedItemIDs is keyed by Guid, and savePagesStatus holds an int per page Guid.
      return DocumentsManager.SaveDocument(documentToSave, username, out insertedItemIDs, out savePagesStatus);
    }

    public override int SaveWebEditorPage(PrintWebEditorPage pageToSave, string username, out Dictionary<Guid, Guid> insertedItemIDs)
    {
      // Unlike SaveDocument, only the inserted-ID map is returned here; there is no per-page
      // status map.
      return DocumentsManager.SavePage(pageToSave, username, out insertedItemIDs);
    }


    public override void CreateItem(Guid itemId, TreeNodeType nodeType, string name, string displayName, string userName, string contentLanguage)
    {
        ItemManager.CreateItem(itemId, nodeType, name, displayName, userName, contentLanguage);
    }

    public override void DeleteItem(Guid itemId, string userName)
    {
      ItemManager.DeleteItem(itemId, userName);
    }

    public override void RenameItem(Guid itemId, string name, string displayName, string userName, string contentLanguage)
    {
      ItemManager.RenameItem(itemId, name, displayName, userName, contentLanguage);
    }

    public override string SaveMetaFields(List<Models.Meta.MetaItem> metaFields, Guid itemId, string userName, string contentLanguage)
    {
      // No meta section name is passed here, unlike the media provider's CreateMetaFields.
      try
      {
        return MetaHelper.SaveMetaItems(metaFields, itemId, userName, contentLanguage);
      }
      catch (Exception ex)
      {
        // The exception is logged at ERROR level with its message and the full exception. Callers
        // see only the fixed string that follows.
        LoggingManager.PrintLogger.LogMessage(ex.Message, ex, Level.ERROR);
        // Callers have to compare against this literal to detect a failure, because no exception
        // propagates.
        return "Error!";
      }
    }

    public override string MoveItem(Guid itemId, ItemMovementType movement, string userName, string contentLanguage)
    {
      string templateName;
      // ItemHelper.MoveItem reports the moved item's template name through the out parameter, and
      // that name drives the renumbering step below.
      ItemHelper.MoveItem(itemId, movement, userName, contentLanguage, out templateName);

      // Both sides are lower-cased before comparing, so the match ignores case. For example, a
      // template name of "p_page" becomes "p_page", which equals "p_page", so the page numbers are
      // reset.
      if (templateName.ToLower() == "P_Page".ToLower())
      {
        // Renumbering runs after the move, so it sees the item in its new position.
        ProjectManager.ResetPageNumbers(itemId, userName);
      }
      // The result is always an empty string, whether or not renumbering ran.
      return string.Empty;
    }

    public override void DuplicateItem(Guid itemId, string name, string displayName, string userName, string contentLanguage)
    {
      ItemManager.DuplicateItem(itemId, name, displayName, userName, contentLanguage);
    }

    public override void CopyItem(Guid itemId, Guid parentId, string name, string userName, string contentLanguage)
    {
      ItemManager.CopyItem(itemId, parentId, name, userName, contentLanguage);
    }

    public override void EnsureItemVersion(Guid itemId, string userName, string contentLanguage)
    {
      // ItemHelper takes the user name before the item ID, the reverse of this method's parameter
      // order.
      ItemHelper.EnsureItemVersion(userName, itemId, contentLanguage);
    }

    public override void CutItem(Guid itemId, Guid parentId, string contentLanguage, string userName)
    {
      // The content language is passed before the user name, following ItemManager's parameter
      // order.
      ItemManager.CutItem(itemId, parentId, contentLanguage, userName);
    }

    public override string CreateFolder(Guid parentId, string folderName, string folderDisplayName, string contentLanguage, string userName)
    {
      return ItemHelper.CreateFolder(parentId, folderName, folderDisplayName, contentLanguage, userName);
    }

    public override PrintTreeNode GetMetaTreeNode(Guid nodeId, string userName, string clientLanguage, string contentLanguage)
    {
      return ProjectManager.GetMetaTreeNode(userName, clientLanguage, contentLanguage, nodeId);
    }

    public override List<PrintPageType> GetPageTypes(string clientLanguage)
    {
      return ProjectManager.GetPageTypes(clientLanguage);
    }

    public override void CreatePages(Guid parentNode, Guid pageBranchId, Guid afterElement, int count, string userName, string contentLanguage)
    {
      // The count and the afterElement position are forwarded unchanged, so any range checking is
      // left to ItemManager.
      ItemManager.CreatePages(parentNode, pageBranchId, afterElement, count, userName, contentLanguage);
    }

    public override PrintTree GetPageObjects(Guid pageId, TreeNodeType type, string userName, string clientLanguage, string contentLanguage, Guid nodeToExpand)
    {
      return ProjectManager.GetPageObjects(pageId, type, userName, clientLanguage, contentLanguage, nodeToExpand);
    }

    public override PrintTree GetImageTree(string username, bool addSearchNode, bool forPrint, string currentNodeId, Guid nodeToExpandId, string contentLanguage)
    {
      // Looks up an image root tied to the current node for the given content language.
      var imagesRoot = ProjectManager.GetImagesStartItem(currentNodeId, contentLanguage);
      if (imagesRoot == null)
      {
        // When no image root is found, the method falls back to the general tree of images only
        // (no files), honouring the caller's addSearchNode and forPrint flags.
        return ImageTreeManager.GetImageTree(username, addSearchNode, ImageTreeLoadType.Images, false, forPrint, nodeToExpandId, contentLanguage);
      }
      // When a root is found, this shorter overload builds the tree from that root instead. The
      // overload takes neither addSearchNode nor forPrint, so those flags are not passed on.
      return ImageTreeManager.GetImageTree(username, nodeToExpandId, imagesRoot, contentLanguage);      
    }

    public override List<PrintTreeNode> GetImageChildNodes(Guid nodeId, string userName, string contentLanguage, bool forPrint)
    {
      try
      {
        // Requests images only, with the Image tree type and a false workbox flag, and passes the
        // caller's forPrint value. Any exception yields an empty list.
        return ImageTreeManager.GetChildNodes(nodeId, userName, contentLanguage, ImageTreeLoadType.Images, MediaTreeType.Image, false, forPrint);
      }
      catch
      {        
        return new List<PrintTreeNode>();
      }
    }
    public override string GetPreviewImage(string itemId, string username, string userSessionId, string lang, bool useHighRes)
    {
      return PublishManager.GetPreviewImage(itemId, username, userSessionId, lang, useHighRes);
    }

    public override List<PrintProcessingJob> GetPrintProcessingJobs(string userName, string clientLanguage)
    {
      return PrintJobHelper.GetPrintJobs(userName, clientLanguage);
    }

    public override void PublishPdf(string itemId, string username, string userSessionId, string contentLanguage, Guid jobId, string clientLanguage)
    {
      // An empty string is always passed as the second argument, so callers cannot supply a value
      // for it.
      PublishManager.PublishPdf(itemId, string.Empty, username, userSessionId, contentLanguage, jobId, clientLanguage);
    }

    public override List<PrintTreeNode> Search(Guid rootItemId, string userName, string contentLanguage, List<string> allowedTemplates, List<SearchTerm> searchTerms)
    {
      // Allowed templates arrive as a plain list of strings, unlike the dictionary used by the
      // media provider's Search.
      return ProjectManager.Search(rootItemId, userName, contentLanguage, allowedTemplates, searchTerms);
    }

    public override void ReorderPages(Guid pagesId, int startNumber, string userName)
    {
      // The starting page number is forwarded unchanged to ProjectManager.
      ProjectManager.ReorderPages(pagesId, startNumber, userName);
    }

    public override List<PrintReportItem> GetProjectReport(Guid itemId, string userName, string contentLanguage)
    {
      return ProjectManager.GetProjectReport(itemId, userName, contentLanguage);
    }

    [Obsolete("No longer used by service. Use GetSnippetItems instead.")]
    public override PrintWebEditorItem GetSnippet(Guid snippetId, string userName, string lang, Guid dataItemId)
    {
      // Passes a single data item ID to EditorHelper.GetSnippet.
      return EditorHelper.GetSnippet(snippetId, userName, lang, dataItemId);
    }

    public override PrintWebEditorItem GetSnippetItems(Guid snippetId, string userName, string lang, Dictionary<Guid, Guid> dataItemIds)
    {
      // Calls the EditorHelper.GetSnippet overload that takes a Guid-to-Guid map of data items
      // instead of a single ID.
      return EditorHelper.GetSnippet(snippetId, userName, lang, dataItemIds);
    }

    public override List<PrintTreeNode> GetWorkbox(string userName, string contentLanguage)
    {
      // Uses ProjectManager's workbox, not ItemOperations as the media provider does.
      return ProjectManager.GetWorkbox(userName, contentLanguage);
    }



  }
}
