/*
 * Converts Sitecore item fields and template field definitions into MetaItem descriptors for a
 * client editor, and writes edited values back into items. The readers build ordered lists in the
 * same way: requested or configured standard fields come first, then a section's fields by
 * Sortorder, and each field is added once by ID. Each field passes through CreateMetaItem, which
 * drops hidden fields, maps the field type to a MetaItemType and fills choice lists, selections
 * and source trees through the private helpers. Dates reach the client as a tick count and are
 * turned back into yyyyMMddTHHmmss text on save. The SaveMetaItems overloads check the item, user
 * and language version, then write values as that user inside one BeginEdit/EndEdit pair. Methods
 * that need the database resolve it from the configured name on each call, and the class holds no
 * fields.
 */
namespace Sitecore.PriveVo.WebServices.Helpers
{
    using log4net.spi;
    using Sitecore.Collections;
    using Sitecore.Configuration;
    using Sitecore.Data;
    using Sitecore.Data.Fields;
    using Sitecore.Data.Items;
    using Sitecore.Data.Managers;
    using Sitecore.Globalization;
    using Sitecore.Links;
    using Sitecore.PriveVo.Configuration;
    using Sitecore.PriveVo.Models.Enums;
    using Sitecore.PriveVo.Models.Meta;
    using Sitecore.PriveVo.Models.UI;
    using Sitecore.PriveVo.PublishingEngine;
    using Sitecore.PriveVo.WebServices.Configuration;
    using Sitecore.PriveVo.WebServices.Logging;
    using Sitecore.Resources.Media;
    using Sitecore.Security.Accounts;
    using Sitecore.Sites;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    using Sitecore.Data.Templates;

    public class MetaHelper
    {
        #region Public methods

        /// <summary>
        /// Returns the requested fields first, in the order of the fields list, then every other
        /// field of each named section. The bool of each pair means editable, so false forces
        /// IsReadOnly. Fields already emitted are skipped by ID. Example: fields [("Title", false)]
        /// and sections ["Main"], where Main holds Title (sortorder 200) and Body (100), give Title
        /// as read-only, then Body; Title is not repeated from the section pass.
        /// </summary>
        public static List<MetaItem> GetMetaItems(Item item, List<string> sections, List<KeyValuePair<string, bool>> fields, User user, Language clientLanguage, Language contentLanguage)
        {
            // The database is only used here for the read-only lookup in the requested-fields
            // pass.
            Database sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
            List<MetaItem> metaItems = new List<MetaItem>();

            // ReadAll loads every field the template defines, so name lookups and the section
            // filter below also reach fields with no stored value.
            item.Fields.ReadAll();
            FieldCollection itemFields = item.Fields;
            // Snapshot of the loaded fields that the section pass filters.
            List<Field> fList = itemFields.ToList();

            List<Field> sortedFields = new List<Field>();
            foreach (var fieldPair in fields)
            {
                // A name that is not on the item yields null and is skipped without notice.
                Field field = itemFields[fieldPair.Key];

                // Keeps a field named twice in the request from being added twice; SingleOrDefault
                // finds at most one match because each ID enters the list once.
                if (field != null && metaItems.SingleOrDefault(t => t.ID.Equals(field.ID.ToString())) == null)
                {
                    var metaItem = CreateMetaItem(field, true, user, clientLanguage, contentLanguage);
                    if (metaItem != null)
                    {
                        var isReadOnly = IsReadOnly(sitecoreDataBase, field);
                        // Either the template's ReadOnly checkbox or a false flag from the caller
                        // makes the item read-only, replacing the value CreateMetaItem set.
                        metaItem.IsReadOnly = isReadOnly || !fieldPair.Value;
                        metaItems.Add(metaItem);
                    }
                }
            }

            // Sections are handled in the order of the sections list; a section named twice adds
            // its fields twice here, but the ID check below still emits each field once.
            foreach (var section in sections)
            {
                // The section match is an exact, case-sensitive comparison on the section name.
                List<Field> sectionFields = fList.FindAll(f => f.Section == section);
                // Sorting happens inside each section only, so the sections keep the order of the
                // list and only their own fields are ordered by Sortorder.
                sectionFields.Sort((j1, j2) => j1.Sortorder.CompareTo(j2.Sortorder));
                sortedFields.AddRange(sectionFields);
            }

            foreach (Field field in sortedFields)
            {
                // Fields emitted by the first pass keep their position and their combined
                // read-only flag; this pass appends the rest with the template flag only.
                if (metaItems.SingleOrDefault(t => t.ID.Equals(field.ID.ToString())) == null)
                {
                    var metaItem = CreateMetaItem(field, true, user, clientLanguage, contentLanguage);
                    if (metaItem != null)
                    {
                        metaItems.Add(metaItem);
                    }
                }
            }

            return metaItems;
        }

        /// <summary>
        /// Orders the configured standard field names first, then the named section's fields by
        /// Sortorder, and converts each once. A standard field that also lives in the section
        /// appears only at its standard position.
        /// </summary>
        public static List<MetaItem> GetMetaItems(Item item, string sectionName, User user, Language clientLanguage, Language contentLanguage)
        {
            List<MetaItem> metaItems = new List<MetaItem>();
            // Standard names missing from the item are skipped in the loop below.
            string[] standardFields = SilverlightConfigHandler.CommonSettings.StandardFields;

            // ReadAll is needed so the section filter sees fields that hold no value of their own.
            item.Fields.ReadAll();
            FieldCollection itemFields = item.Fields;

            List<Field> sortedFields = new List<Field>();
            for (int i = 0; i < standardFields.Length; i++)
            {
                string fieldName = standardFields[i];
                Field newField = itemFields[fieldName];
                if (newField != null)
                {
                    sortedFields.Add(newField);
                }
            }

            // Only one section here; a null or unknown section name adds nothing, leaving only the
            // standard fields.
            List<Field> sectionFields = itemFields.Where(t => t.Section == sectionName).ToList();
            sectionFields.Sort((j1, j2) => j1.Sortorder.CompareTo(j2.Sortorder));
            sortedFields.AddRange(sectionFields);

            foreach (Field field in sortedFields)
            {
                // Dedupe by ID string, as in the list overload.
                if (metaItems.SingleOrDefault(t => t.ID.Equals(field.ID.ToString())) == null)
                {
                    var metaItem = CreateMetaItem(field, true, user, clientLanguage, contentLanguage);
                    if (metaItem != null)
                    {
                        metaItems.Add(metaItem);
                    }
                }
            }

            return metaItems;
        }

