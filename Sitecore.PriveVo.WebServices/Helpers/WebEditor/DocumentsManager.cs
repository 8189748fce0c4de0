/*
 * Loads print-editor documents and pages from a Sitecore database into editor model objects, and
 * writes edited pages back. GetDocument and GetPage switch to a temporary user, read the design
 * XML (colors, styles, layers) and the page settings from item fields, resolve embedded fonts, and
 * hand each page's tree to EditorHelper.TreeReader. SavePage and SaveDocument walk each page's
 * top-level items by ItemState, creating, deleting, restoring or updating snippets and sticky
 * notes, then go one level down into child items through SaveEditorItem. Each newly created item's
 * client ID is recorded against its database ID in insertedItemIDs, so the caller can remap. All
 * methods share one static database handle and an invariant number format for values written back.
 */
namespace Sitecore.PriveVo.WebServices.Helpers.WebEditor
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml;
    using log4net.spi;
    using Sitecore.Data;
    using Sitecore.Data.Items;
    using Sitecore.Globalization;
    using Sitecore.PriveVo.Configuration;
    using Sitecore.PriveVo.Models.WebEditor;
    using Sitecore.PriveVo.Models.WebEditor.Enums;
    using Sitecore.PriveVo.PublishingEngine;
    using Sitecore.PriveVo.WebServices.Configuration;
    using Sitecore.PriveVo.WebServices.Helpers;
    using Sitecore.PriveVo.WebServices.Logging;
    using Sitecore.PriveVo.WebServices.Workflows;
    using Sitecore.Security.Accounts;

    /// <summary>
    /// Static-only helper: every member works on the shared SitecoreBase database, so no instance
    /// state is involved.
    /// </summary>
    public class DocumentsManager
    {
        /// <summary>
        /// Database handle resolved once, in the static constructor, from the configured database
        /// name; every read and write in this class goes through it.
        /// </summary>
        private static readonly Database SitecoreBase;

        /// <summary>
        /// Invariant number format used whenever a double is written into a field, so 12.5 is
        /// stored as "12.5" whatever the server culture is.
        /// </summary>
        private static readonly NumberFormatInfo NumberInfo;

        /// <summary>
        /// Language of the document being loaded by GetDocument. The field is static, so
        /// ThreadStatic gives each thread its own value and concurrent requests on different
        /// threads do not overwrite each other's language.
        /// </summary>
        [ThreadStatic]
        private static Language docLanguage;

        /// <summary>
        /// Initializes both static fields once, before any other member of the class is used.
        /// </summary>
        static DocumentsManager()
        {
            NumberInfo = CultureInfo.InvariantCulture.NumberFormat;
            SitecoreBase = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        }

        /// <summary>
        /// Builds the editor model for a whole document. documentId may name the document itself or
        /// any item below it; in the second case only the branch leading to that item is loaded.
        /// Returns null when the user cannot be created or no P_Document item is found. fullContent
        /// and fullTraverse are passed unchanged to EditorHelper.TreeReader.
        /// </summary>
        [CLSCompliant(false)]
        public static PrintWebEditorDocument GetDocument(string documentId, string userName, string lang, bool fullContent, bool fullTraverse)
        {
            // Stays null, and is returned as null, when no document item is resolved below.
            PrintWebEditorDocument printWebEditorDocument = null;

            // design
            string colorsContent = string.Empty;
            // The design strings receive raw XML from the document's design fields; they stay
            // empty when FillDocumentAttributes finds no value, and the parsers below then return
            // empty lists.
            string layersContent = string.Empty;
            string preferencesContent = string.Empty;
            string stylesContent = string.Empty;

            // Temporary account for userName in the configured domain; all item reads below run
            // under it through UserSwitcher, so item security is evaluated for that user.
            User user = UserHelper.CreateTemporaryUser(userName, WebConfigHandler.CommonSettings.Domain);

            // Stored in the thread-static field; each page item is re-read in this language inside
            // the loop below, so it must be set before that loop.
            docLanguage = LanguageHelper.GetLanguage(lang, false);

            if (user == null)
            {
                return null;
            }


            using (new UserSwitcher(user))
            {
                Item documentItem = null;
                var snippetsParentsID = new List<ID>();
                // Fetched in docLanguage; a null result leaves documentItem null, and the method
                // then returns null.
                Item sitecoreItem = SitecoreBase.GetItem(documentId, docLanguage);

                // When the requested item is not itself a document, LookupPathToParent climbs to
                // the enclosing P_Document and collects the IDs on the way into snippetsParentsID.
                // Those IDs later filter which pages and page children are loaded. For example,
                // asking for a snippet on one page loads only that page's branch, not the other
                // pages.
                if (sitecoreItem != null && sitecoreItem.TemplateName != "P_Document")
                {
                    SitecoreHelper.LookupPathToParent(sitecoreItem, ref documentItem, ref snippetsParentsID, "P_Document");
                }
                else
                {
                    // Either the document itself or null; snippetsParentsID stays empty, which
                    // below means every page is loaded.
                    documentItem = sitecoreItem;
                }

                if (documentItem != null)
                {
                    // Fills the four design strings by ref, possibly from a referenced document
                    // (see FillDocumentAttributes).
                    FillDocumentAttributes(documentItem, ref colorsContent, ref layersContent, ref preferencesContent, ref stylesContent);

                    printWebEditorDocument = new PrintWebEditorDocument { Language = lang, ID = documentItem.ID.Guid };
                    // With a workbox configured, workflow state is set up by WorkflowOperations;
                    // without one, every document is reported as approved.
                    if (SilverlightConfigHandler.PrintSettings.HasWorkbox)
                    {
                        WorkflowOperations.InitWorkflow(printWebEditorDocument, documentItem, user);
                    }
                    else
                    {
                        printWebEditorDocument.Approved = true;
                    }

                    // Sets the document's permission information for this user from the item;
                    // pages get the same treatment in the loop below.
                    SecurityHelper.SecurityAssignments(printWebEditorDocument, documentItem, user);

                    //convert colors
                    printWebEditorDocument.Colors = FillDocumentSwatches(colorsContent);
                    // The raw colors XML is kept next to the parsed swatches under the key
                    // "Colors", as the styles XML is kept under "Styles" further down.
                    printWebEditorDocument.ExternalProperties.Add("Colors", colorsContent);
                    printWebEditorDocument.Preferences = preferencesContent;

                    //convert styles for paragraph styles, character styles, table styles
                    List<PrintWebEditorTextStyle> characterStyles;
                    List<PrintWebEditorTextStyle> paragraphStyles;
                    List<PrintWebEditorTableStyle> tableStyles;

                    // Splits the styles XML into three lists; empty styles XML gives three empty
                    // lists.
                    FillDocumentTextStyles(stylesContent, out characterStyles, out paragraphStyles, out tableStyles);
                    printWebEditorDocument.CharacterStyles = characterStyles;

                    // Links each character style to an embedded font. The key is the family plus
                    // "*" plus the style, for example "Arial*Bold". The first style with a new key
                    // fetches the font; later styles with the same key reuse the stored entry.
                    // Styles without a family are skipped.
                    foreach (var characterStyle in printWebEditorDocument.CharacterStyles)
                    {
                        if (string.IsNullOrEmpty(characterStyle.FontFamily))
                        {
                            continue;
                        }

                        // The key is built from the family name as read from the XML, before that
                        // name is replaced by the internal font name below, so styles that share a
                        // family and style share one entry.
                        if (!printWebEditorDocument.EmbeddedFonts.ContainsKey(characterStyle.FontFamily + "*" + characterStyle.FontStyle))
                        {
                            var fontName = string.Empty;
                            var fontData = FontsHelper.GetFont(characterStyle.FontFamily, characterStyle.FontStyle, out fontName);

                            // Only a non-empty font is stored. If GetFont returns nothing, no
                            // entry is added and the style keeps its family name and gets no
                            // reference; the next style with the same key calls GetFont again.
                            if (fontData != null && fontData.Length > 0)
                            {
                                // Order matters: the reference is built from the original family
                                // before FontFamily is overwritten with the font's internal name.
                                characterStyle.EmbeddedFontsReference = characterStyle.FontFamily + "*" + characterStyle.FontStyle;
                                printWebEditorDocument.EmbeddedFonts.Add(characterStyle.EmbeddedFontsReference, new PrintWebEditorEmbbededFontSource { FontSource = fontData, FontName = characterStyle.FontFamily, InternalFontName = fontName });
                                characterStyle.FontFamily = fontName;
                            }
                        }
                        else
                        {
                            // The key is already stored, so the style takes the same reference and
                            // internal name without fetching the font again.
                            characterStyle.EmbeddedFontsReference = characterStyle.FontFamily + "*" + characterStyle.FontStyle;
                            characterStyle.FontFamily = printWebEditorDocument.EmbeddedFonts[characterStyle.EmbeddedFontsReference].InternalFontName;
                        }
                    }

                    printWebEditorDocument.ParagraphStyles = paragraphStyles;

                    // Same font resolution as for character styles, except that a paragraph style
                    // with an empty family is not skipped; its key becomes "*" plus the style, for
                    // example "*Bold". Character styles ran first, so a paragraph style with the
                    // same family and style reuses their entry.
                    foreach (var paragraphStyle in printWebEditorDocument.ParagraphStyles)
                    {
                        if (!printWebEditorDocument.EmbeddedFonts.ContainsKey(paragraphStyle.FontFamily + "*" + paragraphStyle.FontStyle))
                        {
                            var fontName = string.Empty;
                            var fontData = FontsHelper.GetFont(paragraphStyle.FontFamily, paragraphStyle.FontStyle, out fontName);

                            if (fontData != null && fontData.Length > 0)
                            {
                                paragraphStyle.EmbeddedFontsReference = paragraphStyle.FontFamily + "*" + paragraphStyle.FontStyle;
                                printWebEditorDocument.EmbeddedFonts.Add(paragraphStyle.EmbeddedFontsReference, new PrintWebEditorEmbbededFontSource() { FontSource = fontData, FontName = paragraphStyle.FontFamily, InternalFontName = fontName });
                                paragraphStyle.FontFamily = fontName;
                            }
                        }
                        else
                        {
                            paragraphStyle.EmbeddedFontsReference = paragraphStyle.FontFamily + "*" + paragraphStyle.FontStyle;
                            paragraphStyle.FontFamily = printWebEditorDocument.EmbeddedFonts[paragraphStyle.EmbeddedFontsReference].InternalFontName;
                        }
                    }

                    printWebEditorDocument.TableStyles = tableStyles;
                    printWebEditorDocument.ExternalProperties.Add("Styles", stylesContent);

                    //convert layers
                    printWebEditorDocument.Layers = FillDocumentLayers(layersContent);

                    printWebEditorDocument.Name = documentItem.Name;
                    // Read in the document's language; an empty display name is passed through as
                    // is.
                    printWebEditorDocument.DisplayName = documentItem.Fields[FieldIDs.DisplayName].Value;

                    if (documentItem.Fields["PageWidth"] != null && documentItem.Fields["PageWidth"].Value != string.Empty)
                    {
                        printWebEditorDocument.PageWidth = Convert.ToDouble(documentItem.Fields["PageWidth"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                    }

                    if (documentItem.Fields["PageHeight"] != null && documentItem.Fields["PageHeight"].Value != string.Empty)
                    {
                        printWebEditorDocument.PageHeight = Convert.ToDouble(documentItem.Fields["PageHeight"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                    }

                    if (documentItem.Fields["Bleed"] != null && documentItem.Fields["Bleed"].Value != string.Empty)
                    {
                        printWebEditorDocument.Bleed = Convert.ToDouble(documentItem.Fields["Bleed"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                    }

                    // Document children are containers, and their children are the pages. With a
                    // non-empty snippetsParentsID, both levels are filtered to IDs on the
                    // looked-up path; with an empty list, every container and page is taken.
                    foreach (Item pageParentItem in documentItem.Children)
                    {
                        if (snippetsParentsID.Count > 0 && !snippetsParentsID.Contains(pageParentItem.ID))
                        {
                            continue;
                        }

                        if (pageParentItem.Name == null)
                        {
                            continue;
                        }

                        foreach (Item itemChild in pageParentItem.Children)
                        {
                            if (snippetsParentsID.Count > 0 && !snippetsParentsID.Contains(itemChild.ID))
                            {
                                continue;
                            }

                            // Children named exactly "version" (case-sensitive) are not treated as
                            // pages and are skipped.
                            if (itemChild.Name.Equals("version"))
                            {
                                continue;
                            }

                            // Re-read by ID in docLanguage, so page fields and the display name
                            // come from that language; a null result skips the page.
                            Item pageItem = SitecoreBase.GetItem(itemChild.ID, docLanguage);

                            if (pageItem == null)
                            {
                                continue;
                            }

                            var page = new PrintWebEditorPage();
                            SecurityHelper.SecurityAssignments(page, pageItem, user);
                            page.ID = pageItem.ID.Guid;
                            page.Name = pageItem.Name;
                            page.DisplayName = pageItem.Fields[FieldIDs.DisplayName].Value;
                            page.Language = lang;
                            // The icon path comes from the document item, so every page in the
                            // result carries the document's icon; GetPage uses the page's own
                            // icon.
                            page.IconPath = ItemHelper.GetIconPath(documentItem);
                            LoadPageAttributes(page, pageItem);

                            printWebEditorDocument.Pages.Add(page);

                            // Fills page.Items from the page item's subtree, applying the same
                            // snippetsParentsID filter, passing state Changed, and using a fresh
                            // ID map for each page.
                            EditorHelper.TreeReader(page.Items, pageItem, user, snippetsParentsID, fullContent, fullTraverse, docLanguage, PrintWebEditorItemState.Changed, new Dictionary<Guid, Guid>());
                        }
                    }
                }
            }

            return printWebEditorDocument;
        }

        /// <summary>
        /// Loads one page by ID together with its item tree. Returns null when the user cannot be
        /// created, the item does not exist in that language, or its template is not P_Page. Unlike
        /// GetDocument, it uses a local language variable and does not filter the tree.
        /// </summary>
        [CLSCompliant(false)]
        public static PrintWebEditorPage GetPage(string pageId, string userName, string lang, bool fullContent, bool fullTraverse)
        {
            Language language = LanguageHelper.GetLanguage(lang, false);
            User user = UserHelper.CreateTemporaryUser(userName, WebConfigHandler.CommonSettings.Domain);

            if (user == null)
            {
                return null;
            }

            using (new UserSwitcher(user))
            {
                var pageItem = SitecoreBase.GetItem(pageId, language);

                // Only P_Page items are accepted; a document or snippet ID returns null instead of
                // a partial result.
                if (pageItem == null || pageItem.TemplateName != "P_Page")
                {
                    return null;
                }

                PrintWebEditorPage printWebEditorPage = new PrintWebEditorPage();
                SecurityHelper.SecurityAssignments(printWebEditorPage, pageItem, user);
                printWebEditorPage.ID = pageItem.ID.Guid;
                printWebEditorPage.Name = pageItem.Name;
                printWebEditorPage.DisplayName = pageItem.Fields[FieldIDs.DisplayName].Value;
                printWebEditorPage.Language = lang;
                printWebEditorPage.IconPath = ItemHelper.GetIconPath(pageItem);
                LoadPageAttributes(printWebEditorPage, pageItem);
                // The empty ID list means no path filter, so the whole tree below the page is
                // read, subject to fullContent and fullTraverse.
                EditorHelper.TreeReader(printWebEditorPage.Items, pageItem, user, new List<ID>(), fullContent, fullTraverse, language, PrintWebEditorItemState.Changed, new Dictionary<Guid, Guid>());

                return printWebEditorPage;
            }
        }

        /// <summary>
        /// Saves one page and its items. Returns -1 when no item with page.ID exists; 0 when the
        /// user cannot be created, Language.Parse returns null, or an exception is thrown midway;
        /// and 1 when every item was processed. insertedItemIDs maps each client-side ID of a newly
        /// created item to the ID it received in the database.
        /// </summary>
        [CLSCompliant(false)]
        public static int SavePage(PrintWebEditorPage page, string userName, out Dictionary<Guid, Guid> insertedItemIDs)
        {
            int status = 0;
            // Assigned first, so the out parameter is a valid, possibly partly filled, map on
            // every return path, including after an exception.
            insertedItemIDs = new Dictionary<Guid, Guid>();

            try
            {
                // Looked up by ID before any user switch and without a language, so this existence
                // check runs under whatever user is current.
                Item pageItem = SitecoreBase.GetItem(page.ID.ToString());

                if (pageItem == null)
                {
                    return -1;
                }

                User user = UserHelper.CreateTemporaryUser(userName, WebConfigHandler.CommonSettings.Domain);
                // Parsed from the page model rather than from a request argument; all versions
                // added and all text written below use this language.
                Language language = Language.Parse(page.Language);

                if (language == null)
                {
                    LoggingManager.DesktopLogger.LogMessage("SavePage language is null", Level.ERROR);
                    return status;
                }

                if (user == null)
                {
                    return status;
                }

                using (new UserSwitcher(user))
                {
                    // Ensures the page has a version in the target language before
                    // FillPageAttributes writes to it.
                    AddLanguageVersion(language, pageItem);

                    FillPageAttributes(page, pageItem);

                    // The sort order counts only top-level items that are kept. For example, items
                    // in the states New, Deleted and Changed get sort orders 1 and 2; the deleted
                    // item uses no number.
                    int sortOrder = 1;

                    foreach (var item in page.Items)
                    {
                        // Items in any other state pass through the switch unchanged, but their
                        // children are still saved below.
                        switch (item.ItemState)
                        {
                            // New sticky notes are created by SaveSticky, which updates item.ID
                            // itself. Other new items become snippets, and their ID is replaced
                            // here with the new snippet ID, so their children are attached to it.
                            // If CreateSnippet fails, it returns Guid.Empty, and SaveEditorItem
                            // then creates no new children.
                            case PrintWebEditorItemState.New:

                                if (item is PrintWebEditorStickyNote)
                                {
                                    SaveSticky(item, page.ID, user, sortOrder, ref insertedItemIDs);
                                }
                                else
                                {
                                    var newParentId = CreateSnippet(item, page.ID, user, language, sortOrder, ref insertedItemIDs);
                                    item.ID = newParentId;
                                }

                                sortOrder++;

                                break;
                            // The children of a deleted item are not visited: continue moves to
                            // the next top-level item and skips the child loop.
                            case PrintWebEditorItemState.Deleted:
                                ItemHelper.DeleteItem(SitecoreBase.GetItem(item.ID.ToString()), user);

                                continue;
                            // An item marked Changed that no longer exists is first restored by
                            // ID, so the update below has an item to write to.
                            case PrintWebEditorItemState.Changed:
                                if (SitecoreBase.GetItem(item.ID.ToString()) == null)
                                {
                                    ItemHelper.RestoreItem(item.ID.ToString(), SitecoreBase);
                                }

                                if (item is PrintWebEditorStickyNote)
                                {
                                    SaveSticky(item, page.ID, user, sortOrder, ref insertedItemIDs);
                                }
                                else
                                {
                                    UpdateSnippet(item, user, sortOrder, language);
                                }

                                sortOrder++;

                                break;
                        }

                        // Children are saved one level down with the parent's current ID, which
                        // for a just-created snippet is already the new database ID.
                        foreach (var editorItem in item.Items)
                        {
                            SaveEditorItem(editorItem, item.ID, user, language, ref insertedItemIDs);
                        }
                    }

                    // Reached only when no exception was thrown; a failure above leaves status 0
                    // even if some items were already written.
                    status = 1;
                }
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage("SavePage " + ex.Message, ex, Level.ERROR);
            }

            return status;
        }

        /// <summary>
        /// Saves every page of a document under one user switch. Returns -1 when the document item
        /// is missing, 0 when the user cannot be created or any page ends with status 0, and 1
        /// otherwise. savePagesStatus gives each page 1 on success, -1 if its item is missing, and
        /// 0 if its language does not parse or an exception was thrown.
        /// </summary>
        [CLSCompliant(false)]
        public static int SaveDocument(PrintWebEditorDocument document, string userName, out Dictionary<Guid, Guid> insertedItemIDs, out Dictionary<Guid, int> savePagesStatus)
        {
            int status = 0;
            insertedItemIDs = new Dictionary<Guid, Guid>();
            savePagesStatus = new Dictionary<Guid, int>();

            // Only the existence of this item is checked; pages are then looked up by their own
            // IDs, not as children of this item.
            var docItem = SitecoreBase.GetItem(document.ID.ToString());

            if (docItem == null)
            {
                return -1;
            }

            var user = UserHelper.CreateTemporaryUser(userName, WebConfigHandler.CommonSettings.Domain);

            if (user == null)
            {
                return status;
            }

            using (new UserSwitcher(user))
            {
                // Each page is saved in its own try block, so a failure on one page is logged and
                // the loop continues with the next page; insertedItemIDs collects new IDs across
                // all pages.
                foreach (var page in document.Pages)
                {
                    // Starts at 0, so a page that fails the language check or throws keeps 0,
                    // which forces the overall status to 0.
                    savePagesStatus[page.ID] = 0;

                    try
                    {
                        var pageItem = SitecoreBase.GetItem(page.ID.ToString());

                        if (pageItem == null)
                        {
                            // A missing page is marked -1 and does not make the overall status 0.
                            savePagesStatus[page.ID] = -1;
                            continue;
                        }

                        var language = Language.Parse(page.Language);

                        if (language == null)
                        {
                            LoggingManager.DesktopLogger.LogMessage(string.Format("SaveDocument: Page {0} language is null", page.ID), Level.ERROR);
                            continue;
                        }

                        // The steps from here to the end of the page match SavePage: language
                        // version, page fields, then top-level items by state with a running sort
                        // order, then their children.
                        AddLanguageVersion(language, pageItem);
                        FillPageAttributes(page, pageItem);

                        int sortOrder = 1;

                        foreach (var item in page.Items)
                        {
                            switch (item.ItemState)
                            {
                                case PrintWebEditorItemState.New:

                                    if (item is PrintWebEditorStickyNote)
                                    {
                                        SaveSticky(item, page.ID, user, sortOrder, ref insertedItemIDs);
                                    }
                                    else
                                    {
                                        var newParentId = CreateSnippet(item, page.ID, user, language, sortOrder, ref insertedItemIDs);
                                        item.ID = newParentId;
                                    }

                                    sortOrder++;

                                    break;
                                case PrintWebEditorItemState.Deleted:
                                    ItemHelper.DeleteItem(SitecoreBase.GetItem(item.ID.ToString()), user);

                                    continue;
                                case PrintWebEditorItemState.Changed:
                                    if (SitecoreBase.GetItem(item.ID.ToString()) == null)
                                    {
                                        ItemHelper.RestoreItem(item.ID.ToString(), SitecoreBase);
                                    }

                                    if (item is PrintWebEditorStickyNote)
                                    {
                                        SaveSticky(item, page.ID, user, sortOrder, ref insertedItemIDs);
                                    }
                                    else
                                    {
                                        UpdateSnippet(item, user, sortOrder, language);
                                    }

                                    sortOrder++;

                                    break;
                            }

                            foreach (var editorItem in item.Items)
                            {
                                SaveEditorItem(editorItem, item.ID, user, language, ref insertedItemIDs);
                            }
                        }

                        savePagesStatus[page.ID] = 1;
                    }
                    catch (Exception ex)
                    {
                        LoggingManager.PrintLogger.LogMessage(ex.Message, ex, Level.ERROR);
                    }
                }

                // Overall success means no page was left at 0. For example, statuses {A: 1, B: -1}
                // give 1 and {A: 1, B: 0} give 0; a document with no pages also gives 1.
                status = savePagesStatus.ContainsValue(0) ? 0 : 1;
            }

            return status;
        }

        /// <summary>
        /// Walks up the parent chain until a P_Document item is found and leaves it in docItem. If
        /// none is found, docItem ends as the topmost ancestor reached, so callers need to check
        /// its template. A null start item leaves docItem unchanged.
        /// </summary>
        internal static void GetParentDocument(Item currentItem, ref Item docItem)
        {
            if (currentItem == null)
            {
                return;
            }

            // Overwritten at each level on the way up; the recursion stops either at a P_Document
            // or when Parent is null.
            docItem = currentItem;

            if (currentItem.TemplateName == "P_Document")
            {
                return;
            }

            GetParentDocument(currentItem.Parent, ref docItem);
        }

        /// <summary>
        /// Saves one child item of a top-level item. New items are copied from their master item
        /// under parentId, deleted ones are removed, and changed ones that no longer exist are
        /// restored. Sticky notes are then written by SaveSticky; other items get their fields and
        /// content written, with extra steps for image frames.
        /// </summary>
        private static void SaveEditorItem(PrintWebEditorItem editorItem, Guid parentId, User userItem, Language language, ref Dictionary<Guid, Guid> insertedItemIDs)
        {
            // Local reference passed by ref to CreateItem; CreateItem only changes properties of
            // this same object, so editorItem also sees the new ID.
            var item = editorItem;

            switch (item.ItemState)
            {
                case PrintWebEditorItemState.New:
                    // A new child is copied only when its parent has a real ID; after a failed
                    // CreateSnippet the parent ID is Guid.Empty, and the child keeps its client
                    // ID.
                    if (parentId != Guid.Empty)
                    {
                        CreateItem(ref item, parentId, userItem, ref insertedItemIDs);
                    }

                    break;
                case PrintWebEditorItemState.Deleted:
                    ItemHelper.DeleteItem(SitecoreBase.GetItem(item.ID.ToString()), userItem);

                    // Return, not break: a deleted child gets no field writes.
                    return;
                case PrintWebEditorItemState.Changed:
                    if (SitecoreBase.GetItem(item.ID.ToString()) == null)
                    {
                        ItemHelper.RestoreItem(item.ID.ToString(), SitecoreBase);
                    }

                    break;
            }

            // A sticky note is switched to Changed before SaveSticky, so SaveSticky loads the item
            // by its current ID instead of adding another sticky from the branch. The null sort
            // order leaves the Sortorder field alone.
            if (item is PrintWebEditorStickyNote)
            {
                item.ItemState = PrintWebEditorItemState.Changed;
                SaveSticky(item, parentId, userItem, null, ref insertedItemIDs);

                return;
            }

            // Writes geometry, rotation, references, colours and text content in the given
            // language, creating that language version if needed.
            FillItemAttributes(item, ref language, userItem);

            // For image frames, the frame's own fields are set first. That call also returns the
            // first image inside the frame, which then gets the same attribute writes plus its
            // image-specific fields.
            if (item.Type == PrintWebEditorItemType.ImageFrame)
            {
                PrintWebEditorImage image;
                FillImageFrameAdditionalAttributes(item as PrintWebEditorImageFrame, ref language, out image, ref insertedItemIDs);

                if (image != null)
                {
                    FillItemAttributes(image, ref language, userItem);
                    FillImageAdditionalAttributes(image, ref language);
                }
            }
        }

        /// <summary>
        /// Copies the master item named by item.MasterItemID under the item snippetId and gives the
        /// copy item.Name. This runs only when the user may create children under the target;
        /// otherwise nothing is created and item keeps its old ID. The pair of client ID and new ID
        /// is recorded before item.ID is replaced.
        /// </summary>
        private static void CreateItem(ref PrintWebEditorItem item, Guid snippetId, User userItem, ref Dictionary<Guid, Guid> insertedItemIDs)
        {
            using (new UserSwitcher(userItem))
            {
                var sourceItem = SitecoreBase.GetItem(new ID(item.MasterItemID));
                var targetItem = SitecoreBase.GetItem(new ID(snippetId));

                if (targetItem.Access.CanCreate())
                {
                    var newItem = sourceItem.CopyTo(targetItem, item.Name);
                    insertedItemIDs.Add(item.ID, newItem.ID.ToGuid());
                    item.ID = newItem.ID.ToGuid();
                }
            }
        }

        /// <summary>
        /// Creates a snippet item for a new top-level editor item from the P_Snippet branch and
        /// returns its new ID. Returns Guid.Empty when the page, the master item, the branch or the
        /// created item is missing. The snippet gets a language version for each language of the
        /// master item, and the target language always gets a version.
        /// </summary>
        private static Guid CreateSnippet(PrintWebEditorItem snippet, Guid pageId, User userItem, Language language, int sortOrder, ref Dictionary<Guid, Guid> insertedItemIDs)
        {
            using (new UserSwitcher(userItem))
            {
                var pageElement = SitecoreBase.GetItem(new ID(pageId));

                if (pageElement == null)
                {
                    return Guid.Empty;
                }

                var parent = pageElement;

                // When the page's first child is a P_Grid item, the snippet is added under that
                // grid instead of directly under the page; only the first child is checked.
                if (pageElement.Children.Count > 0 && pageElement.Children[0].TemplateName == "P_Grid")
                {
                    parent = pageElement.Children[0];
                }

                var templateItem = SitecoreBase.GetItem(new ID(snippet.MasterItemID));

                if (templateItem == null)
                {
                    return Guid.Empty;
                }

                // The branch is found by path: the configured EngineBranches prefix followed
                // directly by "P_Snippet", with no separator added here.
                var snippetBranch = SitecoreBase.GetItem(SilverlightConfigHandler.PrintSettings.EngineBranches + "P_Snippet");

                if (snippetBranch == null)
                {
                    return Guid.Empty;
                }

                var newSnippetItem = parent.Add(snippet.Name, new BranchId(snippetBranch.ID));

                if (newSnippetItem == null)
                {
                    LoggingManager.PrintLogger.LogMessage("newSnippetItem is null", Level.ERROR);
                    return Guid.Empty;
                }

                // Recorded as soon as the item exists, so the caller gets the mapping even if the
                // field writes below fail.
                insertedItemIDs.Add(snippet.ID, newSnippetItem.ID.ToGuid());

                newSnippetItem.Editing.BeginEdit();

                // For every language version of the master item, the new snippet gets a version in
                // that language with the same display name. For example, a master with English and
                // German versions yields a snippet with English and German versions carrying those
                // names.
                var versions = templateItem.Versions.GetVersions(true);
                bool containLng = false;

                foreach (var version in versions)
                {
                    if (language == version.Language)
                    {
                        containLng = true;
                    }

                    var newItemVersion = SitecoreBase.GetItem(newSnippetItem.ID, version.Language);

                    if (newItemVersion != null)
                    {
                        // A version is added only when the new snippet has none in that language
                        // yet, so several versions of one language on the master add a single
                        // version and just rewrite its display name.
                        if (newItemVersion.Versions.Count < 1)
                        {
                            newItemVersion.Versions.AddVersion();
                        }

                        newItemVersion.Editing.BeginEdit();
                        newItemVersion.Fields[FieldIDs.DisplayName].Value = version.DisplayName;
                        newItemVersion.Editing.EndEdit();
                    }
                }

                // When the master has no version in the save language, a version is still added in
                // that language, but without a display name.
                if (!containLng)
                {
                    var newItemVersion = SitecoreBase.GetItem(newSnippetItem.ID, language);

                    if (newItemVersion != null)
                    {
                        if (newItemVersion.Versions.Count < 1)
                        {
                            newItemVersion.Versions.AddVersion();
                        }
                    }
                }

                // Item Reference gets the data item's ID in Sitecore ID form, or an empty string
                // when DataItemID is Guid.Empty; Sortorder gets the running counter. A failure
                // here is logged, and the snippet is kept.
                try
                {
                    newSnippetItem.Fields["Item Reference"].Value = snippet.DataItemID != Guid.Empty ? new ID(snippet.DataItemID).ToString() : string.Empty;
                    newSnippetItem.Fields[FieldIDs.Sortorder].Value = sortOrder.ToString();
                }
                catch (Exception ex)
                {
                    LoggingManager.PrintLogger.LogMessage("Reference: " + ex.Message, ex, Level.ERROR);
                }

                newSnippetItem.Editing.EndEdit();

                return newSnippetItem.ID.ToGuid();
            }
        }

        /// <summary>
        /// Updates an existing snippet's name, sort order and data reference, and does nothing when
        /// the snippet is missing or the user cannot write it. When renaming is not allowed, the
        /// rename is skipped silently while the other fields are still written.
        /// </summary>
        private static void UpdateSnippet(PrintWebEditorItem snippet, User userItem, int sortOrder, Language language)
        {
            using (new UserSwitcher(userItem))
            {
                var item = SitecoreBase.GetItem(snippet.ID.ToString());

                if (item != null && item.Access.CanWrite())
                {
                    // The language version is added before BeginEdit on the item.
                    AddLanguageVersion(language, item);
                    item.Editing.BeginEdit();

                    if (item.Access.CanRename())
                    {
                        item.Name = snippet.Name;
                    }

                    item.Fields[FieldIDs.Sortorder].Value = sortOrder.ToString();

                    try
                    {
                        item.Fields["Item Reference"].Value = snippet.DataItemID != Guid.Empty ? new ID(snippet.DataItemID).ToString() : string.Empty;
                    }
                    catch (Exception ex)
                    {
                        LoggingManager.PrintLogger.LogMessage("Reference: " + ex.Message, ex, Level.ERROR);
                    }

                    item.Editing.EndEdit();
                }
            }
        }

        /// <summary>
        /// Adds a first version of item in language when none exists in that language.
        /// GetVersions(true) returns the versions of all languages, so the check covers every
        /// language, not only the item's current one.
        /// </summary>
        private static void AddLanguageVersion(Language language, Item item)
        {
            var versions = item.Versions.GetVersions(true);
            bool containLng = versions.Any(version => language == version.Language);

            if (!containLng)
            {
                var newItemVersion = SitecoreBase.GetItem(item.ID, language);

                // The item is fetched again in the target language, because Versions.AddVersion
                // adds a version in the language of the item it is called on.
                if (newItemVersion != null && newItemVersion.Versions.Count < 1)
                {
                    newItemVersion.Versions.AddVersion();
                }
            }
        }

        /// <summary>
        /// Creates or updates a sticky-note item. A New note is added under pageId from the
        /// P_StickyNote branch, and its new ID is recorded and written back to the model; otherwise
        /// the existing item is loaded by ID. Fields are written only when present and when the
        /// user can write the item. A null sortOrder leaves Sortorder unchanged. Errors are logged,
        /// not thrown.
        /// </summary>
        private static void SaveSticky(PrintWebEditorItem stickyEditorItem, Guid pageId, User userItem, int? sortOrder, ref Dictionary<Guid, Guid> insertedItemIDs)
        {
            Item item;

            using (new UserSwitcher(userItem))
            {
                try
                {
                    // Returns without recording an ID when the page or the branch is missing.
                    if (stickyEditorItem.ItemState == PrintWebEditorItemState.New)
                    {
                        var pageElement = SitecoreBase.GetItem(new ID(pageId));

                        if (pageElement == null)
                        {
                            return;
                        }

                        var snippetBranch = SitecoreBase.GetItem(SilverlightConfigHandler.PrintSettings.EngineBranches + "P_StickyNote");

                        if (snippetBranch == null)
                        {
                            return;
                        }

                        item = pageElement.Add(stickyEditorItem.Name, new BranchId(snippetBranch.ID));

                        if (item == null)
                        {
                            LoggingManager.PrintLogger.LogMessage("new StickyItem is null", Level.ERROR);
                            return;
                        }

                        insertedItemIDs.Add(stickyEditorItem.ID, item.ID.ToGuid());
                        stickyEditorItem.ID = item.ID.ToGuid();
                    }
                    else
                    {
                        item = SitecoreBase.GetItem(new ID(stickyEditorItem.ID));
                    }

                    // The field writes here and the geometry write below each check write access
                    // separately.
                    if (item.Access.CanWrite())
                    {
                        item.Editing.BeginEdit();

                        try
                        {
                            if (item.Fields[FieldIDs.Updated.ToString()] != null)
                            {
                                // The timestamp is the server's local time, formatted with the
                                // invariant culture.
                                item.Fields[FieldIDs.Updated.ToString()].Value = DateTime.Now.ToString(CultureInfo.InvariantCulture);
                            }

                            if (item.Fields["Rotation"] != null)
                            {
                                // Rotation is written with the invariant number format, so 12.5
                                // becomes "12.5".
                                item.Fields["Rotation"].Value = stickyEditorItem.Rotation.ToString(NumberInfo);
                            }

                            if (item.Fields["Background"] != null)
                            {
                                item.Fields["Background"].Value = stickyEditorItem.Background;
                            }

                            if (item.Fields["LayerName"] != null)
                            {
                                // The casts treat the model as a PrintWebEditorStickyNote; both
                                // callers pass only items that pass that type check.
                                item.Fields["LayerName"].Value = ((PrintWebEditorStickyNote)stickyEditorItem).LayerName;
                            }

                            if (item.Fields["Z-Index"] != null)
                            {
                                item.Fields["Z-Index"].Value = ((PrintWebEditorStickyNote)stickyEditorItem).ZIndex.ToString();
                            }

                            if (item.Fields["Content"] != null)
                            {
                                item.Fields["Content"].Value = ((PrintWebEditorStickyNote)stickyEditorItem).Text.Content;
                            }

                            if (sortOrder != null)
                            {
                                item.Fields[FieldIDs.Sortorder].Value = sortOrder.ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            LoggingManager.PrintLogger.LogMessage("Sticky Save: " + ex.Message, ex, Level.ERROR);
                        }

                        item.Editing.EndEdit();
                    }

                    // Width, height and position are written in a separate edit, after the EndEdit
                    // above.
                    FillItemAttributes(item, stickyEditorItem);
                }
                catch (Exception ex)
                {
                    LoggingManager.PrintLogger.LogMessage(ex.Message, ex, Level.ERROR);
                }
            }
        }

        /// <summary>
        /// Parses the colors XML into swatches. Each child of the root is one swatch: its Name
        /// attribute gives the name, and its child elements set the colour channels and the mode.
        /// Empty input gives an empty list; malformed XML makes LoadXml throw.
        /// </summary>
        private static List<PrintWebEditorSwatch> FillDocumentSwatches(string colors)
        {
            var swatches = new List<PrintWebEditorSwatch>();
            var xmlColors = new XmlDocument();

            if (!string.IsNullOrEmpty(colors))
            {
                xmlColors.LoadXml(colors);

                if (xmlColors.DocumentElement != null)
                    foreach (XmlNode xmlSwatch in xmlColors.DocumentElement.ChildNodes)
                    {
                        var swatch = new PrintWebEditorSwatch();

                        if (xmlSwatch.Attributes != null && xmlSwatch.Attributes["Name"] != null)
                        {
                            swatch.Name = xmlSwatch.Attributes["Name"].InnerText;
                        }

                        foreach (XmlNode node in xmlSwatch.ChildNodes)
                        {
                            switch (node.Name)
                            {
                                case "Red":
                                    // Channel values go through Convert.ToByte with the current
                                    // culture, so only whole numbers from 0 to 255 fit; "256" or
                                    // "12.5" throws.
                                    swatch.Red = Convert.ToByte(node.InnerText);
                                    break;
                                case "Green":
                                    swatch.Green = Convert.ToByte(node.InnerText);
                                    break;
                                case "Blue":
                                    swatch.Blue = Convert.ToByte(node.InnerText);
                                    break;
                                case "Cyan":
                                    swatch.Cyan = Convert.ToByte(node.InnerText);
                                    break;
                                case "Magenta":
                                    swatch.Magenta = Convert.ToByte(node.InnerText);
                                    break;
                                case "Yellow":
                                    swatch.Yellow = Convert.ToByte(node.InnerText);
                                    break;
                                case "Key":
                                    swatch.Key = Convert.ToByte(node.InnerText);
                                    break;
                                case "Mode":
                                    // Only the exact text "RGB" gives Rgb; any other value,
                                    // including "rgb" or an empty string, gives Cmyk. Child
                                    // elements with other names are ignored.
                                    swatch.ColorMode = node.InnerText == "RGB"
                                                           ? PrintWebEditorColorMode.Rgb
                                                           : PrintWebEditorColorMode.Cmyk;
                                    break;
                            }
                        }

                        swatches.Add(swatch);
                    }
            }

            return swatches;
        }

        /// <summary>
        /// Reads the styles XML. The children of its root are groups named ParagraphStyles,
        /// CharacterStyles or TableStyles, and every child of a group becomes one style. Groups
        /// with other names are ignored, and empty input leaves all three lists empty.
        /// </summary>
        private static void FillDocumentTextStyles(string styles, out List<PrintWebEditorTextStyle> characterStyles, out List<PrintWebEditorTextStyle> paragraphStyles, out List<PrintWebEditorTableStyle> tableStyles)
        {
            characterStyles = new List<PrintWebEditorTextStyle>();
            paragraphStyles = new List<PrintWebEditorTextStyle>();
            tableStyles = new List<PrintWebEditorTableStyle>();

            var xmlStyles = new XmlDocument();

            if (!string.IsNullOrEmpty(styles))
            {
                xmlStyles.LoadXml(styles);

                if (xmlStyles.DocumentElement != null)
                    foreach (XmlNode xmlTestStyles in xmlStyles.DocumentElement.ChildNodes)
                    {
                        switch (xmlTestStyles.Name)
                        {
                            case "ParagraphStyles":
                                // The explicit XmlNode type in the from clause casts each entry of
                                // the non-generic XmlNodeList so LINQ can query it.
                                paragraphStyles.AddRange(
                                    from XmlNode paragraphStyle in xmlTestStyles.ChildNodes
                                    select CreateTextStyle(PrintWebEditorTextStyleType.Paragraph, paragraphStyle));
                                break;
                            case "CharacterStyles":
                                characterStyles.AddRange(
                                    from XmlNode characterStyle in xmlTestStyles.ChildNodes
                                    select CreateTextStyle(PrintWebEditorTextStyleType.Character, characterStyle));
                                break;
                            case "TableStyles":
                                tableStyles.AddRange(from XmlNode tableStyle in xmlTestStyles.ChildNodes select CreateTableStyle(tableStyle));
                                break;
                        }
                    }
            }
        }

        /// <summary>
        /// Parses the layers XML: each root child is a layer, and its child elements Name, Z-Index,
        /// Visible, Locked and Printable set the layer's properties. Missing or empty elements
        /// leave the defaults.
        /// </summary>
        private static List<PrintWebEditorLayer> FillDocumentLayers(string layers)
        {
            var layerList = new List<PrintWebEditorLayer>();

            if (!string.IsNullOrEmpty(layers))
            {
                var xmlLayers = new XmlDocument();
                xmlLayers.LoadXml(layers);

                if (xmlLayers.DocumentElement != null)
                    foreach (XmlNode xmlLayer in xmlLayers.DocumentElement.ChildNodes)
                    {
                        var layer = new PrintWebEditorLayer();

                        var nameNode = xmlLayer["Name"];

                        if (nameNode != null)
                        {
                            layer.Name = nameNode.InnerText;
                        }

                        var zIndex = xmlLayer["Z-Index"];

                        if (zIndex != null && zIndex.InnerXml != string.Empty)
                        {
                            // int.Parse uses the current culture; a non-integer value such as
                            // "1.5" throws FormatException.
                            layer.ZIndex = int.Parse(zIndex.InnerXml);
                        }

                        var visible = xmlLayer["Visible"];

                        if (visible != null && visible.InnerXml != string.Empty)
                        {
                            // bool.Parse accepts "true" or "false" in any letter case and with
                            // surrounding white space; "1" or "yes" throws.
                            layer.IsVisible = bool.Parse(visible.InnerXml);
                        }

                        var locked = xmlLayer["Locked"];

                        if (locked != null && locked.InnerXml != string.Empty)
                        {
                            layer.IsLocked = bool.Parse(locked.InnerXml);
                        }

                        var printable = xmlLayer["Printable"];

                        if (printable != null && printable.InnerXml != string.Empty)
                        {
                            layer.IsPrintable = bool.Parse(printable.InnerXml);
                        }

                        layerList.Add(layer);
                    }
            }

            return layerList;
        }

        /// <summary>
        /// Builds a table style from one XML node. Element nodes must carry a Stylename attribute,
        /// because its InnerText is read without a null check. Numbers are read with
        /// ConversionCulture and booleans with Convert.ToBoolean.
        /// </summary>
        private static PrintWebEditorTableStyle CreateTableStyle(XmlNode tableStyle)
        {
            var style = new PrintWebEditorTableStyle();

            if (tableStyle.Attributes != null)
            {
                style.Name = tableStyle.Attributes["Stylename"].InnerText;
            }

            // Table styles reuse the text style type enum, with the value fixed to Table.
            style.Type = PrintWebEditorTextStyleType.Table;
            var element = tableStyle["BorderWeight"];

            if (element != null && element.InnerText != string.Empty)
            {
                style.BorderWeight = Convert.ToDouble(element.InnerText, LanguageHelper.ConversionCulture.NumberFormat);
            }
            
            element = tableStyle["BorderTint"];
            
            if (element != null && element.InnerText != string.Empty)
            {
                style.BorderTint = Convert.ToDouble(element.InnerText, LanguageHelper.ConversionCulture.NumberFormat);
            }
            
            element = tableStyle["BorderGapTint"];
            
            if (element != null && element.InnerText != string.Empty)
            {
                style.BorderGapTint = Convert.ToDouble(element.InnerText, LanguageHelper.ConversionCulture.NumberFormat);
            }
            
            element = tableStyle["SpaceBefore"];
            
            if (element != null && element.InnerText != string.Empty)
            {
                style.SpaceBefore = Convert.ToDouble(element.InnerText, LanguageHelper.ConversionCulture.NumberFormat);
            }
            
            element = tableStyle["SpaceAfter"];
            
            if (element != null && element.InnerText != string.Empty)
            {
                style.SpaceAfter = Convert.ToDouble(element.InnerText, LanguageHelper.ConversionCulture.NumberFormat);
            }
            
            element = tableStyle["BorderOverprint"];
            
            if (element != null && element.InnerText != string.Empty)
            {
                // Convert.ToBoolean on a string accepts only "True" or "False", ignoring case.
                style.BorderOverprint = Convert.ToBoolean(element.InnerText);
            }
            
            element = tableStyle["BorderGapOverprint"];
            
            if (element != null && element.InnerText != string.Empty)
            {
                style.BorderGapOverprint = Convert.ToBoolean(element.InnerText);
            }

            return style;
        }

        /// <summary>
        /// Builds a text style of the given type from one XML node. Text values are copied as is,
        /// numbers are parsed with ConversionCulture, and absent or empty elements leave the
        /// defaults.
        /// </summary>
        private static PrintWebEditorTextStyle CreateTextStyle(PrintWebEditorTextStyleType type, XmlNode testStyle)
        {
            var style = new PrintWebEditorTextStyle();

            if (testStyle.Attributes != null)
            {
                style.Name = testStyle.Attributes["Stylename"].InnerText;
            }

            style.Type = type;
            var element = testStyle["FontFamily"];

            if (element != null && element.InnerText != string.Empty)
            {
                style.FontFamily = element.InnerText;
            }

            element = testStyle["FontStyle"];

            if (element != null && element.InnerText != string.Empty)
            {
                style.FontStyle = element.InnerText;
            }

            element = testStyle["FontSize"];

            if (element != null && element.InnerText != string.Empty)
            {
                style.FontSize = Convert.ToDouble(element.InnerText, LanguageHelper.ConversionCulture.NumberFormat);
            }

            element = testStyle["FontColor"];

            if (element != null && element.InnerText != string.Empty)
            {
                style.FontColor = element.InnerText;
            }

            element = testStyle["LineHeight"];

            if (element != null && element.InnerText != string.Empty)
            {
                style.LineHeight = Convert.ToDouble(element.InnerText, LanguageHelper.ConversionCulture.NumberFormat);
            }

            element = testStyle["HorizontalAlignment"];

            if (element != null && element.InnerText != string.Empty)
            {
                style.HorizontalAlignment = element.InnerText;
            }

            element = testStyle["Case"];

            if (element != null && element.InnerText != string.Empty)
            {
                style.Case = element.InnerText;
            }

            element = testStyle["Position"];

            if (element != null && element.InnerText != string.Empty)
            {
                style.Position = element.InnerText;
            }
            
            element = testStyle["LeftIndent"];
            
            if (element != null && element.InnerText != string.Empty)
            {
                style.LeftIndent = Convert.ToDouble(element.InnerText, LanguageHelper.ConversionCulture.NumberFormat);
            }
            
            element = testStyle["RightIndent"];
            
            if (element != null && element.InnerText != string.Empty)
            {
                style.RightIndent = Convert.ToDouble(element.InnerText, LanguageHelper.ConversionCulture.NumberFormat);
            }

            // Bullets, Underline and Strikethrough are presence flags: the element's content is
            // not read, so <Underline>false</Underline> still sets Underline to true.
            if (testStyle["Bullets"] != null)
            {
                style.Bullets = true;
            }

            if (testStyle["Underline"] != null)
            {
                style.Underline = true;
            }

            if (testStyle["Strikethrough"] != null)
            {
                style.Strikethrough = true;
            }

            return style;
        }

        /// <summary>
        /// Copies the four design XML fields into the ref strings. Only non-empty values overwrite,
        /// so the caller's empty defaults remain when a field is absent or blank.
        /// </summary>
        private static void FillDocumentAttributes(Item documentItem, ref string colorsContent, ref string layersContent, ref string preferencesContent, ref string stylesContent)
        {
            // Design is read from this item unless the document has no Colors field at all and has
            // a non-empty Reference; then it is read from the referenced item. A Colors field that
            // exists but is empty does not trigger this fallback.
            Item documentItemVar = documentItem;

            //design on reference document
            if (documentItem.Fields["Colors"] == null && documentItem.Fields["Reference"] != null &&
                !string.IsNullOrEmpty(documentItem.Fields["Reference"].Value))
            {
                documentItemVar = SitecoreBase.GetItem(documentItem.Fields["Reference"].Value);
            }

            // A Reference that does not resolve leaves all four strings as they were.
            if (documentItemVar == null)
            {
                return;
            }

            if (documentItemVar.Fields["Colors"] != null && !string.IsNullOrEmpty(documentItemVar.Fields["Colors"].Value))
            {
                colorsContent = documentItemVar.Fields["Colors"].Value;
            }

            if (documentItemVar.Fields["Layers"] != null && !string.IsNullOrEmpty(documentItemVar.Fields["Layers"].Value))
            {
                layersContent = documentItemVar.Fields["Layers"].Value;
            }

            if (documentItemVar.Fields["Preferences"] != null && !string.IsNullOrEmpty(documentItemVar.Fields["Preferences"].Value))
            {
                preferencesContent = documentItemVar.Fields["Preferences"].Value;
            }

            if (documentItemVar.Fields["Styles"] != null && !string.IsNullOrEmpty(documentItemVar.Fields["Styles"].Value))
            {
                stylesContent = documentItemVar.Fields["Styles"].Value;
            }
        }

        /// <summary>
        /// Writes Width, Height, X and Y with the invariant format into the fields that exist; does
        /// nothing for a null item or one the user cannot write.
        /// </summary>
        private static void FillItemAttributes(Item item, PrintWebEditorItem webEditorItem)
        {
            if (item == null || !item.Access.CanWrite())
            {
                return;
            }

            item.Editing.BeginEdit();

            if (item.Fields["Width"] != null)
            {
                item.Fields["Width"].Value = webEditorItem.Width.ToString(NumberInfo);
            }

            if (item.Fields["Height"] != null)
            {
                item.Fields["Height"].Value = webEditorItem.Height.ToString(NumberInfo);
            }

            if (item.Fields["X"] != null)
            {
                item.Fields["X"].Value = webEditorItem.X.ToString(NumberInfo);
            }

            if (item.Fields["Y"] != null)
            {
                item.Fields["Y"].Value = webEditorItem.Y.ToString(NumberInfo);
            }

            item.Editing.EndEdit();
        }

        /// <summary>
        /// Writes the model's layout and content to its item in language, creating the version in
        /// that language when it is missing. For a new text frame the geometry goes to every
        /// language version; otherwise it goes to this version only. Then the timestamp, rotation,
        /// data reference, colours, stroke and data are written, and EditItemContent writes the
        /// text. All errors are logged.
        /// </summary>
        private static void FillItemAttributes(PrintWebEditorItem webEditorItem, ref Language language, User userItem)
        {
            try
            {
                var item = !SitecoreHelper.LanguageVersionExist(webEditorItem.ID, language)
                               ? ItemHelper.AddVersion(userItem, webEditorItem.ID, language)
                               : SitecoreBase.GetItem(webEditorItem.ID.ToString(), language);

                if (item != null)
                {
                    // A new text frame gets the same size and position in each language that has a
                    // version.
                    if (webEditorItem.ItemState == PrintWebEditorItemState.New && webEditorItem.Type == PrintWebEditorItemType.TextFrame)
                    {
                        var versions = item.Versions.GetVersions(true);

                        foreach (var version in versions)
                        {
                            var v = SitecoreBase.GetItem(item.ID, version.Language);

                            if (v != null && v.Versions.Count > 0)
                            {
                                FillItemAttributes(v, webEditorItem);
                            }
                        }
                    }
                    else
                    {
                        FillItemAttributes(item, webEditorItem);
                    }

                    if (item.Access.CanWrite())
                    {
                        item.Editing.BeginEdit();

                        if (item.Fields[FieldIDs.Updated] != null)
                        {
                            item.Fields[FieldIDs.Updated].Value = DateTime.Now.ToString(CultureInfo.InvariantCulture);
                        }

                        if (item.Fields["Rotation"] != null)
                        {
                            item.Fields["Rotation"].Value = webEditorItem.Rotation.ToString(NumberInfo);
                        }

                        if (item.Fields["Item Reference"] != null)
                        {
                            // AllowAssignDataItem is recomputed from the item and written back
                            // onto the model. FillImageFrameAdditionalAttributes and
                            // FillImageAdditionalAttributes later read it to decide whether to
                            // write the media reference. Without an Item Reference field, the
                            // model keeps its incoming value.
                            webEditorItem.AllowAssignDataItem = EditorItemHelper.CanAssignDataItem(item);

                            if (webEditorItem.AllowAssignDataItem)
                            {
                                item.Fields["Item Reference"].Value = webEditorItem.DataItemID != Guid.Empty
                                                              ? new ID(webEditorItem.DataItemID).ToString()
                                                              : string.Empty;
                            }
                        }

                        if (item.Fields["Background"] != null)
                        {
                            item.Fields["Background"].Value = webEditorItem.Background;
                        }

                        if (item.Fields["Foreground"] != null)
                        {
                            item.Fields["Foreground"].Value = webEditorItem.Foreground;
                        }

                        // Stroke and Data are written only for framed items; the as cast cannot
                        // yield null here because of the is check.
                        if (webEditorItem is PrintWebEditorFramedItem && item.Fields["Stroke"] != null)
                        {
                            item.Fields["Stroke"].Value = (webEditorItem as PrintWebEditorFramedItem).Stroke;
                        }

                        if (webEditorItem is PrintWebEditorFramedItem && item.Fields["Data"] != null)
                        {
                            item.Fields["Data"].Value = (webEditorItem as PrintWebEditorFramedItem).Data;
                        }

                        item.Editing.EndEdit();

                        // The text is written only after the item's own edit is closed, and only
                        // when the user could write the item.
                        EditItemContent(webEditorItem, language, item, userItem);
                    }
                }
                else
                {
                    LoggingManager.PrintLogger.LogMessage("Item is null", Level.ERROR);
                }
            }
            catch (Exception ex)
            {
                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, Level.ERROR);
            }
        }

        /// <summary>
        /// Writes a text frame's PrintText content to one of three places: a referenced static
        /// content item, the frame's first P_Text child, or a named field on the data item. Other
        /// frame types and content types are left alone.
        /// </summary>
        private static void EditItemContent(PrintWebEditorItem webEditorItem, Language language, Item item, User userItem)
        {
            if (webEditorItem.Type == PrintWebEditorItemType.TextFrame)
            {
                if (webEditorItem is PrintWebEditorTextFrame)
                {
                    var textItem = webEditorItem as PrintWebEditorTextFrame;

                    if (textItem != null && textItem.Text.ContentType == PrintWebEditorContentType.PrintText)
                    {
                        // Static content: with StaticContent "1" and a Content Reference present,
                        // the text goes into the Content field of the referenced item, in
                        // language, and that version is created if missing.
                        if (item.Fields["StaticContent"] != null && item.Fields["StaticContent"].Value == "1")
                        {
                            if (item.Fields["Content Reference"] != null && !string.IsNullOrEmpty(item.Fields["Content Reference"].Value))
                            {
                                // new Guid accepts the braced GUID form in which Sitecore stores
                                // IDs; a value that is not a GUID throws, and the exception is
                                // caught in FillItemAttributes.
                                var contentItemID = new Guid(item.Fields["Content Reference"].Value);

                                Item contentItem;

                                if (!SitecoreHelper.LanguageVersionExist(contentItemID, language))
                                {
                                    LoggingManager.PrintLogger.LogMessage("Add version " + contentItemID + " " + language.Name);
                                    contentItem = ItemHelper.AddVersion(userItem, contentItemID, language);
                                }
                                else
                                {
                                    contentItem = SitecoreBase.GetItem(item.Fields["Content Reference"].Value, language);
                                }

                                if (contentItem != null && (contentItem.Fields["Content"] != null && contentItem.Access.CanWrite()))
                                {
                                    contentItem.Editing.BeginEdit();
                                    contentItem.Fields["Content"].Value = textItem.Text.Content;
                                    contentItem.Editing.EndEdit();
                                }
                            }
                        }
                        else if (item.Fields["Item Reference"] != null && string.IsNullOrEmpty(item.Fields["Item Reference"].Value))
                        {
                            // Reached when the frame is not static and its Item Reference is
                            // empty: the text goes into the first child, if that child is a P_Text
                            // item with a Content field. No language version is added on this
                            // path; the child is used as Children returns it.
                            if (item.Children.Count > 0 && item.Children[0].TemplateName == "P_Text" && item.Children[0].Fields["Content"] != null)
                            {
                                var contentItem = item.Children[0];
                                contentItem.Editing.BeginEdit();
                                contentItem.Fields["Content"].Value = textItem.Text.Content;
                                contentItem.Editing.EndEdit();
                            }
                        }
                        else
                        {
                            // Bound content needs both Item Reference and Item Field to be set;
                            // otherwise nothing is written.
                            if (item.Fields["Item Reference"] == null || item.Fields["Item Field"] == null ||
                                string.IsNullOrEmpty(item.Fields["Item Reference"].Value) ||
                                string.IsNullOrEmpty(item.Fields["Item Field"].Value))
                            {
                                return;
                            }

                            var itemReference = new Guid(item.Fields["Item Reference"].Value);

                            if (itemReference != Guid.Empty)
                            {
                                Item referenceItem;
                                
                                if (!SitecoreHelper.LanguageVersionExist(itemReference, language))
                                {
                                    LoggingManager.PrintLogger.LogMessage("Add version " + itemReference + " " + language.Name);
                                    referenceItem = ItemHelper.AddVersion(userItem, itemReference, language);
                                }
                                else
                                {
                                    referenceItem = SitecoreBase.GetItem(item.Fields["Item Reference"].Value, language);
                                }

                                if (referenceItem != null && referenceItem.Access.CanWrite())
                                {
                                    try
                                    {
                                        // Item Field names the field on the referenced item that
                                        // receives the text; a name that does not exist there is
                                        // skipped.
                                        if (referenceItem.Fields[item.Fields["Item Field"].Value] != null)
                                        {
                                            referenceItem.Editing.BeginEdit();
                                            referenceItem.Fields[item.Fields["Item Field"].Value].Value = textItem.Text.Content;
                                            referenceItem.Editing.EndEdit();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LoggingManager.PrintLogger.LogMessage(ex.Message, ex, Level.ERROR);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the page layout fields into the model, parsing every number with
        /// ConversionCulture. Fields that are missing or empty leave the model's values untouched.
        /// </summary>
        private static void LoadPageAttributes(PrintWebEditorPage page, Item pageSitecoreItem)
        {
            if (pageSitecoreItem.Fields["HorizontalGuides"] != null && pageSitecoreItem.Fields["HorizontalGuides"].Value != string.Empty)
            {
                // Guides are numbers separated by "|"; empty entries are dropped, so "10||20|"
                // gives [10, 20].
                string[] guides = pageSitecoreItem.Fields["HorizontalGuides"].Value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                page.HorizontalGuides = guides.ToList().ConvertAll(target => Convert.ToDouble(target, LanguageHelper.ConversionCulture.NumberFormat));
            }

            if (pageSitecoreItem.Fields["VerticalGuides"] != null && pageSitecoreItem.Fields["VerticalGuides"].Value != string.Empty)
            {
                string[] guides = pageSitecoreItem.Fields["VerticalGuides"].Value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                page.VerticalGuides = guides.ToList().ConvertAll(target => Convert.ToDouble(target, LanguageHelper.ConversionCulture.NumberFormat));
            }

            if (pageSitecoreItem.Fields["Margin"] != null && pageSitecoreItem.Fields["Margin"].Value != string.Empty)
            {
                string[] margins = pageSitecoreItem.Fields["Margin"].Value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                // Margin needs at least four values, in the order inside, outside, top, bottom.
                // With fewer values, all four margins keep their defaults; extra values are
                // ignored.
                if (margins.Length >= 4)
                {
                    page.MarginInside = Convert.ToDouble(margins[0], LanguageHelper.ConversionCulture.NumberFormat);
                    page.MarginOutside = Convert.ToDouble(margins[1], LanguageHelper.ConversionCulture.NumberFormat);
                    page.MarginTop = Convert.ToDouble(margins[2], LanguageHelper.ConversionCulture.NumberFormat);
                    page.MarginBottom = Convert.ToDouble(margins[3], LanguageHelper.ConversionCulture.NumberFormat);
                }
            }

            if (pageSitecoreItem.Fields["SnapStrength"] != null && pageSitecoreItem.Fields["SnapStrength"].Value != string.Empty)
            {
                page.SnapStrength = Convert.ToDouble(pageSitecoreItem.Fields["SnapStrength"].Value, LanguageHelper.ConversionCulture.NumberFormat);
            }

            if (pageSitecoreItem.Fields["GridColumnWidth"] != null && pageSitecoreItem.Fields["GridColumnWidth"].Value != string.Empty)
            {
                page.GridColumnWidth = Convert.ToDouble(pageSitecoreItem.Fields["GridColumnWidth"].Value, LanguageHelper.ConversionCulture.NumberFormat);
            }

            if (pageSitecoreItem.Fields["GridRowHeight"] != null && pageSitecoreItem.Fields["GridRowHeight"].Value != string.Empty)
            {
                page.GridRowHeight = Convert.ToDouble(pageSitecoreItem.Fields["GridRowHeight"].Value, LanguageHelper.ConversionCulture.NumberFormat);
            }
        }

        /// <summary>
        /// Writes snap strength, grid size and margins back to the page item with the invariant
        /// format. Guides are read by LoadPageAttributes but are not written here. Pages the user
        /// cannot write are skipped.
        /// </summary>
        private static void FillPageAttributes(PrintWebEditorPage page, Item sitecorePage)
        {
            if (!sitecorePage.Access.CanWrite())
            {
                return;
            }

            sitecorePage.Editing.BeginEdit();

            if (sitecorePage.Fields["SnapStrength"] != null)
            {
                sitecorePage.Fields["SnapStrength"].Value = page.SnapStrength.ToString(NumberInfo);
            }

            if (sitecorePage.Fields["GridColumnWidth"] != null)
            {
                sitecorePage.Fields["GridColumnWidth"].Value = page.GridColumnWidth.ToString(NumberInfo);
            }

            if (sitecorePage.Fields["GridRowHeight"] != null)
            {
                sitecorePage.Fields["GridRowHeight"].Value = page.GridRowHeight.ToString(NumberInfo);
            }

            if (sitecorePage.Fields["Margin"] != null)
            {
                // Margins are joined in the order LoadPageAttributes reads them: inside 10,
                // outside 12.5, top 8 and bottom 8 give "10|12.5|8|8".
                sitecorePage.Fields["Margin"].Value = string.Join("|", new[] { page.MarginInside.ToString(NumberInfo), page.MarginOutside.ToString(NumberInfo), page.MarginTop.ToString(NumberInfo), page.MarginBottom.ToString(NumberInfo) });
            }

            sitecorePage.Editing.EndEdit();
        }

        /// <summary>
        /// Clears both scale fields on the image item. Unless data item assignment is allowed, it
        /// also sets the item's media reference to the image's MediaReference in ID form, or to an
        /// empty string.
        /// </summary>
        private static void FillImageAdditionalAttributes(PrintWebEditorImage webEditorImage, ref Language language)
        {
            var image = SitecoreBase.GetItem(webEditorImage.ID.ToString(), language);

            if (image != null && image.Access.CanWrite())
            {
                image.Editing.BeginEdit();

                if (image.Fields["VerticalScale"] != null)
                {
                    image.Fields["VerticalScale"].Value = string.Empty;
                }

                if (image.Fields["HorizontalScale"] != null)
                {
                    image.Fields["HorizontalScale"].Value = string.Empty;
                }

                if (image.Fields["MediaLibrary Reference"] != null && !webEditorImage.AllowAssignDataItem)
                {
                    image.Fields["MediaLibrary Reference"].Value = webEditorImage.MediaReference != Guid.Empty ? new ID(webEditorImage.MediaReference).ToString() : string.Empty;
                }

                image.Editing.EndEdit();
            }
        }

        /// <summary>
        /// Writes an image frame's fields and returns its first image for further saving. An image
        /// is returned only when the frame item exists and is writable, has a MediaLibrary
        /// Reference field, and the model's first image is a PrintWebEditorImage. Scaling is set to
        /// "None" on every writable frame.
        /// </summary>
        private static void FillImageFrameAdditionalAttributes(PrintWebEditorImageFrame webEditorImageFrame, ref Language language, out PrintWebEditorImage image, ref Dictionary<Guid, Guid> insertedItemIDs)
        {
            image = null;

            var imageFrame = SitecoreBase.GetItem(webEditorImageFrame.ID.ToString(), language);

            if (imageFrame == null || !imageFrame.Access.CanWrite())
            {
                return;
            }

            imageFrame.Editing.BeginEdit();

            if (imageFrame.Fields["MediaLibrary Reference"] != null && webEditorImageFrame.Images.Count > 0)
            {
                image = webEditorImageFrame.Images[0] as PrintWebEditorImage;

                if (image != null)
                {
                    // The frame's first child item is taken as the image's database item. If the
                    // model's image carries a different ID, the pair is recorded in
                    // insertedItemIDs and the model switches to the child's ID, so the later
                    // attribute writes go to that child.
                    var item = imageFrame.HasChildren ? imageFrame.Children[0] : null;
                    if (item != null && image.ID != item.ID.ToGuid())
                    {
                        insertedItemIDs.Add(image.ID, item.ID.ToGuid());
                        image.ID = item.ID.ToGuid();
                    }

                    if (!webEditorImageFrame.AllowAssignDataItem)
                    {
                        // The frame's media reference comes from the image's MediaReference, in ID
                        // form, or an empty string when it is Guid.Empty.
                        imageFrame.Fields["MediaLibrary Reference"].Value = image.MediaReference != Guid.Empty ? new ID(image.MediaReference).ToString() : string.Empty;
                    }
                }
            }

            if (imageFrame.Fields["Scaling"] != null)
            {
                imageFrame.Fields["Scaling"].Value = "None";
            }

            imageFrame.Editing.EndEdit();
        }
    }
}
