/*
 * Edits the binary of a Sitecore media item for a given user and keeps an XML log of the applied
 * edits in a separate media item. Convert reads the item's current blob and passes it with the
 * operation list to LeadtoolsOperations. It writes the returned bytes back, appends the operations
 * to the log through SetEditHistory and AddOperationsToHistory, then starts workflow.
 * ResetImageEdit instead replaces the blob with the file named in the item's "Low Resolution File
 * Path" field and removes the log through ClearHistory. The item's "Convert History" field holds
 * the ID of the log item, and "Is In Sync" is emptied after an edit and set to "1" after a reset.
 */
using Ionic.Zip;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using Sitecore.Data.Managers;
using Sitecore.Globalization;
using Sitecore.PriveVo.Configuration;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.ImageOperations;
using Sitecore.PriveVo.PublishingEngine;
using Sitecore.PriveVo.WebServices.Configuration;
using Sitecore.PriveVo.WebServices.Helpers;
using Sitecore.PriveVo.WebServices.Helpers.ImageTree;
using Sitecore.PriveVo.WebServices.Logging;
using Sitecore.PriveVo.WebServices.Workflows;
using Sitecore.Resources.Media;
using Sitecore.Security.Accounts;
using Sitecore.SecurityModel;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml;

namespace Sitecore.PriveVo.WebServices.Providers.MediaProviderUtils
{
    /// <summary>
    /// Only static members; nothing is kept between calls, so each call reloads the user, database
    /// and item it needs.
    /// </summary>
    internal class ImageEditOperations
    {
        /// <summary>
        /// Returns true only when the converted result is non-empty and the write, history update
        /// and workflow start all run without an exception; every failure is logged and ends in
        /// false. The language picks the item version to load and is also the language switched to
        /// for the edit.
        /// </summary>
        internal static bool Convert(Guid sourceID, Operation[] imageOperations, string userID, string language)
        {
            try
            {
                User user = UserHelper.GetUser(userID);
                if (user == null)
                {
                    LoggingManager.MediaLogger.LogMessage(userID + " user does not exist", log4net.spi.Level.ERROR);
                    return false;
                }
                // Editing and workflow run under the given user's identity.
                using (new UserSwitcher(user))
                {
                    // The database handle is used only for the history lookup in SetEditHistory;
                    // the item itself comes from SitecoreHelper.GetItem in the requested language.
                    Database sitecoreBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                    Sitecore.Data.Items.Item item = SitecoreHelper.GetItem(new ID(sourceID), language);
                    if (item == null)
                    {
                        LoggingManager.MediaLogger.LogMessage(sourceID + " item does not exist", log4net.spi.Level.ERROR);
                        return false;
                    }
                    item.Fields.ReadAll();

                    Media media = MediaManager.GetMedia((MediaItem)item);
                    // A zero-length blob stops the conversion with false before any bytes are
                    // copied.
                    Stream mediaStream = media.GetStream().Stream;
                    if (mediaStream.Length == 0)
                    {
                        LoggingManager.MediaLogger.LogMessage("Stream length is 0", log4net.spi.Level.ERROR);
                        return false;
                    }
                    byte[] bytes = ItemHelper.BufferStream(mediaStream, 0);
                    if (bytes.Length == 0)
                    {
                        LoggingManager.MediaLogger.LogMessage("Bytes length is 0", log4net.spi.Level.ERROR);
                        return false;
                    }
                    try
                    {
                        // The operations are applied in array order; a null or empty result is
                        // logged as "Result length is 0" and falls through to return false.
                        byte[] result = LeadtoolsOperations.Convert(bytes, imageOperations.ToList());
                        if (result != null && result.Length > 0)
                        {
                            using (MemoryStream memoryStream = new MemoryStream(result))
                            {
                                using (new LanguageSwitcher(LanguageManager.GetLanguage(language)))
                                {
                                    try
                                    {
                                        item.Editing.BeginEdit();
                                        // The new bytes are stored under the item's existing
                                        // "Extension" value, so the media keeps its original file
                                        // type.
                                        media.SetStream(new MediaStream(memoryStream, item.Fields["Extension"].Value, new MediaItem(item)));
                                        // The history update runs inside the item's open edit,
                                        // before EndEdit commits the new blob.
                                        SetEditHistory(item, imageOperations, sitecoreBase);
                                        item.Editing.EndEdit();
                                        // Workflow starts only after EndEdit has committed the
                                        // changes.
                                        WorkflowOperations.StartWorkflow(item);
                                    }
                                    catch (Exception e)
                                    {
                                        // An exception from the write, history or workflow step is
                                        // logged with the "CreateFromStream" prefix and returns
                                        // false.
                                        LoggingManager.MediaLogger.LogMessage("CreateFromStream " + e.Message, e, log4net.spi.Level.ERROR);
                                        return false;
                                    }
                                    memoryStream.Close();
                                    memoryStream.Dispose();
                                }
                            }
                            return true;
                        }
                        else
                            LoggingManager.MediaLogger.LogMessage("Result length is 0", log4net.spi.Level.ERROR);
                    }
                    catch (Exception e1)
                    {
                        // Exceptions thrown by the conversion itself are logged here, and the
                        // method then returns false at the end.
                        LoggingManager.MediaLogger.LogMessage(e1.Message, e1, log4net.spi.Level.ERROR);
                    }
                }
            }
            catch (Exception e)
            {
                LoggingManager.MediaLogger.LogMessage(e.Message, e, log4net.spi.Level.ERROR);
            }
            return false;
        }