        /// <summary>
        /// Builds the same ordering as the item overload, but from the template definition, so
        /// every MetaItem has an empty value and no stored selection.
        /// </summary>
        public static List<MetaItem> GetMetaItemsFromTemplate(string templatePath, string sectionName, User user, Language clientLanguage, Language contentLanguage)
        {
            Database sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
            Item templateItem = sitecoreDataBase.GetItem(templatePath);
            // A path to a template definition item is loaded as a template by its ID; any other
            // item yields the template it is based on, so both kinds of path work.
            Template template = TemplateManager.IsTemplate(templateItem) ? TemplateManager.GetTemplate(templateItem.ID, sitecoreDataBase) : TemplateManager.GetTemplate(templateItem);
            List<MetaItem> metaItems = new List<MetaItem>();
            string[] standardFields = SilverlightConfigHandler.CommonSettings.StandardFields;

            List<TemplateField> sortedFields = new List<TemplateField>();
            for (int i = 0; i < standardFields.Length; i++)
            {
                string fieldName = standardFields[i];
                TemplateField newField = template.GetField(fieldName);
                if (newField != null)
                {
                    sortedFields.Add(newField);
                }
            }

            // GetSection returns null for an unknown section name, in which case only the standard
            // fields are returned.
            TemplateSection section = template.GetSection(sectionName);
            if (section != null)
            {
                List<TemplateField> sectionFields = section.GetFields().ToList();
                sectionFields.Sort((j1, j2) => j1.Sortorder.CompareTo(j2.Sortorder));
                sortedFields.AddRange(sectionFields);
            }

            foreach (TemplateField field in sortedFields)
            {
                // Dedupe by ID string, so a standard field inside the section is listed once.
                if (metaItems.SingleOrDefault(t => t.ID.Equals(field.ID.ToString())) == null)
                {
                    var metaItem = CreateMetaItem(field, true, user, clientLanguage, contentLanguage);
                    if (metaItem != null)
                    {
                        metaItems.Add(metaItem);
                    }
                }
            }

            return metaItems;
        }

        /// <summary>
        /// Loads the item by path in the content language with security checks switched off for
        /// both the lookup and the conversion, then defers to the item overload. Returns null, not
        /// an empty list, when no item exists at the path, so callers must tell the two apart.
        /// </summary>
        public static List<MetaItem> GetMetaItems(string path, string sectionName, User user, Language clientLanguage, Language contentLanguage)
        {
            Database sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

            // The disabler is disposed when the using block ends, which also covers the early
            // return of null.
            using (new SecurityModel.SecurityDisabler())
            {
                var item = sitecoreDataBase.GetItem(path, contentLanguage);

                List<MetaItem> metaItems = null;
                if (item != null)
                {
                    metaItems = GetMetaItems(item, sectionName, user, clientLanguage, contentLanguage);
                }

                return metaItems;
            }
        }

        /// <summary>
        /// Create meta item from field
        /// </summary>
        public static MetaItem CreateMetaItem(Field field, bool assignSource, User user, Language clientLanguage, Language contentLanguage)
        {
            // Turns one item field into a MetaItem. Returns null when the field is null, has no
            // template field definition, its definition item cannot be read in the client
            // language, or that item's Hidden checkbox is set; the list readers treat null as
            // skip. With assignSource false, tree types get their selection but no SourceTree.
            Database sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

            if (field != null)
            {
                TemplateField templateField = field.GetTemplateField();
                if (templateField == null)
                {
                    return null;
                }

                // The definition item is read in the client language because it also supplies the
                // label built by GetDisplayName.
                Item templateFieldItem = sitecoreDataBase.GetItem(templateField.ID, clientLanguage);
                // Checkbox fields store "1" when ticked, so any other value, including empty,
                // keeps the field visible.
                if (templateFieldItem == null || templateFieldItem.Fields[FieldIDs.Hidden].Value == "1")
                {
                    return null;
                }

                MetaItem metaItem = new MetaItem();
                metaItem.ID = field.ID.ToString();
                metaItem.Name = field.Name;
                // A null or empty value is normalised to String.Empty.
                metaItem.Value = !String.IsNullOrEmpty(field.Value) ? field.Value : String.Empty;
                metaItem.DisplayName = GetDisplayName(templateFieldItem, user, sitecoreDataBase, clientLanguage);
                // The initial read-only flag comes from the template field; GetMetaItems with
                // explicit field flags overwrites it afterwards.
                metaItem.IsReadOnly = IsReadOnly(sitecoreDataBase, field);

                Item sourceItem = null;
                // Source is treated as a path or ID of the item whose children or subtree supply
                // the choices; it is read in the content language so titles match the edited
                // content.
                if (!String.IsNullOrEmpty(field.Source))
                {
                    sourceItem = sitecoreDataBase.GetItem(field.Source, contentLanguage);
                }

                // The type name is lower-cased, so matching ignores case; any type not listed
                // falls to Text.
                switch (field.Type.ToLower())
                {
                    case "text":
                    case "single-line text":
                        metaItem.MetaType = MetaItemType.Text;
                        break;
                    case "number":
                        metaItem.MetaType = MetaItemType.Number;
                        break;
                    case "memo":
                    case "multi-line text":
                    case "rich text":
                        metaItem.MetaType = MetaItemType.Richtext;
                        break;
                    case "droplist":
                    case "droplink":
                    case "lookup":
                    case "valuelookup":
                    case "reference":
                        metaItem.MetaType = MetaItemType.Lookup;
                        // List types fill SourceList and SelectedValues whatever assignSource is.
                        InitListFieldsSourceAndSelection(metaItem, field, sourceItem, user, contentLanguage);
                        break;
                    case "checkbox":
                        metaItem.MetaType = MetaItemType.Checkbox;
                        break;
                    case "datetime":
                        metaItem.MetaType = MetaItemType.Datetime;
                        // Replaces the stored date text with its tick count as a string; see
                        // GetDateValue.
                        metaItem.Value = GetDateValue(field.Value);
                        break;
                    case "multilist":
                        metaItem.MetaType = MetaItemType.Multilist;
                        InitListFieldsSourceAndSelection(metaItem, field, sourceItem, user, contentLanguage);
                        break;
                    case "checklist":
                        metaItem.MetaType = MetaItemType.Checklist;
                        InitListFieldsSourceAndSelection(metaItem, field, sourceItem, user, contentLanguage);
                        break;
                    case "droptree":
                        metaItem.MetaType = MetaItemType.DropTree;
                        // The selection is always filled, but the full tree is built only when
                        // assignSource is true; GetMetaItemWithSource passes false and builds it
                        // later through AssignDataSource.
                        GetDropTreeSelection(metaItem, field.Value, user, contentLanguage, sitecoreDataBase, sourceItem);
                        if (assignSource)
                        {
                            ID selectedItemId;
                            // A value that is not a valid ID, including an empty one, becomes
                            // ID.Null, so the tree is built with no selected item to look up.
                            if (!ID.TryParse(field.Value, out selectedItemId))
                            {
                                selectedItemId = ID.Null;
                            }
                            metaItem.SourceTree = CreateSourceTree(sourceItem, user, contentLanguage, true, selectedItemId);
                        }
                        break;
                    case "treelist":
                        metaItem.MetaType = MetaItemType.TreeList;
                        // Here tree list selections are labelled with item names; AssignDataSource
                        // labels them with folder paths instead.
                        metaItem.SelectedValues = GetMultilistSelectedValues(field, sitecoreDataBase);
                        if (assignSource)
                        {
                            // Tree list trees get no none node, unlike drop trees.
                            metaItem.SourceTree = CreateSourceTree(sourceItem, user, contentLanguage, false, ID.Null);
                        }
                        break;
                    case "print text":
                        metaItem.MetaType = MetaItemType.PrintText;
                        break;
                    default:
                        metaItem.MetaType = MetaItemType.Text;
                        break;
                }

                return metaItem;
            }

            return null;
        }

