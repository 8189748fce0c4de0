/*
 * Builds the print application's project trees, workbox lists, search results, page-object
 * libraries and image-usage reports from Sitecore content items, acting as the requesting user.
 * Most entry points resolve the user by name, wrap their work in a UserSwitcher, and find the
 * user's project start item. They then either walk the content tree recursively through
 * LoadTreeNode or query workflows and search. Each accepted item is turned into a ProjectTreeNode
 * by CreateProjectItem, the shared mapper that fills identity, dates, security, workflow,
 * references, preview images and page ranges according to the item's template name. Template names
 * decide both which items are included and which node type they get. Most failures are logged and
 * end as empty or null results instead of exceptions.
 */
namespace Sitecore.PriveVo.WebServices.Providers.PrintProviderUtils
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Net.Mail;
  using System.Text;
  using Sitecore.Collections;
  using Sitecore.Configuration;
  using Sitecore.Data;
  using Sitecore.Data.Fields;
  using Sitecore.Data.Items;
  using Sitecore.Data.Managers;
  using Sitecore.Globalization;
  using Sitecore.PriveVo.Configuration;
  using Sitecore.PriveVo.Models.Common;
  using Sitecore.PriveVo.Models.Enums;
  using Sitecore.PriveVo.Models.Projects;
  using Sitecore.PriveVo.Models.UI;
  using Sitecore.PriveVo.Models.UI.TreeView;
  using Sitecore.PriveVo.Models.Workflows;
  using Sitecore.PriveVo.PublishingEngine;
  using Sitecore.PriveVo.WebServices.Configuration;
  using Sitecore.PriveVo.WebServices.Helpers;
  using Sitecore.PriveVo.WebServices.Helpers.UI;
  using Sitecore.PriveVo.WebServices.Logging;
  using Sitecore.PriveVo.WebServices.Workflows;
  using Sitecore.Security.Accounts;
  using Sitecore.SecurityModel;
  using Sitecore.Workflows;

  /// <summary>
  /// The project manager.
  /// </summary>
  internal class ProjectManager
  {
    /// <summary>
    /// The get project tree.
    /// </summary>
    /// <param name="userName">
    /// The user name.
    /// </param>
    /// <param name="nodeToExpandID">
    /// The node to expand ID.
    /// </param>
    /// <param name="pageEditor">
    /// The page editor flag.
    /// </param>
    /// <param name="contentLanguage">
    /// The content Language.
    /// </param>
    /// <returns>
    /// Returns load tree
    /// </returns>
    internal static PrintTree GetProjectTree(string userName, Guid nodeToExpandID, bool pageEditor, string contentLanguage)
    {
      // An empty tree is the result when the user name does not resolve, so the caller receives no
      // root nodes at all.
      PrintTree resultList = new PrintTree();

      User userItem = UserHelper.GetUser(userName);
      if (userItem == null)
      {
        return resultList;
      }

      // All item reads inside this block are evaluated under the resolved user's security context.
      using (new UserSwitcher(userItem))
      {
        // LoadTree returns null when the user has no start folder; the search and workbox roots
        // below are still added in that case.
        PrintTreeNode projectNode = LoadTree(userItem, nodeToExpandID, pageEditor, contentLanguage);

        if (projectNode != null)
        {
          // Overrides whatever SecurityHelper set for the start folder, so the top project node is
          // reported as not writable; its parent ID is cleared because it is shown as a root.
          projectNode.AllowWrite = false;
          projectNode.ParentID = Guid.Empty;

          resultList.AddRootNode(projectNode);
        }

        // Roots are added in a fixed order: project tree, then search container, then workbox
        // container, each only when it resolves.
        PrintTreeNode metaTreeNodeV2 = ItemHelper.GetContainerRootNode(userItem, contentLanguage, null, SilverlightConfigHandler.PrintSettings.SearchNode, TreeNodeType.Search);
        if (metaTreeNodeV2 != null)
        {
          resultList.AddRootNode(metaTreeNodeV2);
        }

        PrintTreeNode workbox = ItemHelper.GetContainerRootNode(userItem, contentLanguage, null, SilverlightConfigHandler.PrintSettings.WorkboxNode, TreeNodeType.Workbox);
        if (workbox != null)
        {
          resultList.AddRootNode(workbox);
        }

        return resultList;
      }
    }

    /// <summary>
    /// The create project tree node.
    /// </summary>
    /// <param name="item">
    /// The item.
    /// </param>
    /// <param name="rootItem">
    /// The root item.
    /// </param>
    /// <param name="userItem">
    /// The user item.
    /// </param>
    /// <param name="addWorkflowInformation">
    /// The add Workflow Information.
    /// </param>
    /// <returns>
    /// Returns the project tree node
    /// </returns>
    internal static ProjectTreeNode CreateProjectItem(Item item, Item rootItem, User userItem, bool addWorkflowInformation)
    {
      // The whole mapping is wrapped so that a failure on one item is logged with that item's ID
      // and yields null instead of throwing to the caller.
      try
      {
        // HasLanguageVersion is false when the item has no versions in the language it was loaded
        // in; HasChildren may later be recomputed by LoadTreeNode for plain folders.
        ProjectTreeNode projectTreeNode = new ProjectTreeNode { ID = item.ID.Guid, Name = item.Name, DisplayName = item.Fields[FieldIDs.DisplayName].Value, Language = item.Language.Name, HasLanguageVersion = item.Versions.Count != 0, HasChildren = HasVisibleChildren(item, userItem) };

        // Sets NodeType from the item's template, and for generic folders from the parent's
        // template, then sets the icon path.
        CreateIconAndType(item, projectTreeNode);

        bool isDateValid;

        // The validity flag from GetDate is not checked; whatever date it returns is stored.
        projectTreeNode.CreatedDate = ItemHelper.GetDate(item, FieldIDs.Created.ToString(), out isDateValid);
        projectTreeNode.UpdatedDate = ItemHelper.GetDate(item, FieldIDs.Updated.ToString(), out isDateValid);

        projectTreeNode.IsEnabled = true;
        projectTreeNode.ParentID = item.ParentID.Guid;
        projectTreeNode.ParentName = item.Parent.Name;

        projectTreeNode.ToolTip = item.Name;

        // FolderPath is only filled when a root is supplied; GetMetaTreeNode passes null, so its
        // nodes carry no folder path.
        if (rootItem != null)
        {
          projectTreeNode.FolderPath = ItemHelper.GetItemEscapedFolderPath(item, rootItem);
        }

        // Permission flags are worked out against the given root item, which may be null.
        SecurityHelper.SecurityAssignments(projectTreeNode, item, userItem, rootItem);

        // Callers choose whether workflow data is loaded: GetMetaTreeNode uses the HasWorkbox
        // setting, while tree loading, search, workbox and report callers pass false, and their
        // nodes are simply marked approved.
        if (addWorkflowInformation)
        {
          WorkflowOperations.InitWorkflow(projectTreeNode, item, userItem);
        }
        else
        {
          projectTreeNode.Approved = true;
        }

        // The optional fields below are read only when the item's template defines them, so items
        // of other templates keep the node defaults.
        if (item.Fields["ID Number"] != null)
        {
          projectTreeNode.IDNumber = item.Fields["ID Number"].Value;
        }

        // A missing or empty Start date or Due date is stored as DateTime.MinValue, which the node
        // uses as its no-date value.
        projectTreeNode.StartDate = item.Fields["Start date"] != null && !string.IsNullOrEmpty(item.Fields["Start date"].Value) ? ItemHelper.GetDate(item, "Start date", out isDateValid) : DateTime.MinValue;
        projectTreeNode.DueDate = item.Fields["Due date"] != null && !string.IsNullOrEmpty(item.Fields["Due date"].Value) ? ItemHelper.GetDate(item, "Due date", out isDateValid) : DateTime.MinValue;

        // A value that does not parse leaves percentage at 0, for example "abc" gives 0 while
        // "42.5" gives 42.5 under a culture that uses a dot as decimal separator.
        if (item.Fields["Percentage done"] != null)
        {
          double percentage;
          double.TryParse(item.Fields["Percentage done"].Value, out percentage);

          projectTreeNode.PercentageDone = percentage;
        }

        // The configured database is used to resolve referenced items into display names.
        Database sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

        // The reference is stored as a GUID and its name is added only when the target item
        // exists; a value that is not a valid ID makes the ID constructor throw, which the outer
        // catch turns into a null node.
        if (item.Fields["Item Reference"] != null && !string.IsNullOrEmpty(item.Fields["Item Reference"].Value))
        {
          projectTreeNode.ItemReference = new ID(item.Fields["Item Reference"].Value).ToGuid();
          Item linkedProjectItem = sitecoreDataBase.GetItem(new ID(projectTreeNode.ItemReference));
          if (linkedProjectItem != null)
          {
            projectTreeNode.ItemReferenceName = linkedProjectItem.Name;
          }
        }

        // Same pattern as the item reference: GUID always stored, name only when the snippet item
        // is found.
        if (item.Fields["MasterSnippet Reference"] != null && !string.IsNullOrEmpty(item.Fields["MasterSnippet Reference"].Value))
        {
          projectTreeNode.MasterSnippetReference = new ID(item.Fields["MasterSnippet Reference"].Value).ToGuid();
          Item masterSnippetItem = sitecoreDataBase.GetItem(new ID(projectTreeNode.MasterSnippetReference));
          if (masterSnippetItem != null)
          {
            projectTreeNode.MasterSnippetName = masterSnippetItem.Name;
          }
        }

        // Only P_Grid items read their grid reference from the generic Reference field.
        if (item.TemplateName == "P_Grid" && item.Fields["Reference"] != null && !string.IsNullOrEmpty(item.Fields["Reference"].Value))
        {
          projectTreeNode.MasterGridReference = new ID(item.Fields["Reference"].Value).ToGuid();
          Item gridReference = sitecoreDataBase.GetItem(new ID(projectTreeNode.MasterGridReference));
          if (gridReference != null)
          {
            projectTreeNode.MasterGridName = gridReference.Name;
          }
        }

        // An image gets the configured no-preview value when its media field is missing, empty or
        // the all-zero GUID; any other value is passed through as the preview, and a non-GUID
        // value throws into the outer catch.
        if (item.TemplateName == "P_Image")
        {
          if (item.Fields["MediaLibrary Reference"] == null || string.IsNullOrEmpty(item.Fields["MediaLibrary Reference"].Value) || new Guid(item.Fields["MediaLibrary Reference"].Value) == Guid.Empty)
          {
            projectTreeNode.PreviewImage = SilverlightConfigHandler.CommonSettings.NoPreviewImage;
          }
          else
          {
            projectTreeNode.PreviewImage = item.Fields["MediaLibrary Reference"].Value;
          }
        }

        // Resolved once and used both for the page number of P_Page items and for the page-range
        // scan of P_Document items; it can be a null ID.
        ID pageNumberField = ItemManager.GetPageNumberField();
        if (item.TemplateName == "P_Page")
        {
          // Preview preference for pages: the media of the Preview Image field when it resolves,
          // then a non-empty Preview Reference GUID, otherwise the no-preview placeholder.
          if (item.Fields["Preview Image"] != null && ((ImageField)item.Fields["Preview Image"]).MediaItem != null)
          {
            projectTreeNode.PreviewImage = ((ImageField)item.Fields["Preview Image"]).MediaID.ToString();
          }
          else if (item.Fields["Preview Reference"] != null && !string.IsNullOrEmpty(item.Fields["Preview Reference"].Value) && new Guid(item.Fields["Preview Reference"].Value) != Guid.Empty)
          {
            projectTreeNode.PreviewImage = item.Fields["Preview Reference"].Value;
          }
          else
          {
            projectTreeNode.PreviewImage = SilverlightConfigHandler.CommonSettings.NoPreviewImage;
          }

          // The IsNull test avoids indexing fields by a null ID when no page-number field is
          // configured.
          if (!pageNumberField.IsNull && item.Fields[pageNumberField] != null)
          {
            projectTreeNode.PageNumber = item.Fields[pageNumberField].Value;
          }

          if (item.Fields["Spread ID"] != null)
          {
            projectTreeNode.SpreadID = item.Fields["Spread ID"].Value;
          }
        }

        // Pages and documents both record the master reference of the nearest P_Document found
        // upward from the item, including the item itself.
        if (item.TemplateName == "P_Page" || item.TemplateName == "P_Document")
        {
          try
          {  
            Item parentDocItem = null;
            // GetParentDocument walks upward; when no P_Document is found on the way,
            // parentDocItem ends as the topmost ancestor it reached, so the lookup below runs
            // against that item's template.
            GetParentDocument(item, ref parentDocItem);
            if (parentDocItem != null)
            {
              parentDocItem.Fields.ReadAll();
              // The master field is located by section "main layout" and field "reference" on the
              // document's template; if either is absent the resulting exception is caught below.
              ID currentMasterField = parentDocItem.Template.GetSection("main layout").GetField("reference").ID;
              if (parentDocItem.Fields[currentMasterField] != null && !string.IsNullOrEmpty(parentDocItem.Fields[currentMasterField].Value))
              {
                projectTreeNode.MasterID = new ID(parentDocItem.Fields[currentMasterField].Value).ToGuid();  
              }
            }
          }
          catch (Exception ex)
          {
            // Logged here rather than in the outer catch, so the node is still returned, only
            // without MasterID.
            LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
          }
        }

        // The page range scans grandchildren because pages sit one folder below the document;
        // direct children that are pages are not counted.
        if (item.TemplateName == "P_Document")
        {
          try
          {
            // Security is disabled for the scan, so the range covers every page regardless of what
            // the current user may read.
            using (new SecurityDisabler())
            {
              if (item.Children.Count > 0)
              {
                // Zero serves as the "nothing seen yet" marker, which works because only page
                // numbers above zero are accepted below.
                var min = 0;
                var max = 0;
                foreach (Item child in item.Children)
                {
                  foreach (Item grandChild in child.Children)
                  {
                    if (grandChild.TemplateName != "P_Page")
                    {
                      continue;
                    }

                    grandChild.Fields.ReadAll();

                    var pageNumber = grandChild.Fields[pageNumberField] != null ? grandChild.Fields[pageNumberField].Value : null;

                    if (string.IsNullOrEmpty(pageNumber))
                    {
                      continue;
                    }

                    int pageNumberInt;
                    // A non-numeric page number parses to 0 and is then skipped by the next check.
                    int.TryParse(pageNumber, out pageNumberInt);

                    if (pageNumberInt <= 0)
                    {
                      continue;
                    }

                    // The first valid number seeds both bounds; later numbers only widen them.
                    if (min == 0 && max == 0)
                    {
                      min = max = pageNumberInt;
                    }
                    else
                    {
                      if (pageNumberInt < min)
                      {
                        min = pageNumberInt;
                      }

                      if (pageNumberInt > max)
                      {
                        max = pageNumberInt;
                      }
                    }
                  }
                }
                if (min > 0 && max > 0)
                {
                  // Example: pages numbered 7, 3 and 5 give "3-7", a single page numbered 4 gives
                  // "4", and when no valid number is found PageRange is left unset.
                  projectTreeNode.PageRange = min == max ? min.ToString() : min + "-" + max;
                }
              }
            }
          }
          catch (Exception ex)
          {
            LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
          }
        }

        return projectTreeNode;
      }
      catch (Exception ex)
      {
        LoggingManager.PrintLogger.LogMessage(item.ID + " " + ex.Message, ex, log4net.spi.Level.ERROR);
        return null;
      }
    }

    /// <summary>
    /// The get child nodes.
    /// </summary>
    /// <param name="nodeID">
    /// The node id.
    /// </param>
    /// <param name="userName">
    /// The user name.
    /// </param>
    /// <param name="pageEditor">
    /// The page editor flag.
    /// </param>
    /// <param name="contentLanguage">
    /// The content Language.
    /// </param>
    /// <returns>
    /// Returns child items
    /// </returns>
    internal static List<PrintTreeNode> GetChildNodes(Guid nodeID, string userName, bool pageEditor, string contentLanguage)
    {
      // Returns the children of the node reloaded to the configured tree depth; the list stays
      // empty when the user or the node cannot be resolved.
      var resultList = new List<PrintTreeNode>();
      User userItem = UserHelper.GetUser(userName);
      if (userItem == null)
      {
        return resultList;
      }

      using (new UserSwitcher(userItem))
      {
        PrintTreeNode node = GetNode(nodeID, userItem, pageEditor, contentLanguage);
        // The node's own child list is returned, not a copy.
        resultList = node != null ? node.ChildNodes : resultList;
        return resultList;
      }
    }

    /// <summary>
    /// Same lookup as GetChildNodes but returns the reloaded node itself, or null when the user or
    /// node does not resolve or the node is unreadable.
    /// </summary>
    internal static PrintTreeNode GetNodeWithChildNodes(Guid nodeID, string userName, string language, bool pageEditor)
    {
      User userItem = UserHelper.GetUser(userName);
      if (userItem == null)
      {
        return null;
      }

      using (new UserSwitcher(userItem))
      {
        var node = GetNode(nodeID, userItem, pageEditor, language);
        return node;
      }
    }

    /// <summary>
    /// The get node.
    /// </summary>
    /// <param name="nodeID">
    /// The node id.
    /// </param>
    /// <param name="userName">
    /// The user name.
    /// </param>
    /// <param name="pageEditor">
    /// The page editor flag.
    /// </param>
    /// <param name="contentLanguage">
    /// The content language.
    /// </param>
    /// <returns>
    /// Returns node with child nodes
    /// </returns>
    internal static PrintTreeNode GetNode(Guid nodeID, string userName, bool pageEditor, string contentLanguage)
    {
      User userItem = UserHelper.GetUser(userName);
      // No user switch happens here; the private overload applies its own UserSwitcher.
      return userItem != null ? GetNode(nodeID, userItem, pageEditor, contentLanguage) : null;
    }

    /// <summary>
    /// The get meta tree node.
    /// </summary>
    /// <param name="userName">
    /// The user name.
    /// </param>
    /// <param name="clientLanguage">
    /// The client language.
    /// </param>
    /// <param name="contentLanguage">
    /// The content language.
    /// </param>
    /// <param name="nodeId">
    /// The node id.
    /// </param>
    /// <returns>
    /// Returns meta tree node
    /// </returns>
    internal static PrintTreeNode GetMetaTreeNode(string userName, string clientLanguage, string contentLanguage, Guid nodeId)
    {
      // An empty GUID is rejected before any user or database lookup.
      if (nodeId == Guid.Empty)
      {
        return null;
      }

      User userItem = UserHelper.GetUser(userName);
      if (userItem == null)
      {
        return null;
      }

      using (new UserSwitcher(userItem))
      {
        try
        {
          var sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

          // The item is loaded in the requested content language, so the mapped fields and
          // metadata reflect that version.
          Item item = sitecoreDataBase.GetItem(new ID(nodeId), LanguageHelper.GetLanguage(contentLanguage, false));
          if (item == null)
          {
            return null;
          }

          // An unreadable item skips the mapping and falls through to the final null return.
          if (UserHelper.CanRead(item, userItem))
          {
            ProjectTreeNode projectTreeNode = null;
            item.Fields.ReadAll();
            // Folder-like templates are mapped without metadata; projects, documents and pages
            // also get Meta; any other template leaves the result null.
            switch (item.TemplateName)
            {
              case "Node":
              case "Folder":
              case "Books folder":
              case "Pages folder":
              case "Documents folder":
              case "Projects folder":
                projectTreeNode = CreateProjectItem(item, null, userItem, SilverlightConfigHandler.PrintSettings.HasWorkbox);
                break;
              case "P_Project":
              case "P_Document":
              case "P_Page":
                projectTreeNode = CreateProjectItem(item, null, userItem, SilverlightConfigHandler.PrintSettings.HasWorkbox);

                // Defaults to true, so metadata is built as for an initial workflow state when the
                // node has no workflow or state.
                bool initialState = true;

                if (projectTreeNode.Workflow != null && projectTreeNode.WorkflowState != null)
                {
                  initialState = projectTreeNode.WorkflowState.IsInitial;
                }

                projectTreeNode.Meta = MetaManager.GetMeta(item, userItem, clientLanguage, contentLanguage, initialState);
                break;
            }

            return projectTreeNode;
          }
        }
        catch (Exception ex)
        {
          // Any failure during lookup or mapping is logged and ends in the null return below.
          LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
        }
      }

      return null;
    }

    /// <summary>
    /// The get workbox.
    /// </summary>
    /// <param name="userName">
    /// The user name.
    /// </param>
    /// <param name="contentLanguage">
    /// The content language.
    /// </param>
    /// <returns>
    /// Returns items regard to current workbox mode
    /// </returns>
    internal static List<PrintTreeNode> GetWorkbox(string userName, string contentLanguage)
    {
      // The list stays empty when the user or start item is missing or when any exception is
      // logged.
      var workboxNodes = new List<PrintTreeNode>();

      try
      {
        User userItem = UserHelper.GetUser(userName);
        if (userItem == null)
        {
          return workboxNodes;
        }

        using (new UserSwitcher(userItem))
        {
          // The content language becomes the context language, so the start item is loaded in it
          // and GetWorkboxItems keeps only items in that same language.
          using (new LanguageSwitcher(LanguageHelper.GetLanguage(contentLanguage, false)))
          {
            var sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

            // The workbox is limited to items below the user's project start item.
            Item rootItem = UserHelper.GetUserProjectStartItem(userItem);
            if (rootItem == null)
            {
              return workboxNodes;
            }

            GetWorkboxItems(workboxNodes, userItem, rootItem, sitecoreDataBase);
          }
        }
      }
      catch (Exception ex)
      {
        LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      return workboxNodes;
    }

    /// <summary>
    /// The search.
    /// </summary>
    /// <param name="rootItemID">
    /// The root item id.
    /// </param>
    /// <param name="userName">
    /// The user name.
    /// </param>
    /// <param name="contentLanguage">
    /// The content language.
    /// </param>
    /// <param name="allowedTemplates">
    /// The allowed templates.
    /// </param>
    /// <param name="searchTerms">
    /// The search terms.
    /// </param>
    /// <returns>
    /// Returns search result
    /// </returns>
    internal static List<PrintTreeNode> Search(Guid rootItemID, string userName, string contentLanguage, List<string> allowedTemplates, List<SearchTerm> searchTerms)
    {
      var searchResult = new List<PrintTreeNode>();

      try
      {
        User userItem = UserHelper.GetUser(userName);
        if (userItem == null)
        {
          return searchResult;
        }

        using (new UserSwitcher(userItem))
        {
          using (new LanguageSwitcher(LanguageHelper.GetLanguage(contentLanguage, false)))
          {
            var sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
            Item rootItem = UserHelper.GetUserProjectStartItem(userItem);
            if (rootItem == null)
            {
              // This path returns null rather than the empty list returned by the other early
              // exits.
              return null;
            }

            // An empty root ID means searching from the user's project start item; otherwise the
            // given item, read in the context language, becomes the search root.
            Item rootFolder = rootItemID == Guid.Empty ? rootItem : sitecoreDataBase.GetItem(rootItemID.ToString());
            if (rootFolder == null)
            {
              return searchResult;
            }

            // Only these three template names are handed to SearchHelper as the searchable
            // templates.
            var searchedTemplates = new Dictionary<string, bool> { { "P_Page", true }, { "P_Document", true }, { "P_Project", true } };
            // Hits are kept only when the user can read them, then mapped without workflow data,
            // with folder paths relative to the project start item rather than the search root.
            var items = SearchHelper.Search(rootFolder, searchTerms, searchedTemplates);
            //  filter results

            searchResult.AddRange(items.Select(item => new { item, isAllowRead = UserHelper.CanRead(item, userItem) }).Where(c => c.isAllowRead).Select(c => CreateProjectItem(c.item, rootItem, userItem, false)));
          }
        }
      }
      catch (Exception ex)
      {
        LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      return searchResult;
    }

    //// ################### PRIVATE METHODS ##################
    /// <summary>
    /// The get workbox items.
    /// </summary>
    /// <param name="workboxNodes">
    /// The workbox nodes list.
    /// </param>
    /// <param name="userItem">
    /// The user Item.
    /// </param>
    /// <param name="rootItem">
    /// The root item.
    /// </param>
    /// <param name="myBase">
    /// The database.
    /// </param>
    private static void GetWorkboxItems(List<PrintTreeNode> workboxNodes, User userItem, Item rootItem, Database myBase)
    {
      // Every workflow of the database and every state of each workflow is examined.
      var workflows = myBase.WorkflowProvider.GetWorkflows();
      foreach (var workflow in workflows)
      {
        var workflowStates = workflow.GetStates();
        foreach (var workState in workflowStates)
        {
          // States that offer no commands are skipped, so items sitting in them never appear in
          // the workbox.
          if (workflow.GetCommands(workState.StateID).Length > 0)
          {
            var items = workflow.GetItems(workState.StateID);

            PrintWorkflow wf;
            PrintWorkflowState wfs;
            // Display objects for the workflow and state are resolved once per state and shared by
            // all items added from that state.
            WorkflowOperations.SetItemWorkflowAndState(userItem, rootItem.Language, workflow, workState, out wf, out wfs);

            foreach (var itemData in items)
            {
              var itm = myBase.GetItem(itemData);

              // An item qualifies when it loads, is in the start item's language, is not already
              // listed and is not approved by its workflow; the duplicate check is a linear scan,
              // so the first state that yields an item wins.
              if (itm != null && itm.Language.Name.Equals(rootItem.Language.Name) && !workboxNodes.Exists(p => p.ID == itm.ID.ToGuid()) && !workflow.IsApproved(itm))
              {
                // Items outside the user's project start item are ignored.
                if (itm.Paths.IsDescendantOf(rootItem))
                {
                  var node = GetWorkboxItem(itm, userItem, rootItem);

                  if (node != null)
                  {
                    // Workflow and state names are stamped onto the node after mapping, since the
                    // mapping was done without workflow data.
                    node.WorkflowName = wf.Name;
                    node.WorkflowStateName = wfs.Name;

                    workboxNodes.Add(node);
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// The get workbox item.
    /// </summary>
    /// <param name="item">
    /// The item.
    /// </param>
    /// <param name="userItem">
    /// The user Item.
    /// </param>
    /// <param name="rootItem">
    /// The root item.
    /// </param>
    /// <returns>
    /// Returns workbox item
    /// </returns>
    private static PrintTreeNode GetWorkboxItem(Item item, User userItem, Item rootItem)
    {
      // Only readable projects, pages and documents become nodes; every other template yields
      // null, which GetWorkboxItems skips.
      using (new UserSwitcher(userItem))
      {
        if (UserHelper.CanRead(item, userItem))
        {
          PrintTreeNode projectTreeNode = null;
          switch (item.TemplateName)
          {
            case "P_Project":
            case "P_Page":
            case "P_Document":
              projectTreeNode = CreateProjectItem(item, rootItem, userItem, false);
              break;
          }

          return projectTreeNode;
        }
      }

      return null;
    }

    //// ################### PRIVATE METHODS ##################

    /// <summary>
    /// The construct body.
    /// </summary>
    /// <param name="usersItems">
    /// The users items.
    /// </param>
    [Obsolete]
    private static void ConstructBody(Dictionary<User, List<Item>> usersItems)
    {
      // Sends one HTML mail per user listing that user's items with their due dates, using a
      // mail-settings item chosen by the user's client language.
      try
      {
        foreach (KeyValuePair<User, List<Item>> userItem in usersItems)
        {
          // The user's domain is lower-cased and compared with the configured domain as it stands;
          // users of other domains are skipped.
          if (userItem.Key.Domain.ToString().ToLower() != WebConfigHandler.CommonSettings.Domain)
          {
            continue;
          }

          // A missing mail-settings item logs an error and returns, which also stops processing
          // for all remaining users.
          Item mailSetting = ItemHelper.GetMailSetting(userItem.Key.Profile.ClientLanguage.Trim());
          if (mailSetting == null)
          {
            LoggingManager.PrintLogger.LogMessage("Empty mail settings", log4net.spi.Level.ERROR);

            return;
          }

          var str = new StringBuilder();

          Language language = LanguageManager.GetLanguage(userItem.Key.Profile.ClientLanguage.Trim());
          // The header item is read in the user's client language, or the default language when
          // that language is not found.
          Item headerItem = ItemHelper.GetItem(mailSetting.Fields["Header"].Value, language ?? LanguageManager.DefaultLanguage);
          var message = string.Empty;
          if (headerItem != null)
          {
            message = headerItem.Fields["Message"].Value;
          }

          str.Append(message);

          // The full profile name is used when present, otherwise the account name.
          var userName = string.IsNullOrEmpty(userItem.Key.Profile.FullName) ? userItem.Key.Name : userItem.Key.Profile.FullName;

          // The Message Body field is a format string whose {0} receives the user name.
          str.Append(string.Format(mailSetting.Fields["Message Body"].Value, userName));

          foreach (Item item in userItem.Value)
          {
            bool isDateValid;
            // Items without a due date are listed with the current date.
            DateTime dueDate = item.Fields["Due date"] != null && !string.IsNullOrEmpty(item.Fields["Due date"].Value) ? ItemHelper.GetDate(item, "Due date", out isDateValid) : DateTime.Now;
            // The Message Details format receives the item's full path as {0} and its short due
            // date as {1}.
            str.Append(string.Format(mailSetting.Fields["Message Details"].Value, item.Paths.FullPath, dueDate.ToShortDateString()));
            str.Append(Environment.NewLine);
          }

          var mail = new MailMessage
          {
            IsBodyHtml = true,
            From = new MailAddress(mailSetting.Fields["Sender"].Value),
            Subject = mailSetting.Fields["Subject"].Value,
            Body = str.ToString()
          };

          mail.To.Add(userItem.Key.Profile.Email);

          // Sender, subject and SMTP host all come from fields of the mail-settings item; any send
          // failure ends the loop and is logged below.
          var smtpClient = new SmtpClient(mailSetting.Fields["Smtp Server"].Value);

          smtpClient.Send(mail);
        }
      }
      catch (Exception ex)
      {
        LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }
    }

    /// <summary>
    /// The create icon and type.
    /// </summary>
    /// <param name="item">
    /// The item.
    /// </param>
    /// <param name="treeNode">
    /// The tree node.
    /// </param>
    private static void CreateIconAndType(Item item, ProjectTreeNode treeNode)
    {
      // Generic folder templates are typed by their parent's template: under P_Book they become
      // ProjectDocuments, under P_Document they become Pages, otherwise Folder; for example a
      // "Folder" below a P_Document is typed Pages.
      switch (item.TemplateName)
      {
        case "Folder":
        case "Books folder":
        case "Node":
        case "Projects folder":
          switch (item.Parent.TemplateName)
          {
            case "P_Book":
              treeNode.NodeType = TreeNodeType.ProjectDocuments;
              break;
            case "P_Document":
              treeNode.NodeType = TreeNodeType.Pages;
              break;
            default:
              treeNode.NodeType = TreeNodeType.Folder;
              break;
          }

          break;
        case "Documents folder":
          treeNode.NodeType = TreeNodeType.ProjectDocuments;
          break;
        case "Pages folder":
          treeNode.NodeType = TreeNodeType.Pages;
          break;
        case "P_Project":
          treeNode.NodeType = TreeNodeType.Project;
          break;
        case "P_Document":
          treeNode.NodeType = TreeNodeType.Document;
          break;
        case "P_Page":
          treeNode.NodeType = TreeNodeType.Page;
          break;
        // Unlisted templates get the Empty node type.
        default:
          treeNode.NodeType = TreeNodeType.Empty;
          break;
      }

      // The icon comes from the item itself whatever node type was chosen.
      treeNode.IconPath = ItemHelper.GetIconPath(item);
    }

    /// <summary>
    /// The get node.
    /// </summary>
    /// <param name="nodeID">
    /// The node id.
    /// </param>
    /// <param name="userItem">
    /// The user item.
    /// </param>
    /// <param name="pageEditor">
    /// The page editor flag.
    /// </param>
    /// <param name="contentLanguage">
    /// The content Language.
    /// </param>
    /// <returns>
    /// Returns node
    /// </returns>
    private static PrintTreeNode GetNode(Guid nodeID, User userItem, bool pageEditor, string contentLanguage)
    {
      using (new UserSwitcher(userItem))
      {
        // The start folder is only needed as the root for paths and security, but the lookup still
        // returns null when the user has none, even if the node exists.
        Item startFolder = pageEditor ? UserHelper.GetUserPageEditorProjectStartItem(userItem) : UserHelper.GetUserProjectStartItem(userItem);
        if (startFolder == null)
        {
          return null;
        }

        var sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        // The item is loaded in the context language here; LoadTreeNode reloads it in the content
        // language for mapping.
        Item nodeExpanded = sitecoreDataBase.GetItem(new ID(nodeID));
        if (nodeExpanded != null)
        {
          Language language = LanguageHelper.GetLanguage(contentLanguage, false);

          // No parent IDs are passed, so expansion below this node is limited strictly by the
          // configured depth.
          var projectTreeNode = LoadTreeNode(nodeExpanded, userItem, startFolder, SilverlightConfigHandler.CommonSettings.TreeLoadDepth, new List<ID>(), language);
          return projectTreeNode;
        }

        return null;
      }
    }

    /// <summary>
    /// The load tree.
    /// </summary>
    /// <param name="userItem">
    /// The user item.
    /// </param>
    /// <param name="nodeToExpandID">
    /// The node to expand id.
    /// </param>
    /// <param name="pageEditor">
    /// The page editor flag.
    /// </param>
    /// <param name="contentLanguage">
    /// The content Language.
    /// </param>
    /// <returns>
    /// Returns tree
    /// </returns>
    private static PrintTreeNode LoadTree(User userItem, Guid nodeToExpandID, bool pageEditor, string contentLanguage)
    {
      // Page-editor requests start from a different start item than regular requests.
      Item rootFolder = pageEditor ? UserHelper.GetUserPageEditorProjectStartItem(userItem) : UserHelper.GetUserProjectStartItem(userItem);

      if (rootFolder == null)
      {
        LoggingManager.PrintLogger.LogMessage("Project folder is null", log4net.spi.Level.ERROR);

        return null;
      }

      Item nodeToExpand = null;
      // An empty ID means nothing beyond the configured depth needs expanding.
      if (nodeToExpandID != Guid.Empty)
      {
        var sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        nodeToExpand = sitecoreDataBase.GetItem(new ID(nodeToExpandID));
      }

      List<ID> itemParents = new List<ID>();

      if (nodeToExpand != null)
      {
        // Collects the IDs of the target node's ancestors up to the root folder so those branches
        // get expanded.
        ItemHelper.GetParents(nodeToExpand, itemParents, rootFolder.ID);
      }

      // LoadTreeNode only tests membership in this list, so reversing it does not change which
      // nodes are expanded.
      itemParents.Reverse();

      Language language = LanguageHelper.GetLanguage(contentLanguage, false);
      // Loading starts at the root folder with the configured depth; ancestors collected above are
      // expanded even past that depth so the requested node is reachable.
      PrintTreeNode projectNode = LoadTreeNode(rootFolder, userItem, rootFolder, SilverlightConfigHandler.CommonSettings.TreeLoadDepth, itemParents, language);
      return projectNode;
    }

    /// <summary>
    /// The load tree node.
    /// </summary>
    /// <param name="item">
    /// The item.
    /// </param>
    /// <param name="userItem">
    /// The user item.
    /// </param>
    /// <param name="rootItem">
    /// The root item.
    /// </param>
    /// <param name="level">
    /// The level.
    /// </param>
    /// <param name="parents">
    /// The parents.
    /// </param>
    /// <param name="contentLanguage">
    /// The content Language.
    /// </param>
    /// <returns>
    /// Returns tree node
    /// </returns>
    private static ProjectTreeNode LoadTreeNode(Item item, User userItem, Item rootItem, int level, List<ID> parents, Language contentLanguage)
    {
      // Returns null for unreadable items and for templates outside the list; on error it returns
      // whatever node was built before the failure.
      using (new UserSwitcher(userItem))
      {
        ProjectTreeNode projectTreeNode = null;

        try
        {
          if (!UserHelper.CanRead(item, userItem))
          {
            return null;
          }

          item.Fields.ReadAll();
          switch (item.TemplateName)
          {
            case "Node":
            case "Folder":
            case "Books folder":
            case "P_Project":
            case "P_Document":
            case "P_Page":
            case "Projects folder":
            case "Documents folder":
            case "Pages folder":
              {
                // The node is mapped from the version in the requested content language, while
                // read checks and child traversal use the item as originally loaded.
                Item tempItem = item.Database.GetItem(item.ID, contentLanguage);
                projectTreeNode = CreateProjectItem(tempItem, rootItem, userItem, false);

                // Plain folders have HasChildren recomputed with the folder-specific rule instead
                // of the one used inside CreateProjectItem.
                if (projectTreeNode.NodeType == TreeNodeType.Folder)
                {
                  projectTreeNode.HasChildren = FolderHasVisibleChildren(item, userItem);
                }

                if (item.HasChildren)
                {
                  // Descent stops once depth is used up, unless the item is on the path to the
                  // expanded node, is named "books", is a P_Book, or has node type
                  // ProjectDocuments, Pages, Book or Page; stopping keeps the node but adds no
                  // children.
                  if (level <= 0 && !parents.Exists(s => s == item.ID) && !(item.Name.ToLower() == "books") && !(item.TemplateName == "P_Book") && projectTreeNode.NodeType != TreeNodeType.ProjectDocuments && projectTreeNode.NodeType != TreeNodeType.Pages && projectTreeNode.NodeType != TreeNodeType.Book && projectTreeNode.NodeType != TreeNodeType.Page)
                  {
                    break;
                  }

                  // Depth drops by one per tree level; siblings all receive the same value because
                  // it is passed by value.
                  level--;

                  // Projects skip their intermediate folders: the children of the book found by
                  // GetBook are attached directly under the project node.
                  if (item.TemplateName == "P_Project")
                  {
                    Item booksItem = GetBook(item);
                    if (booksItem != null && booksItem.HasChildren)
                    {
                      foreach (Item child in booksItem.Children)
                      {
                        PrintTreeNode childNode = LoadTreeNode(child, userItem, rootItem, level, parents, contentLanguage);
                        if (childNode != null)
                        {
                          projectTreeNode.AddChildNode(childNode);
                        }
                      }
                    }
                  }
                  else
                  {
                    foreach (Item child in item.Children)
                    {
                      PrintTreeNode childNode = LoadTreeNode(child, userItem, rootItem, level, parents, contentLanguage);
                      if (childNode != null)
                      {
                        projectTreeNode.AddChildNode(childNode);
                      }
                    }
                  }
                }
              }

              break;
          }
        }
        catch (Exception ex)
        {
          // Errors are logged and the partly built node, or null, is returned.
          LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
        }

        return projectTreeNode;
      }
    }

    /// <summary>
    /// The folder has visible children.
    /// </summary>
    /// <param name="item">
    /// The item.
    /// </param>
    /// <param name="userItem">
    /// The user item.
    /// </param>
    /// <returns>
    /// Returns true if the folder has visible children
    /// </returns>
    private static bool FolderHasVisibleChildren(Item item, User userItem)
    {
      // Returns true at the first child whose template is one of the listed container or project
      // templates, provided UserHelper.CanRead passes for the folder item passed in.
      if (!item.HasChildren)
      {
        return false;
      }

      foreach (Item child in item.Children)
      {
        bool canRead = false;
        switch (child.TemplateName)
        {
          case "P_Project":
          case "P_Page":
          case "P_Document":
          case "Node":
          case "Folder":
          case "Books folder":
          case "Projects folder":
          case "Documents folder":
          case "Pages folder":
            canRead = UserHelper.CanRead(item, userItem);
            break;
        }

        if (canRead)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// The has visible children.
    /// </summary>
    /// <param name="item">
    /// The item.
    /// </param>
    /// <param name="userItem">
    /// The user item.
    /// </param>
    /// <returns>
    /// Returns true if the item has visible children
    /// </returns>
    private static bool HasVisibleChildren(Item item, User userItem)
    {
      // Yields true when some child has a listed template and UserHelper.CanRead passes for the
      // item passed in; for example a folder holding only a P_Image child yields false.
      if (!item.HasChildren)
      {
        return false;
      }

      foreach (Item child in item.Children)
      {
        bool canRead = UserHelper.CanRead(item, userItem);
        switch (child.TemplateName)
        {
          case "P_Project":
          case "P_Document":
          case "P_Page":
          case "Projects folder":
          case "Documents folder":
          case "Pages folder":
          case "Node":
          case "Folder":
          case "Books folder":
            break;
          default:
            canRead = false;
            break;
        }

        if (canRead)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Depth-first search for the first P_Snippet, entering only the listed container templates;
    /// any exception resets the output to Guid.Empty and returns false.
    /// </summary>
    [Obsolete]
    private static bool GetFirstSnippetNodeID(Item item, out Guid snippetNodeID)
    {
      snippetNodeID = Guid.Empty;
      try
      {
        switch (item.TemplateName)
        {
          case "P_Snippet":
            snippetNodeID = item.ID.ToGuid();
            return true;
          case "P_Page":
          case "P_Document":
          case "P_Project":
          case "Node":
          case "Folder":
          case "Books folder":
          case "Pages folder":
          case "Documents folder":
          case "Projects folder":
            if (item.HasChildren)
            {
              foreach (Item child in item.Children)
              {
                if (GetFirstSnippetNodeID(child, out snippetNodeID))
                {
                  return true;
                }
              }
            }

            break;
        }
      }
      catch
      {
        snippetNodeID = Guid.Empty;
      }

      return false;
    }

    //// #################### UTILS ############################

    /// <summary>
    /// Lookup page info
    /// </summary>
    /// <param name="currentItem">Current item</param>
    /// <param name="projectItem">Finded project item</param>
    internal static void LookupPage(Item currentItem, ref Item projectItem)
    {
      // A null start leaves projectItem unchanged; otherwise each step stores the current item, so
      // when no P_Page is found projectItem ends as the topmost ancestor reached.
      if (currentItem == null)
      {
        return;
      }

      projectItem = currentItem;
      if (currentItem.TemplateName == "P_Page")
      {
        return;
      }

      LookupPage(currentItem.Parent, ref projectItem);
    }

    /// <summary>
    /// Same upward walk as LookupPage but stopping at P_Document; CreateProjectItem uses it to
    /// locate the document holding the master reference.
    /// </summary>
    private static void GetParentDocument(Item currentItem, ref Item docItem)
    {
      if (currentItem == null)
      {
        return;
      }

      docItem = currentItem;
      if (currentItem.TemplateName == "P_Document")
      {
        return;
      }

      GetParentDocument(currentItem.Parent, ref docItem);
    }

    /// <summary>
    /// Get current project folder for current language.
    /// </summary>
    /// <param name="currentNodeID">
    /// The current node id.
    /// </param>
    /// <param name="contentLanguage">
    /// The current language.
    /// </param>
    /// <returns>
    /// The project item.
    /// </returns>
    internal static Item GetImagesStartItem(string currentNodeID, string contentLanguage)
    {
      // Returns the item named by the project's "Start item images" field, in the content
      // language, or null when no project is found, the field is missing, or an error is logged.
      try
      {
        var sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        Item item = sitecoreDataBase.GetItem(currentNodeID);
        Item startItemProject = null;
        SitecoreHelper.LookupProject(item, ref startItemProject);
        if (startItemProject != null)
        {
          startItemProject.Fields.ReadAll();
          if (startItemProject.Fields["Start item images"] != null)
          {
            Language language = LanguageHelper.GetLanguage(contentLanguage, false);
            Item startFolder = sitecoreDataBase.GetItem(startItemProject.Fields["Start item images"].Value, language);
            return startFolder;
          }
        }
      }
      catch (Exception ex)
      {
        LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      return null;
    }

    /// <summary>
    /// Get current book
    /// </summary>
    /// <param name="project">Current project</param>
    /// <returns>Book</returns>
    internal static Item GetBook(Item project)
    {
      // Expects the structure project, then a first child named "books" in any casing, then a
      // first child of template P_Book; only first children are examined, so anything else yields
      // null.
      if (project.TemplateName == "P_Project" && project.HasChildren && project.Children[0].Name.ToLower() == "books" && project.Children[0].HasChildren && project.Children[0].Children[0].TemplateName == "P_Book")
      {
        return project.Children[0].Children[0];
      }

      return null;
    }

    internal static List<PrintReportItem> GetProjectReport(Guid itemID, string userName, string contentLanguage)
    {
      // Collects every media item referenced by image frames below the given item, each with the
      // snippets that use it.
      var report = new List<PrintReportItem>();

      try
      {
        User userItem = UserHelper.GetUser(userName);
        if (userItem == null)
        {
          return report;
        }

        using (new UserSwitcher(userItem))
        {
          var sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
          Language language = LanguageHelper.GetLanguage(contentLanguage, false);
          Item rootItem = sitecoreDataBase.GetItem(new ID(itemID), language);
          if (rootItem != null)
          {
            // The start item also serves as the root for folder paths and security of the usage
            // nodes.
            GetAllImages(rootItem, userItem, report, sitecoreDataBase, rootItem, language);
          }

          // A value of zero or less disables filtering; with 2, for example, media used by only
          // one snippet are dropped from the report.
          int minUsagesCount = SilverlightConfigHandler.PrintSettings.ReportItemMinUsageCount;
          if (minUsagesCount > 0)
          {
            report.RemoveAll(t => t.UsagesList.Count < minUsagesCount);
          }
        }
      }
      catch (Exception ex)
      {
        LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      return report;
    }

    internal static void ReorderPages(Guid pagesID, int startNumber, string userName)
    {
      // Unknown users end the call silently with no change made.
      if (!UserHelper.UserExist(userName))
      {
        return;
      }

      User userItem = UserHelper.GetUser(userName);
      using (new UserSwitcher(userItem))
      {
        var sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        Item pagesFolder = sitecoreDataBase.GetItem(new ID(pagesID));
        if (pagesFolder == null)
        {
          return;
        }

        // Renumbering of the pages folder's children starting from startNumber is left to
        // ItemManager.Reorder.
        ItemManager.Reorder(pagesFolder, startNumber);
      }
    }

    internal static void ResetPageNumbers(Guid itemID, string userName)
    {
      if (!UserHelper.UserExist(userName))
      {
        return;
      }

      User userItem = UserHelper.GetUser(userName);
      using (new UserSwitcher(userItem))
      {
        var sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        Item currentItem = sitecoreDataBase.GetItem(new ID(itemID));
        if (currentItem == null)
        {
          return;
        }

        // Only a P_Page triggers the reset, which applies to all siblings in its parent folder;
        // other templates are ignored.
        if (currentItem.TemplateName == "P_Page")
        {
          Item pagesFolder = currentItem.Parent;

          ItemManager.ResetChildItemsOrder(pagesFolder);
        }
      }
    }

    internal static List<PrintPageType> GetPageTypes(string contentLanguage)
    {
      // Each direct child of the configured page-types item becomes one page type; the list stays
      // empty when that item is missing or an error is logged.
      var result = new List<PrintPageType>();
      try
      {
        Language language = LanguageHelper.GetLanguage(contentLanguage, false);

        var sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        Item pageTypes = sitecoreDataBase.GetItem(SilverlightConfigHandler.PrintSettings.PageTypes, language);
        if (pageTypes != null)
        {
          foreach (Item pageType in pageTypes.Children)
          {
            var newPageType = new PrintPageType();
            pageType.Fields.ReadAll();
            newPageType.ID = pageType.ID.ToGuid();
            // The display name in the content language is preferred, with the item name as
            // fallback.
            if (pageType.Fields[FieldIDs.DisplayName] != null && !string.IsNullOrEmpty(pageType.Fields[FieldIDs.DisplayName].Value))
            {
              newPageType.Name = pageType.Fields[FieldIDs.DisplayName].Value;
            }
            else
            {
              newPageType.Name = pageType.Name;
            }

            newPageType.BranchPath = pageType.Paths.FullPath;
            // The page count is the number of direct children below the page-type item.
            newPageType.PagesCount = pageType.Children.Count;
            result.Add(newPageType);
          }
        }
      }
      catch (Exception ex)
      {
        LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      return result;
    }

    internal static PrintTree GetPageObjects(Guid pageID, TreeNodeType type, string userName, string clientLanguage, string contentLanguage, Guid nodeToExpand)
    {
      // Builds a synthetic library tree: one root with a snippets folder and a content folder,
      // whose names are localized messages for the requesting user.
      var resultList = new PrintTree();

      User userItem = UserHelper.GetUser(userName);
      if (userItem == null)
      {
        return resultList;
      }

      using (new UserSwitcher(userItem))
      {
        string globalContentNodeName = LocalizationManager.GetMessage("/User Interface/Editor Control/Toolbox/Library/Library Header", PrintApplicationType.PrintEditor, userName, contentLanguage);
        string snippetsFolderName = LocalizationManager.GetMessage("/User Interface/Editor Control/Toolbox/Library/Snippets", PrintApplicationType.PrintEditor, userName, contentLanguage);
        string contentFolderNodeName = LocalizationManager.GetMessage("/User Interface/Editor Control/Toolbox/Library/Content", PrintApplicationType.PrintEditor, userName, contentLanguage);

        // Synthetic nodes get new random IDs on every call, so their IDs are not stable between
        // requests.
        PrintTreeNode rootNode = CreatePageDataRootNode(globalContentNodeName, Guid.Empty, contentLanguage);

        resultList.AddRootNode(rootNode);

        PrintTreeNode pageSnippetsNode = CreatePageDataRootNode(snippetsFolderName, rootNode.ID, contentLanguage);

        rootNode.AddChildNode(pageSnippetsNode);

        PrintTreeNode contentNode = CreatePageDataRootNode(contentFolderNodeName, rootNode.ID, contentLanguage);

        rootNode.AddChildNode(contentNode);
        var sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        Item item = sitecoreDataBase.GetItem(new ID(pageID));
        // When the page or its project cannot be found, the three synthetic folders are returned
        // without content.
        if (item != null)
        {
          Item projectItem = null;
          SitecoreHelper.LookupProject(item, ref projectItem);

          if (projectItem != null)
          {
            Language language = LanguageHelper.GetLanguage(contentLanguage, false);
            // The project's "Location Snippets" field feeds the snippets folder and its "Start
            // item data" field feeds the content folder.
            GetPageDataTree(pageSnippetsNode, userItem, language, sitecoreDataBase, projectItem, "Location Snippets", nodeToExpand);
            GetPageDataTree(contentNode, userItem, language, sitecoreDataBase, projectItem, "Start item data", nodeToExpand);
          }
        }
      }

      return resultList;
    }

    private static PrintTreeNode CreatePageDataRootNode(string rootName, Guid parentID, string contentLanguage)
    {
      // Synthetic folder nodes use the configured folder icon and the requested language name.
      var rootNode = new PrintTreeNode
      {
        ID = Guid.NewGuid(),
        NodeType = TreeNodeType.Folder,
        Name = rootName,
        DisplayName = rootName,
        IconPath = ItemHelper.GetIconPath(Configuration.SilverlightConfigHandler.CommonSettings.FolderIcon),
        ParentID = parentID,
        Language = contentLanguage
      };
      return rootNode;
    }

    private static void GetPageDataTree(PrintTreeNode rootNode, User user, Language contentLanguage, Database sitecoreDataBase, Item parentItem, string fieldName, Guid nodeToExpand)
    {
      // Only single-link field types are accepted, matched after lower-casing the type name; the
      // value must parse as an ID, otherwise the folder stays empty.
      PrintTree nodeMeta = null;
      try
      {
        parentItem.Fields.ReadAll();
        if (parentItem.Fields[fieldName] != null && !string.IsNullOrEmpty(parentItem.Fields[fieldName].Value))
        {
          switch (parentItem.Fields[fieldName].Type.ToLower())
          {
            case "droplist":
            case "droplink":
            case "lookup":
            case "valuelookup":
            case "reference":
            case "droptree":
              if (ID.IsID(parentItem.Fields[fieldName].Value))
              {
                Item item = sitecoreDataBase.GetItem(new ID(parentItem.Fields[fieldName].Value), contentLanguage);
                if (item != null)
                {
                  // The node to expand is passed on so the source tree can open the path to it.
                  nodeMeta = MetaHelper.CreateSourceTree(item, user, contentLanguage, false, ID.Parse(nodeToExpand));
                }
              }

              break;
          }
        }

        // Only the first root of the generated tree is attached, reparented under the synthetic
        // folder.
        if (nodeMeta != null && nodeMeta.RootNodes != null && nodeMeta.RootNodes.Count > 0)
        {
          nodeMeta.RootNodes[0].ParentID = rootNode.ID;
          rootNode.HasChildren = true;
          rootNode.ChildNodes.Add(nodeMeta.RootNodes[0]);
        }
      }
      catch (Exception ex)
      {
        LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }
    }

    private static void GetAllImages(Item currentItem, User userItem, List<PrintReportItem> resList, Database myBase, Item rootItem, Language contentLanguage)
    {
      // Unreadable items are skipped together with their whole subtree.
      bool isAllowed = UserHelper.CanRead(currentItem, userItem);
      if (!isAllowed)
      {
        return;
      }

      // Image frames are leaves of the walk; their children are never visited.
      if (currentItem.TemplateName == "P_ImageFrame")
      {
        currentItem.Fields.ReadAll();
        if (currentItem.Fields["MediaLibrary Reference"] != null && !string.IsNullOrEmpty(currentItem.Fields["MediaLibrary Reference"].Value) && ID.IsID(currentItem.Fields["MediaLibrary Reference"].Value))
        {
          ID mediaID = new ID(currentItem.Fields["MediaLibrary Reference"].Value);
          Item mediaItem = myBase.GetItem(mediaID, contentLanguage);
          if (mediaItem != null)
          {
            // One report entry exists per media ID and is reused for every frame that refers to
            // it; the lookup is a linear scan.
            PrintReportItem resItem = resList.Find(r => r.ID == mediaID.ToGuid());
            if (resItem == null)
            {
              resItem = new PrintReportItem
              {
                ID = mediaID.ToGuid(),
                Name = string.IsNullOrEmpty(mediaItem.Fields[FieldIDs.DisplayName].Value) ? mediaItem.Name : mediaItem.Fields[FieldIDs.DisplayName].Value,
                Path = mediaItem.Paths.FullPath,
                Description = string.Empty,
                UsagesList = new List<PrintTreeNode>()
              };
              resList.Add(resItem);
            }

            // A usage is recorded only when the frame's direct parent is a P_Snippet, so a media
            // entry can exist with no usages, and a snippet holding two frames of the same image
            // is listed twice.
            if (currentItem.Parent.TemplateName == "P_Snippet")
            {
              ProjectTreeNode projectParentItem = CreateProjectItem(currentItem.Parent, rootItem, userItem, false);
              resItem.UsagesList.Add(projectParentItem);

              return;
            }
          }
        }
      }
      else
      {
        // Items of every other template are descended into, child by child.
        foreach (Item child in currentItem.Children)
        {
          GetAllImages(child, userItem, resList, myBase, rootItem, contentLanguage);
        }
      }
    }
  }
}
