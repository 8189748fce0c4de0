/*
 * Static helpers that the web services use to read, edit and present Sitecore items for a
 * tree-based client. They resolve items and language versions in the configured content and core
 * databases, build PrintTreeNode trees and parent chains, and move, create, version, delete and
 * restore items, usually under a UserSwitcher or SecurityDisabler scope. The class has no state of
 * its own: every call reads its database names, icons and node paths from
 * ConfigHandler.CommonSettings or SilverHandler.CommonSettings. Tree building goes from
 * LoadTreeNode or GetChildNodes into InitTreeNodeProperties, which calls GetIconPath, HasChildren
 * and GetFolderPath, and GetFolderPath builds on the display-name paths from
 * GetItemLocalizedFullPath. Most methods log exceptions through LoggingManager and return null, an
 * empty string or a partial result instead of throwing.
 */
namespace Sitecore.PriveVo.WebServices.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Web.UI;

    using Sitecore;
    using Sitecore.Configuration;
    using Sitecore.Data;
    using Sitecore.Data.Archiving;
    using Sitecore.Data.Fields;
    using Sitecore.Data.Items;
    using Sitecore.Data.Managers;
    using Sitecore.Diagnostics;
    using Sitecore.Globalization;
    using Sitecore.PriveVo.Configuration;
    using Sitecore.PriveVo.Models.Enums;
    using Sitecore.PriveVo.Models.UI;
    using Sitecore.PriveVo.PublishingEngine;
    using Sitecore.PriveVo.WebServices.Configuration;
    using Sitecore.PriveVo.WebServices.Logging;
    using Sitecore.Resources;
    using Sitecore.Security.Accounts;
    using Sitecore.SecurityModel;
    using Sitecore.Shell.Framework;
    using Sitecore.Web;

    using ConfigHandler = Sitecore.PriveVo.Configuration.WebConfigHandler;
    using SilverHandler = Sitecore.PriveVo.WebServices.Configuration.SilverlightConfigHandler;

    /// <summary>
    /// ItemHelper
    /// </summary>
    public class ItemHelper
    {
        #region Public Methods
        /// <summary>
        /// Determines whether [is root item]
        /// </summary>
        public static bool IsRootItem(Item item, string rootPath)
        {
            // A null or empty root path gives false before item is touched, so item only has to be
            // non-null when a path is supplied.
            if (string.IsNullOrEmpty(rootPath))
            {
                return false;
            }

            // Exactly one trailing slash is removed so that "/sitecore/content/" compares equal to
            // the FullPath "/sitecore/content", which has no trailing slash. Both sides are
            // lowercased, so the match ignores case.
            rootPath = rootPath.EndsWith("/") ? rootPath.Remove(rootPath.Length - 1, 1) : rootPath;

            return item.Paths.FullPath.ToLower() == rootPath.ToLower();
        }

        /// <summary>
        /// Converts a Sitecore Date string to a DateTime type
        /// </summary>
        public static DateTime GetDate(Item item, string attName, out bool ok)
        {
            // DateTime.Now is the value returned whenever the field is missing, empty or cannot be
            // parsed, and ok tells the caller whether a real parse took place.
            var date = DateTime.Now;

            // The Fields indexer yields null for a name the item does not have, and an empty value
            // is treated the same as a missing field.
            if (item.Fields[attName] != null && !string.IsNullOrEmpty(item.Fields[attName].Value))
            {
                try
                {
                    try
                    {
                        // The normal path: Sitecore's own date parser with the invariant culture.
                        // This is the only branch that sets ok to true.
                        date = DateUtil.ParseDateTime(item.Fields[attName].Value, DateTime.Now, CultureInfo.InvariantCulture);
                        ok = true;
                    }
                    catch (Exception)
                    {
                        // Fallback for values the Sitecore parser rejects: the first eight
                        // characters, read as yyyyMMdd, become "yyyy MM dd" (the first Insert puts
                        // a space after the year, the second after the month) for DateTime.Parse.
                        // ok stays false even when this succeeds, and a value shorter than eight
                        // characters throws here and ends in the outer catch.
                        var convertedDate = item.Fields[attName].Value.Substring(0, 8).Insert(4, " ").Insert(7, " ");
                        date = DateTime.Parse(convertedDate);
                        ok = false;
                    }
                }
                catch
                {
                    // Any failure of the fallback parse also resets the result to the current
                    // time.
                    date = DateTime.Now;
                    ok = false;
                }
            }
            else
            {
                ok = false;
            }

            return date;
        }

        /// <summary>
        /// Gets the item by language from core database
        /// </summary>
        public static Item GetItemFromCore(string itemPath, Language language)
        {
            // GetExistingLanguageVersion takes the flag by ref. Its new value is not read after
            // the call.
            bool langOk = true;

            // The core database name comes from the Silverlight settings, not from the content
            // database setting that the other helpers use.
            var dbCore = Factory.GetDatabase(SilverHandler.CommonSettings.CoreDatabase);
            var item = dbCore.GetItem(itemPath, language);
            if (item == null)
            {
                return null;
            }

            // The result may be a version in another language or null, depending on what
            // SitecoreHelper.GetExistingLanguageVersion finds.
            return SitecoreHelper.GetExistingLanguageVersion(item, language, ref langOk);
        }

        /// <summary>
        /// Adds a new version to an item
        /// </summary>
        public static Item AddVersion(User userItem, Guid itemID, Language language)
        {
            // Versions are created in the content database named by ConfigHandler, not in the core
            // database.
            Database db = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);
            try
            {
                // With security disabled, version creation does not depend on the rights of the
                // current context user.
                using (new SecurityDisabler())
                {
                    // The language switch makes db.GetItem and Versions.AddVersion work on the
                    // target language, so the new version is created in that language.
                    using (new LanguageSwitcher(language))
                    {
                        Item currentItem = db.GetItem(new ID(itemID));
                        if (currentItem == null)
                        {
                            LoggingManager.DesktopLogger.LogMessage("AddVersion currentItem is null", log4net.spi.Level.ERROR);
                            return null;
                        }

                        // The item is put into editing mode around AddVersion, and every early
                        // return below closes this edit first, except the two that return null.
                        currentItem.Editing.BeginEdit();
                        currentItem.Versions.AddVersion();

                        // Right after AddVersion, the latest version in the current language is
                        // the one just created.
                        Item newVersion = currentItem.Versions.GetLatestVersion();
                        if (newVersion == null)
                        {
                            LoggingManager.DesktopLogger.LogMessage("AddVersion newVersion is null", log4net.spi.Level.ERROR);
                            return null;
                        }

                        newVersion.Editing.BeginEdit();

                        // The new version is seeded from a version in some other language:
                        // GetDifferentLanguageVersion returns the last such version it enumerates.
                        // When there is none, the new version keeps its empty values.
                        var copyFromItem = GetDifferentLanguageVersion(currentItem, language);
                        if (copyFromItem == null)
                        {
                            LoggingManager.DesktopLogger.LogMessage("AddVersion copyFromItem is null", log4net.spi.Level.ERROR);
                            newVersion.Editing.EndEdit();
                            currentItem.Editing.EndEdit();
                            return newVersion;
                        }

                        // Shared fields already hold one value for all versions, so only unshared
                        // template fields are copied into the new version.
                        TemplateFieldItem[] itemList = currentItem.Template.Fields;
                        foreach (TemplateFieldItem field in itemList)
                        {
                            if (!field.IsShared)
                            {
                                newVersion.Fields[field.Name].Value = copyFromItem.Fields[field.Name].Value;
                            }
                        }

                        newVersion.Editing.EndEdit();
                        currentItem.Editing.EndEdit();

                        return newVersion;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingManager.DesktopLogger.LogMessage("Add Version", ex, log4net.spi.Level.ERROR);
                return null;
            }
        }

        /// <summary>
        /// Creates a new item version if does not exists
        /// </summary>
        public static Item EnsureItemVersion(string userName, Guid itemID, string language)
        {
            // The user is looked up only to confirm the name exists. The database work below runs
            // with security disabled.
            User user = UserHelper.GetUser(userName);
            if (user == null)
            {
                LoggingManager.DesktopLogger.LogMessage(string.Format("Not existing user: {0}", userName), log4net.spi.Level.ERROR);
                return null;
            }

            Database db = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);
            try
            {
                using (new SecurityDisabler())
                {
                    using (new LanguageSwitcher(language))
                    {
                        var currentItem = db.GetItem(new ID(itemID));
                        if (currentItem == null)
                        {
                            LoggingManager.DesktopLogger.LogMessage("EnsureItemVersion currentItem is null", log4net.spi.Level.ERROR);
                            return null;
                        }

                        // Versions.Count counts versions in the switched language only, so zero
                        // means the item has no version in that language yet.
                        if (currentItem.Versions.Count == 0)
                        {
                            currentItem.Editing.BeginEdit();
                            currentItem.Versions.AddVersion();
                            currentItem.Editing.EndEdit();
                        }

                        // When the item has a non-shared field called "Name", it is filled with
                        // the item name so that the new language version does not start with an
                        // empty name value.
                        var tempItem = currentItem.Versions.GetLatestVersion();
                        if (tempItem.Fields["Name"] != null && !tempItem.Fields["Name"].Shared)
                        {
                            tempItem.Editing.BeginEdit();
                            tempItem.Fields["Name"].Value = tempItem.Name;
                            tempItem.Editing.EndEdit();
                        }

                        return tempItem;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingManager.DesktopLogger.LogMessage("EnsureItemVersion", ex, log4net.spi.Level.ERROR);
                return null;
            }
        }

        /// <summary>
        /// Gets the container root PrintTreeNode
        /// </summary>
        public static PrintTreeNode GetContainerRootNode(User userItem, string contentLanguage, PrintTreeNode rootNode, string path, TreeNodeType type)
        {
            // Security is disabled for the whole method, so the node is built regardless of the
            // user's rights on the core item.
            using (new SecurityDisabler())
            {
                Database db = Factory.GetDatabase(SilverHandler.CommonSettings.CoreDatabase);
                Language language = LanguageHelper.GetLanguage(contentLanguage, false);
                var item = db.GetItem(path, language);
                if (item != null)
                {
                    bool langOk = true;
                    // The node is built only when a usable language version exists; otherwise the
                    // method falls through to return null.
                    var standardValuesItem = SitecoreHelper.GetExistingLanguageVersion(item, language, ref langOk);
                    if (standardValuesItem != null)
                    {
                        // ReadAll loads every field of the version before several fields are read
                        // by name.
                        standardValuesItem.Fields.ReadAll();

                        PrintTreeNode node = new PrintTreeNode { NodeType = type };
                        try
                        {
                            node.ID = standardValuesItem.ID.Guid;
                            node.Name = standardValuesItem.Name;
                            // Missing "title" or "Skin Icon" fields leave the display name empty
                            // or the icon unset instead of failing.
                            node.DisplayName = standardValuesItem.Fields["title"] != null ? standardValuesItem.Fields["title"].Value : string.Empty;
                            if (standardValuesItem.Fields["Skin Icon"] != null)
                            {
                                node.IconPath = standardValuesItem.Fields["Skin Icon"].Value;
                            }

                            // Created and updated dates are read by passing the standard field IDs
                            // as text. langOk is reused only as the out target, and ok is not
                            // checked, so a failed parse gives the current time.
                            node.CreatedDate = GetDate(standardValuesItem, FieldIDs.Created.ToString(), out langOk);
                            node.UpdatedDate = GetDate(standardValuesItem, FieldIDs.Updated.ToString(), out langOk);
                            node.Type = standardValuesItem.Template.DisplayName;
                            node.IsEnabled = true;

                            // Without a root node, the parent ID and parent name are left at their
                            // defaults.
                            if (rootNode != null)
                            {
                                node.ParentID = rootNode.ID;
                                node.ParentName = rootNode.Name;
                            }

                            node.ToolTip = standardValuesItem.Name;

                            // Container roots are presented as read-only and approved: read is
                            // allowed, and create, delete, rename and write are not.
                            node.AllowCreate = false;
                            node.AllowDelete = false;
                            node.AllowRead = true;
                            node.AllowRename = false;
                            node.AllowWrite = false;
                            node.Approved = true;
                        }
                        catch (Exception ex)
                        {
                            LoggingManager.DesktopLogger.LogMessage("GetContainerRootNode", ex, log4net.spi.Level.ERROR);
                        }

                        return node;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Moves the item.
        /// </summary>
        public static string MoveItem(Guid itemID, ItemMovementType movement, string userName, string contentLanguage)
        {
            // The item is resolved inside the content-language switch. An unknown user or a
            // missing item gives a message string, and an empty string from the inner MoveItem
            // means success.
            Database db = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);

            using (new LanguageSwitcher(LanguageHelper.GetLanguage(contentLanguage, false)))
            {
                Item item = db.GetItem(new ID(itemID));

                var userItem = UserHelper.GetUser(userName);
                if ((userItem != null) && (item != null))
                {
                    return ItemHelper.MoveItem(item, movement, userItem);
                }
                else
                {
                    return "User or item not exist!";
                }
            }
        }
        
        /// <summary>
        /// Moves the item and gets its template name.
        /// </summary>
        public static string MoveItem(Guid itemID, ItemMovementType movement, string userName, string contentLanguage, out string templateName)
        {
            Database db = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);

            using (new LanguageSwitcher(LanguageHelper.GetLanguage(contentLanguage, false)))
            {
                Item item = db.GetItem(new ID(itemID));
                // A missing item gives an empty template name and an error message.
                if (item == null)
                {
                    templateName = string.Empty;
                    return "Item does not exist!";
                }

                // The lowercased template name is set before the user is checked, so the caller
                // receives it even when no move takes place.
                templateName = item.TemplateName.ToLower();

                var userItem = UserHelper.GetUser(userName);
                if (userItem != null)
                {
                    return ItemHelper.MoveItem(item, movement, userItem);
                }
            }

            // An unknown user also ends here, with the same empty string that a successful move
            // returns.
            return string.Empty;
        }

        /// <summary>
        /// Moves Item Up.
        /// </summary>
        public static string MoveItem(Item myItem, ItemMovementType movement, User user)
        {
            // The Sorting commands take an array of items, so the single item is wrapped in a
            // one-element array.
            Item[] list = new Item[1];
            list.Initialize();
            list[0] = myItem;
            // The user switch makes the sort command act with this user's rights.
            using (new UserSwitcher(user))
            {
                try
                {
                    myItem.Editing.BeginEdit();
                    // A movement value without a case makes no move and still returns an empty
                    // string.
                    switch (movement)
                    {
                        case ItemMovementType.Up:
                            Sorting.MoveUp(list);
                            break;

                        case ItemMovementType.Down:
                            Sorting.MoveDown(list);
                            break;

                        case ItemMovementType.First:
                            Sorting.MoveFirst(list);
                            break;

                        case ItemMovementType.Last:
                            Sorting.MoveLast(list);
                            break;
                    }

                    myItem.Editing.EndEdit();
                }
                catch (Exception ex)
                {
                    myItem.Editing.EndEdit();
                    return ex.Message;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Creates the folder.
        /// </summary>
        public static string CreateFolder(Guid parentID, string newFolderName, string newFolderDisplayName, string contentLanguage, string userName)
        {
            // The user's existence is checked first, so an unknown user gets a readable message
            // instead of an exception further down.
            if (!UserHelper.UserExist(userName))
            {
                return "User does not exist";
            }

            // The display name is written inside this language switch, so it lands on the new
            // folder's version in the content language.
            using (new LanguageSwitcher(contentLanguage))
            {
                Database db = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);
                Item parentItem = db.GetItem(new ID(parentID));

                var userItem = UserHelper.GetUser(userName);
                // Creating the folder under the user switch applies that user's create rights. A
                // failure, including a missing parent item, is logged and gives an empty string.
                using (new UserSwitcher(userItem))
                {
                    try
                    {
                        parentItem.Editing.BeginEdit();
                        // The new folder takes the parent's own template, and surrounding
                        // whitespace is trimmed from its name.
                        var folder = parentItem.Add(newFolderName.Trim(), parentItem.Template);

                        folder.Editing.BeginEdit();
                        folder.Fields[FieldIDs.DisplayName].Value = newFolderDisplayName;
                        folder.Editing.EndEdit();

                        parentItem.Editing.EndEdit();

                        // On success, the new folder's ID is returned as a plain GUID string.
                        return folder.ID.ToGuid().ToString();
                    }
                    catch (Exception ex)
                    {
                        LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
                        return string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the item's escaped folder path
        /// </summary>
        public static string GetItemEscapedFolderPath(Item item, Item rootItem)
        {
            try
            {
                // The path is built from display names and starts at the item's parent, or at the
                // item itself when it has no parent.
                string path = item.Parent != null ? GetItemLocalizedFullPath(item.Parent) : GetItemLocalizedFullPath(item);

                if (rootItem != null)
                {
                    // The root is cut off at its parent's path, so the root's own display name
                    // stays in the result.
                    string rootPath = rootItem.Parent != null ? GetItemLocalizedFullPath(rootItem.Parent) : GetItemLocalizedFullPath(rootItem);

                    // The check uses Contains, and Remove then cuts rootPath.Length characters
                    // from the front. For example, rootPath "/sitecore/Content" (17 characters)
                    // and parent path "/sitecore/Content/Root/Sub" give "/Root/Sub", which becomes
                    // "Root/Sub" below.
                    if (item.Parent != null && GetItemLocalizedFullPath(item.Parent).ToLower().Contains(rootPath.ToLower()))
                    {
                        path = GetItemLocalizedFullPath(item.Parent).Remove(0, rootPath.Length);
                    }
                }

                // A single leading slash is dropped. Any exception gives an empty string.
                return path.StartsWith("/") ? path.Substring(1) : path;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the child nodes
        /// </summary>
        public static List<PrintTreeNode> GetChildNodes(Guid nodeID, string userName, string contentLanguage, Guid rootID)
        {
            // The result is null only when the node item is not found. Exceptions are logged and
            // return the children gathered so far.
            List<PrintTreeNode> childNodes = new List<PrintTreeNode>();

            User userItem = UserHelper.GetUser(userName);
            using (new UserSwitcher(userItem))
            {
                var db = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);
                try
                {
                    Language language = LanguageHelper.GetLanguage(contentLanguage, false);
                    var item = db.GetItem(new ID(nodeID), language);
                    // The main root only feeds folder paths. When it is null,
                    // InitTreeNodeProperties falls back to the child's display name.
                    var mainRoot = db.GetItem(new ID(rootID), language);
                    if (item == null)
                    {
                        return null;
                    }

                    // Children are listed only when the user can read the parent, and each child
                    // is checked for read access again.
                    if (UserHelper.CanRead(item, userItem) && item.HasChildren)
                    {
                        foreach (Item childItem in item.Children)
                        {
                            if (UserHelper.CanRead(childItem, userItem))
                            {
                                PrintTreeNode childnode = new PrintTreeNode();
                                // All fields are loaded before IsHidden reads the hidden flag and
                                // InitTreeNodeProperties reads the other fields.
                                childItem.Fields.ReadAll();
                                if (!IsHidden(childItem))
                                {
                                    InitTreeNodeProperties(childItem, childnode, mainRoot);

                                    // Snippet items have their descendants loaded recursively
                                    // right away, with the same user, language and root. Other
                                    // items report only HasChildren.
                                    if (childItem.TemplateName == "P_MasterSnippet")
                                    {
                                        childnode.ChildNodes = GetChildNodes(childItem.ID.ToGuid(), userName, contentLanguage, rootID);
                                    }

                                    childNodes.Add(childnode);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LoggingManager.DesktopLogger.LogMessage("GetChildNodes", ex, log4net.spi.Level.ERROR);
                }
            }

            return childNodes;
        }

        /// <summary>
        /// Loads the tree node
        /// </summary>
        public static PrintTreeNode LoadTreeNode(Item sourceItem, User user, int level, Item rootNode, List<ID> parents)
        {
            // A null source item returns this empty node, not null. Unreadable or hidden items
            // return null, so callers skip them.
            PrintTreeNode node = new PrintTreeNode();
            if (sourceItem != null)
            {
                using (new UserSwitcher(user))
                {
                    if (UserHelper.CanRead(sourceItem, user))
                    {
                        sourceItem.Fields.ReadAll();

                        if (IsHidden(sourceItem))
                        {
                            return null;
                        }

                        InitTreeNodeProperties(sourceItem, node, rootNode);
                        if (sourceItem.HasChildren)
                        {
                            // level is the remaining expansion depth. At zero or below, an item
                            // with children is returned unexpanded unless its ID is in parents, so
                            // the ancestor chain of a selected item still opens. parents is only
                            // read once level has reached zero.
                            if (level <= 0 && !parents.Exists(s => s == sourceItem.ID))
                            {
                                return node;
                            }

                            // The level is lowered once per item, before its children recurse. For
                            // example, level 1 expands the source item, and each child then has
                            // level 0 and opens only if it is listed in parents.
                            level--;
                            foreach (Item childItem in sourceItem.Children)
                            {
                                PrintTreeNode childnode = LoadTreeNode(childItem, user, level, rootNode, parents);
                                if (childnode != null)
                                {
                                    node.AddChildNode(childnode);
                                }
                            }
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            return node;
        }

        /// <summary>
        /// Gets the folder path.
        /// </summary>
        public static string GetFolderPath(Item sourceItem, Item selItem)
        {
            // Fallback result: the full display-name path of the selected item.
            string folderPath = GetItemLocalizedFullPath(selItem);
            // When the selected item lies inside the source item's display-name path, the path is
            // made relative to the source's parent instead.
            if (sourceItem != null && GetItemLocalizedFullPath(selItem).ToLower().Contains(GetItemLocalizedFullPath(sourceItem).ToLower()))
            {
                string escapedPath = GetItemEscapedFolderPath(selItem, sourceItem);
                // For the source item itself the escaped path is empty, and "/" plus its display
                // name gives its own name. For example, "/sitecore/Content/Root/A" relative to
                // Root becomes "Root/A".
                if (!string.IsNullOrEmpty(escapedPath) || selItem.ID == sourceItem.ID)
                {
                    folderPath = escapedPath + "/" + selItem.DisplayName;
                }
            }

            return folderPath.StartsWith("/") ? folderPath.Substring(1) : folderPath;
        }

        /// <summary>
        /// Gets the "none" node
        /// </summary>
        public static Item GetNoneItem(User user, Language contentLanguage)
        {
            Database core = Factory.GetDatabase(SilverHandler.CommonSettings.CoreDatabase);

            using (new UserSwitcher(user))
            {
                // The placeholder item lives at the configured empty-selection path in the core
                // database and is read under the given user.
                Item note = core.GetItem(SilverHandler.CommonSettings.EmptySelectionNode, contentLanguage);
                bool isLangOk = true;

                return SitecoreHelper.GetExistingLanguageVersion(note, contentLanguage, ref isLangOk);
            }
        }

        /// <summary>
        /// Inits the none node.
        /// </summary>
        public static PrintTreeNode InitNoneNode(User user, Language contentLanguage)
        {
            try
            {
                // Security is disabled around the lookup. GetNoneItem still applies its own user
                // switch.
                using (new SecurityDisabler())
                {
                    Item item = GetNoneItem(user, contentLanguage);

                    if (item != null)
                    {
                        // The placeholder node uses Guid.Empty as its ID and the NoSelection type,
                        // so clients can tell it apart from real items. It never reports children.
                        var node = new PrintTreeNode
                        {
                            ID = Guid.Empty,
                            Name = item.Name,
                            DisplayName = item.Fields["title"] != null ? item.Fields["title"].Value : string.Empty,
                            NodeType = TreeNodeType.NoSelection,
                            HasChildren = false
                        };

                        if (item.Fields["Skin Icon"] != null)
                        {
                            node.IconPath = item.Fields["Skin Icon"].Value;
                        }

                        return node;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }

            // Null is returned when the placeholder item or its language version is missing, or
            // when an exception is logged.
            return null;
        }

        /// <summary>
        /// Gets the parents.
        /// </summary>
        public static void GetParents(Item item, List<ID> parents, ID rootID)
        {
            // Recursion stops at an item with no parent whose parent ID differs from rootID.
            // Before that, each level adds its parent's ID, nearest ancestor first.
            if (item.Parent == null && item.ParentID != rootID)
            {
                return;
            }

            // For an item two levels below the root, the list becomes its parent's ID and then the
            // root's ID, and the call ends when it reaches the root item.
            parents.Add(item.ParentID);
            GetParents(item.Parent, parents, rootID);
        }

        /// <summary>
        /// Gets the items parent list
        /// </summary>
        public static List<PrintTreeNode> GetItemParentsList(Guid nodeID, string userName)
        {
            try
            {
                // An unknown user, a missing item or one the user cannot read gives an empty list,
                // not null.
                List<PrintTreeNode> parents = new List<PrintTreeNode>();
                User userItem = UserHelper.GetUser(userName);
                if (userItem == null)
                {
                    return parents;
                }

                using (new UserSwitcher(userItem))
                {
                    var db = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);
                    var item = db.GetItem(new ID(nodeID));
                    if (item != null && UserHelper.CanRead(item, userItem))
                    {
                        // Ancestors are collected up to the database root item, as nodes that
                        // carry only an ID and a name.
                        GetParents(item, parents, db.GetRootItem().ID);
                    }

                    return parents;
                }
            }
            catch (Exception e)
            {
                LoggingManager.DesktopLogger.LogMessage("GetItemParentsList exc ", e, log4net.spi.Level.ERROR);
            }

            // This line is reached only after an exception has been logged, so the caller gets a
            // fresh empty list.
            return new List<PrintTreeNode>();
        }

        /// <summary>
        /// Generate a unique item name
        /// </summary>
        public static string GenerateUniqueItemName(string itemName, Item parentItem)
        {
            try
            {
                // The name check ignores case. A taken name gets the first free numeric suffix:
                // when "Page" and "Page_1" both exist, the result is "Page_2".
                if (IsExistingItem(itemName, parentItem))
                {
                    int counter = 0;
                    do
                    {
                        counter++;
                    }
                    while (IsExistingItem(itemName + "_" + counter, parentItem));
                    return itemName + "_" + counter;
                }

                return itemName;
            }
            catch
            {
                // Any failure, such as a null parent, gives an empty string, which callers must
                // not use as a name.
                return string.Empty;
            }
        }

        /// <summary>
        /// Converts a stream into an array of bytes
        /// </summary>
        public static byte[] BufferStream(Stream stream, int initialLength)
        {
            // If we've been passed an unhelpful initial length, just
            // use 8K.
            if (initialLength < 1)
            {
                initialLength = 8192;
            }

            // The stream is read from its current position. read counts the bytes stored so far,
            // and each Read fills only the unused tail of the buffer.
            byte[] buffer = new byte[initialLength];
            int read = 0;

            int chunk;
            while ((chunk = stream.Read(buffer, read, buffer.Length - read)) > 0)
            {
                read += chunk;

                // If we've reached the end of our buffer, check to see if there's
                // any more information
                if (read == buffer.Length)
                {
                    // Probing one extra byte tells a stream that fits the buffer exactly apart
                    // from a longer one. In the exact-fit case the full buffer is returned as it
                    // is, with no trimming copy.
                    int nextByte = stream.ReadByte();

                    // End of stream? If so, we're done
                    if (nextByte == -1)
                    {
                        return buffer;
                    }

                    // Nope. Resize the buffer, put in the byte we've just read,
                    // and continue
                    byte[] newBuffer = new byte[buffer.Length * 2];
                    Array.Copy(buffer, newBuffer, buffer.Length);
                    newBuffer[read] = (byte)nextByte;
                    buffer = newBuffer;
                    read++;
                }
            }

            // Buffer is now too big. Shrink it.
            byte[] data = new byte[read];
            System.Array.Copy(buffer, data, read);
            return data;
        }

        /// <summary>
        /// Gets the icon path
        /// </summary>
        public static string GetIconPath(string icon)
        {
            // External URLs are returned unchanged. Anything else is mapped through the current
            // theme.
            if (WebUtil.IsExternalUrl(icon))
            {
                return icon;
            }

            string iconPath = Themes.MapTheme(icon);
            // The configured web host and the themed path are concatenated with no separator
            // added, so the two values must join into a valid URL on their own.
            return ConfigHandler.CommonSettings.WebHost + iconPath;
        }

        /// <summary>
        /// Gets the icon path
        /// </summary>
        public static string GetIconPath(Item item)
        {
            // A null item, an item without an icon, or an item with the "Folder" or "Media folder"
            // template gets the configured folder icon.
            return item == null || string.IsNullOrEmpty(item.Appearance.Icon) || item.TemplateName == "Folder" || item.TemplateName == "Media folder" ? GetIconPath(SilverHandler.CommonSettings.FolderIcon) : GetIconPath(item.Appearance.Icon);
        }

        /// <summary>
        /// Sets an item field value
        /// </summary>
        public static void SetItemFieldValues(Item item, string fieldName, string fieldValue)
        {
            if (item != null && item.Fields[fieldName] != null)
            {
                // Shared fields hold one value for every version, so a single write is enough.
                // Nothing is written when the item has no version in any language.
                if (item.Fields[fieldName].Shared)
                {
                    if (item.Versions.GetVersions(true).Length != 0)
                    {
                        // When the item has no version in the current language, the write goes
                        // through the latest version of the first version in the all-languages
                        // list, because writing needs an existing version.
                        Item tempItem = item.Versions.Count == 0 ? item.Versions.GetVersions(true)[0].Versions.GetLatestVersion() : item;
                        tempItem.Editing.BeginEdit();
                        tempItem.Fields[fieldName].Value = fieldValue;
                        tempItem.Editing.EndEdit();
                        return;
                    }
                }
                else
                {
                    // For unshared fields, every version that is the latest in its own language
                    // gets the value, so each language is updated once and older versions stay
                    // unchanged.
                    var tempItemArray = item.Versions.GetVersions(true);
                    foreach (Item tempItem in tempItemArray)
                    {
                        if (tempItem.Versions.IsLatestVersion())
                        {
                            tempItem.Editing.BeginEdit();
                            tempItem.Fields[fieldName].Value = fieldValue;
                            tempItem.Editing.EndEdit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes an item from Sitecore
        /// </summary>
        public static void DeleteItem(Item item, User userItem)
        {
            // This overload uses the global recycle bin setting to choose between recycling and
            // permanent deletion.
            DeleteItem(item, userItem, Settings.RecycleBinActive);
        }

        /// <summary>
        /// Deletes an item from Sitecore
        /// </summary>
        public static void DeleteItem(Item item, User userItem, bool recycle)
        {
            // A null item or user is ignored without logging.
            if (item == null || userItem == null)
            {
                return;
            }

            try
            {
                using (new UserSwitcher(userItem))
                {
                    // Without delete rights for the switched user, nothing happens and no message
                    // is written.
                    if (item.Access.CanDelete())
                    {
                        // The audit description is taken before the item is removed and is written
                        // to the log with the action taken.
                        var itemInformation = Sitecore.Diagnostics.AuditFormatter.FormatItem(item);

                        // The item is recycled only when the caller asks for it and the recycle
                        // bin is enabled. Otherwise it is deleted permanently.
                        if (recycle && Settings.RecycleBinActive)
                        {
                            LoggingManager.DesktopLogger.LogMessage(string.Format("Recycle item: {0}", itemInformation), log4net.spi.Level.INFO);
                            item.Recycle();
                        }
                        else
                        {
                            LoggingManager.DesktopLogger.LogMessage(string.Format("Delete item: {0}", itemInformation), log4net.spi.Level.INFO);
                            item.Delete();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }
        }

        /// <summary>
        /// Restores the item
        /// </summary>
        public static void RestoreItem(string itemID, Database database)
        {
            // Restoring works only with the recycle bin enabled, a non-empty ID and a database.
            if (!Settings.RecycleBinActive || string.IsNullOrEmpty(itemID) || database == null)
            {
                return;
            }

            // The database must have an archive named "recyclebin".
            var archive = database.Archives["recyclebin"];
            if (archive == null)
            {
                LoggingManager.DesktopLogger.LogMessage("Recycle Bin Not Found", log4net.spi.Level.ERROR);
                return;
            }

            try
            {
                // An empty archival ID means the item is not in the archive. That case and a
                // failed restore share one log message.
                var archivalId = archive.GetArchivalId(new ID(itemID));
                if (archivalId == Guid.Empty || !archive.RestoreItem(archivalId))
                {
                    LoggingManager.DesktopLogger.LogMessage("Couldn't Restore Item " + itemID, log4net.spi.Level.ERROR);
                    return;
                }

                LoggingManager.DesktopLogger.LogMessage("Restore: archive: recyclebin, id: " + itemID, log4net.spi.Level.ERROR);
            }
            catch (Exception ex)
            {
                LoggingManager.DesktopLogger.LogMessage(string.Format("Restore: failed to restore: {0}, error: {1}", itemID, ex.Message), log4net.spi.Level.ERROR);
            }
        }

        /// <summary>
        /// Gets item from Sitecore
        /// </summary>
        public static Item GetResetPasswordMailSetting(string lang)
        {
            using (new SecurityDisabler())
            {
                // With no language name given, the default language is used.
                Language language = LanguageManager.DefaultLanguage;
                if (!string.IsNullOrEmpty(lang))
                {
                    language = LanguageManager.GetLanguage(lang);
                }

                // When no item is found in that language, the item is read again from the content
                // database in the context language.
                var item = SitecoreHelper.GetItem(SilverHandler.CommonSettings.ResetPasswordMailSetting, language);
                if (item == null)
                {
                    var scDb = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);
                    item = scDb.GetItem(SilverHandler.CommonSettings.ResetPasswordMailSetting);
                }

                return item;
            }
        }

        /// <summary>
        /// Determines if the specified item has a version in a language.
        /// </summary>
        [Obsolete("Use SitecoreHelper.LanguageVersionExist")]
        public static bool LanguageVersionExist(Item item, Language lang)
        {
            if (item == null)
            {
                return false;
            }

            // GetVersions(true) returns versions in all languages, so the check finds a version in
            // the given language whatever the context language is.
            Item[] items = item.Versions.GetVersions(true);

            return items.Any(vi => vi.Language == lang);
        }

        /// <summary>
        /// Determines if the specified item has a version in a language.
        /// </summary>
        [Obsolete("Use SitecoreHelper.LanguageVersionExist")]
        public static bool LanguageVersionExist(Guid itemID, string lang)
        {
            try
            {
                // Exceptions from resolving the language are logged and give false.
                Language language = Sitecore.Data.Managers.LanguageManager.GetLanguage(lang);
                return LanguageVersionExist(itemID, language);
            }
            catch (Exception e)
            {
                LoggingManager.DesktopLogger.LogMessage("LanguageVersionExist", e, log4net.spi.Level.ERROR);
            }

            return false;
        }

        /// <summary>
        /// Determines if the specified item has a version in a language.
        /// </summary>
        [Obsolete("Use SitecoreHelper.LanguageVersionExist")]
        public static bool LanguageVersionExist(Guid itemID, Language language)
        {
            try
            {
                // A null language gives false without touching the database.
                if (language != null)
                {
                    Database db = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);
                    Item item = db.GetItem(new ID(itemID), language);
                    return LanguageVersionExist(item, language);
                }
            }
            catch (Exception e)
            {
                LoggingManager.DesktopLogger.LogMessage("LanguageVersionExist", e, log4net.spi.Level.ERROR);
            }

            return false;
        }

        /// <summary>
        /// Gets the existing item version based on language.If item have version in the given langauge if not try to get an exising 
        /// version on default langauge
        /// </summary>
        [Obsolete("Use SitecoreHelper.GetExistingLanguageVersion")]
        public static Item GetExistingLanguageVersion(Item item, Language lang, ref bool langOk)
        {
            bool found = false;
            Item itemToReturn = null;

            if (item != null)
            {
                // The scan goes over versions in every language.
                Item[] items = item.Versions.GetVersions(true);
                foreach (Item i in items)
                {
                    // On a match, the loop stops and the item passed in is returned as it is, not
                    // the matching version. The last default-language version seen before the
                    // match is discarded.
                    if (i.Language == lang)
                    {
                        found = true;
                        break;
                    }
                    else if (i.Language == Sitecore.Data.Managers.LanguageManager.DefaultLanguage)
                    {
                        itemToReturn = i;
                    }
                }

                if (found)
                {
                    itemToReturn = item;
                }

                // When no version matches, the result is the last default-language version seen,
                // or null. langOk is only ever set to false here, never to true.
                if (!found)
                {
                    langOk = false;
                }
            }

            return itemToReturn;
        }

        /// <summary>
        /// Gets the existing item version based on language.If item have version in the given langauge if not try to get an exising 
        /// version on default langauge
        /// </summary>
        [Obsolete("Use SitecoreHelper.GetExistingLanguageVersion")]
        public static Item GetExistingLanguageVersion(Item item, string lang, ref bool langOk)
        {
            var language =  Sitecore.Data.Managers.LanguageManager.GetLanguage(lang);
            // A language that cannot be resolved clears langOk and falls back to a lookup in the
            // default language.
            if (language != null)
            {
                return SitecoreHelper.GetExistingLanguageVersion(item, language, ref langOk);
            }
            else
            {
                langOk = false;
                return SitecoreHelper.GetExistingLanguageVersion(item, Sitecore.Data.Managers.LanguageManager.DefaultLanguage, ref langOk);
            }
        }

        /// <summary>
        /// Gets a Sitecore item
        /// </summary>
        [Obsolete("Use Sitecore.Helper.GetItem instead")]
        public static Item GetItem(ID itemID, string lang)
        {
            Language language = Sitecore.Data.Managers.LanguageManager.GetLanguage(lang);
            // A language that cannot be resolved gives null.
            if (language != null)
            {
                return SitecoreHelper.GetItem(itemID, language);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets a Sitecore item
        /// </summary>
        [Obsolete("Use Sitecore.Helper.GetItem instead")]
        public static Item GetItem(ID itemID, Language language)
        {
            bool langOk = true;
            Database db = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);
            var item = db.GetItem(itemID, language);
            if (item != null)
            {
                // The item is returned directly when it is already in the requested language and
                // has a version there. Otherwise this class's own GetExistingLanguageVersion
                // chooses the version.
                if (item.Language == language && SitecoreHelper.LanguageVersionExist(item, language))
                {
                    return item;
                }
                else
                {
                    return GetExistingLanguageVersion(item, language, ref langOk);
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets a Sitecore item
        /// </summary>
        [Obsolete("Use Sitecore.Helper.GetItem instead")]
        public static Item GetItem(string itemPath, Language language)
        {
            bool langOk = true;
            Database db = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);
            var item = db.GetItem(itemPath, language);
            if (item == null)
            {
                return null;
            }
            else
            {
                // The path lookup always goes through SitecoreHelper's language fallback when the
                // item exists.
                return SitecoreHelper.GetExistingLanguageVersion(item, language, ref langOk);
            }
        }

        /// <summary>
        /// Adds a new version to an item
        /// </summary>
        [Obsolete]
        public static Item AddVersion(string username, Guid itemID, string lang)
        {
            Language language = Sitecore.Data.Managers.LanguageManager.GetLanguage(lang);
            if (language != null)
            {
                // A language name that cannot be resolved gives null before the user lookup.
                return AddVersion(username, itemID, language);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Adds a new version to an item
        /// </summary>
        [Obsolete]
        public static Item AddVersion(string username, Guid itemID, Language language)
        {
            var user = UserHelper.GetUser(username);

            if (user != null)
            {
                // An unknown user gives null. Otherwise the work is passed to the User-based
                // AddVersion.
                return AddVersion(user, itemID, language);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the container root PrintTreeNode
        /// </summary>
        [Obsolete]
        public static PrintTreeNode GetContainerRootNode(User userItem, PrintTreeNode rootNode, string path, TreeNodeType type)
        {
            // Builds the node in the default content language.
            return GetContainerRootNode(userItem, LanguageManager.DefaultLanguage.Name, rootNode, path, type);
        }

        /// <summary>
        /// Gets the URL from field.
        /// </summary>
        [Obsolete]
        public static string GetUrlFromField(Field field, Language language)
        {
            string url = string.Empty;
            // The field type check ignores case. A droptree field's value is resolved as an item
            // in the content database, and that item's "Url" field is returned.
            if (field.Type.ToLower() == "droptree")
            {
                Database db = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);
                Item item = db.GetItem(field.Value, language);
                if (item != null && item.Fields["Url"] != null)
                {
                    url = item.Fields["Url"].Value;
                }
            }
            else
            {
                // For any other field type, the raw value is the URL.
                url = field.Value;
            }

            return url;
        }

        /// <summary>
        /// Gets the droplink field.
        /// </summary>
        [Obsolete]
        public static string GetDroplinkField(Field field)
        {
            string displayName = string.Empty;
            // A droplink value is resolved to its target item's display name. An unresolved target
            // gives an empty string, and any other field type returns the raw value.
            if (field.Type.ToLower() == "droplink")
            {
                Database db = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);
                var item = db.GetItem(field.Value);
                if (item != null)
                {
                    displayName = item.DisplayName;
                }
            }
            else
            {
                displayName = field.Value;
            }

            return displayName;
        }

        /// <summary>
        /// Creates the folder.
        /// </summary>
        [Obsolete]
        public static string CreateFolder(Guid parentID, string newFolderName, string userName)
        {
            // The folder is created with an empty display name in the default language.
            return ItemHelper.CreateFolder(parentID, newFolderName, string.Empty, LanguageManager.DefaultLanguage.Name, userName);
        }

        /// <summary>
        /// Gets the item path.
        /// </summary>
        [Obsolete]
        public static string GetItemFullPathForSearchQuery(Item item)
        {
            // The loop body always returns on its first pass, so it acts as a check for a parent.
            // The path is built by recursing from the top down.
            while (item.Parent != null)
            {
                // Names containing '-' are wrapped in '#' as Sitecore query syntax requires. For
                // example, /sitecore/content/my-site becomes "/sitecore/content/#my-site#".
                if (item.Name.Contains('-'))
                {
                    return GetItemFullPathForSearchQuery(item.Parent) + string.Format("/#{0}#", item.Name);
                }
                else
                {
                    return GetItemFullPathForSearchQuery(item.Parent) + string.Format("/{0}", item.Name);
                }
            }

            if (!item.Name.Contains('-'))
            {
                return string.Format("/{0}", item.Name);
            }
            else
            {
                return string.Format("/#{0}#", item.Name);
            }
        }

        /// <summary>
        /// Gets the child nodes.
        /// </summary>
        [Obsolete]
        public static List<PrintTreeNode> GetChildNodes(Guid nodeID, string userName, Guid rootID)
        {
            // Loads the child nodes in the default content language.
            return GetChildNodes(nodeID, userName, LanguageManager.DefaultLanguage.Name, rootID);
        }

        /// <summary>
        /// Determines whether [is item exist] [the specified id].
        /// </summary>
        [Obsolete]
        public static bool ItemExist(string id)
        {
            var scDb = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);
            // Existence is checked with security disabled, so the result does not depend on the
            // caller's read rights.
            using (new SecurityDisabler())
            {
                var item = scDb.GetItem(id);
                return item != null;
            }
        }

        /// <summary>
        /// Determines whether [is item exist] [the specified id].
        /// </summary>
        [Obsolete]
        public static bool ItemExist(string id, string lang)
        {
            // An empty language name falls back to the default language.
            if (string.IsNullOrEmpty(lang))
            {
                lang = LanguageManager.DefaultLanguage.Name;
            }

            var scDb = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);
            using (new SecurityDisabler())
            {
                var item = scDb.GetItem(id, LanguageManager.GetLanguage(lang));
                return item != null;
            }
        }

        /// <summary>
        /// Gets item form sitecore.
        /// </summary>
        [Obsolete]
        public static Item GetItemFromSiteCore(Item item, string fieldName)
        {
            Database scDb = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);

            // The field's value is treated as an item ID or path in the content database. A
            // missing field gives null.
            if (item.Fields[fieldName] == null)
            {
                return null;
            }

            return scDb.GetItem(item.Fields[fieldName].Value);
        }

        /// <summary>
        /// Gets item from Sitecore
        /// </summary>
        [Obsolete]
        public static Item GetMailSetting(string lang)
        {
            using (new SecurityDisabler())
            {
                Language language = LanguageManager.DefaultLanguage;
                if (!string.IsNullOrEmpty(lang))
                {
                    language = LanguageManager.GetLanguage(lang);
                }

                // This call resolves to the path overload of the obsolete GetItem here, with a
                // second lookup in the context language when it finds nothing.
                Item item = ItemHelper.GetItem(SilverHandler.CommonSettings.MailSetting, language);
                if (item == null)
                {
                    var scDb = Factory.GetDatabase(ConfigHandler.CommonSettings.Database);
                    item = scDb.GetItem(SilverHandler.CommonSettings.MailSetting);
                }

                return item;
            }
        }

        /// <summary>
        /// Gets the comment mail setting.
        /// </summary>
        [Obsolete]
        public static Item GetCommentMailSetting(string lang)
        {
            // Always returns null and does not read lang.
            return null;
        }

        /// <summary>
        /// Strips HTML 
        /// </summary>
        [Obsolete]
        public static string StripHtml(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }

            // Everything from a '<' to the next '>' is removed, so "<b>Hi</b> there" becomes "Hi
            // there". Entities are left as they are, and a '<' with no closing '>' stays in the
            // text.
            return Regex.Replace(html, "<[^>]*>", string.Empty);
        }

        /// <summary>
        /// Gets the link message.
        /// </summary>
        [Obsolete("Use SitecoreHelper.GetMessage instead")]
        public static string GetLinkMessage(ID id, Language lang)
        {
            // Resolves through the obsolete ID-based GetItem of this class, with its language
            // fallback.
            Item item = GetItem(id, lang);
            return GetLinkMessage(item, lang);
        }

        /// <summary>
        /// Gets the link message.
        /// </summary>
        [Obsolete("Use SitecoreHelper.GetMessage instead")]
        public static string GetLinkMessage(string id, Language lang)
        {
            // Resolves through the path-based GetItem of this class, so the string goes to
            // db.GetItem as a path or ID.
            Item item = GetItem(id, lang);
            return GetLinkMessage(item, lang);
        }

        /// <summary>
        /// Gets the link message.
        /// </summary>
        [Obsolete("Use SitecoreHelper.GetMessage instead")]
        public static string GetLinkMessage(Item item, Language lang)
        {
            string msg = string.Empty;
            if (item != null && item.Fields["Message"] != null)
            {
                // A droplink or droplist "Message" field points to another item whose own
                // "Message" field is read, one level deep. Any other field type gives its value
                // directly.
                if (item.Fields["Message"].Type.ToLower() == "droplink" || item.Fields["Message"].Type.ToLower() == "droplist")
                {
                    Item dropItem = SitecoreHelper.GetLinkedItem(item.Fields["Message"], lang);
                    if (dropItem != null && dropItem.Fields["Message"] != null)
                    {
                        msg = dropItem.Fields["Message"].Value;
                    }
                }
                else
                {
                    msg = item.Fields["Message"].Value;
                }
            }

            return msg;
        }

        /// <summary>
        /// Gets the parents.
        /// </summary>
        public static void GetParents(Item item, List<PrintTreeNode> parents, ID rootID)
        {
            // Same stop rule as the ID-list overload. Each node records the parent's ID, nearest
            // ancestor first.
            if (item.Parent == null && item.ParentID != rootID)
            {
                return;
            }

            PrintTreeNode node = new PrintTreeNode
            {
                ID = item.ParentID.ToGuid()
            };

            // The name is filled only when the parent item can be loaded. Otherwise the node
            // carries just the ID.
            if (item.Parent != null)
            {
                node.Name = item.Parent.Name;
            }

            parents.Add(node);

            GetParents(item.Parent, parents, rootID);
        }

        /// <summary>
        /// Determines if the specified item has hidden attribute.
        /// </summary>
        public static bool IsHidden(Item item)
        {
            // An item counts as hidden only when the standard hidden field is present and holds
            // exactly "1".
            return item.Fields[FieldIDs.Hidden] != null && item.Fields[FieldIDs.Hidden].Value == "1";
        }

        /// <summary>
        /// Determines if the specified item has children.
        /// </summary>
        public static bool HasChildren(Item item)
        {
            // The cheap HasChildren check comes first, and visible children are looked for only
            // when some children exist.
            if (!item.HasChildren)
            {
                return false;
            }

            foreach (Item childItem in item.Children)
            {
                // Each child's fields are loaded before the hidden check. The loop stops at the
                // first visible child, so the result is true only if at least one child is not
                // hidden.
                childItem.Fields.ReadAll();

                if (!IsHidden(childItem))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the different language version.
        /// </summary>
        public static Item GetDifferentLanguageVersion(Item item, Language lang)
        {
            Item differentLangItem = null;
            if (item != null)
            {
                // Versions in all languages except lang are considered, and the loop keeps the
                // last one enumerated. The result is null when the item is null or has no version
                // in another language.
                var allItems = item.Versions.GetVersions(true).Where(vi => vi.Language != lang);
                foreach (Item i in allItems)
                {
                    differentLangItem = i;
                }
            }

            return differentLangItem;
        }

        /// <summary>
        /// Gets the existing item.
        /// </summary>
        private static Item GetExistingItem(string itemName, Item parentItem)
        {
            // Only direct children are compared, by name, ignoring case.
            return parentItem.Children.FirstOrDefault(childItem => childItem.Name.ToLower().Equals(itemName.ToLower()));
        }

        /// <summary>
        /// Determines whether [is existing item] [the specified item name].
        /// </summary>
        /// <param name="itemName">Name of the item.</param>
        /// <param name="item">The parent item.</param>
        private static bool IsExistingItem(string itemName, Item item)
        {
            return GetExistingItem(itemName, item) != null;
        }

        /// <summary>
        /// Inits the tree node properties.
        /// </summary>
        private static void InitTreeNodeProperties(Item childItem, PrintTreeNode childnode, Item rootNode)
        {
            childnode.ID = childItem.ID.Guid;
            childnode.Name = childItem.Name;
            // This is the raw display name field value, which can be empty, unlike
            // Item.DisplayName, which falls back to the item name.
            childnode.DisplayName = childItem.Fields[FieldIDs.DisplayName].Value;
            childnode.IconPath = GetIconPath(childItem);

            // The template name picks the node type: "P_MasterSnippet" gives Snippet, "Folder"
            // gives Folder, and every other template gives Item.
            switch (childItem.TemplateName)
            {
                case "P_MasterSnippet":
                    childnode.NodeType = TreeNodeType.Snippet;
                    break;

                case "Folder":
                    childnode.NodeType = TreeNodeType.Folder;
                    break;

                default:
                    childnode.NodeType = TreeNodeType.Item;
                    break;
            }

            // HasChildren ignores hidden children, so a node whose children are all hidden shows
            // no expander.
            childnode.HasChildren = ItemHelper.HasChildren(childItem);

            // With a root item, the folder path is relative to that root. Without one, it is just
            // the item's display name.
            if (rootNode != null)
            {
                childnode.FolderPath = ItemHelper.GetFolderPath(rootNode, childItem);
            }
            else
            {
                childnode.FolderPath = childItem.DisplayName;
            }

            // The configured no-preview image is used unless the item has a non-empty "Preview
            // Reference" value.
            childnode.PreviewImage = SilverHandler.CommonSettings.NoPreviewImage;
            if (childItem.Fields["Preview Reference"] != null && childItem.Fields["Preview Reference"].Value != string.Empty)
            {
                childnode.PreviewImage = childItem.Fields["Preview Reference"].Value;
            }
        }

        /// <summary>
        /// Gets the item localized full path
        /// </summary>
        private static string GetItemLocalizedFullPath(Item item)
        {
            // Recursion ends at an item without a parent, and each level adds "/" plus its display
            // name. A tree root → Content → Home gives "/<root display name>/Content/Home".
            if (item.Parent == null)
            {
                return "/" + item.DisplayName;
            }

            return GetItemLocalizedFullPath(item.Parent) + "/" + item.DisplayName;
        }
        #endregion
    }
}