        /// <summary>
        /// Create meta item from template
        /// </summary>
        public static MetaItem CreateMetaItem(TemplateField field, bool assignSource, User user, Language clientLanguage, Language contentLanguage)
        {
            // Variant for template definitions: with no stored value, Value is empty, the list and
            // tree helpers receive a null field or value and produce only none entries or empty
            // selections, and datetime keeps its empty value. Read-only comes straight from the
            // definition item's ReadOnly checkbox rather than from IsReadOnly.
            Database sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

            if (field != null)
            {
                Item templateFieldItem = sitecoreDataBase.GetItem(field.ID, clientLanguage);

                // Same Hidden rule as the Field overload: "1" means hidden and yields null.
                if (templateFieldItem.Fields[FieldIDs.Hidden].Value == "1")
                {
                    return null;
                }

                MetaItem metaItem = new MetaItem();
                metaItem.ID = field.ID.ToString();
                metaItem.Name = field.Name;
                metaItem.Value = String.Empty;
                metaItem.DisplayName = GetDisplayName(templateFieldItem, user, sitecoreDataBase, clientLanguage);
                metaItem.IsReadOnly = templateFieldItem.Fields[FieldIDs.ReadOnly].Value == "1";

                Item sourceItem = null;
                if (!string.IsNullOrEmpty(field.Source))
                {
                    sourceItem = sitecoreDataBase.GetItem(field.Source, contentLanguage);
                }

                switch (field.Type.ToLower())
                {
                    case "text":
                    case "single-line text":
                        metaItem.MetaType = MetaItemType.Text;
                        break;
                    case "number":
                        metaItem.MetaType = MetaItemType.Number;
                        break;
                    case "memo":
                    case "multi-line text":
                    case "rich text":
                        metaItem.MetaType = MetaItemType.Richtext;
                        break;
                    case "droplist":
                    case "droplink":
                    case "lookup":
                    case "valuelookup":
                    case "reference":
                        metaItem.MetaType = MetaItemType.Lookup;
                        // A null field makes InitListFieldsSourceAndSelection list the source
                        // children with nothing marked selected.
                        InitListFieldsSourceAndSelection(metaItem, null, sourceItem, user, contentLanguage);
                        break;
                    case "checkbox":
                        metaItem.MetaType = MetaItemType.Checkbox;
                        break;
                    case "datetime":
                        metaItem.MetaType = MetaItemType.Datetime;
                        break;
                    case "multilist":
                        metaItem.MetaType = MetaItemType.Multilist;
                        InitListFieldsSourceAndSelection(metaItem, null, sourceItem, user, contentLanguage);
                        break;
                    case "checklist":
                        metaItem.MetaType = MetaItemType.Checklist;
                        InitListFieldsSourceAndSelection(metaItem, null, sourceItem, user, contentLanguage);
                        break;
                    case "droptree":
                        metaItem.MetaType = MetaItemType.DropTree;
                        // With a null value GetDropTreeSelection selects the none entry when a
                        // none item is found.
                        GetDropTreeSelection(metaItem, null, user, contentLanguage, sitecoreDataBase, sourceItem);
                        if (assignSource)
                        {
                            // No selection exists, so the tree is built with ID.Null.
                            metaItem.SourceTree = CreateSourceTree(sourceItem, user, contentLanguage, true, ID.Null);
                        }
                        break;
                    case "treelist":
                        metaItem.MetaType = MetaItemType.TreeList;
                        // A null field yields an empty selection list.
                        metaItem.SelectedValues = GetMultilistSelectedValues(null, sitecoreDataBase);
                        if (assignSource)
                        {
                            metaItem.SourceTree = CreateSourceTree(sourceItem, user, contentLanguage, false, ID.Null);
                        }
                        break;
                    case "print text":
                        metaItem.MetaType = MetaItemType.PrintText;
                        break;
                    default:
                        metaItem.MetaType = MetaItemType.Text;
                        break;
                }

                return metaItem;
            }

            return null;
        }

        /// <summary>
        /// Resolves the label for a field definition item: the Title field of a language version
        /// when it is non-empty, otherwise that version's item name. When no version is returned it
        /// logs at INFO level and falls back to the passed item's DisplayName, then its Name; any
        /// exception also ends in Name.
        /// </summary>
        public static string GetDisplayName(Item field, User user, Database sitecoreDataBase, Language clientLanguage)
        {
            try
            {
                // The item is reloaded by ID in the client language, so the language of the passed
                // item does not matter.
                var itemField = sitecoreDataBase.GetItem(field.ID, clientLanguage);
                if (itemField != null)
                {
                    bool isPrimaryLanguge = true;
                    var itemFieldVersion = SitecoreHelper.GetExistingLanguageVersion(itemField, clientLanguage, ref isPrimaryLanguge);

                    // A null result sends the code to the log line and then to the fallback below.
                    if (itemFieldVersion != null)
                    {
                        // An empty Title falls back to the version's Name, not to its DisplayName.
                        if (itemFieldVersion.Fields["Title"] != null && !String.IsNullOrEmpty(itemFieldVersion.Fields["Title"].Value))
                        {
                            return itemFieldVersion.Fields["Title"].Value;
                        }
                        else
                        {
                            return itemFieldVersion.Name;
                        }
                    }
                    else
                    {
                        LoggingManager.DesktopLogger.LogMessage(field.ID + " - Connot find field lang version", Level.INFO);
                    }
                }

                // Reached when the reload returns null or no version is found.
                return !String.IsNullOrEmpty(field.DisplayName) ? field.DisplayName : field.Name;
            }
            catch
            {
                return field.Name;
            }
        }

        [Obsolete("Use GetDisplayName(Item field, User user, Database sitecoreDataBase, Language clientLanguage) instead.")]
        public static string GetDisplayName(Field field, User user, Database sitecoreDataBase, Language clientLanguage)
        {
            // Forwards field.Item, the item that owns the field, not the field's template
            // definition item.
            return GetDisplayName(field.Item, user, sitecoreDataBase, clientLanguage);
        }

        /// <summary>
        /// Converts one named field without a source tree, builds its choices from the field's own
        /// Source through AssignDataSource, and appends the result to metaList with ColumnIdx 1. A
        /// missing or hidden field adds nothing; any exception is logged to the print log, and
        /// since Add comes last, metaList is then left as it was.
        /// </summary>
        public static void GetMetaItemWithSource(Item item, string fieldName, ref List<MetaItem> metaList, User user, Language clientLanguage, Language contentLanguage)
        {
            try
            {
                MetaItem productItem = null;

                if (item.Fields[fieldName] != null)
                {
                    LoggingManager.PrintLogger.LogMessage("GetMetaItemWithSource:" + fieldName, Level.INFO);
                    // assignSource false leaves tree building to AssignDataSource, so the tree is
                    // built once.
                    productItem = CreateMetaItem(item.Fields[fieldName], false, user, clientLanguage, contentLanguage);
                    if (productItem != null)
                    {
                        AssignDataSource(productItem, item.Fields[fieldName], item.Fields[fieldName].Source, user, contentLanguage);

                        productItem.ColumnIdx = 1;
                    }
                }

                if (productItem != null)
                {
                    metaList.Add(productItem);
                }
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, Level.ERROR);
            }
        }

