namespace Sitecore.PriveVo.WebServices.Helpers.ImageTree
{
  using System;
  using System.Collections.Generic;

  using Sitecore.Configuration;
  using Sitecore.Data;
  using Sitecore.Data.Fields;
  using Sitecore.Data.Items;
  using Sitecore.Data.Managers;
  using Sitecore.Diagnostics;
  using Sitecore.Globalization;
  using Sitecore.Links;
  using Sitecore.PriveVo.Configuration;
  using Sitecore.PriveVo.Models.Common;
  using Sitecore.PriveVo.Models.Enums;
  using Sitecore.PriveVo.Models.UI;
  using Sitecore.PriveVo.WebServices.Configuration;
  using Sitecore.PriveVo.WebServices.Logging;
  using Sitecore.Resources.Media;
  using Sitecore.Security.Accounts;
  using Sitecore.SecurityModel;

  /// <summary>
  /// Builds media and image trees for a named user, starting at that user's media and images start
  /// items. Reads are done as that user and in the requested content language.
  /// </summary>
  public class ImageTreeManager
  {
    /// <summary>
    /// Gets the image tree.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="addSearchNode">if set to <c>true</c> [add search node].</param>
    /// <param name="loadType">Type of the load.</param>
    /// <param name="addWorkbowNode">If set to <c>true</c> [add the workbox node].</param>
    /// <param name="contentLanguage">A Language that the tree will be loaded in</param>
    /// <returns></returns>
    public static PrintTree GetImageTree(string userName, bool addSearchNode, ImageTreeLoadType loadType, bool addWorkbowNode, string contentLanguage)
    {
      return ImageTreeManager.GetImageTree(userName, addSearchNode, loadType, addWorkbowNode, false, Guid.Empty, contentLanguage);
    }

    /// <summary>
    /// Gets the image tree.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="addSearchNode">if set to <c>true</c> [add search node].</param>
    /// <param name="loadType">Type of the load.</param>
    /// <param name="addWorkbowNode">If set to <c>true</c> [add the workbox node].</param>
    /// <returns></returns>
    public static PrintTree GetImageTree(string userName, bool addSearchNode, ImageTreeLoadType loadType, bool addWorkbowNode)
    {
      return ImageTreeManager.GetImageTree(userName, addSearchNode, loadType, addWorkbowNode, LanguageManager.DefaultLanguage.Name);
    }

    /// <summary>
    /// Gets the image tree.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="addSearchNode">Add Search Node</param>
    /// <param name="loadType">Type of the load.</param>
    /// <param name="addWorkbowNode">If set to <c>true</c> [add the workbox node].</param>
    /// <param name="nodeToExpandID">To Node To Expand</param>
    /// <param name="contentLanguage">A Language that the tree will be loaded in</param>
    /// <returns></returns>
    public static PrintTree GetImageTree(string userName, bool addSearchNode, ImageTreeLoadType loadType, bool addWorkbowNode, Guid nodeToExpandID, string contentLanguage)
    {
      return ImageTreeManager.GetImageTree(userName, addSearchNode, loadType, addWorkbowNode, false, nodeToExpandID, contentLanguage);
    }

    /// <summary>
    /// Gets the image tree.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="addSearchNode">Add Search Node</param>
    /// <param name="loadType">Type of the load.</param>
    /// <param name="nodeToExpandID">To Node To Expand</param>
    /// <param name="addWorkbowNode">If set to <c>true</c> [add the workbox node].</param>
    /// <returns></returns>
    public static PrintTree GetImageTree(string userName, bool addSearchNode, ImageTreeLoadType loadType, bool addWorkbowNode, Guid nodeToExpandID)
    {
      return ImageTreeManager.GetImageTree(userName, addSearchNode, loadType, addWorkbowNode, nodeToExpandID, LanguageManager.DefaultLanguage.Name);
    }

