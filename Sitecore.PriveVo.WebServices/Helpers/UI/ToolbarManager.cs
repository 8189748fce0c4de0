/*
 * Builds toolbar and menu trees for the client from menu items in the core database. GetToolBar
 * loads one menu under the requesting user's account. GetToolBars reads a menu root with security
 * disabled and wraps each of its children in a synthetic "Menu" node. Both hand the tree walk to
 * the recursive LoadToolBarChildren, which uses InitToolBarItem for "toolbar menu" items and plain
 * name-only nodes for any other item. Invisible menu items drop out together with their whole
 * subtree.
 */
using System;
using System.Collections.Generic;

using Sitecore.Data.Items;
using Sitecore.Globalization;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.WebServices.Configuration;
using Sitecore.Security.Accounts;
using Sitecore.SecurityModel;

namespace Sitecore.PriveVo.WebServices.Helpers.UI
{
    /// <summary>
    /// The toolbar manager.
    /// </summary>
    public class ToolbarManager
    {
        #region Public methods

        /// <summary>
        /// Gets the tool bar.
        /// </summary>
        /// <param name="siteCoreMenu">The sitecore id of the menu.</param>
        /// <param name="userName">The user name.</param>
        /// <param name="clientLanguage">The client language.</param>
        /// <param name="success">If loading was successful.</param>
        /// <returns>
        /// The get tool bar.
        /// </returns>
        public static PrintToolBarItem GetToolBar(string siteCoreMenu, string userName, string clientLanguage, out bool success)
        {
            // Stays false for an unknown user, a missing menu or any exception, and in each of
            // those cases the method returns null.
            success = false;

            var user = UserHelper.GetUser(userName);
            if (user == null)
            {
                return null;
            }

            Language lang = LanguageHelper.GetLanguage(clientLanguage, true);

			try
            {
                // The menu and its descendants are read while this user is the context user, so
                // that user's item rights apply during the walk.
                using (new UserSwitcher(user))
                {
                    var menuItem = ItemHelper.GetItemFromCore(siteCoreMenu, lang);

                    if (menuItem != null)
                    {
                        var langOk = true;
                        var toolBar = LoadToolBarChildren(menuItem, lang, ref langOk);
                        // success mirrors langOk, which starts true and is handed by reference
                        // through every level of the walk.
                        success = langOk;
                        return toolBar;
                    }
                }
            }
            catch
            {
            }
			
			return null;
        }

        /// <summary>
        /// Gets the tool bars.
        /// </summary>
        /// <param name="menuName">Name of the menu.</param>
        /// <param name="language">The language.</param>
        /// <param name="success">If loading was sucessful.</param>
        /// <returns>
        /// The get tool bars.
        /// </returns>
        public static PrintToolBarItem GetToolBars(string menuName, string language, out bool success)
        {
            // Returned even when the menu is missing or an exception occurs; in those cases it is
            // an empty item and success is false.
            var allBars = new PrintToolBarItem();
            success = false;

            try
            {
                Language lang = Sitecore.Data.Managers.LanguageManager.GetLanguage(language);
                Item menuItem;

                // Only the root lookup runs with security disabled; its children are enumerated
                // afterwards under the current context user.
                using (new SecurityDisabler())
                {
                    menuItem = ItemHelper.GetItemFromCore(menuName, lang);
                }

                if (menuItem != null)
                {
                    allBars.Title = "Menu";
                    allBars.IsEnabled = true;
                    allBars.Command = string.Empty;
                    allBars.ChildItems = new List<PrintToolBarItem>();
                    allBars.ToolTip = "Menu";
                    // Set before the walk so LoadToolBarChildren can carry it by reference. An
                    // exception part way through resets it to false but keeps the children already
                    // added.
                    success = true;

                    foreach (Item child in menuItem.Children)
                    {
                        var toolBarChild = LoadToolBarChildren(child, lang, ref success);

                        if (toolBarChild != null)
                        {
                            allBars.ChildItems.Add(toolBarChild);
                        }
                    }
                }
            }
            catch
            {
                success = false;
            }

            return allBars;
        }

        /// <summary>
        /// Inits the tool bar item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        /// The init tool bar item.
        /// </returns>
        public static PrintToolBarItem InitToolBarItem(Item item)
        {
            // A null result means the item is not shown. It is returned for a null item or when
            // the Visible field is not exactly "1".
            PrintToolBarItem result = null;

            if (item != null)
            {
                item.Fields.ReadAll();

                if (item.Fields["Visible"] != null && item.Fields["Visible"].Value == "1")
                {
                    result = new PrintToolBarItem();

                    if (item.Fields["ToolTip"] != null)
                    {
                        result.ToolTip = item.Fields["ToolTip"].Value;
                    }

                    if (item.Fields["Title"] != null)
                    {
                        result.Title = item.Fields["Title"].Value;
                    }

                    if (item.Fields["Command"] != null)
                    {
                        result.Command = item.Fields["Command"].Value;
                    }

                    // Enabled only when the field exists and equals "1"; an absent field or "0"
                    // disables the item.
                    result.IsEnabled = item.Fields["Enabled"] != null && item.Fields["Enabled"].Value == "1";

                    var skinIcon = string.Empty;

                    if (item.Fields["Skin Icon"] != null)
                    {
                        skinIcon = item.Fields["Skin Icon"].Value;
                    }

                    // Always set, to an empty string when the item has no Skin Icon field.
                    result.SkinIcon = skinIcon;
                }
            }

            return result;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the tool bar children.
        /// </summary>
        /// <param name="myItem">My item.</param>
        /// <param name="lang">The language.</param>
        /// <param name="langOk">Language ok.</param>
        /// <returns>
        /// The load tool bar childern.
        /// </returns>
        private static PrintToolBarItem LoadToolBarChildren(Item myItem, Language lang, ref bool langOk)
        {
            Item newItem;
            PrintToolBarItem printItem;

            // Template names are compared ignoring case, so "Toolbar Menu" matches.
            if (myItem.TemplateName.Equals("toolbar menu", StringComparison.InvariantCultureIgnoreCase))
            {
                // Re-reads the item by ID in the requested language, falling back to the
                // enumerated item when that read returns null.
                newItem = ItemHelper.GetItemFromCore(myItem.ID.ToString(), lang) ?? myItem;
                newItem.Fields.ReadAll();

                // check if visible
                var visible = newItem.Fields["Visible"] != null && newItem.Fields["Visible"].Value == "1";

                // Returning null prunes this item and all its descendants, because the caller adds
                // only non-null children.
                if (!visible)
                {
                    return null;
                }

                printItem = InitToolBarItem(newItem);
            }
            else
            {
                // Items of any other template, such as folders, are always included without a
                // Visible check, titled with their item name and enabled.
                newItem = myItem;
                newItem.Fields.ReadAll();

                printItem = new PrintToolBarItem()
                {
                    Title = newItem.Name,
                    IsEnabled = true
                };
            }

            // ChildItems is created only for items that have children, so leaf items keep whatever
            // ChildItems value a new PrintToolBarItem has.
            if (printItem != null && newItem.Children.Count > 0)
            {
                printItem.ChildItems = new List<PrintToolBarItem>();
                foreach (Item child in newItem.Children)
                {
                    var childItem = LoadToolBarChildren(child, lang, ref langOk);

                    if (childItem != null)
                    {
                        printItem.ChildItems.Add(childItem);
                    }
                }
            }

            return printItem;
        }

        #endregion
    }
}