        /// <summary>
        /// Same as GetMetaItemWithSource, except the choices come from the path stored as the value
        /// of parentFieldName on parentItem rather than from the field's Source. Both fields must
        /// exist or nothing is added; exceptions are not caught here, unlike in the sibling method.
        /// </summary>
        public static void GetMetaItemWithSourceFromParent(Item item, Item parentItem, string fieldName, string parentFieldName, ref List<MetaItem> metaList, User user, Language clientLanguage, Language contentLanguage)
        {
            MetaItem productItem = null;

            if (item.Fields[fieldName] != null && parentItem.Fields[parentFieldName] != null)
            {
                productItem = CreateMetaItem(item.Fields[fieldName], false, user, clientLanguage, contentLanguage);
                if (productItem != null)
                {
                    AssignDataSource(productItem, item.Fields[fieldName], parentItem.Fields[parentFieldName].Value, user, contentLanguage);
                    productItem.ColumnIdx = 1;
                }
            }

            if (productItem != null)
            {
                metaList.Add(productItem);
            }
        }

        /// <summary>
        /// Rebuilds choices and selection for an existing MetaItem from an explicit source path,
        /// chosen by MetaType; types without choices, such as text, number or date, are left
        /// untouched. An empty path or a path with no item leaves sourceItem null, which yields
        /// empty lists and, for drop trees, a tree holding only the none node.
        /// </summary>
        public static void AssignDataSource(MetaItem metaItem, Field field, string sourcePath, User user, Language contentLanguage)
        {
            Database sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

            Item sourceItem = null;
            if (!String.IsNullOrEmpty(sourcePath))
            {
                // The source is read in the content language so child titles match the edited
                // content.
                sourceItem = sitecoreDataBase.GetItem(sourcePath, contentLanguage);
            }

            switch (metaItem.MetaType)
            {
                case MetaItemType.Lookup:
                case MetaItemType.Multilist:
                case MetaItemType.Checklist:
                    InitListFieldsSourceAndSelection(metaItem, field, sourceItem, user, contentLanguage);
                    break;

                case MetaItemType.TreeList:
                    // Tree list selections are labelled with their folder path from the source
                    // item.
                    GetTreeListSelection(metaItem, field, sitecoreDataBase, sourceItem);
                    metaItem.SourceTree = CreateSourceTree(sourceItem, user, contentLanguage, false, ID.Null);
                    break;

                case MetaItemType.DropTree:
                    // A null field is treated as an empty value, which selects the none entry.
                    GetDropTreeSelection(metaItem, field != null ? field.Value : string.Empty, user, contentLanguage, sitecoreDataBase, sourceItem);
                    ID selectedItemId;
                    // A null field or a value that is not an ID means no preselected node in the
                    // tree.
                    if (field == null || !ID.TryParse(field.Value, out selectedItemId))
                    {
                        selectedItemId = ID.Null;
                    }
                    metaItem.SourceTree = CreateSourceTree(sourceItem, user, contentLanguage, true, selectedItemId);
                    break;
            }
        }

        /// <summary>
        /// Builds a PrintTree for tree pickers: an optional none node first, then a root node
        /// loaded from sourceItem to the configured TreeLoadDepth. When selectedItem names an
        /// existing item, its parents collected by ItemHelper.GetParents up to the source item's ID
        /// are passed to LoadTreeNode with that depth. Exceptions are logged and the tree built so
        /// far is returned, so the result is never null.
        /// </summary>
        public static PrintTree CreateSourceTree(Item sourceItem, User user, Language contentLanguage, bool addNone, ID selectedItem)
        {
            // The switcher sets the context language for the whole build, so helpers that read
            // items without a language argument use the content language.
            using (new LanguageSwitcher(contentLanguage))
            {
                PrintTree tree = new PrintTree();
                try
                {
                    if (addNone)
                    {
                        // InitNoneNode may return null, in which case no none node is added even
                        // when addNone is true.
                        var noneNode = ItemHelper.InitNoneNode(user, contentLanguage);

                        if (noneNode != null)
                        {
                            tree.AddRootNode(noneNode);
                        }
                    }

                    if (sourceItem != null)
                    {
                        var selectedItemParents = new List<ID>();
                        Item selectedItemObject = null;
                        // ID.Null and empty IDs skip the lookup, leaving the parent list empty.
                        if (!ID.IsNullOrEmpty(selectedItem))
                        {
                            Database sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                            selectedItemObject = sitecoreDataBase.GetItem(selectedItem, contentLanguage);
                        }

                        if (selectedItemObject != null)
                        {
                            ItemHelper.GetParents(selectedItemObject, selectedItemParents, sourceItem.ID);
                        }

                        // The list is reversed before use, so LoadTreeNode receives it in the
                        // opposite order from the one GetParents filled it in.
                        selectedItemParents.Reverse();

                        // sourceItem is passed both as the node to load and as the reference root
                        // for the load.
                        var rootNode = ItemHelper.LoadTreeNode(sourceItem, user, SilverlightConfigHandler.CommonSettings.TreeLoadDepth, sourceItem, selectedItemParents);
                        if (rootNode != null)
                        {
                            tree.AddRootNode(rootNode);
                        }
                    }
                }
                catch (Exception exception)
                {
                    LoggingManager.PrintLogger.LogMessage("CreateSourceTree:" + exception.Message, exception, Level.ERROR);
                }

                return tree;
            }
        }

        /// <summary>
        /// Copies the configured standard fields and every field of the named section from myItem
        /// to resItem, matching by name and writing only where the target has the field. All writes
        /// happen in one edit session on resItem; myItem is only read.
        /// </summary>
        public static void CopyMetaCollection(Item myItem, Item resItem, string sectionName)
        {
            resItem.Editing.BeginEdit();

            string[] standardFields = SilverlightConfigHandler.CommonSettings.StandardFields;
            for (int i = 0; i < standardFields.Length; i++)
            {
                string fieldName = standardFields[i];
                // A standard field must exist on both items to be copied.
                if (resItem.Fields[fieldName] != null && myItem.Fields[fieldName] != null)
                {
                    resItem.Fields[fieldName].Value = myItem.Fields[fieldName].Value;
                }
            }

            // Iterates myItem.Fields as it is currently loaded; the section match is an exact
            // string comparison.
            foreach (Field field in myItem.Fields)
            {
                if (field.Section == sectionName && resItem.Fields[field.Name] != null)
                {
                    resItem.Fields[field.Name].Value = myItem.Fields[field.Name].Value;
                }
            }

            resItem.Editing.EndEdit();
        }

        /// <summary>
        /// Writes a tick-count string from the MetaItem into a date field in yyyyMMddTHHmmss form;
        /// a field not on the item is ignored, and an empty or non-numeric value clears the field.
        /// </summary>
        public static void SetDateField(Item myItem, MetaItem metaItem, ID fieldID)
        {
            if (myItem.Fields[fieldID] != null)
            {
                ((DateField)myItem.Fields[fieldID]).Value = SetDateField(metaItem.Value);
            }
        }

        /// <summary>
        /// Converts a tick count in text form to the compact date text that date fields store.
        /// Null, empty or non-numeric input such as "abc" returns empty. Ticks produced by
        /// GetDateValue parse back to the same instant, written without fractional seconds.
        /// </summary>
        public static string SetDateField(string date)
        {
            long val;
            if (!String.IsNullOrEmpty(date) && Int64.TryParse(date, out val))
            {
                // Counts below zero or above the DateTime range make this constructor throw.
                DateTime dt = new DateTime(val);
                string resDateValue = dt.ToString("yyyyMMddTHHmmss");
                return resDateValue;
            }

            return string.Empty;
        }