    /// <summary>
    /// Gets the image tree.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="addSearchNode">Add Search Node</param>
    /// <param name="loadType">Type of the load.</param>
    /// <param name="addWorkbowNode">If set to <c>true</c> [add the workbox node].</param>
    /// <param name="forPrint">Filters only Print Items</param>
    /// <param name="nodeToExpandID">To Node To Expand</param>
    /// <param name="contentLanguage">A Language that the tree will be loaded in</param>
    /// <returns></returns>
    public static PrintTree GetImageTree(string userName, bool addSearchNode, ImageTreeLoadType loadType, bool addWorkbowNode, bool forPrint, Guid nodeToExpandID, string contentLanguage)
    {
      // Returns an empty tree, never null, when the user cannot be found.
      PrintTree result = new PrintTree();

      User user = UserHelper.GetUser(userName);
      if (user == null)
      {
        return result;
      }

      // UserSwitcher makes the user the context user, so item reads and the security checks below
      // apply that user's rights. The user is then fetched again inside the switch.
      using (new UserSwitcher(user))
      {
        User currentUser = UserHelper.GetUser(userName);
        if (currentUser == null)
        {
          return result;
        }

        // LanguageSwitcher sets the context language so items load in contentLanguage.
        using (new LanguageSwitcher(contentLanguage))
        {
          Item nodeToExpand = null;
          if (nodeToExpandID != Guid.Empty)
          {
            Database database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

            // An unknown ID gives null, and the tree then loads only to the configured depth.
            nodeToExpand = database.GetItem(new ID(nodeToExpandID));
          }

          switch (loadType)
          {
            case ImageTreeLoadType.Images:
              PrintTreeNode imagesRootNode = LoadTree(currentUser, loadType, MediaTreeType.Image, forPrint, nodeToExpand);
              if (imagesRootNode != null)
              {
                // Root nodes are read-only and carry an empty ParentID.
                imagesRootNode.AllowWrite = false;
                imagesRootNode.ParentID = Guid.Empty;
                result.AddRootNode(imagesRootNode);
              }

              break;
            case ImageTreeLoadType.Files:
              PrintTreeNode mediaRootNode = LoadTree(currentUser, loadType, MediaTreeType.Media, forPrint, nodeToExpand);
              if (mediaRootNode != null)
              {
                mediaRootNode.AllowWrite = false;
                mediaRootNode.ParentID = Guid.Empty;
                result.AddRootNode(mediaRootNode);
              }

              break;
            case ImageTreeLoadType.ImagesAndFiles:

              Item userMedaStartItem = UserHelper.GetUserMediaStartItem(currentUser);
              Item userImagesStartItem = UserHelper.GetUserImagesStartItem(currentUser);

              // When one start item is the other or contains it, a single combined tree is loaded
              // from the outer one (see GetStartItem), so nested items do not show under two
              // roots. Otherwise separate image and media roots are added, images first.
              if (userMedaStartItem != null && userImagesStartItem != null &&
                (userMedaStartItem.ID == userImagesStartItem.ID ||
                userMedaStartItem.Paths.IsAncestorOf(userImagesStartItem) ||
                userMedaStartItem.Paths.IsDescendantOf(userImagesStartItem)))
              {
                PrintTreeNode imagesAndMediaRootNode = LoadTree(currentUser, loadType, MediaTreeType.Default, forPrint, nodeToExpand);
                if (imagesAndMediaRootNode != null)
                {
                  imagesAndMediaRootNode.AllowWrite = false;
                  imagesAndMediaRootNode.ParentID = Guid.Empty;
                  result.AddRootNode(imagesAndMediaRootNode);
                }
              }
              else
              {
                PrintTreeNode imagesRootNode2 = LoadTree(currentUser, loadType, MediaTreeType.Image, forPrint, nodeToExpand);
                if (imagesRootNode2 != null)
                {
                  imagesRootNode2.AllowWrite = false;
                  imagesRootNode2.ParentID = Guid.Empty;
                  result.AddRootNode(imagesRootNode2);
                }

                PrintTreeNode mediaRootNode2 = LoadTree(currentUser, loadType, MediaTreeType.Media, forPrint, nodeToExpand);
                if (mediaRootNode2 != null)
                {
                  mediaRootNode2.AllowWrite = false;
                  mediaRootNode2.ParentID = Guid.Empty;
                  result.AddRootNode(mediaRootNode2);
                }
              }
              break;
          }

          // Search and workbox roots come after the media roots. The workbox also needs HasWorkbox
          // in the configuration.
          if (addSearchNode)
          {
            PrintTreeNode searchRoot = ItemHelper.GetContainerRootNode(currentUser, contentLanguage, null, SilverlightConfigHandler.MediaSettings.SearchNode, TreeNodeType.Search);
            if (searchRoot != null)
            {
              result.AddRootNode(searchRoot);
            }
          }

          if (addWorkbowNode && SilverlightConfigHandler.MediaSettings.HasWorkbox)
          {
            PrintTreeNode workboxRoot = ItemHelper.GetContainerRootNode(currentUser, contentLanguage, null, SilverlightConfigHandler.MediaSettings.WorkboxNode, TreeNodeType.Workbox);
            if (workboxRoot != null)
            {
              result.AddRootNode(workboxRoot);
            }
          }

              return result;
        }
      }
    }