        /// <summary>
        /// Restores the item's blob from the file on disk and clears its edit history; there is no
        /// result, so failures are only logged. Unlike Convert, the item is loaded without a
        /// language, and the edit happens in the default language.
        /// </summary>
        internal static void ResetImageEdit(Guid sourceID, string userID)
        {
            try
            {
                User user = UserHelper.GetUser(userID);
                if (user == null)
                {
                    LoggingManager.MediaLogger.LogMessage(userID + " user does not exist", log4net.spi.Level.ERROR);
                    return;
                }
                using (new UserSwitcher(user))
                {

                    Database sitecoreBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
                    Sitecore.Data.Items.Item item = sitecoreBase.GetItem(new ID(sourceID));
                    if (item == null)
                    {
                        LoggingManager.MediaLogger.LogMessage(sourceID + " item does not exist", log4net.spi.Level.ERROR);
                        return;
                    }
                    item.Fields.ReadAll();
                    // The path comes from the item's "Low Resolution File Path" field; an empty
                    // path stops the reset before anything is changed.
                    string sourceFilePath = ImageHelper.GetImagePath(item, "Low Resolution File Path");

                    if (string.IsNullOrEmpty(sourceFilePath))
                    {
                        LoggingManager.MediaLogger.LogMessage(sourceID + " - Low Resolution File Path is null or empty", log4net.spi.Level.ERROR);
                        return;
                    }

                    // The reset goes ahead only if the item already has a non-empty blob.
                    Media media = MediaManager.GetMedia((MediaItem)item);
                    Stream mediaStream = media.GetStream().Stream;
                    if (mediaStream.Length == 0)
                    {
                        LoggingManager.MediaLogger.LogMessage("Stream length is 0", log4net.spi.Level.ERROR);
                        return;
                    }
                    byte[] bytes = ItemHelper.BufferStream(mediaStream, 0);
                    if (bytes.Length == 0)
                    {
                        LoggingManager.MediaLogger.LogMessage("Bytes length is 0", log4net.spi.Level.ERROR);
                        return;
                    }
                    // The file is opened read-only; a missing or locked file throws, and the outer
                    // handler logs it.
                    using (FileStream sourceStream = new FileStream(sourceFilePath, FileMode.Open, FileAccess.Read))
                    {
                        using (new LanguageSwitcher(LanguageManager.DefaultLanguage))
                        {
                            try
                            {
                                item.Editing.BeginEdit();
                                media.SetStream(new MediaStream(sourceStream, item.Fields["Extension"].Value, new MediaItem(item)));
                                // ClearHistory deletes the log item and marks the item as in sync
                                // while this edit is still open.
                                ClearHistory(item, sitecoreBase);
                                item.Editing.EndEdit();
                                WorkflowOperations.StartWorkflow(item);
                            }
                            catch (Exception e)
                            {
                                // Failures while writing are logged with the "EditStream" prefix,
                                // and the method returns without starting workflow.
                                LoggingManager.MediaLogger.LogMessage("EditStream " + e.Message, e, log4net.spi.Level.ERROR);
                                return;
                            }
                            sourceStream.Close();
                            sourceStream.Dispose();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LoggingManager.MediaLogger.LogMessage(e.Message, e, log4net.spi.Level.ERROR);
            }
        }        

        /// <summary>
        /// Appends one child element per operation to rootNode, in array order, with each value
        /// written through ToString. For example, a Crop with Height 100, Width 200, X 10 and Y 20
        /// becomes Crop with children Height 100, Width 200, X 10 and Y 20. Operation types other
        /// than the four handled cases are skipped. Each cast assumes OperationType matches the
        /// runtime class; a mismatch throws InvalidCastException.
        /// </summary>
        internal static void AddOperationsToHistory(Operation[] operations, XmlNode rootNode, XmlDocument doc)
        {
            foreach (Operation item in operations)
            {
                switch (item.OperationType)
                {
                    case ImageOperationType.Crop:
                        XmlElement crop = doc.CreateElement("Crop");
                        Crop cropOperation = (Crop)item;
                        XmlElement cropHeight = doc.CreateElement("Height");
                        cropHeight.InnerText = cropOperation.Height.ToString();
                        crop.AppendChild(cropHeight);

                        XmlElement cropWidth = doc.CreateElement("Width");
                        cropWidth.InnerText = cropOperation.Width.ToString();
                        crop.AppendChild(cropWidth);

                        XmlElement cropX = doc.CreateElement("X");
                        cropX.InnerText = cropOperation.X.ToString();
                        crop.AppendChild(cropX);

                        XmlElement cropY = doc.CreateElement("Y"); ;
                        cropY.InnerText = cropOperation.Y.ToString();
                        crop.AppendChild(cropY);

                        rootNode.AppendChild(crop);

                        break;
                    case ImageOperationType.Flip:
                        XmlElement flip = doc.CreateElement("Flip"); ;
                        Flip flipOperation = (Flip)item;
                        XmlElement flipDirection = doc.CreateElement("Direction"); ;
                        // Any direction other than Horizontal is recorded as "Vertical".
                        flipDirection.InnerText = flipOperation.Direction == FlipDirection.Horizontal ? "Horizontal" : "Vertical";
                        flip.AppendChild(flipDirection);

                        rootNode.AppendChild(flip);
                        break;
                    case ImageOperationType.Resize:
                        XmlElement resize = doc.CreateElement("Resize");
                        Resize resizeOperation = (Resize)item;
                        XmlElement resizeHeight = doc.CreateElement("Height");
                        resizeHeight.InnerText = resizeOperation.Height.ToString();
                        resize.AppendChild(resizeHeight);

                        XmlElement resizeWidth = doc.CreateElement("Width"); ;
                        resizeWidth.InnerText = resizeOperation.Width.ToString();
                        resize.AppendChild(resizeWidth);

                        XmlElement resizeAspectRatio = doc.CreateElement("Proportional"); ;
                        // The boolean is written as "True" or "False".
                        resizeAspectRatio.InnerText = resizeOperation.Proportional.ToString();
                        resize.AppendChild(resizeAspectRatio);

                        rootNode.AppendChild(resize);

                        break;
                    case ImageOperationType.Rotate:
                        XmlElement rotate = doc.CreateElement("Rotate");
                        Rotate rotateOperation = (Rotate)item;
                        XmlElement rotateDirection = doc.CreateElement("Direction");
                        // Any direction other than Left is recorded as "Right"; the angle is
                        // written next to it as a number.
                        rotateDirection.InnerText = rotateOperation.Direction == RotateDirection.Left ? "Left" : "Right";
                        rotate.AppendChild(rotateDirection);

                        XmlElement rotateAngle = doc.CreateElement("Angle");
                        rotateAngle.InnerText = rotateOperation.Angle.ToString();
                        rotate.AppendChild(rotateAngle);

                        rootNode.AppendChild(rotate);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns null when the configured settings item is not found. Otherwise it returns a
        /// dictionary keyed by field name that holds only those of "Crop Fixed", "Crop Width" and
        /// "Crop Height" that exist on the item, with their raw string values.
        /// </summary>
        internal static Dictionary<string, string> GetImageEditorSettings()
        {
            Database sitecoreBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
            Sitecore.Data.Items.Item item = sitecoreBase.GetItem(SilverlightConfigHandler.MediaSettings.ImageEditorSettings);
            Dictionary<string, string> result = null;
            if (item != null)
            {
                result = new Dictionary<string, string>();
                if (item.Fields["Crop Fixed"] != null)
                    result["Crop Fixed"] = item.Fields["Crop Fixed"].Value;
                if (item.Fields["Crop Width"] != null)
                    result["Crop Width"] = item.Fields["Crop Width"].Value;
                if (item.Fields["Crop Height"] != null)
                    result["Crop Height"] = item.Fields["Crop Height"].Value;
            }
            return result;
        }

        /// <summary>
        /// Does nothing when the item has no "Convert History" field. Otherwise it deletes the
        /// referenced log item if it resolves, empties the field and sets "Is In Sync" to "1" if
        /// that field exists. In ResetImageEdit it is called while the caller's edit is already
        /// open.
        /// </summary>
        private static void ClearHistory(Sitecore.Data.Items.Item item, Database db)
        {
            if (item.Fields["Convert History"] != null)
            {
                if (!string.IsNullOrEmpty(item.Fields["Convert History"].Value))
                {
                    Sitecore.Data.Items.Item historyItem = db.GetItem(item.Fields["Convert History"].Value);
                    if (historyItem != null)
                        historyItem.Delete();
                }
                item.Editing.BeginEdit();
                item.Fields["Convert History"].Value = string.Empty;
                if (item.Fields["Is In Sync"] != null)
                {
                    item.Fields["Is In Sync"].Value = "1";
                }
                item.Editing.EndEdit();
            }
        }

        /// <summary>
        /// Creates a media item named by a new GUID under the given parent, with file name
        /// GUID.xml, with security disabled. Returns the new item's ID as a string, or an empty
        /// string when creation yields null or throws. For example, a null parent throws on Paths,
        /// which is logged and returns an empty string.
        /// </summary>
        private static string CreateHistoryItem(MemoryStream memoryStream, Sitecore.Data.Items.Item parenItem, Database sitecoreBase)
        {
            try
            {
                using (new SecurityDisabler())
                {
                    string itemName = Guid.NewGuid().ToString();
                    MediaCreatorOptions options = new MediaCreatorOptions();
                    options.KeepExisting = false;
                    // The destination is the parent's LongID path plus the generated name, so the
                    // log item sits directly under that parent.
                    options.Destination = parenItem.Paths.LongID + "/" + itemName;
                    options.Database = sitecoreBase;

                    Sitecore.Data.Items.Item item = MediaManager.Creator.CreateFromStream(memoryStream, itemName + ".xml", options);
                    if (item != null)
                        return item.ID.ToString();
                }
            }
            catch (Exception ex)
            {
                LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }
            return string.Empty;
        }

        /// <summary>
        /// When "Convert History" holds an ID, the existing XML log is loaded, the operations are
        /// appended to its root, and the log is written back into the same item. When the field is
        /// empty, a new document with a "History" root is built and stored as a new item, and its
        /// ID goes into the field. Either way, "Is In Sync" is emptied afterwards if present.
        /// </summary>
        private static void SetEditHistory(Sitecore.Data.Items.Item item, Operation[] imageOperations, Database sitecoreDataBase)
        {
            if (item.Fields["Convert History"] != null)
            {
                if (!string.IsNullOrEmpty(item.Fields["Convert History"].Value))
                {
                    // If the stored ID does not resolve to an item, nothing is appended and the
                    // log is left unchanged without an error.
                    Sitecore.Data.Items.Item historyItem = sitecoreDataBase.GetItem(item.Fields["Convert History"].Value);
                    Media myMedia = historyItem != null ? MediaManager.GetMedia((MediaItem)historyItem) : null;
                    if (myMedia != null)
                    {
                        using (Stream xmlStream = myMedia.GetStream().Stream)
                        {
                            XmlDocument doc = new XmlDocument();
                            if (xmlStream != null)
                            {
                                // Load throws on content that is not well-formed XML, and the
                                // exception reaches Convert's handler.
                                doc.Load(xmlStream);
                                XmlNode rootNode;
                                if (doc.DocumentElement != null)
                                {
                                    rootNode = doc.DocumentElement;
                                }
                                else
                                {
                                    rootNode = doc.CreateElement("History");
                                    doc.AppendChild(rootNode);
                                }
                                AddOperationsToHistory(imageOperations, rootNode, doc);
                                using (MemoryStream memoryStream = new MemoryStream())
                                {
                                    doc.Save(memoryStream);
                                    // The position is reset to 0 so the saved bytes are read from
                                    // the start when stored.
                                    memoryStream.Position = 0;
                                    try
                                    {
                                        using (new SecurityDisabler())
                                        {

                                            // The log blob is replaced with security disabled, so
                                            // the current user's rights do not block it. A failure
                                            // here is only logged and does not stop Convert from
                                            // succeeding.
                                            myMedia = new Media(new MediaData(new MediaItem(historyItem)));
                                            myMedia.SetStream(new MediaStream(memoryStream, historyItem.Fields["Extension"].Value, new MediaItem(historyItem)));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LoggingManager.MediaLogger.LogMessage("myMedia.SetStream error : " + ex.Message, ex, log4net.spi.Level.ERROR);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    XmlDocument doc = new XmlDocument();
                    XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                    doc.AppendChild(dec);
                    XmlNode rootNode = doc.CreateElement("History");
                    doc.AppendChild(rootNode);
                    AddOperationsToHistory(imageOperations, rootNode, doc);
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        doc.Save(memoryStream);
                        memoryStream.Position = 0;
                        // The parent for a new log item is the path given as the field's Source.
                        string dbPath = item.Fields["Convert History"].Source;
                        Sitecore.Data.Items.Item parenItem = sitecoreDataBase.GetItem(dbPath);
                        item.Editing.BeginEdit();
                        // If creation failed, an empty string is stored, so the next call takes
                        // this branch again and creates a fresh log item.
                        item.Fields["Convert History"].Value = CreateHistoryItem(memoryStream, parenItem, sitecoreDataBase);
                        item.Editing.EndEdit();
                    }
                }
            }
            // Emptying "Is In Sync" marks the item as edited, the opposite of the "1" that
            // ClearHistory sets on reset.
            if (item.Fields["Is In Sync"] != null)
            {
                item.Editing.BeginEdit();
                item.Fields["Is In Sync"].Value = string.Empty;
                item.Editing.EndEdit();
            }
        }
    }
}