        /// <summary>
        /// Saves an edited field list for one section and returns an empty string on success, or a
        /// message for the first failed check: no item in that language, unknown user, or missing
        /// language version. An empty list is a clear request: every configured standard field and
        /// every field of sectionName is blanked. Otherwise each non-read-only MetaItem is written
        /// by MetaType. Exceptions are not caught here.
        /// </summary>
        public static string SaveMetaItems(List<MetaItem> metaFields, Guid itemID, string userName, string contentLanguage, string sectionName)
        {
            Database sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
            // The item is loaded in the requested content language; no item there returns the item
            // message at the end.
            Item myItem = sitecoreDataBase.GetItem(new ID(itemID), LanguageHelper.GetLanguage(contentLanguage, false));
            if (myItem != null)
            {
                if (!UserHelper.UserExist(userName))
                {
                    return "User does not exist!";
                }

                if (!SitecoreHelper.LanguageVersionExist(myItem, LanguageHelper.GetLanguage(contentLanguage, false)))
                {
                    return "Language version does not exist";
                }

                User user = UserHelper.GetUser(userName);
                // UserSwitcher makes the named user the context user for the edit, so the change
                // is made under that account.
                using (new UserSwitcher(user))
                {
                    // Only an empty list clears; a non-empty list updates just the fields it
                    // carries.
                    if (metaFields.Count == 0)
                    {
                        myItem.Editing.BeginEdit();
                        // ReadAll makes the section loop below visit every template field, not
                        // only those already loaded.
                        myItem.Fields.ReadAll();

                        string[] standardFields = SilverlightConfigHandler.CommonSettings.StandardFields;
                        foreach (string fieldName in standardFields.Where(fieldName => myItem.Fields[fieldName] != null))
                        {
                            myItem.Fields[fieldName].Value = string.Empty;
                        }

                        foreach (Field field in myItem.Fields)
                        {
                            if (field.Section == sectionName)
                            {
                                myItem.Fields[field.Name].Value = string.Empty;
                            }
                        }

                        myItem.Editing.EndEdit();
                    }
                    else
                    {
                        myItem.Editing.BeginEdit();
                        foreach (MetaItem metaItem in metaFields)
                        {
                            // Items flagged read-only, by the template or by the caller, are
                            // skipped entirely.
                            if (!metaItem.IsReadOnly)
                            {
                                // The MetaItem ID is the field ID string set by CreateMetaItem.
                                ID fieldID = new ID(metaItem.ID);
                                switch (metaItem.MetaType)
                                {
                                    case MetaItemType.Multilist:
                                    case MetaItemType.TreeList:
                                    case MetaItemType.Checklist:
                                        // List types are rebuilt from SelectedValues, so Value is
                                        // ignored for them.
                                        SetMultiSelectField(myItem, metaItem, fieldID);
                                        break;
                                    case MetaItemType.Datetime:
                                        SetDateField(myItem, metaItem, fieldID);
                                        break;
                                    default:
                                        // Field IDs not on the item are skipped.
                                        if (myItem.Fields[fieldID] != null)
                                        {
                                            myItem.Fields[fieldID].Value = metaItem.Value;
                                        }
                                        break;
                                }
                            }
                        }

                        myItem.Editing.EndEdit();
                    }
                }

                return string.Empty;
            }

            return "Item does not exist!";
        }

