/*
 * Builds the list of metadata entries for a content item while running as the given user. GetMeta
 * resolves the client and content languages, collects field names by template plus those from the
 * print settings, and asks MetaHelper for the base list. It then inserts a read-only Name entry
 * and, for P_Project and P_Document items, adds selection fields and a master reference field at
 * fixed positions. Those positions assume the earlier entries are already present, so the steps
 * must run in this order. Each helper catches and logs its own exceptions and returns null or
 * leaves the list unchanged, so one failing step drops only its own entry.
 */
namespace Sitecore.PriveVo.WebServices.Providers.PrintProviderUtils
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Sitecore.Data.Items;
    using Sitecore.Diagnostics;
    using Sitecore.Globalization;
    using Sitecore.PriveVo.Models;
    using Sitecore.PriveVo.Models.Enums;
    using Sitecore.PriveVo.Models.Meta;
    using Sitecore.PriveVo.PublishingEngine;
    using Sitecore.PriveVo.WebServices.Configuration;
    using Sitecore.PriveVo.WebServices.Helpers;
    using Sitecore.PriveVo.WebServices.Logging;
    using Sitecore.Security.Accounts;

    using log4net.spi;

    /// <summary>
    /// Holds only static methods and keeps no state between calls.
    /// </summary>
    internal class MetaManager
    {
        /// <summary>
        /// The get meta.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        /// <param name="clientLanguage">
        /// The client language.
        /// </param>
        /// <param name="contentLanguage">
        /// The content language.
        /// </param>
        /// <param name="editWorkflow">
        /// The edit workflow.
        /// </param>
        /// <returns>
        /// The System.Collections.Generic.List`1[T -&gt; Sitecore.PriveVo.Models.Meta.MetaItem].
        /// </returns>
        internal static List<MetaItem> GetMeta(Item item, User user, string clientLanguage, string contentLanguage, bool editWorkflow)
        {
            // Check if the item returned from the call is null. Return null if it is. There would not be a resultItem in this case so the resulting record set would also be null.
            // If the item is NOT null then convert the item to the correct type and put the resulting print item model object into the record set and return it
            if (item == null)
            {
                // A null item yields null, not an empty list, so callers must check for null.
                return null;
            }

            // Starting with an empty list means an exception before GetMetaItems returns an empty
            // list; an exception after it returns whatever entries were added so far.
            List<MetaItem> MetaItems = new List<MetaItem>();

            // The using block switches the context user for the field reads and restores the
            // previous user on dispose, even when an exception is caught below.
            using (UserSwitcher userSwitcher = new UserSwitcher(user))
            {
                try
                {
                    var clientLang = LanguageHelper.GetLanguage(clientLanguage, true);
                    var contentLang = LanguageHelper.GetLanguage(contentLanguage, false);

                    // ReadAll loads every template field into the collection, including fields
                    // with no value, so the lookups by name below can find them.
                    item.Fields.ReadAll();

                    // Each key is a field name and each flag is passed on to MetaHelper; for a
                    // P_Document the order is ID Number, PageWidth, PageHeight, then the
                    // configured fields, all of which get true.
                    var metaFields = new List<KeyValuePair<string, bool>>();

                    if (item.TemplateName == "P_Project" || item.TemplateName == "P_Document" || item.TemplateName == "P_Page")
                    {
                        metaFields.Add(new KeyValuePair<string, bool>("ID Number", false));
                    }

                    if (item.TemplateName == "P_Document")
                    {
                        metaFields.Add(new KeyValuePair<string, bool>("PageWidth", false));
                        metaFields.Add(new KeyValuePair<string, bool>("PageHeight", false));
                    }

                    if (item.TemplateName == "P_Page")
                    {
                        metaFields.Add(new KeyValuePair<string, bool>("Spread ID", true));
                    }

                    var configFields = SilverlightConfigHandler.PrintSettings.MetaFields;
                    metaFields.AddRange(configFields.Select(f => new KeyValuePair<string, bool>(f, true)));
                    var sectionsAndFields = SilverlightConfigHandler.PrintSettings.MetaSections;

                    // This replaces the empty list with the one MetaHelper builds from the
                    // configured sections and the collected fields.
                    MetaItems = MetaHelper.GetMetaItems(item, sectionsAndFields.ToList(), metaFields, user, clientLang, contentLang);

                    var nameItem = InitFakeNameField(item, user, clientLang, contentLang);
                    // For these three templates Name goes after the first entry; Insert(1) needs
                    // at least one entry, otherwise it throws and the catch skips every remaining
                    // step.
                    if (item.TemplateName == "P_Project" || item.TemplateName == "P_Document" || item.TemplateName == "P_Page")
                    {
                        if (nameItem != null)
                        {
                            MetaItems.Insert(1, nameItem);
                        }
                    }
                    else if (nameItem != null)
                    {
                        MetaItems.Insert(0, nameItem);
                    }


                    // Index -1 makes AddSelection append, so these four entries land at the end in
                    // this order, each in column 1.
                    if (item.TemplateName == "P_Project")
                    {
                        // start selections
                        AddSelection(item, user, clientLang, contentLang, MetaItems, "Start item data", 1, -1);
                        AddSelection(item, user, clientLang, contentLang, MetaItems, "Start item images", 1, -1);

                        AddSelection(item, user, clientLang, contentLang, MetaItems, "Location Masters", 1, -1);
                        AddSelection(item, user, clientLang, contentLang, MetaItems, "Location Snippets", 1, -1);
                    }

                    if (item.TemplateName == "P_Document")
                    {
                        var referenceField = GetMasterReferenceField(user, item, clientLang, contentLang);
                        if (referenceField != null)
                        {
                            // Index 2 places the reference after the first entry and the Name
                            // entry; with fewer than two entries Insert throws and the outer catch
                            // ends the method.
                            MetaItems.Insert(2, referenceField);
                        }

                        // swatches
                        AddSelection(item, user, clientLang, contentLang, MetaItems, "Swatch collection", 0, 3);
                    }
                }
                catch (Exception ex)
                {
                    // After logging, the method still returns the list as it stood when the
                    // exception was thrown.
                    LoggingManager.PrintLogger.LogMessage(ex.Message, ex, Level.ERROR);
                }
            }

            return MetaItems;
        }

        /// <summary>
        /// Reads the "reference" field from the "main layout" section by ID; if the section or
        /// field is missing, the lookup throws inside the try, the error is logged, and null is
        /// returned.
        /// </summary>
        private static MetaItem GetMasterReferenceField(User user, Item item, Language clientLanguage, Language contentLanguage)
        {
            MetaItem result = null;
            try
            {
                var fieldId = item.Template.GetSection("main layout").GetField("reference").ID;
                if (item.Fields[fieldId] != null)
                {
                    result = MetaHelper.CreateMetaItem(item.Fields[fieldId], true, user, clientLanguage, contentLanguage);
                    if (result != null)
                    {
                        Item projItem = null;
                        // LookupProject sets projItem by ref; if no project is found it stays null
                        // and no data source is assigned.
                        SitecoreHelper.LookupProject(item, ref projItem);

                        if (projItem != null && projItem.Fields["Location Masters"] != null)
                        {
                            // The data source is the raw value of the project's Location Masters
                            // field.
                            MetaHelper.AssignDataSource(result, item.Fields[fieldId], projItem.Fields["Location Masters"].Value, user, contentLanguage);
                        }

                        result.ColumnIdx = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, Level.ERROR);
            }

            return result;
        }

        /// <summary>
        /// Inserts at collectionIndex when it lies between 1 and Count and appends otherwise, so 0
        /// and -1 both append; with Count 2 and index 3 the entry is appended.
        /// </summary>
        private static void AddSelection(
            Item item,
            User user,
            Language clientLanguage,
            Language contentLanguage,
            List<MetaItem> metaList,
            string fieldName,
            int columnIndex,
            int collectionIndex)
        {
            try
            {
                var startImgMeta = MetaHelper.CreateMetaItem(
                    item.Fields[fieldName],
                    true,
                    user,
                    clientLanguage,
                    contentLanguage);
                // If CreateMetaItem returns null the list is left unchanged, and any exception is
                // logged without changing the list.
                if (startImgMeta != null)
                {
                    startImgMeta.ColumnIdx = columnIndex;
                    if (collectionIndex > 0 && collectionIndex <= metaList.Count)
                    {
                        metaList.Insert(collectionIndex, startImgMeta);
                    }
                    else
                    {
                        metaList.Add(startImgMeta);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, Level.ERROR);
            }
        }

        /// <summary>
        /// The init fake name field.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        /// <param name="clientLanguage">
        /// The client language.
        /// </param>
        /// <param name="contentLanguage">
        /// The content language.
        /// </param>
        /// <returns>
        /// The Sitecore.PriveVo.Models.Meta.MetaItem.
        /// </returns>
        private static MetaItem InitFakeNameField(Item item, User user, Language clientLanguage, Language contentLanguage)
        {
            // Returns a read-only entry with ID "Name" whose value is always item.Name, not the
            // stored field value; it returns null if CreateMetaItem returns null or an exception
            // occurs.
            MetaItem MetaItem = null;

            try
            {
                Sitecore.Data.Fields.Field nameField = null;
                TemplateSectionItem section = null;
                // When a Data section exists only its Name field is used; if that section has no
                // Name field, nameField stays null and the synthetic entry below is built.
                if (item.Template.GetSection("Data") != null)
                {
                    section = item.Template.GetSection("Data");
                }

                if (section != null && section.GetField("Name") != null)
                {
                    var nameID = section.GetField("Name").ID;
                    // A field whose ID is ID.Null is skipped, leaving nameField null so the
                    // synthetic entry is used.
                    if (nameID != Sitecore.Data.ID.Null)
                    {
                        nameField = item.Fields[nameID];
                    }
                }
                else
                {
                    // Without a Data section, the item's field named "Name" is used, wherever it
                    // is defined.
                    nameField = item.Fields["Name"];
                }

                if (nameField != null)
                {
                    MetaItem = MetaHelper.CreateMetaItem(nameField, false, user, clientLanguage, contentLanguage);
                    if (MetaItem != null)
                    {
                        MetaItem.IsReadOnly = true;
                        MetaItem.ID = "Name";
                        MetaItem.Value = item.Name;
                    }
                }
                else
                {
                    // Built when no Name field was found, so items of any template still show
                    // their name; its type is Unknown because no field backs it.
                    MetaItem = new MetaItem
                                    {
                                        DisplayName = "Name", 
                                        IsReadOnly = true, 
                                        MetaType = MetaItemType.Unknown, 
                                        ID = "Name", 
                                        Name = "Name", 
                                        Value = item.Name
                                    };
                }
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, Level.ERROR);
            }

            return MetaItem;
        }
    }
}
