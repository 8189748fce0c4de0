/*
 * Builds the desktop home-screen panels for a user from the core database. GetHomePanels runs as
 * the named user, reads the configured home-panels item, and turns each visible child with the
 * panel template into a PrintPanel. Layout fields are parsed leniently, and the panel's children
 * are collected as toolbar items or message items. Language versions come from
 * SitecoreHelper.GetExistingLanguageVersion with fallback allowed. GetToolbarIconPath supplies an
 * icon media ID for toolbar items whose skin icon is empty, and an unknown user yields an empty
 * list.
 */
namespace Sitecore.PriveVo.WebServices.Providers.DesktopProviderUtils
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using Sitecore.Configuration;
	using Sitecore.Data;
	using Sitecore.Data.Fields;
	using Sitecore.Data.Items;
	using Sitecore.PriveVo.WebServices.Configuration;
	using Sitecore.PriveVo.Models.UI;
	using Sitecore.PriveVo.PublishingEngine;
	using Sitecore.PriveVo.WebServices.Helpers;
	using Sitecore.PriveVo.WebServices.Helpers.UI;
	using Sitecore.Security.Accounts;
    using Sitecore.PriveVo.WebServices.Logging;

    /// <summary>
    /// Defines the <see cref="HomePanelsManager" />.
    /// </summary>
    internal class HomePanelsManager
    {
        /// <summary>
        /// The GetToolbarIconPath.
        /// </summary>
        /// <param name="defaultLangVersion">The defaultLangVersion<see cref="Item"/>.</param>
        /// <returns>The <see cref="string"/>.</returns>
        internal static string GetToolbarIconPath(Item defaultLangVersion)
        {
            // The result is empty when the Image field is empty, its media is not found in the
            // core database, or any step throws; errors are logged, not rethrown.
            string newskinIcon = string.Empty;
            try
            {
                Database coreDataBase = Factory.GetDatabase(SilverlightConfigHandler.CommonSettings.CoreDatabase);
                if (defaultLangVersion.Fields["Image"].Value != string.Empty)
                {
                    ImageField imageFld = (ImageField)defaultLangVersion.Fields["Image"];
                    // The media ID is resolved in the core database, and the icon value is that
                    // item's GUID in plain dashed form, without braces.
                    Item mediItem = coreDataBase.GetItem(imageFld.MediaID);
                    if (mediItem != null)
                    {
                        newskinIcon = mediItem.ID.ToGuid().ToString();
                    }
                }
            }
            catch (Exception coreExc)
            {
                LoggingManager.DesktopLogger.LogMessage(coreExc.Message, coreExc, log4net.spi.Level.ERROR); 
            }

            return newskinIcon;
        }

        /// <summary>
        /// The GetHomePanels.
        /// </summary>
        /// <param name="userName">The userName<see cref="string"/>.</param>
        /// <param name="clientLanguage">The clientLanguage<see cref="string"/>.</param>
        /// <returns>The <see cref="List{PrintPanel}"/>.</returns>
        internal static List<PrintPanel> GetHomePanels(string userName, string clientLanguage)
        {
            List<PrintPanel> panelsList = new List<PrintPanel>();
            User appUser = UserHelper.GetUser(userName);
            // Unlike PublishManager, an unknown user name is not replaced by the context user; the
            // caller gets an empty list.
            if (appUser == null)
            {
                return panelsList;
            }

            using (new UserSwitcher(appUser))
            {
                Sitecore.Globalization.Language contentLanguage = LanguageHelper.GetLanguage(clientLanguage, true);
                Database coreDataBase = Factory.GetDatabase(SilverlightConfigHandler.CommonSettings.CoreDatabase);
                Item homePanelsItem = coreDataBase.GetItem(SilverlightConfigHandler.CommonSettings.HomePanels, contentLanguage);
                if (homePanelsItem != null)
                {
                    // Only direct children whose template name is "panel", compared
                    // case-insensitively, become panels; other children are skipped.
                    foreach (Item item in homePanelsItem.Children)
                    {
                        if (item.TemplateName.ToLower() == "panel")
                        {
                            // languageFallback is passed by ref and reused for this panel's
                            // children below, so any value GetExistingLanguageVersion writes for
                            // the panel carries into those calls.
                            bool languageFallback = true;
                            Item contentLanguageVersionItem = SitecoreHelper.GetExistingLanguageVersion(item, contentLanguage, ref languageFallback);

                            if (contentLanguageVersionItem != null)
                            {
                                // Loads all fields of the chosen version before the many field
                                // lookups that follow.
                                contentLanguageVersionItem.Fields.ReadAll();
                                // The panel is shown only when Is Visible is exactly "1"; a
                                // missing field or any other value hides the panel together with
                                // its children.
                                if (contentLanguageVersionItem.Fields["Is Visible"] != null 
                                    && contentLanguageVersionItem.Fields["Is Visible"].Value == "1")
                                {
                                    PrintPanel printPanel = new PrintPanel();
                                    if (contentLanguageVersionItem.Fields["Title"] != null)
                                    {
                                        printPanel.Title = contentLanguageVersionItem.Fields["Title"].Value;
                                    }

                                    if (contentLanguageVersionItem.Fields["Is Horizontal"] != null)
                                    {
                                        printPanel.IsHorizontal = contentLanguageVersionItem.Fields["Is Horizontal"].Value == "1";
                                    }

                                    if (contentLanguageVersionItem.Fields["Panel Type"] != null)
                                    {
                                        printPanel.PanelType = contentLanguageVersionItem.Fields["Panel Type"].Value;
                                    }

                                    // Row defaults to 0, and TryParse also leaves 0 for a
                                    // non-integer value such as "2a".
                                    int row = 0;
                                    if (contentLanguageVersionItem.Fields["Row"] != null && !string.IsNullOrEmpty(contentLanguageVersionItem.Fields["Row"].Value))
                                    {
                                        int.TryParse(contentLanguageVersionItem.Fields["Row"].Value, out row);
                                    }

                                    printPanel.Row = row;
                                    int column = 0;
                                    if (contentLanguageVersionItem.Fields["Column"] != null && !string.IsNullOrEmpty(contentLanguageVersionItem.Fields["Column"].Value))
                                    {
                                        int.TryParse(contentLanguageVersionItem.Fields["Column"].Value, out column);
                                    }

                                    printPanel.Column = column;
                                    double width = 0;
                                    // Width is parsed with the invariant culture first; only if
                                    // that fails are commas turned into dots and the value parsed
                                    // again. "12.5" parses at once to 12.5. "12,5" fails, becomes
                                    // "12.5" and gives 12.5. "1,234.5" fails both times, because
                                    // Float allows no thousands separator, and ends as 0.
                                    if (contentLanguageVersionItem.Fields["Width"] != null 
                                        && !string.IsNullOrEmpty(contentLanguageVersionItem.Fields["Width"].Value) 
                                        && !double.TryParse(contentLanguageVersionItem.Fields["Width"].Value, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out width))
                                    {
                                        double.TryParse(
                                            contentLanguageVersionItem.Fields["Width"].Value.Replace(",", "."),
                                            System.Globalization.NumberStyles.Float,
                                            CultureInfo.InvariantCulture,
                                            out width);
                                    }

                                    printPanel.Width = width;
                                    double height = 0;
                                    // Height uses the same two-step parse as Width, with the same
                                    // result of 0 for a value that cannot be parsed.
                                    if (contentLanguageVersionItem.Fields["Height"] != null
                                        && !string.IsNullOrEmpty(contentLanguageVersionItem.Fields["Height"].Value) 
                                        && !double.TryParse(contentLanguageVersionItem.Fields["Height"].Value, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out height))
                                    {
                                        double.TryParse(contentLanguageVersionItem.Fields["Height"].Value.Replace(",", "."), System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out height);
                                    }

                                    printPanel.Height = height;
                                    if (contentLanguageVersionItem.Fields["Skin Icon"] != null)
                                    {
                                        printPanel.SkinIcon = contentLanguageVersionItem.Fields["Skin Icon"].Value;
                                    }

                                    // The Items list is always created, so a panel with no
                                    // qualifying children still carries an empty list.
                                    printPanel.Items = new List<LocalizationItem>();
                                    foreach (Item panelItem in item.Children)
                                    {
                                        // Children have no template filter here; the switch below
                                        // keeps only "toolbar menu" and "message" templates and
                                        // drops the rest.
                                        Item panelItemContentLanguence = SitecoreHelper.GetExistingLanguageVersion(panelItem, contentLanguage, ref languageFallback);
                                        if (panelItemContentLanguence != null)
                                        {
                                            panelItemContentLanguence.Fields.ReadAll();
                                            LocalizationItem localizationItem = null;
                                            switch (panelItemContentLanguence.TemplateName.ToLower())
                                            {
                                                case "toolbar menu":
                                                    // ToolbarManager builds the item. If it is a
                                                    // PrintToolBarItem with no skin icon, the icon falls
                                                    // back to the Image field's media through
                                                    // GetToolbarIconPath, and an error there is logged
                                                    // while the item is still added.
                                                    localizationItem = ToolbarManager.InitToolBarItem(panelItemContentLanguence);
                                                    try
                                                    {
                                                        if (localizationItem is PrintToolBarItem && 
                                                            string.IsNullOrEmpty((localizationItem as PrintToolBarItem).SkinIcon))
                                                        {
                                                            ((PrintToolBarItem)localizationItem).SkinIcon = GetToolbarIconPath(panelItemContentLanguence);
                                                        }
                                                    }
                                                    catch (Exception exc)
                                                    {
                                                          LoggingManager.DesktopLogger.LogMessage("assign error", exc,
                                                                    log4net.spi.Level.ERROR);

                                                    }    


                                                    break;

                                                case "message":
                                                    // A message is added only when Visible and Enabled
                                                    // are both exactly "1", and its title comes from the
                                                    // Message field.
                                                    if (panelItemContentLanguence.Fields["Visible"] != null 
                                                        && panelItemContentLanguence.Fields["Visible"].Value == "1" 
                                                        && panelItemContentLanguence.Fields["Enabled"] != null &&
                                                        panelItemContentLanguence.Fields["Enabled"].Value == "1")
                                                    {
                                                        localizationItem = new LocalizationItem();
                                                        if (panelItemContentLanguence.Fields["Message"] != null)
                                                        {
                                                            localizationItem.Title = panelItemContentLanguence.Fields["Message"].Value;
                                                        }
                                                    }

                                                    break;
                                            }

                                            // A null value means the child was skipped: its
                                            // template was unknown, the message was hidden, or
                                            // InitToolBarItem returned null.
                                            if (localizationItem != null)
                                            {
                                                printPanel.Items.Add(localizationItem);
                                            }
                                        }
                                    }

                                    // Panels are added in child order; Row and Column are passed
                                    // along as data and are not used for sorting here.
                                    panelsList.Add(printPanel);
                                }
                            }
                        }
                    }
                }
            }

            return panelsList;
        }
    }
}