    /// <summary>
    /// Gets the image tree.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="addSearchNode">Add Search Node</param>
    /// <param name="loadType">Type of the load.</param>
    /// <param name="addWorkbowNode">If set to <c>true</c> [add the workbox node].</param>
    /// <param name="forPrint">Filters only Print Items</param>
    /// <param name="nodeToExpandID">To Node To Expand</param>
    /// <returns></returns>
    public static PrintTree GetImageTree(string userName, bool addSearchNode, ImageTreeLoadType loadType, bool addWorkbowNode, bool forPrint, Guid nodeToExpandID)
    {
      return ImageTreeManager.GetImageTree(userName, addSearchNode, loadType, addWorkbowNode, forPrint, nodeToExpandID, LanguageManager.DefaultLanguage.Name);
    }

    /// <summary>
    /// Gets the image tree.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="nodeToExpandID">To Node To Expand</param>
    /// <param name="startItemID">The START item from which to build tree</param>
    /// <param name="contentLanguage">A Language that the tree will be loaded in</param>
    /// <returns></returns>
    public static PrintTree GetImageTree(string userName, Guid nodeToExpandID, Guid startItemID, string contentLanguage)
    {
      // An unknown startItemID yields a null start item. LoadTreeNode then returns null and the
      // tree has no roots.
      PrintTree result = new PrintTree();

      User user = UserHelper.GetUser(userName);
      if (user == null)
      {
        return result;
      }

      using (new UserSwitcher(user))
      {
        User currentUser = UserHelper.GetUser(userName);

        if (currentUser == null)
        {
          return result;
        }

        Database database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        Language language = LanguageHelper.GetLanguage(contentLanguage, false);
        Item startItem = database.GetItem(new ID(startItemID), language);

        result = ImageTreeManager.GetImageTree(userName, nodeToExpandID, startItem, contentLanguage);
      }

      return result;
    }

    /// <summary>
    /// Gets the image tree.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="nodeToExpandID">To Node To Expand</param>
    /// <param name="startItemID">The START item from which to build tree</param>
    /// <returns></returns>
    public static PrintTree GetImageTree(string userName, Guid nodeToExpandID, Guid startItemID)
    {
      PrintTree result = ImageTreeManager.GetImageTree(userName, nodeToExpandID, startItemID, LanguageManager.DefaultLanguage.Name);
      return result;
    }

