/*
 * Performs tree edits for a print editor on items in the configured Sitecore database: creating
 * projects, documents and folders from branches, inserting pages, and deleting, renaming,
 * duplicating, copying and moving items, plus reading the editor settings item. The editing
 * operations resolve the user by name and run under that user through UserSwitcher. They load
 * items in the requested content language and log any exception instead of rethrowing it. Pages
 * are ordered by a "number" field found by GetPageNumberField, and its value is mirrored into the
 * sort order field; GetMinPageNum, Reorder and SetPageNumberAtEnd keep that numbering consecutive
 * after inserts, deletes and moves. New or copied projects, documents and pages get fresh ID
 * Number values from counter items through GetNextID, which locks the counter while it increments
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using Sitecore.Data.Managers;
using Sitecore.Globalization;
using Sitecore.PriveVo.Configuration;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.WebServices.Configuration;
using Sitecore.PriveVo.WebServices.Helpers;
using Sitecore.PriveVo.WebServices.Logging;
using Sitecore.Resources.Media;
using Sitecore.Security.Accounts;
using Sitecore.SecurityModel;

namespace Sitecore.PriveVo.WebServices.Providers.PrintProviderUtils
{
    /// <summary>
    /// ItemManager class
    /// </summary>
    internal class ItemManager
    {
        #region ## Internal Methods ##

        /// <summary>
        /// Create item under the parent
        /// </summary>
        /// <param name="itemID">Item Id</param>
        /// <param name="nodeType">Type of node</param>
        /// <param name="name">branch name</param>
        /// <param name="displayName">Display Name</param>
        /// <param name="userName">User name</param>
        internal static void CreateItem(Guid itemID, TreeNodeType nodeType, string name, string displayName, string userName, string contentLanguage)
        {
            // An unknown user name ends the call silently: nothing is created and nothing is
            // logged.
            var user = UserHelper.GetUser(userName);
            if (user == null)
                return;

            using (new UserSwitcher(user))
            {
                try
                {
                    var language = LanguageHelper.GetLanguage(contentLanguage, false);
                    var database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                    // The parent is loaded in the requested content language, not the context
                    // language.
                    Item parentItem = database.GetItem(new ID(itemID), language);
                    if (parentItem == null)
                        return;

                    // For a project-documents node the folder is not created under the selected
                    // item but under the item ProjectManager.GetBook returns for it; if that is
                    // null nothing is created.
                    if (nodeType == TreeNodeType.ProjectDocuments)
                    {
                        parentItem = ProjectManager.GetBook(parentItem);
                        if (parentItem == null)
                            return;
                    }

                    // Only the four node types handled in GetChildBranch produce a path; any other
                    // type yields an empty string and ends the call here.
                    var branch = GetChildBranch(nodeType);
                    if (string.IsNullOrEmpty(branch))
                        return;
                    var templateItem = database.GetItem(branch);
                    if (templateItem == null)
                        return;

                    // Adding from a BranchId creates the branch's whole subtree under the parent,
                    // not just a single item.
                    var newItem = parentItem.Add(name, new BranchId(templateItem.ID));
                    if (newItem != null)
                    {
                        // Recursive is true so the new item and every descendant created by the
                        // branch get a fresh ID Number; workflow state is left untouched.
                        SetID(newItem, user, false, true);
                        newItem.Editing.BeginEdit();
                        newItem.Fields[FieldIDs.DisplayName].Value = displayName;
                        newItem.Editing.EndEdit();
                    }

                    // A new document is moved to the last position among its siblings, running as
                    // the resolved user.
                    if (newItem != null && newItem.TemplateName == "P_Document")
                        ItemHelper.MoveItem(newItem, ItemMovementType.Last, user);
                }
                catch (Exception ex)
                {
                    // The exception is logged and swallowed, so the caller gets no signal that
                    // creation failed.
                    LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
                }
            }
        }

        /// <summary>
        /// Inserts numberOfPages pages from the pageBranchID branch and numbers them consecutively
        /// from the insert point. Existing pages at or above that point are then renumbered to
        /// follow the new pages. Example: pages 1, 2, 3 and two pages inserted after page 2: the
        /// start is 3, old page 3 is queued, the new pages get 3 and 4, and old page 3 becomes 5.
        /// </summary>
        internal static void CreatePages(Guid parentNode, Guid pageBranchID, Guid aferElementID, int numberOfPages, String userName, string contentLanguage)
        {

            var user = UserHelper.GetUser(userName);
            if (user == null)
                return;
            using (new UserSwitcher(user))
            {
                try
                {
                    var language = LanguageHelper.GetLanguage(contentLanguage, false);
                    var database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                    Item parentItem = database.GetItem(new ID(parentNode), language);
                    if (parentItem == null)
                        return;

                    // Holds the IDs of pages already numbered in this call; all children are
                    // scanned after each Add, so without it a new page would be numbered again.
                    List<ID> unsortedItems = new List<ID>();

                    ID pageNumberField = GetPageNumberField();
                    // Default start is the smallest existing page number, or 1 when the parent has
                    // no numbered children.
                    var pageNum = GetMinPageNum(parentItem);
                    // With an anchor, numbering starts one past the anchor's page number; an
                    // anchor not found among the children, or whose number is unparsable or not
                    // positive, keeps the default start.
                    if (aferElementID != Guid.Empty)
                    {
                        foreach (Item child in parentItem.Children)
                        {
                            if (child.ID.Guid == aferElementID && child.Fields[pageNumberField] != null)
                            {
                                int num;
                                int.TryParse(child.Fields[pageNumberField].Value, out num);

                                if (num > 0)
                                    pageNum = num + 1;
                            }
                        }
                    }

                    // Pages at or beyond the start number are captured before anything is added,
                    // so they can be moved behind the new pages afterwards.
                    List<Item> itemsToReorder = new List<Item>();
                    foreach (Item child in parentItem.Children)
                    {
                        if (child.Fields[pageNumberField] != null)
                        {
                            int num;
                            int.TryParse(child.Fields[pageNumberField].Value, out num);
                            if (num >= pageNum)
                            {
                                itemsToReorder.Add(child);
                            }
                        }
                    }

                    var spreadID = string.Empty;
                    for (int i = 0; i < numberOfPages; i++)
                    {
                        parentItem.Add("Page", new BranchId(new ID(pageBranchID)));

                        // A spread value from the current tick count is generated only once the
                        // parent has more than one child. After the first Add to an empty parent
                        // the count is 1, the value stays empty, and the Spread ID handling below
                        // is skipped.
                        if (parentItem.Children.Count > 1)
                        {
                            spreadID = "SpreadID_" + DateTime.Now.Ticks;
                        }
                        foreach (Item child in parentItem.Children)
                        {
                            // Each child is handled at most once per call; the earlier-numbered
                            // pages are skipped here.
                            if (!unsortedItems.Exists(c => child.ID == c))
                            {
                                // A child counts as newly added only when it has an ID Number
                                // field whose value is still empty; existing pages already carry
                                // an ID and are ignored.
                                if (child.Fields["ID Number"] != null &&
                                    string.IsNullOrEmpty(child.Fields["ID Number"].Value))
                                {
                                    // The ID is written first in its own edit, non-recursively,
                                    // before this edit block sets the ordering fields.
                                    SetID(child, user, false, false);

                                    child.Editing.BeginEdit();

                                    // Sort order mirrors the page number, so both values stay
                                    // equal for new pages.
                                    child.Fields[FieldIDs.Sortorder].Value = pageNum.ToString();

                                    // A Spread ID that holds the "$SpreadID" placeholder receives
                                    // the generated value; any other non-empty value is cleared.
                                    if (!string.IsNullOrEmpty(spreadID) && child.Fields["Spread ID"] != null && !string.IsNullOrEmpty(child.Fields["Spread ID"].Value))
                                    {
                                        var id = child.Fields["Spread ID"].Value.Equals("$SpreadID")
                                                     ? spreadID
                                                     : string.Empty;
                                        child.Fields["Spread ID"].Value = id;
                                    }
                                    if (!pageNumberField.IsNull && child.Fields[pageNumberField] != null)
                                    {
                                        child.Fields[pageNumberField].Value = pageNum.ToString();
                                    }

                                    child.Editing.EndEdit();

                                    //Update the page number
                                    pageNum++;

                                    unsortedItems.Add(child.ID);
                                }
                            }
                        }

                    }
                    // Shifted pages continue from where the new pages stopped, in the order the
                    // children were enumerated when they were captured.
                    foreach (var item in itemsToReorder)
                    {
                        Item itemLatestVersion = null;
                        // Pages with no versions in any language are skipped and do not use up a
                        // number.
                        if (item.Versions.GetVersions(true).Length > 0)
                        {
                            // The item itself is edited when it has versions in the current
                            // language; otherwise the latest version of the first language version
                            // returned is used.
                            itemLatestVersion = item.Versions.Count > 0 ? item : item.Versions.GetVersions(true)[0].Versions.GetLatestVersion();
                            itemLatestVersion.Editing.BeginEdit();
                            itemLatestVersion.Fields[FieldIDs.Sortorder].Value = pageNum.ToString();

                            if (!pageNumberField.IsNull && itemLatestVersion.Fields[pageNumberField] != null)
                            {
                                itemLatestVersion.Fields[pageNumberField].Value = pageNum.ToString();
                            }
                            itemLatestVersion.Editing.EndEdit();

                            //Update the page number
                            pageNum++;
                        }
                    }

                }
                catch (Exception ex)
                {
                    LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
                }
            }
        }
        /// <summary>
        /// Delete Sitecore item
        /// </summary>
        /// <param name="itemID">item ID</param>
        /// <param name="userName">User name</param>
        internal static void DeleteItem(Guid itemID, string userName)
        {
            // Unlike CreateItem, the user lookup sits inside the try, so a failure there is also
            // logged.
            try
            {
                var user = UserHelper.GetUser(userName);
                if (user == null)
                    return;

                using (new UserSwitcher(user))
                {
                    var database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                    var item = database.GetItem(new ID(itemID));
                    // An item without a parent, such as the root, is never deleted.
                    if (item == null || item.Parent == null)
                        return;
                    //check for security to delete the item and all version of the item
                    if (item.Access.CanDelete())
                    {
                        //Delete the preview images
                        DeletePreviewsRecursive(item, user);

                        // For a page, the parent's lowest page number is read before deletion and
                        // Reorder renumbers the remaining pages from it. Example: pages 1, 2, 3
                        // with page 1 deleted: the minimum read first is 1, so the remaining pages
                        // become 1 and 2, not 2 and 3.
                        if (item.TemplateName == "P_Page")
                        {
                            //get parent item
                            Item pr = item.Parent;

                            //Get pageNum before delete
                            var pageNum = GetMinPageNum(pr);
                            ItemHelper.DeleteItem(item, user);

                            //Reorder after delete
                            Reorder(pr, pageNum);

                        }
                        else
                        {
                            // Non-page items are deleted without renumbering; preview images
                            // beneath them were already removed above.
                            ItemHelper.DeleteItem(item, user);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }
        }

        /// <summary>
        /// Rename item
        /// </summary>
        /// <param name="itemID">Item ID</param>
        /// <param name="name">Item Name</param>
        /// <param name="displayName">Item display name</param>
        /// <param name="userName">User name</param>
        internal static void RenameItem(Guid itemID, string name, string displayName, string userName, string contentLanguage)
        {
            try
            {
                // The LanguageSwitcher sets the context language, so GetItem without an explicit
                // language loads that language version; it is disposed when the block ends.
                using (var language = new LanguageSwitcher(LanguageHelper.GetLanguage(contentLanguage, false)))
                {
                    var user = UserHelper.GetUser(userName);
                    if (user == null)
                        return;

                    var database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                    // The item is loaded before the user switch, so this lookup runs under the
                    // current context user, not the named one.
                    var itemToRename = database.GetItem(new ID(itemID));
                    if (itemToRename == null)
                        return;

                    using (new UserSwitcher(user))
                    {
                        //white spaces are trimmed for item names
                        name = name.Trim();
                        itemToRename.Editing.BeginEdit();
                        // A null name throws at Trim; the exception is caught and logged below,
                        // and nothing is renamed.
                        itemToRename.Name = name;
                        itemToRename.Fields[FieldIDs.DisplayName].Value = displayName;
                        itemToRename.Editing.EndEdit();
                        // After the edit is closed, the trimmed name is also written to the item's
                        // "Name" field through ItemHelper.
                        ItemHelper.SetItemFieldValues(itemToRename, "Name", name);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }
        }

        /// <summary>
        /// Duplicate item
        /// </summary>
        /// <param name="itemID">item ID</param>
        /// <param name="name">item name</param>
        /// <param name="displayName">Item display name</param>
        /// <param name="userName">User name</param>
        internal static void DuplicateItem(Guid itemID, string name, string displayName, string userName, string contentLanguage)
        {
            try
            {
                var user = UserHelper.GetUser(userName);
                if (user == null)
                    return;

                var database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                var language = LanguageHelper.GetLanguage(contentLanguage, false);
                // The source is read in the requested language, while Duplicate below runs under
                // the named user.
                var item = database.GetItem(new ID(itemID), language);
                if (item == null)
                    return;

                using (new UserSwitcher(user))
                {
                    // Duplicate creates a sibling of the source under the same parent.
                    var newItem = item.Duplicate(name);
                    if (newItem != null)
                    {
                        // ResetSpreadID acts only on pages, ResetItemRecursive gives the copy and
                        // its subtree fresh IDs and clears workflow state and page previews, and
                        // SetPageNumberAtEnd numbers a duplicated page after all its siblings.
                        ResetSpreadID(newItem, user);
                        ResetItemRecursive(newItem, user, true);
                        SetPageNumberAtEnd(newItem.Parent, newItem);
                        newItem.Editing.BeginEdit();
                        newItem.Fields[FieldIDs.DisplayName].Value = displayName;
                        newItem.Editing.EndEdit();
                    }

                }
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }
        }

        /// <summary>
        /// Copy item
        /// </summary>
        /// <param name="itemID">item ID</param>
        /// <param name="parentID">Parent item ID</param>
        /// <param name="name">item name</param>
        /// <param name="userName">User Name</param>
        internal static void CopyItem(Guid itemID, Guid parentID, string name, string userName, string contentLanguage)
        {
            try
            {
                var user = UserHelper.GetUser(userName);
                if (user == null)
                    return;

                var database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                var language = LanguageHelper.GetLanguage(contentLanguage, false);
                var item = database.GetItem(new ID(itemID), language);
                if (item == null)
                    return;

                var newParent = database.GetItem(new ID(parentID), language);
                if (newParent == null)
                    return;


                // A documents folder is copied into the book returned by ProjectManager.GetBook
                // for the target, not directly under the target; a null book ends the call.
                if (item.TemplateName == "Documents folder")
                {
                    newParent = ProjectManager.GetBook(newParent);
                    if (newParent == null)
                        return;
                }

                using (new UserSwitcher(user))
                {
                    // The copy gets a name made unique against the new parent's children, so it
                    // does not clash with an existing sibling.
                    var copiedItemName = ItemHelper.GenerateUniqueItemName(name, newParent);
                    var copiedItem = item.CopyTo(newParent, copiedItemName);

                    if (copiedItem != null)
                    {
                        ResetSpreadID(copiedItem, user);
                        ResetItemRecursive(copiedItem, user, true);
                        // Only a copied page gets a new page number, one past the highest among
                        // the target's other children; other item types keep their ordering
                        // fields.
                        SetPageNumberAtEnd(newParent, copiedItem);
                    }

                }
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }
        }

        /// <summary>
        /// Cut item.
        /// </summary>
        /// <param name="itemID">Selected item ID</param>
        /// <param name="parentID">Where to paste item ID</param>
        internal static void CutItem(Guid itemID, Guid parentID, string contentLanguage, string userName)
        {
            try
            {
                var user = UserHelper.GetUser(userName);
                if (user == null)
                    return;

                var database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                var language = LanguageHelper.GetLanguage(contentLanguage, false);
                var item = database.GetItem(new ID(itemID), language);
                if (item == null)
                    return;

                // The old parent is captured before the move so its remaining pages can be
                // renumbered afterwards.
                var parent = item.Parent;
                var newParent = database.GetItem(new ID(parentID), language);
                if (newParent == null)
                    return;


                if (item.TemplateName == "Documents folder")
                {
                    newParent = ProjectManager.GetBook(newParent);
                    if (newParent == null)
                        return;
                }

                using (new UserSwitcher(user))
                {
                    // The unique name is computed against the target's children before the move.
                    // If it differs from the current name, RenameItem loads the item again by ID
                    // and renames it under the user, keeping its display name.
                    var copiedItemName = ItemHelper.GenerateUniqueItemName(item.Name, newParent);
                    item.MoveTo(newParent);

                    if (item.Name != copiedItemName)
                    {
                        RenameItem(itemID, copiedItemName, item.DisplayName, userName, contentLanguage);
                    }

                    // A moved page is numbered after the target's other pages; the old parent is
                    // then renumbered from its lowest remaining page number, closing the gap the
                    // page left.
                    SetPageNumberAtEnd(newParent, item);

                    if (item.TemplateName == "P_Page")
                    {

                        ResetSpreadID(item, user);
                        ResetChildItemsOrder(parent);

                    }

                }
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }
        }

        /// <summary>
        /// Get PrintEditor settings from Sitecore
        /// </summary>
        /// <returns>Print Editor Settings</returns>
        internal static Dictionary<string, string> GetPrintEditorSettings()
        {
            // Returns null, not an empty dictionary, when the settings item is missing. Each key
            // appears only when the item has that field, and values are the raw field strings with
            // no conversion.
            var database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
            var item = database.GetItem(SilverlightConfigHandler.CommonSettings.PrintEditorSettings);
            Dictionary<string, string> printeditorsettings = null;

            if (item != null)
            {
                printeditorsettings = new Dictionary<string, string>();
                if (item.Fields["Snap"] != null)
                {
                    printeditorsettings["Snap"] = item.Fields["Snap"].Value;
                }
                if (item.Fields["Show Guides"] != null)
                {
                    printeditorsettings["Show Guides"] = item.Fields["Show Guides"].Value;
                }
                if (item.Fields["Show Gridlines"] != null)
                {
                    printeditorsettings["Show Gridlines"] = item.Fields["Show Gridlines"].Value;
                }
                if (item.Fields["Show Margins"] != null)
                {
                    printeditorsettings["Show Margins"] = item.Fields["Show Margins"].Value;
                }
                if (item.Fields["Restrict Min Height"] != null)
                {
                    printeditorsettings["Restrict Min Height"] = item.Fields["Restrict Min Height"].Value;
                }
                if (item.Fields["Restrict Max Height"] != null)
                {
                    printeditorsettings["Restrict Max Height"] = item.Fields["Restrict Max Height"].Value;
                }

                if (item.Fields["Restrict Min Width"] != null)
                {
                    printeditorsettings["Restrict Min Width"] = item.Fields["Restrict Min Width"].Value;
                }
                if (item.Fields["Restrict Max Width"] != null)
                {
                    printeditorsettings["Restrict Max Width"] = item.Fields["Restrict Max Width"].Value;
                }

                if (item.Fields["Min Height Scale Factor"] != null)
                {
                    printeditorsettings["Min Height Scale Factor"] = item.Fields["Min Height Scale Factor"].Value;
                }
                if (item.Fields["Min Height Value"] != null)
                {
                    printeditorsettings["Min Height Value"] = item.Fields["Min Height Value"].Value;
                }

                if (item.Fields["Max Height Scale Factor"] != null)
                {
                    printeditorsettings["Max Height Scale Factor"] = item.Fields["Max Height Scale Factor"].Value;
                }
                if (item.Fields["Max Height Value"] != null)
                {
                    printeditorsettings["Max Height Value"] = item.Fields["Max Height Value"].Value;
                }

                if (item.Fields["Min Width Scale Factor"] != null)
                {
                    printeditorsettings["Min Width Scale Factor"] = item.Fields["Min Width Scale Factor"].Value;
                }
                if (item.Fields["Min Width Value"] != null)
                {
                    printeditorsettings["Min Width Value"] = item.Fields["Min Width Value"].Value;
                }

                if (item.Fields["Max Width Scale Factor"] != null)
                {
                    printeditorsettings["Max Width Scale Factor"] = item.Fields["Max Width Scale Factor"].Value;
                }
                if (item.Fields["Max Width Value"] != null)
                {
                    printeditorsettings["Max Width Value"] = item.Fields["Max Width Value"].Value;
                }

                if (item.Fields["Max Image Scale Factor"] != null)
                {
                    printeditorsettings["Max Image Scale Factor"] = item.Fields["Max Image Scale Factor"].Value;
                }

                if (item.Fields["Min Image Scale Factor"] != null)
                {
                    printeditorsettings["Min Image Scale Factor"] = item.Fields["Min Image Scale Factor"].Value;
                }
            }
            return printeditorsettings;
        }

        /// <summary>
        /// Get page number field
        /// </summary>
        /// <returns></returns>
        internal static ID GetPageNumberField()
        {
            var database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
            // The number field is found under the P_Page template's attributes as the child named
            // "number", compared case-insensitively. ID.Null is returned when there is no such
            // child, and callers then rely on their own null-field checks.
            var pageTemplate = database.GetItem(WebConfigHandler.PriveVoEngineSettings.EngineTemplates + "P_Page/attributes");
            foreach (Item i in pageTemplate.Children)
            {
                if (i.Name.ToLower() == "number")
                {
                    return i.ID;
                }
            }
            return ID.Null;

        }

        /// <summary>
        /// Re-order items after delete or ungroup
        /// </summary>
        /// <param name="parentItem"></param>
        /// <param name="minNum"></param>
        internal static void Reorder(Item parentItem, int minNum)
        {
            // Assigns consecutive numbers from minNum to each child that has at least one version
            // and both the number and sort order fields, in child enumeration order. Example:
            // minNum 4 and three such pages give 4, 5 and 6; other children keep their values and
            // use up no number.
            ID pageNumberField = GetPageNumberField();
            foreach (Item child in parentItem.Children)
            {
                if (child.Versions.GetVersions(true).Length > 0)
                {
                    if (child.Fields[pageNumberField] != null && child.Fields[FieldIDs.Sortorder] != null)
                    {
                        var itemLatestVersion = child.Versions.Count > 0 ? child : child.Versions.GetVersions(true)[0].Versions.GetLatestVersion();
                        itemLatestVersion.Editing.BeginEdit();
                        // The chained assignment writes the same string to both the sort order and
                        // the page number.
                        itemLatestVersion.Fields[FieldIDs.Sortorder].Value = itemLatestVersion.Fields[pageNumberField].Value = minNum.ToString();
                        itemLatestVersion.Editing.EndEdit();

                        //Update the page number
                        minNum++;
                    }
                }
            }
        }

        /// <summary>
        /// Reorder child items if page number in Sitecore was changed.
        /// </summary>
        /// <param name="parentItem">Parent item</param>
        internal static void ResetChildItemsOrder(Item parentItem)
        {
            // A null parent, such as the parent of a root item, is ignored.
            if (parentItem == null)
                return;
            //Get pageNum before delete
            var pageNum = GetMinPageNum(parentItem);

            //Reorder after delete
            Reorder(parentItem, pageNum);

        }

        #endregion ## Internal Methods ##

        #region ## Private Methods ##

        /// <summary>
        /// Deletes the previews recursive.
        /// </summary>
        /// <param name="sitecoreItem">The sitecore item.</param>
        /// <param name="userItem">The user item.</param>
        private static void DeletePreviewsRecursive(Item sitecoreItem, User userItem)
        {
            // Preview images are deleted only for pages. The listed container templates are
            // descended into, and any other template stops the recursion, so pages below such an
            // item keep their previews.
            switch (sitecoreItem.TemplateName)
            {
                case "P_Page":
                    {
                        if (sitecoreItem.Access.CanDelete())
                        {
                            // Versions in all languages are scanned, so each language's preview
                            // image is deleted.
                            Item[] allVersionItems = sitecoreItem.Versions.GetVersions(true);
                            foreach (Item item in allVersionItems)
                            {
                                item.Fields.ReadAll();
                                if (item.Fields["Preview Image"] != null && !string.IsNullOrEmpty(item.Fields["Preview Image"].Value))
                                {
                                    // The image field resolves to the referenced media item, which
                                    // is deleted as the passed user; an empty field or a missing
                                    // media item is skipped.
                                    Item imageItem = ((ImageField)(item.Fields["Preview Image"])).MediaItem;
                                    if (imageItem != null)
                                    {
                                        ItemHelper.DeleteItem(imageItem, userItem);
                                    }
                                }
                            }
                        }
                    }
                    break;

                case "Node":
                case "Folder":
                case "Books folder":
                case "P_Project":
                case "P_Document":
                case "Projects folder":
                case "Documents folder":
                case "Pages folder":

                    foreach (Item childItem in sitecoreItem.Children)
                    {
                        DeletePreviewsRecursive(childItem, userItem);
                    }

                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Gets the child branch.
        /// </summary>
        /// <param name="nodeType">Type of the node.</param>
        /// <returns></returns>
        private static string GetChildBranch(TreeNodeType nodeType)
        {
            // Any node type not listed returns an empty string, which CreateItem treats as a
            // reason to stop.
            var branch = string.Empty;
            switch (nodeType)
            {
                case TreeNodeType.Project:
                    branch = SilverlightConfigHandler.PrintSettings.ProjectBranch;
                    break;
                case TreeNodeType.Document:
                    branch = SilverlightConfigHandler.PrintSettings.DocumentBranch;
                    break;
                case TreeNodeType.ProjectDocuments:
                    // Folder branches are built by appending the template name to the configured
                    // folder-templates path.
                    branch = SilverlightConfigHandler.PrintSettings.FolderTemplates + "Documents folder";
                    break;
                case TreeNodeType.Pages:
                    branch = SilverlightConfigHandler.PrintSettings.FolderTemplates + "Pages folder";
                    break;
            }
            return branch;
        }

        /// <summary>
        /// Gets the next id.
        /// </summary>
        /// <param name="templateName">Name of the template.</param>
        /// <returns></returns>
        private static string GetNextID(string templateName)
        {
            // Runs with security disabled, so any user can read and advance the shared counter.
            // Returns an empty string when there is no counter item, no ID Number field, the lock
            // cannot be taken, or an error occurs.
            var nextID = string.Empty;
            using (new SecurityDisabler())
            {
                try
                {
                    var idSettings = GetIDSetting(templateName);
                    if (idSettings != null && idSettings.Versions.GetVersions(true).Length > 0)
                    {
                        var idSettingsLatestVersion = idSettings.Versions.Count > 0 ? idSettings : idSettings.Versions.GetVersions(true)[0].Versions.GetLatestVersion();
                        // If the counter cannot be locked, no ID is issued and an empty string is
                        // returned.
                        if (idSettingsLatestVersion.Fields["ID Number"] != null && idSettingsLatestVersion.Locking.Lock())
                        {
                            try
                            {
                                var idNumber = idSettingsLatestVersion.Fields["ID Number"].Value;
                                var prefix = string.Empty;
                                if (idSettingsLatestVersion.Fields["Prefix"] != null)
                                {
                                    prefix = idSettingsLatestVersion.Fields["Prefix"].Value;
                                }
                                int currentNum;
                                if (!string.IsNullOrEmpty(idNumber))
                                {
                                    // The stored value is the prefix followed by the number, so
                                    // the prefix is stripped by length and the rest parsed.
                                    // Example: prefix "AB" and stored "AB00041" give 41, then 42
                                    // and "AB00042". A value that does not fit this form makes
                                    // int.Parse throw; the exception is logged and an empty ID is
                                    // returned.
                                    var num = idNumber.Substring(prefix.Length);
                                    currentNum = int.Parse(num);
                                    currentNum++;
                                }
                                else
                                {
                                    // An empty counter starts the sequence at 1, giving the prefix
                                    // followed by "00001".
                                    currentNum = 1;
                                }

                                // PadLeft only pads, so numbers above 99999 produce more than five
                                // digits.
                                nextID = prefix + currentNum.ToString().PadLeft(5, '0');

                                idSettingsLatestVersion.Editing.BeginEdit();
                                // The full new ID is stored back, so the next call continues from
                                // it.
                                idSettingsLatestVersion.Fields["ID Number"].Value = nextID;
                                idSettingsLatestVersion.Editing.EndEdit();

                            }
                            catch (Exception ex)
                            {
                                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
                            }
                            finally
                            {
                                // The lock is released in finally, so a parse or save failure does
                                // not leave the counter locked.
                                idSettingsLatestVersion.Locking.Unlock();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
                }
                return nextID;
            }
        }

        /// <summary>
        /// Gets the id setting.
        /// </summary>
        /// <param name="templateName">Name of the template.</param>
        /// <returns></returns>
        private static Item GetIDSetting(string templateName)
        {
            var name = string.Empty;

            // Only project, document and page templates map to a counter item; any other template
            // returns null, and GetNextID then returns an empty ID.
            switch (templateName)
            {
                case "P_Project":
                    name = "Project ID";
                    break;
                case "P_Document":
                    name = "Document ID";
                    break;
                case "P_Page":
                    name = "Page ID";
                    break;
            }
            if (string.IsNullOrEmpty(name))
                return null;

            var database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
            var idSettingItem = database.GetItem(SilverlightConfigHandler.PrintSettings.IDSettings + name);
            return idSettingItem;
        }

        /// <summary>
        /// Walks a copied subtree, giving projects, documents and pages fresh IDs and clearing
        /// their workflow state. Pages are treated as leaves: the walk stops at a page and, when
        /// clearPreview is set, empties its Preview Image field; folders and other templates are
        /// only traversed.
        /// </summary>
        private static void ResetItemRecursive(Item item, User user, bool clearPreview)
        {
            switch (item.TemplateName)
            {
                case "P_Project":
                case "P_Document":
                case "P_Page":
                    SetID(item, user, true, false);
                    break;
            }
            if (item.TemplateName == "P_Page")
            {
                if (clearPreview)
                    ItemHelper.SetItemFieldValues(item, "Preview Image", string.Empty);

                return;
            }

            foreach (Item child in item.Children)
            {
                ResetItemRecursive(child, user, clearPreview);
            }
        }

        /// <summary>
        /// Writes a fresh ID Number to the chosen version when it has that field, optionally clears
        /// the workflow state, and optionally recurses into every child. Errors for this item are
        /// logged before recursion, so the children are still processed.
        /// </summary>
        private static void SetID(Item item, User user, bool resetWorkflow, bool recursive)
        {
            try
            {
                using (new UserSwitcher(user))
                {
                    // An item with no versions in any language gets no ID, but its children are
                    // still visited when recursive is set.
                    if (item.Versions.GetVersions(true).Length == 0)
                        return;

                    var itemLatestVersion = item.Versions.Count > 0 ? item : item.Versions.GetVersions(true)[0].Versions.GetLatestVersion();
                    itemLatestVersion.Fields.ReadAll();

                    itemLatestVersion.Editing.BeginEdit();

                    if (itemLatestVersion.Fields["ID Number"] != null)
                    {
                        // The next ID is drawn while this item is in edit mode; an empty result
                        // leaves the ID Number empty.
                        var nextID = GetNextID(itemLatestVersion.TemplateName);
                        itemLatestVersion.Fields["ID Number"].Value = nextID;
                    }

                    itemLatestVersion.Editing.EndEdit();

                    // The workflow state is cleared on the item as loaded, not on the version
                    // chosen above, using the field's name.
                    if (resetWorkflow && item.Fields[FieldIDs.WorkflowState] != null)
                    {
                        ItemHelper.SetItemFieldValues(item, item.Fields[FieldIDs.WorkflowState].Name, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }

            if (recursive)
            {
                foreach (Item child in item.Children)
                {
                    SetID(child, user, resetWorkflow, true);
                }
            }
        }

        /// <summary>
        /// Clears the Spread ID of a page as the given user; other templates are left unchanged,
        /// and errors are logged, not thrown.
        /// </summary>
        private static void ResetSpreadID(Item copyItem, User user)
        {
            try
            {
                if (copyItem.TemplateName == "P_Page")
                {
                    using (new UserSwitcher(user))
                    {
                        ItemHelper.SetItemFieldValues(copyItem, "Spread ID", string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }
            
        }

        /// <summary>
        /// Gives a page a number one past the highest among its other siblings and writes it to
        /// both the number and sort order fields; non-pages and items without versions are left
        /// alone. Example: sibling numbers 1, 2, 5 give 6; a parent with no other numbered children
        /// gives 1.
        /// </summary>
        private static void SetPageNumberAtEnd(Item parentItem, Item item)
        {
            if (item.TemplateName != "P_Page" || item.Versions.GetVersions(true).Length == 0)
                return;
            var pageNumberField = GetPageNumberField();
            var maxPage = 0;
            foreach (Item child in parentItem.Children)
            {
                // The item itself is skipped so its old number does not count toward the maximum.
                if (child.ID == item.ID) continue;
                if (child.Fields[pageNumberField] != null)
                {
                    int num;
                    int.TryParse(child.Fields[pageNumberField].Value, out num);

                    if (num > maxPage)
                        maxPage = num;
                }
            }

            if (item.Fields[pageNumberField] != null && item.Fields[FieldIDs.Sortorder] != null)
            {
                var itemLatestVersion = item.Versions.Count > 0 ? item : item.Versions.GetVersions(true)[0].Versions.GetLatestVersion();
                itemLatestVersion.Editing.BeginEdit();
                itemLatestVersion.Fields[FieldIDs.Sortorder].Value = itemLatestVersion.Fields[pageNumberField].Value = (maxPage + 1).ToString();
                itemLatestVersion.Editing.EndEdit();
            }
        }

        /// <summary>
        /// Returns the lowest page number among children that have the number field; unparsable
        /// values read as 0. Example: children numbered 3 and 2 give 2, and a parent with no
        /// numbered children gives 1.
        /// </summary>
        private static int GetMinPageNum(Item parentItem)
        {
            ID pageNumberField = GetPageNumberField();

            int minPage = 0;

            foreach (Item child in parentItem.Children)
            {
                if (child.Fields[pageNumberField] != null)
                {
                    int num;
                    int.TryParse(child.Fields[pageNumberField].Value, out num);

                    if (minPage == 0 || minPage > num)
                        minPage = num;
                }
            }

            if (minPage == 0)
                minPage = 1;

            return minPage;
        }

        #endregion ## Private Methods ##

    }
}