        /// <summary>
        /// Variant without clear-on-empty: an empty list just opens and closes an edit. Each field
        /// write has its own try, so a malformed ID or a failed write is logged and the rest still
        /// save; any other exception returns "Error!". It also resets the workflow state when the
        /// workflow changes and fills document sizes from a chosen master.
        /// </summary>
        public static string SaveMetaItems(List<MetaItem> metaFields, Guid itemID, string userName, string contentLanguage)
        {
            try
            {
                Database sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                Item myItem = sitecoreDataBase.GetItem(new ID(itemID), LanguageHelper.GetLanguage(contentLanguage, false));
                if (myItem != null)
                {
                    if (!UserHelper.UserExist(userName))
                    {
                        return "User does not exist!";
                    }

                    if (!SitecoreHelper.LanguageVersionExist(myItem, LanguageHelper.GetLanguage(contentLanguage, false)))
                    {
                        return "Language version does not exist";
                    }

                    User user = UserHelper.GetUser(userName);
                    using (new UserSwitcher(user))
                    {
                        myItem.Editing.BeginEdit();
                        // The workflow value is captured before any write, so the check below
                        // compares with the stored value and not one set earlier in this loop.
                        string currentWorkflowValue = myItem.Fields[FieldIDs.Workflow] != null ? myItem.Fields[FieldIDs.Workflow].Value : string.Empty;

                        bool workflowChanged = false;
                        foreach (MetaItem metaItem in metaFields)
                        {
                            if (!metaItem.IsReadOnly)
                            {
                                try
                                {
                                    ID fieldID = new ID(metaItem.ID);
                                    if (myItem.Fields[fieldID] != null)
                                    {
                                        // Only the __Workflow field, with its name compared
                                        // ignoring case, can flag a change, and only when the new
                                        // value differs; resubmitting the same workflow keeps the
                                        // state.
                                        if (myItem.Fields[fieldID].Name.Equals("__Workflow", StringComparison.InvariantCultureIgnoreCase) && currentWorkflowValue != metaItem.Value)
                                        {
                                            workflowChanged = true;
                                        }

                                        // Runs before the value is written and may fill the size
                                        // fields from a chosen master; if the list also carries
                                        // those fields, whichever write comes later in the list
                                        // wins.
                                        SetDocMasterFields(myItem, metaItem, fieldID);

                                        switch (metaItem.MetaType)
                                        {
                                            case MetaItemType.Multilist:
                                            case MetaItemType.TreeList:
                                            case MetaItemType.Checklist:
                                                SetMultiSelectField(myItem, metaItem, fieldID);
                                                break;
                                            case MetaItemType.Datetime:
                                                SetDateField(myItem, metaItem, fieldID);
                                                break;
                                            default:
                                                myItem.Fields[fieldID].Value = metaItem.Value;
                                                break;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LoggingManager.PrintLogger.LogMessage(ex.Message, ex, Level.ERROR);
                                }
                            }
                        }

                        // The state belongs to the old workflow, so it is cleared inside the same
                        // edit session once a new workflow was set.
                        if (workflowChanged && myItem.Fields[FieldIDs.WorkflowState] != null)
                        {
                            myItem.Fields[FieldIDs.WorkflowState].Value = string.Empty;
                        }

                        myItem.Editing.EndEdit();
                    }

                    return string.Empty;
                }

                // Reached only when the item is not found in the requested language.
                LoggingManager.PrintLogger.LogMessage("Item does not exist!", Level.ERROR);
                return "Item does not exist!";
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, Level.ERROR);
                return "Error!";
            }
        }

        /// <summary>
        /// Same flow as the Guid overload for an item the caller already holds; the language check
        /// uses the given Language directly and a null item returns the item message. The item is
        /// not reloaded, so the version it already carries is the one edited.
        /// </summary>
        public static string SaveMetaItems(List<MetaItem> metaFields, Item myItem, string userName, Language contentLanguage)
        {
            try
            {
                if (myItem != null)
                {
                    if (!UserHelper.UserExist(userName))
                    {
                        return "User does not exist!";
                    }

                    if (!SitecoreHelper.LanguageVersionExist(myItem, contentLanguage))
                    {
                        return "Language version does not exist";
                    }

                    User user = UserHelper.GetUser(userName);
                    using (new UserSwitcher(user))
                    {
                        myItem.Editing.BeginEdit();
                        string currentWorkflowValue = myItem.Fields[FieldIDs.Workflow] != null ? myItem.Fields[FieldIDs.Workflow].Value : string.Empty;

                        bool workflowChanged = false;
                        foreach (MetaItem metaItem in metaFields)
                        {
                            if (!metaItem.IsReadOnly)
                            {
                                try
                                {
                                    ID fieldID = new ID(metaItem.ID);
                                    if (myItem.Fields[fieldID] != null)
                                    {
                                        // Same workflow change rule as the Guid overload: the new
                                        // value is compared with the one captured before the loop.
                                        if (myItem.Fields[fieldID].Name.Equals("__Workflow", StringComparison.InvariantCultureIgnoreCase) && currentWorkflowValue != metaItem.Value)
                                        {
                                            workflowChanged = true;
                                        }

                                        // Same ordering as the Guid overload: size fields are
                                        // filled before the reference value itself is written.
                                        SetDocMasterFields(myItem, metaItem, fieldID);

                                        switch (metaItem.MetaType)
                                        {
                                            case MetaItemType.Multilist:
                                            case MetaItemType.TreeList:
                                            case MetaItemType.Checklist:
                                                SetMultiSelectField(myItem, metaItem, fieldID);
                                                break;
                                            case MetaItemType.Datetime:
                                                SetDateField(myItem, metaItem, fieldID);
                                                break;
                                            default:
                                                myItem.Fields[fieldID].Value = metaItem.Value;
                                                break;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LoggingManager.PrintLogger.LogMessage(ex.Message, ex, Level.ERROR);
                                }
                            }
                        }

                        // Cleared only when the workflow actually changed and the item has a state
                        // field.
                        if (workflowChanged && myItem.Fields[FieldIDs.WorkflowState] != null)
                        {
                            myItem.Fields[FieldIDs.WorkflowState].Value = string.Empty;
                        }

                        myItem.Editing.EndEdit();
                    }

                    return string.Empty;
                }

                LoggingManager.PrintLogger.LogMessage("Item does not exist!", Level.ERROR);
                return "Item does not exist!";
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, Level.ERROR);
                return "Error!";
            }
        }

        /// <summary>
        /// XML variant with no return value: a missing item, user or language version ends the call
        /// silently, while XML that fails to load throws an exception carrying the XML text. A root
        /// with no children clears the standard fields and the section's fields; otherwise each
        /// child element gives a field ID in its Name attribute and the new value in its Value
        /// attribute.
        /// </summary>
        public static void SaveMetaItems(string metaFields, Guid itemID, string userName, string contentLanguage, string sectionName)
        {
            Database sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
            Item myItem = sitecoreDataBase.GetItem(new ID(itemID), LanguageHelper.GetLanguage(contentLanguage, false));
            if (myItem != null)
            {
                if (!UserHelper.UserExist(userName))
                {
                    return;
                }

                if (!SitecoreHelper.LanguageVersionExist(myItem, LanguageHelper.GetLanguage(contentLanguage, false)))
                {
                    return;
                }

                User user = UserHelper.GetUser(userName);
                using (new UserSwitcher(user))
                {
                    var doc = new XmlDocument();
                    // A null resolver keeps LoadXml from fetching external DTDs or entities.
                    doc.XmlResolver = null;
                    try
                    {
                        doc.LoadXml(metaFields);
                    }
                    catch (Exception exp)
                    {
                        throw new Exception("CreateMetaItems load xml failed " + metaFields, exp);
                    }

                    // Only an empty root triggers clearing; a root with children updates just the
                    // listed fields and leaves the rest unchanged.
                    if (doc.DocumentElement != null && doc.DocumentElement.ChildNodes.Count == 0)
                    {
                        myItem.Editing.BeginEdit();
                        // ReadAll makes the section loop below visit every template field.
                        myItem.Fields.ReadAll();

                        string[] standardFields = SilverlightConfigHandler.CommonSettings.StandardFields;
                        foreach (string fieldName in standardFields.Where(fieldName => myItem.Fields[fieldName] != null))
                        {
                            myItem.Fields[fieldName].Value = string.Empty;
                        }

                        foreach (Field field in myItem.Fields)
                        {
                            if (field.Section == sectionName)
                            {
                                myItem.Fields[field.Name].Value = string.Empty;
                            }
                        }

                        myItem.Editing.EndEdit();
                    }
                    else
                    {
                        myItem.Editing.BeginEdit();

                        if (doc.DocumentElement != null)
                        {
                            foreach (XmlNode childNode in doc.DocumentElement)
                            {
                                // Child nodes that are not elements, such as comments, have no
                                // attribute collection and are skipped.
                                if (childNode.Attributes != null)
                                {
                                    string fieldId = childNode.Attributes["Name"].Value;
                                    // The Name attribute is parsed as an ID, so it must hold a
                                    // field ID rather than a field name.
                                    var itemFieldID = new ID(fieldId);

                                    var itemField = myItem.Fields[itemFieldID];
                                    if (itemField != null)
                                    {
                                        // Here the choice uses the item's own field type, not a
                                        // type sent by the client, and no read-only flag is
                                        // consulted.
                                        switch (itemField.Type.ToLower())
                                        {
                                            case "multilist":
                                            case "checklist":
                                            case "treelist":
                                                // The value is a pipe-separated list of IDs.
                                                SetMultiSelectField(myItem, childNode.Attributes["Value"].Value, itemFieldID);
                                                break;
                                            case "datetime":
                                                // The value is a tick count; see
                                                // SetDateField(string).
                                                itemField.Value = SetDateField(childNode.Attributes["Value"].Value);
                                                break;
                                            case "rich text":
                                                itemField.Value = childNode.Attributes["Value"].Value;
                                                break;
                                            default:
                                                itemField.Value = childNode.Attributes["Value"].Value;
                                                break;
                                        }
                                    }
                                }
                            }
                        }

                        myItem.Editing.EndEdit();
                    }
                }
            }
        }
        #endregion

        #region Private method

        /// <summary>
        /// Applies only when the item's template name is exactly P_Document and the saved field is
        /// named reference in the main layout section, both compared ignoring case. The new value
        /// is treated as the path or ID of a master item; PageWidth, PageHeight and Bleed are read
        /// from that master's fields in the named template section and copied into same-named
        /// fields on myItem. If the master or its section is missing, the three fields are set to
        /// empty strings.
        /// </summary>
        private static void SetDocMasterFields(Item myItem, MetaItem metaItem, ID fieldID)
        {
            if (myItem.TemplateName == "P_Document" && myItem.Fields[fieldID] != null && myItem.Fields[fieldID].Name.ToLower() == "reference" && myItem.Fields[fieldID].Section.ToLower() == "main layout")
            {
                Database sitecoreDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                string width = string.Empty;
                string height = string.Empty;
                string bleed = string.Empty;

                // GetItem is called without a language, so the master's values come from the
                // context language version.
                Item selectedMaster = sitecoreDataBase.GetItem(metaItem.Value);
                if (selectedMaster != null)
                {
                    // Fields are located through the template section, so only fields defined in
                    // that section are read, by their IDs.
                    var section = selectedMaster.Template.GetSection("InDesign connector");
                    if (section != null)
                    {
                        var pageWidthField = section.GetField("PageWidth");
                        if (pageWidthField != null && selectedMaster.Fields[pageWidthField.ID] != null)
                        {
                            width = selectedMaster.Fields[pageWidthField.ID].Value;
                        }

                        var pageHeightField = section.GetField("PageHeight");
                        if (pageHeightField != null && selectedMaster.Fields[pageHeightField.ID] != null)
                        {
                            height = selectedMaster.Fields[pageHeightField.ID].Value;
                        }

                        var bleedField = section.GetField("Bleed");
                        if (bleedField != null && selectedMaster.Fields[bleedField.ID] != null)
                        {
                            bleed = selectedMaster.Fields[bleedField.ID].Value;
                        }
                    }
                }

                // Each target field is written only if the document item has it; a missing source
                // value writes an empty string.
                if (myItem.Fields["PageWidth"] != null)
                {
                    myItem.Fields["PageWidth"].Value = width;
                }

                if (myItem.Fields["PageHeight"] != null)
                {
                    myItem.Fields["PageHeight"].Value = height;
                }

                if (myItem.Fields["Bleed"] != null)
                {
                    myItem.Fields["Bleed"].Value = bleed;
                }
            }
        }

        /// <summary>
        /// True only when the field's definition item exists and its ReadOnly checkbox holds "1"; a
        /// missing definition or definition item means editable.
        /// </summary>
        private static bool IsReadOnly(Database sitecoreDataBase, Field field)
        {
            bool isReadOnly = false;
            TemplateField templateField = field.GetTemplateField();
            if (templateField != null)
            {
                // Read without a language argument, unlike the lookup in CreateMetaItem.
                Item templateFieldItem = sitecoreDataBase.GetItem(templateField.ID);
                if (templateFieldItem != null && templateFieldItem.Fields[FieldIDs.ReadOnly].Value == "1")
                {
                    isReadOnly = true;
                }
            }
            return isReadOnly;
        }

        /// <summary>
        /// Turns a multi-value field into selection entries named after the selected items; a null
        /// field, as passed for template definitions, gives an empty list. IDs that no longer
        /// resolve to an item are left out.
        /// </summary>
        private static List<MetaSourceItem> GetMultilistSelectedValues(Field field, Database sitecoreDataBase)
        {
            List<MetaSourceItem> result = new List<MetaSourceItem>();
            if (field == null)
            {
                return result;
            }

            // MultilistField reads the selected IDs from the pipe-separated field value.
            var multiListField = (MultilistField)field;
            foreach (string selId in multiListField.Items)
            {
                Item selectedItem = sitecoreDataBase.GetItem(new ID(selId));
                if (selectedItem != null)
                {
                    MetaSourceItem selectedMetaItem = new MetaSourceItem() { ID = selId, Name = selectedItem.Name };
                    result.Add(selectedMetaItem);
                }
            }

            return result;
        }

        /// <summary>
        /// Converts stored date text into its tick count as text for the client. Empty input gives
        /// empty output; an exception while parsing is logged and also gives empty output.
        /// DateTime.MinValue is the fallback handed to the parser.
        /// </summary>
        private static string GetDateValue(string value)
        {
            string resValue = string.Empty;
            try
            {
                if (!String.IsNullOrEmpty(value))
                {
                    // The invariant culture keeps parsing independent of the server's regional
                    // settings.
                    resValue = DateUtil.ParseDateTime(value, DateTime.MinValue, System.Globalization.CultureInfo.InvariantCulture).Ticks.ToString();
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                LoggingManager.PrintLogger.LogMessage(message, ex, Level.ERROR);
                resValue = string.Empty;
            }

            return resValue;
        }

        /// <summary>
        /// Fills SourceList from the children of dataSourceItem and SelectedValues from the field.
        /// For Lookup, the stored value goes into SelectedValues, or the none item when the value
        /// is empty, and SourceList starts with a none node. For Checklist and Multilist, stored
        /// IDs that match a child mark it IsSelected and get a selection entry; IDs outside the
        /// source are not reported. SelectedIndex points into SourceList.
        /// </summary>
        private static void InitListFieldsSourceAndSelection(MetaItem metaItem, Field field, Item dataSourceItem, User user, Language contentLanguage)
        {
            var fieldValueString = string.Empty;

            metaItem.SelectedValues = new List<MetaSourceItem>();
            metaItem.SourceList = new List<MetaSourceItem>();
            // -1 means no child matched; it stays -1 for every type but Lookup.
            int selectedIndex = -1;
            bool addedNone = false;

            if (metaItem.MetaType == MetaItemType.Lookup)
            {
                Item noneItem = ItemHelper.GetNoneItem(user, contentLanguage);
                // A null field, as passed for template definitions, is treated as an empty value.
                fieldValueString = field != null ? field.Value : string.Empty;

                if (!string.IsNullOrEmpty(fieldValueString))
                {
                    // The raw stored value is used as both ID and Name, without resolving it to an
                    // item.
                    MetaSourceItem fieldValue = new MetaSourceItem() { ID = fieldValueString, Name = fieldValueString };
                    metaItem.SelectedValues.Add(fieldValue);
                }
                else
                {
                    if (noneItem != null)
                    {
                        // The none selection is tagged with Guid.Empty as its ID and takes the
                        // none item's title, or its name when the item has no title field.
                        var selectedMetaItem = new MetaSourceItem()
                            {
                                ID = Guid.Empty.ToString(),
                                Name = noneItem.Fields["title"] != null ? noneItem.Fields["title"].Value : noneItem.Name
                            };

                        if (noneItem.Fields["Skin Icon"] != null)
                        {
                            selectedMetaItem.Icon = noneItem.Fields["Skin Icon"].Value;
                        }

                        metaItem.SelectedValues.Add(selectedMetaItem);
                    }
                }

                // add none node
                if (noneItem != null)
                {
                    // This none node always sits at SourceList index 0, which is why SelectedIndex
                    // is shifted by one at the end.
                    MetaSourceItem noneNode = new MetaSourceItem()
                        {
                            ID = string.Empty,
                            Name = noneItem.Fields["title"] != null ? noneItem.Fields["title"].Value : noneItem.Name,
                            Description = string.Empty
                        };

                    if (noneItem.Fields["Skin Icon"] != null)
                    {
                        noneNode.Icon = noneItem.Fields["Skin Icon"].Value;
                    }

                    metaItem.SourceList.Add(noneNode);
                    addedNone = true;
                }
            }

            int idx = 0;
            // Without a source item no children are listed, and multi-select fields get no
            // selection even when values are stored.
            if (dataSourceItem != null)
            {
                foreach (Item childItem in dataSourceItem.Children)
                {
                    MetaSourceItem node = new MetaSourceItem() { ID = childItem.ID.ToString() };

                    // Titles and descriptions come from the version SitecoreHelper.GetItem returns
                    // for the content language, else from the child as enumerated.
                    Item childTextVersion = SitecoreHelper.GetItem(childItem.ID, contentLanguage) ?? childItem;

                    if (childTextVersion.Fields["title"] != null && !String.IsNullOrEmpty(childTextVersion.Fields["title"].Value))
                    {
                        // Title and Name get the same text, from a non-empty title field or else
                        // from the child's item name.
                        node.Title = node.Name = childTextVersion.Fields["title"].Value;
                    }
                    else
                    {
                        node.Title = node.Name = childItem.Name;
                    }

                    if (childTextVersion.Fields["Description"] != null)
                    {
                        node.Description = childTextVersion.Fields["Description"].Value;
                    }

                    if (metaItem.MetaType == MetaItemType.Lookup)
                    {
                        // IDs are compared after upper-casing, so letter case does not matter but
                        // the text form, braces included, must match.
                        if (fieldValueString != null && fieldValueString.ToUpper() == childItem.ID.ToString().ToUpper())
                        {
                            selectedIndex = idx;
                        }

                        // idx counts only children, so it excludes the none node.
                        idx++;
                    }
                   
                    metaItem.SourceList.Add(node);
                }

                // Selection marking needs the stored value, so template-based calls with a null
                // field mark nothing.
                if (field != null)
                {
                    // set selected values in multi-select fields
                    if (metaItem.MetaType == MetaItemType.Checklist || metaItem.MetaType == MetaItemType.Multilist)
                    {
                        // Exceptions while reading the stored list are logged; entries marked
                        // before the failure stay marked.
                        try
                        {
                            MultilistField list = (MultilistField)field;
                            foreach (string guid in list.Items)
                            {
                                // The match is an exact, case-sensitive comparison of the ID
                                // strings.
                                MetaSourceItem sourceNode = metaItem.SourceList.Find(m => m.ID == guid);
                                if (sourceNode != null)
                                {
                                    sourceNode.IsSelected = true;

                                    MetaSourceItem selectedNode = new MetaSourceItem()
                                        {
                                            ID = guid,
                                            Name = sourceNode.Name,
                                            Title = sourceNode.Title
                                        };

                                    metaItem.SelectedValues.Add(selectedNode);
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            LoggingManager.DesktopLogger.LogMessage(exception.Message, exception, Level.ERROR);
                        }
                    }
                }
            }

            // Example: with a none item and a value matching the third child (idx 2),
            // SelectedIndex is 2 + 1 = 3, the child's position after the none node; with no match
            // it is -1 + 1 = 0, the none node; without a none item and no match it stays -1.
            metaItem.SelectedIndex = selectedIndex + (addedNone ? 1 : 0);
        }

        /// <summary>
        /// Like GetMultilistSelectedValues, but each selection is labelled with the path
        /// ItemHelper.GetFolderPath builds from the source item and the selected item; a null field
        /// leaves an empty list.
        /// </summary>
        private static void GetTreeListSelection(MetaItem metaItem, Field field, Database sitecoreDataBase, Item sourceItem)
        {
            metaItem.SelectedValues = new List<MetaSourceItem>();
            if (field == null)
            {
                return;
            }

            var multiListField = (MultilistField)field;
            foreach (string selId in multiListField.Items)
            {
                // Selected IDs that no longer resolve to an item are left out.
                Item selectedItem = sitecoreDataBase.GetItem(new ID(selId));
                if (selectedItem != null)
                {
                    string fullPath = ItemHelper.GetFolderPath(sourceItem, selectedItem);
                    MetaSourceItem selectedMetaItem = new MetaSourceItem() { ID = selId, Name = fullPath };
                    metaItem.SelectedValues.Add(selectedMetaItem);
                }
            }
        }

        /// <summary>
        /// Sets a single selection for a drop tree: the item named by a valid ID value, labelled
        /// with its folder path, or the none entry when the value is empty or not an ID. A valid ID
        /// whose item is missing leaves the selection empty, without a none entry. Exceptions are
        /// logged and keep whatever was filled.
        /// </summary>
        private static void GetDropTreeSelection(MetaItem metaItem, string fieldValue, User user, Language contentLanguage, Database sitecoreDataBase, Item sourceItem)
        {
            try
            {
                metaItem.SelectedValues = new List<MetaSourceItem>();

                if (!String.IsNullOrEmpty(fieldValue) && ID.IsID(fieldValue))
                {
                    // Looked up in the content language, matching the tree built by
                    // CreateSourceTree.
                    Item selectedItem = sitecoreDataBase.GetItem(new ID(fieldValue), contentLanguage);
                    if (selectedItem == null)
                    {
                        return;
                    }

                    string fullPath = ItemHelper.GetFolderPath(sourceItem, selectedItem);
                    MetaSourceItem selectedMetaItem = new MetaSourceItem() { ID = fieldValue, Name = fullPath };
                    metaItem.SelectedValues.Add(selectedMetaItem);
                }
                else
                {
                    // The none entry is added only when a none item is found.
                    Item noneItem = ItemHelper.GetNoneItem(user, contentLanguage);
                    if (noneItem != null)
                    {
                        var selectedMetaItem = new MetaSourceItem()
                        {
                            ID = Guid.Empty.ToString(),
                            Name = noneItem.Fields["title"] != null ? noneItem.Fields["title"].Value : noneItem.Name
                        };

                        if (noneItem.Fields["Skin Icon"] != null)
                        {
                            selectedMetaItem.Icon = noneItem.Fields["Skin Icon"].Value;
                        }

                        metaItem.SelectedValues.Add(selectedMetaItem);
                    }
                }
            }
            catch (Exception exception)
            {
                LoggingManager.PrintLogger.LogMessage("GetDropTreeSelection:" + exception.Message, exception, Level.ERROR);
            }
        }

        /// <summary>
        /// Rebuilds a multi-value field from SelectedValues: the field is emptied first, then each
        /// ID is added unless already present, so duplicates collapse. Example: selections A, B, A
        /// store A|B; an empty list leaves the field empty.
        /// </summary>
        private static void SetMultiSelectField(Item myItem, MetaItem metaItem, ID fieldID)
        {
            if (myItem.Fields[fieldID] != null)
            {
                // Emptying first makes the save replace the stored list instead of merging with
                // it.
                myItem.Fields[fieldID].Value = string.Empty;

                foreach (MetaSourceItem selectedValue in metaItem.SelectedValues)
                {
                    if (!((MultilistField)myItem.Fields[fieldID]).Contains(selectedValue.ID))
                    {
                        ((MultilistField)myItem.Fields[fieldID]).Add(selectedValue.ID);
                    }
                }
            }
        }

        /// <summary>
        /// Same rebuild from a pipe-separated string. Because Where is evaluated lazily, each
        /// element is checked against the field after the previous Add, so "A|B|A" stores A|B.
        /// </summary>
        private static void SetMultiSelectField(Item myItem, string value, ID fieldID)
        {
            if (myItem.Fields[fieldID] != null)
            {
                // Emptying first makes the save replace the stored list; a null or empty value
                // leaves it empty.
                myItem.Fields[fieldID].Value = string.Empty;

                if (!string.IsNullOrEmpty(value))
                {
                    string[] elements = value.Split('|');

                    foreach (string element in elements.Where(i => !((MultilistField)myItem.Fields[fieldID]).Contains(i)))
                    {
                        ((MultilistField)myItem.Fields[fieldID]).Add(element);
                    }
                }
            }
        }
        #endregion
    }
}