    /// <summary>
    /// Gets the image tree.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="nodeToExpandID">To Node To Expand</param>
    /// <param name="startItem">The START item from which to build tree</param>
    /// <param name="contentLanguage">A Language that the tree will be loaded in</param>
    /// <returns></returns>
    public static PrintTree GetImageTree(string userName, Guid nodeToExpandID, Item startItem, string contentLanguage)
    {
      PrintTree result = new PrintTree();

      User user = UserHelper.GetUser(userName);
      if (user == null)
      {
        return result;
      }

      using (new UserSwitcher(user))
      {
        User currentUser = UserHelper.GetUser(userName);
        if (currentUser == null)
        {
          return result;
        }

        using (new LanguageSwitcher(contentLanguage))
        {
          Item nodeToExpand = null;
          if (nodeToExpandID != Guid.Empty)
          {
            Database database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
            nodeToExpand = database.GetItem(new ID(nodeToExpandID));
          }

          // LoadTreeNode only tests membership in parents, so their order does not change which
          // folders open.
          List<ID> parents = new List<ID>();
          if (nodeToExpand != null && startItem != null)
          {
            ItemHelper.GetParents(nodeToExpand, parents, startItem.ID);
          }

          parents.Reverse();

          // This overload always loads images only, with the print filter on and tree type Image.
          PrintTreeNode imagesRootNode = LoadTreeNode(startItem, currentUser, startItem, ImageTreeLoadType.Images, MediaTreeType.Image, true, parents, SilverlightConfigHandler.CommonSettings.TreeLoadDepth);
          if (imagesRootNode != null)
          {
            imagesRootNode.AllowWrite = false;
            imagesRootNode.ParentID = Guid.Empty;
            result.AddRootNode(imagesRootNode);
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Gets the image tree.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="nodeToExpandID">To Node To Expand</param>
    /// <param name="startItem">The START item from which to build tree</param>
    /// <returns></returns>
    public static PrintTree GetImageTree(string userName, Guid nodeToExpandID, Item startItem)
    {
      PrintTree result = ImageTreeManager.GetImageTree(userName, nodeToExpandID, startItem, LanguageManager.DefaultLanguage.Name);
      return result;
    }

    /// <summary>
    /// Gets the child nodes.
    /// </summary>
    ///  <param name="nodeID">The node ID.</param>
    /// <param name="userName">Name of the user.</param>
    /// <param name="contentLanguage">A Language that the tree will be loaded in</param>
    /// <param name="loadType">Type of the load.</param>
    /// <param name="treeType">Type of the tree.</param>
    /// <param name="forPrint">Filters only Print Items</param>
    /// <param name="addWorkbowNode">If set to <c>true</c> [add the workbox node].</param>
    /// <returns></returns>
    public static List<PrintTreeNode> GetChildNodes(Guid nodeID, string userName, string contentLanguage, ImageTreeLoadType loadType, MediaTreeType treeType, bool addWorkbowNode, bool forPrint)
    {
      // Loads the node with the configured depth and returns only its children. The list is empty
      // when the user, the start item or the node is missing, or when the node cannot be read. The
      // start item only has to exist for the tree type, and folder paths are built relative to it.
      List<PrintTreeNode> childNodeItems = new List<PrintTreeNode>();

      User userItem = UserHelper.GetUser(userName);
      if (userItem == null)
      {
        return childNodeItems;
      }

      using (new LanguageSwitcher(contentLanguage))
      {
        using (new UserSwitcher(userItem))
        {
          Item startItem = ImageTreeManager.GetStartItem(treeType, userItem);
          if (startItem != null)
          {
            Database database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
            Item currentItem = database.GetItem(new ID(nodeID));

            if (currentItem != null)
            {
              PrintTreeNode item = LoadTreeNode(currentItem, userItem, startItem, loadType, treeType, forPrint, new List<ID>(), SilverlightConfigHandler.CommonSettings.TreeLoadDepth);
              if (item != null)
              {
                return item.ChildNodes;
              }
            }
          }
        }
      }

      return childNodeItems;
    }

    public static List<PrintTreeNode> GetChildNodes(Guid nodeID, string userName, ImageTreeLoadType loadType, MediaTreeType treeType, bool addWorkbowNode, bool forPrint)
    {
      return ImageTreeManager.GetChildNodes(nodeID, userName, LanguageManager.DefaultLanguage.Name, loadType, treeType, addWorkbowNode, forPrint);
    }

    /// <summary>
    /// Gets the start item.
    /// </summary>
    ///  <param name="treeType">Type of the tree.</param>
    /// <param name="userItem">The user item.</param>
    /// <returns></returns>
    public static Item GetStartItem(MediaTreeType treeType, User userItem)
    {
      // For Default, identical start items give the images start item, and otherwise the ancestor
      // of the two is used. Unrelated start items give null, as do two missing ones, and a single
      // start item is used alone.
      Item startItem = null;

      Item userMediaStartItem = UserHelper.GetUserMediaStartItem(userItem);
      Item userImagesStartItem = UserHelper.GetUserImagesStartItem(userItem);

      switch (treeType)
      {
        case MediaTreeType.Media:
          startItem = userMediaStartItem;
          break;
        case MediaTreeType.Image:
          startItem = userImagesStartItem;
          break;

        default:
          if (userMediaStartItem != null && userImagesStartItem != null)
          {
            if (userMediaStartItem.ID == userImagesStartItem.ID)
            {
              startItem = userImagesStartItem;
            }
            else if (userMediaStartItem.Paths.IsAncestorOf(userImagesStartItem))
            {
              startItem = userMediaStartItem;
            }
            else if (userImagesStartItem.Paths.IsAncestorOf(userMediaStartItem))
            {
              startItem = userImagesStartItem;
            }
          }
          else if (userMediaStartItem != null)
          {
            startItem = userMediaStartItem;
          }
          else if (userImagesStartItem != null)
          {
            startItem = userImagesStartItem;
          }

          break;
      }

      return startItem;
    }

    /// <summary>
    /// Searches the specified root item ID.
    /// </summary>
    /// <param name="rootItemID">The root item ID.</param>
    /// <param name="userName">Name of the user.</param>
    /// <param name="contentLanguage">A Language that the tree will be loaded in</param>
    /// <param name="loadType">Type of the load.</param>
    /// <param name="templates">The templates.</param>
    /// <param name="searchTerms">The search terms.</param>
    /// <param name="forPrint">Filters only Print Items</param>
    /// <returns></returns>
    public static List<PrintTreeNode> Search(Guid rootItemID, string userName, string contentLanguage, ImageTreeLoadType loadType, Dictionary<string, bool> templates, List<SearchTerm> searchTerms, bool forPrint)
    {
      // Returns null when the entry item is missing or no start item applies. Returns an empty
      // list when the user is missing or an exception is logged.
      List<PrintTreeNode> searchNodes = new List<PrintTreeNode>();

      try
      {
        User userItem = UserHelper.GetUser(userName);
        if (userItem == null)
        {
          return searchNodes;
        }

        using (new UserSwitcher(userItem))
        {
          using (new LanguageSwitcher(LanguageHelper.GetLanguage(contentLanguage, false)))
          {
            Item userMedaStartItem = UserHelper.GetUserMediaStartItem(userItem);
            Item userImagesStartItem = UserHelper.GetUserImagesStartItem(userItem);
            Database webDatabase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

            Dictionary<Item, MediaTreeType> startItemsDictionary = new Dictionary<Item, MediaTreeType>();

            if (userMedaStartItem != null && userImagesStartItem != null &&
                (userMedaStartItem.ID == userImagesStartItem.ID ||
                userMedaStartItem.Paths.IsAncestorOf(userImagesStartItem) ||
                userMedaStartItem.Paths.IsDescendantOf(userImagesStartItem)))
            {
              Item startItem = ImageTreeManager.GetStartItem(MediaTreeType.Default, userItem);
              if (rootItemID == Guid.Empty)
              {
                if (startItem != null)
                {
                  startItemsDictionary.Add(startItem, MediaTreeType.Default);
                }
              }
              else
              {
                Item entryItem = webDatabase.GetItem(rootItemID.ToString());
                if (entryItem == null)
                {
                  return null;
                }

                // The entry item is searched only if it lies under the combined start item;
                // otherwise the null return below follows.
                if (startItem != null && entryItem.Paths.IsDescendantOf(startItem))
                {
                  startItemsDictionary.Add(entryItem, MediaTreeType.Default);
                }
              }
            }
            else
            {
              if (rootItemID == Guid.Empty)
              {
                if (userMedaStartItem != null)
                {
                  startItemsDictionary.Add(userMedaStartItem, MediaTreeType.Media);
                }

                if (userImagesStartItem != null)
                {
                  startItemsDictionary.Add(userImagesStartItem, MediaTreeType.Image);
                }
              }
              else
              {
                Item entryItem = webDatabase.GetItem(rootItemID.ToString());
                if (entryItem == null)
                {
                  return null;
                }

                if (userMedaStartItem != null && entryItem.Paths.IsDescendantOf(userMedaStartItem))
                {
                  startItemsDictionary.Add(entryItem, MediaTreeType.Media);
                }

                if (userImagesStartItem != null && entryItem.Paths.IsDescendantOf(userImagesStartItem))
                {
                  startItemsDictionary.Add(entryItem, MediaTreeType.Image);
                }
              }
            }

            if (startItemsDictionary.Count == 0)
            {
              return null;
            }

            // Each start item is searched on its own. Its results get that item as root for folder
            // paths and its tree type.
            Dictionary<Item, MediaTreeType>.Enumerator enumerator = startItemsDictionary.GetEnumerator();
            searchNodes = new List<PrintTreeNode>();
            while (enumerator.MoveNext())
            {
              List<Item> searchResults = SearchHelper.Search(enumerator.Current.Key, searchTerms, templates);

              if (searchResults != null && searchResults.Count > 0)
              {
                foreach (Item item in searchResults)
                {
                  // Search hits become single nodes and their children are not loaded.
                  PrintTreeNode printItem = CreateTreeNodeItem(item, userItem, enumerator.Current.Key, loadType, enumerator.Current.Value, forPrint);
                  if (printItem != null)
                  {
                    searchNodes.Add(printItem);
                  }
                }
              }
            }

            return searchNodes;
          }
        }
      }
      catch (Exception ex)
      {
        LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      return searchNodes;
    }

    /// <summary>
    /// Gets the meta tree node.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="clientLanguage">The client language.The language that will be loaded into the meta data panel</param>
    /// <param name="contentLanguage">A Language that the tree will be loaded in</param>
    /// <param name="nodeID">The node ID.</param>
    /// <returns></returns>
    public static PrintTreeNode GetMetaTreeNode(string userName, string clientLanguage, string contentLanguage, Guid nodeID)
    {
      // Builds one node with metadata for the item in contentLanguage. Returns null for an empty
      // ID, a missing user or item, no read right, or any exception, such as an invalid language
      // name.
      if (nodeID == Guid.Empty)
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
          Database database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

          Item item = database.GetItem(new ID(nodeID), Language.Parse(contentLanguage));
          if (item == null)
          {
            return null;
          }

          bool allowRead = UserHelper.CanRead(item, userItem);

          if (allowRead)
          {
            PrintTreeNode result = null;

            item.Fields.ReadAll();

            // Only "PriveVo Image" takes the print image path here. "Image" and "Jpeg" items fall
            // to the media branch.
            switch (item.TemplateName)
            {
              case "Media folder":
              case "Folder":
                result =
                     new PrintTreeNode()
                     {
                       NodeType = TreeNodeType.Folder,
                       TreeType = MediaTreeType.Default,
                       Language = item.Language.Name,
                       HasLanguageVersion = !(item.Versions.Count == 0)
                     };
                break;

              case "PriveVo Image":
                if (!ImageHelper.IsPrintImage(item, false))
                {
                  // A PriveVo Image lacking the resolution fields returns null.
                  break;
                }

                result = ImageHelper.CreatePrintImageItem(item, null, userItem, clientLanguage, contentLanguage, true);
                break;

              case "Pdf":
                result = ImageHelper.CreatePdfItem(item, null, userItem, clientLanguage, contentLanguage, true);
                break;

              default:
                result = ImageHelper.CreateMediaItem(item, null, userItem, clientLanguage, contentLanguage, true);
                break;
            }

            if (result != null)
            {
              // Workflow data is added only when the workbox is configured.
              ImageHelper.CreatePrintTreeNodeAttributes(userItem, result, item, MediaTreeType.Default, SilverlightConfigHandler.MediaSettings.HasWorkbox);
            }

            return result;
          }
        }
        catch
        {
        }
      }

      return null;
    }

    /// <summary>
    /// Loads the tree.
    /// </summary>
    ///<param name="userItem">User item</param>
    /// <param name="loadType">Type of the load.</param>
    /// <param name="treeType">Type of the tree.</param>
    /// <param name="forPrint">Filters only Print Items</param>
    /// <param name="nodeToExpand">To Node To Expand</param>
    /// <returns></returns>
    private static PrintTreeNode LoadTree(User userItem, ImageTreeLoadType loadType, MediaTreeType treeType, bool forPrint, Item nodeToExpand)
    {
      Item startItem = GetStartItem(treeType, userItem);
      if (startItem == null)
      {
        return null;
      }

      List<ID> parents = new List<ID>();
      if (nodeToExpand != null)
      {
        ItemHelper.GetParents(nodeToExpand, parents, startItem.ID);
      }

      parents.Reverse();
      PrintTreeNode result = LoadTreeNode(startItem, userItem, startItem, loadType, treeType, forPrint, parents, SilverlightConfigHandler.CommonSettings.TreeLoadDepth);

      return result;
    }

    /// <summary>
    /// True only when a direct child is a folder; files alone do not count.
    /// </summary>
    private static bool FolderHasVisibleChildren(Item item)
    {
      if (!item.HasChildren)
      {
        return false;
      }

      foreach (Item childItem in item.Children)
      {
        switch (childItem.TemplateName)
        {
          case "Media folder":
          case "Folder":
            return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Loads the tree node.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="userItem">The user item.</param>
    /// <param name="rootItem">The root item.</param>
    /// <param name="loadType">Type of the load.</param>
    /// <param name="treeType">Type of the tree.</param>
    /// <param name="forPrint">Filters only Print Items</param>
    /// <param name="parents">The parents.</param>
    /// <param name="level">The level.</param>
    /// <returns></returns>
    private static PrintTreeNode LoadTreeNode(Item item, User userItem, Item rootItem, ImageTreeLoadType loadType, MediaTreeType treeType, bool forPrint, List<ID> parents, int level)
    {
      // Builds the node for item and, for folders, its children recursively. A folder expands
      // while level is above 0, when it is in parents, or when forPrint is set and it has no child
      // folders. With TreeLoadDepth 2 the start folder loads its children at level 1, they load
      // theirs at level 0, and those stop unless they are in parents.
      PrintTreeNode printTreeNode = null;

      using (new UserSwitcher(userItem))
      {
        try
        {
          bool allowRead = UserHelper.CanRead(item, userItem);

          if (allowRead)
          {
            item.Fields.ReadAll();

            bool shouldBeRemoved = false;
            switch (item.TemplateName)
            {
              case "Media folder":
              case "Folder":
                printTreeNode =
                    new PrintTreeNode()
                    {
                      NodeType = TreeNodeType.Folder,
                      TreeType = treeType,
                      Language = item.Language.Name,
                      HasLanguageVersion = !(item.Versions.Count == 0)
                    };

                if (forPrint)
                {
                  // A print folder without child folders is still expanded, so its surviving
                  // images decide whether it looks empty.
                  shouldBeRemoved = !FolderHasVisibleChildren(item);
                }

                if (item.HasChildren)
                {
                  if (level > 0 || parents.Exists(s => s == item.ID) || shouldBeRemoved)
                  {
                    // Decremented once per folder, and every child receives the same reduced
                    // level.
                    level--;
                    foreach (Item child in item.Children)
                    {
                      PrintTreeNode result = LoadTreeNode(child, userItem, rootItem, loadType, treeType, forPrint, parents, level);
                      if (result != null)
                      {
                        printTreeNode.AddChildNode(result);
                      }
                    }
                  }
                }

                // Stays true only when no child survived the filters.
                shouldBeRemoved &= printTreeNode.ChildNodes.Count == 0;
                break;
              case "PriveVo Image":
                if ((loadType == ImageTreeLoadType.ImagesAndFiles || loadType == ImageTreeLoadType.Images) && ImageHelper.IsPrintImage(item, forPrint))
                {
                  printTreeNode = ImageHelper.CreatePrintImageItem(item, rootItem, userItem);
                }

                break;
              case "Pdf":
                if (loadType == ImageTreeLoadType.ImagesAndFiles || loadType == ImageTreeLoadType.Files)
                {
                  printTreeNode = ImageHelper.CreatePdfItem(item, rootItem, userItem);
                }

                break;
              default:
                if (loadType == ImageTreeLoadType.ImagesAndFiles || loadType == ImageTreeLoadType.Files)
                {
                  printTreeNode = ImageHelper.CreateMediaItem(item, rootItem, userItem);
                }

                break;
            }

            if (printTreeNode != null)
            {
              ImageHelper.CreatePrintTreeNodeAttributes(userItem, printTreeNode, item, treeType, false);
              if (shouldBeRemoved)
              {
                // This must follow CreatePrintTreeNodeAttributes, which sets HasChildren from the
                // item. The folder is kept and only its children flag is cleared.
                printTreeNode.HasChildren = false;
              }
            }
          }
        }
        catch
        {
        }
      }

      return printTreeNode;
    }

    /// <summary>
    /// Creates the tree node item.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="userItem">The user item.</param>
    /// <param name="rootItem">The root item.</param>
    /// <param name="loadType">Type of the load.</param>
    /// <param name="treeType">Type of the tree.</param>
    /// <param name="forPrint">Filters only Print Items</param>
    /// <returns></returns>
    private static PrintTreeNode CreateTreeNodeItem(Item item, User userItem, Item rootItem, ImageTreeLoadType loadType, MediaTreeType treeType, bool forPrint)
    {
      // Applies the same template filters as LoadTreeNode, but for a single item with no children
      // loaded. HasChildren comes from the item itself.
      PrintTreeNode printTreeNode = null;

      using (new UserSwitcher(userItem))
      {
        try
        {
          bool allowRead = UserHelper.CanRead(item, userItem);

          if (allowRead)
          {
            item.Fields.ReadAll();

            switch (item.TemplateName)
            {
              case "Media folder":
              case "Folder":
                printTreeNode =
                    new PrintTreeNode()
                    {
                      NodeType = TreeNodeType.Folder,
                      TreeType = treeType,
                      Language = item.Language.Name,
                      HasLanguageVersion = !(item.Versions.Count == 0)
                    };
                break;
              case "PriveVo Image":
                if ((loadType == ImageTreeLoadType.ImagesAndFiles || loadType == ImageTreeLoadType.Images) && ImageHelper.IsPrintImage(item, forPrint))
                {
                  printTreeNode = ImageHelper.CreatePrintImageItem(item, rootItem, userItem);
                }

                break;
              case "Pdf":
                if (loadType == ImageTreeLoadType.ImagesAndFiles || loadType == ImageTreeLoadType.Files)
                {
                  printTreeNode = ImageHelper.CreatePdfItem(item, rootItem, userItem);
                }

                break;
              default:
                if (loadType == ImageTreeLoadType.ImagesAndFiles || loadType == ImageTreeLoadType.Files)
                {
                  printTreeNode = ImageHelper.CreateMediaItem(item, rootItem, userItem);
                }

                break;
            }

            if (printTreeNode != null)
            {
              ImageHelper.CreatePrintTreeNodeAttributes(userItem, printTreeNode, item, treeType, false);
            }
          }
        }
        catch
        {
        }
      }

      return printTreeNode;
    }
  }
}
