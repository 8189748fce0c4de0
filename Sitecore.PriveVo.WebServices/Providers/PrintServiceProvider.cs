/*
 * Declares the print service contract. It covers project and page-browser trees, item and folder
 * editing, pages and page objects, image trees, previews, PDF publishing, processing jobs, web
 * editor documents and pages, search, reports, snippets and the workbox. Items are mostly
 * addressed by Guid, though some calls take string IDs or a document path.
 */
using System.Collections.Generic;
using System.Configuration.Provider;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Meta;
using Sitecore.PriveVo.Models.Projects;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.ProcessingJobs;
using System;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.Common;

namespace Sitecore.PriveVo.WebServices.Providers
{
    public abstract class PrintServiceProvider : ProviderBase
    {
        public abstract Dictionary<string, string> GetPrintEditorSettings();

        public abstract PrintTree GetProjectTree(string userName, Guid nodeToExpandId, string contentLanguage);

        public abstract List<PrintTreeNode> GetProjectChildNodes(Guid nodeId, string userName, string contentLanguage);

        public abstract PrintTree GetPageBrowserProjectTree(string userName, Guid nodeToExpandId, string contentLanguage);

        public abstract List<PrintTreeNode> GetBrowserProjectChildNodes(Guid nodeId, string userName, string contentLanguage);

        public abstract void CreateItem(Guid itemId, TreeNodeType nodeType, string name, string displayName, string userName, string contentLanguage);

        /// <summary>
        /// Returns void here, while the media provider's DeleteItem returns a string.
        /// </summary>
        public abstract void DeleteItem(Guid itemId, string userName);

        public abstract void RenameItem(Guid itemId, string name, string displayName, string userName, string contentLanguage);

        public abstract string SaveMetaFields(List<MetaItem> metaFields, Guid itemId, string userName, string contentLanguage);

        public abstract string MoveItem(Guid itemId, ItemMovementType movement, string userName, string contentLanguage);

        public abstract void DuplicateItem(Guid itemId, string name, string displayName, string userName, string contentLanguage);

        public abstract string CreateFolder(Guid parentId, string folderName, string folderDisplayName, string contentLanguage, string userName);

        /// <summary>
        /// CopyItem takes userName before contentLanguage, but CutItem and CreateFolder take them
        /// the other way round. Because both are strings, swapped arguments still compile.
        /// </summary>
        public abstract void CopyItem(Guid itemId, Guid parentId, string name, string userName, string contentLanguage);

        public abstract void EnsureItemVersion(Guid itemId, string userName, string contentLanguage);

        public abstract void CutItem(Guid itemId, Guid parentId, string contentLanguage, string userName);

        public abstract PrintTreeNode GetMetaTreeNode(Guid nodeId, string userName, string clientLanguage, string contentLanguage);

        public abstract List<PrintPageType> GetPageTypes(string clientLanguage);

        public abstract void CreatePages(Guid parentNode, Guid pageBranchId, Guid afterElement, int count, string userName, string contentLanguage);

        public abstract PrintTree GetPageObjects(Guid pageId, TreeNodeType type, string userName, string clientLanguage, string contentLanguage, Guid nodeToExpand);

        /// <summary>
        /// Unlike the other trees, this takes the current node as a string plus two flags,
        /// addSearchNode and forPrint.
        /// </summary>
        public abstract PrintTree GetImageTree(string username, bool addSearchNode, bool forPrint, string currentNodeId, Guid nodeToExpand, string contentLanguage);

        public abstract List<PrintTreeNode> GetImageChildNodes(Guid nodeId, string userName, string contentLanguage, bool forPrint);

        /// <summary>
        /// itemId arrives as a string here, a session ID is passed alongside the user name, and
        /// useHighRes is a flag.
        /// </summary>
        public abstract string GetPreviewImage(string itemId, string username, string userSessionId, string lang, bool useHighRes);

        public abstract void PublishPdf(string itemId, string username, string userSessionId, string contentLanguage, Guid workFlowId, string clientLanguage);

        public abstract List<PrintProcessingJob> GetPrintProcessingJobs(string userName, string clientLanguage);

        public abstract PrintWebEditorDocument GetDocument(string documentPath, string username, string language, bool fullContent);

        public abstract PrintWebEditorPage GetPage(string pageId, string username, string language, bool fullContent);

        /// <summary>
        /// Any override must assign both out dictionaries before returning normally.
        /// insertedItemIDs maps Guid to Guid, and savePagesStatus maps Guid to an int.
        /// </summary>
        public abstract int SaveDocument(PrintWebEditorDocument documentToSave, string username, out Dictionary<Guid, Guid> insertedItemIDs, out Dictionary<Guid, int> savePagesStatus);

        /// <summary>
        /// The same out rule as SaveDocument applies, with only the inserted ID map.
        /// </summary>
        public abstract int SaveWebEditorPage(PrintWebEditorPage pageToSave, string username, out Dictionary<Guid, Guid> insertedItemIDs);

        /// <summary>
        /// allowedTemplates is a plain list of strings, where the media provider's Search takes a
        /// string-to-bool dictionary.
        /// </summary>
        public abstract List<PrintTreeNode> Search(Guid rootItemId, string username, string contentLanguage, List<string> allowedTemplates, List<Models.Common.SearchTerm> searchTerms);

        /// <summary>
        /// Takes a startNumber and a user but no language.
        /// </summary>
        public abstract void ReorderPages(Guid pagesId, int startNumber, string userName);

        public abstract List<PrintReportItem> GetProjectReport(Guid itemId, string userName, string contentLanguage);

        /// <summary>
        /// Marked Obsolete, so callers get a compiler warning, yet every concrete override still
        /// has to implement it.
        /// </summary>
        [Obsolete("No longer used by service. Use GetSnippetItems instead.")]
        public abstract PrintWebEditorItem GetSnippet(Guid snippetId, string userName, string lang, Guid dataItemId);

        /// <summary>
        /// Takes a Guid-to-Guid map of data items, where GetSnippet takes a single dataItemId.
        /// </summary>
        public abstract PrintWebEditorItem GetSnippetItems(Guid snippetId, string userName, string lang, Dictionary<Guid, Guid> dataItemIds);

        public abstract PrintTreeNode GetNodeWithChildNodes(Guid nodeId, string userName, string language);


        /// <summary>
        /// Same signature as MediaServiceProvider.GetWorkbox.
        /// </summary>
        public abstract List<PrintTreeNode> GetWorkbox(string userName, string contentLanguage);
    }
}
