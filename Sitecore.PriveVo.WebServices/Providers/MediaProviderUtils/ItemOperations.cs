/*
 * Creates, copies, moves, renames, deletes and converts media items in the configured database,
 * and lists items still waiting in workflows. AddConvertedImage and AddImage resolve the user and
 * processing job, then pick or create the upload folder (GetUploadFolderPath). They then fit the
 * file name, build the media item from a stream (GetStream) and assign the job's workflow. Next
 * they write the template fields, and StoreHighRes and StoreLowRes place the resolution files and
 * fill their path fields. Copy, move and rename then refresh file copies and media paths
 * (UpdateImageReferencePaths, UpdateMediaPaths). The one piece of shared state is the static
 * LockObject, which serializes upload folder creation.
 */
namespace Sitecore.PriveVo.WebServices.Providers.MediaProviderUtils
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using System.Net;

  using Sitecore.Configuration;
  using Sitecore.Data;
  using Sitecore.Data.Items;
  using Sitecore.Data.Managers;
  using Sitecore.Globalization;
  using Sitecore.Links;
  using Sitecore.PriveVo.Configuration;
  using Sitecore.PriveVo.Models.Common;
  using Sitecore.PriveVo.Models.Enums;
  using Sitecore.PriveVo.Models.ProcessingJobs;
  using Sitecore.PriveVo.Models.UI;
  using Sitecore.PriveVo.Models.Workflows;
  using Sitecore.PriveVo.WebServices.Configuration;
  using Sitecore.PriveVo.WebServices.Helpers;
  using Sitecore.PriveVo.WebServices.Helpers.ImageTree;
  using Sitecore.PriveVo.WebServices.Helpers.ProcessingJobs;
  using Sitecore.PriveVo.WebServices.Logging;
  using Sitecore.PriveVo.WebServices.Workflows;
  using Sitecore.Resources.Media;
  using Sitecore.SecurityModel;
  using Sitecore.Security.Accounts;

  /// <summary>Not exposed in web services, wraps Sitecore client to webserver calls and wraps workflow logic and message model</summary>
  internal class ItemOperations
  {
    /// <summary>
    /// The lock object.
    /// </summary>
    private static readonly object LockObject = new object();

    /// <summary>
    /// Converts sitecore item to PriveVo image
    /// </summary>
    internal static void ConvertImages(string path)
    {
      // Security is disabled for the whole conversion, so every folder and image under the path is
      // read and rewritten whatever the context user's rights are.
      using (new SecurityDisabler())
      {
        var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        var item = database.GetItem(path);

        // An unknown path converts nothing and raises no error.
        if (item == null)
        {
          return;
        }

        // The ImageStorePaths setting points to the item whose ID every converted image gets in
        // its Reference Store Paths field; when that item is missing, ID.Null is written instead.
        var refItem = database.GetItem(SilverlightConfigHandler.MediaSettings.ImageStorePaths);
        var refID = refItem == null ? Sitecore.Data.ID.Null : refItem.ID;

        // ConvertNode walks folders recursively and converts only Image and Jpeg items, so a path
        // that points to one image converts just that image.
        ConvertNode(item, database, refID);
      }
    }

    /// <summary>
    /// Supplied bytes win only when they are non-empty and the upload type is not File. For a File
    /// upload the data is always downloaded from originalFilePath, even when bytes are passed. Null
    /// or empty bytes also lead to a download.
    /// </summary>
    internal static MemoryStream GetStream(byte[] bytesArray, string originalFilePath, MediaUploadType type)
    {
      if (bytesArray != null && bytesArray.Length > 0 && type != MediaUploadType.File)
      {
        return new MemoryStream(bytesArray);
      }

      var originalBytesArray = new byte[0];
      using (var wc = new WebClient())
      {
        // i counts attempts. Any exception is swallowed and the download is retried at once with
        // no delay: attempts 1, 2 and 3 fail and loop, and attempt 4 failing makes i > 3 and
        // leaves the loop. So at most four downloads are tried.
        int i = 0;
        while (true)
        {
          try
          {
            i++;
            originalBytesArray = wc.DownloadData(new Uri(originalFilePath));
            break;
          }
          catch
          {
            if (i > 3)
            {
              break;
            }
          }
        }
      }

      // After four failures the array is still the initial empty one, so the method throws with
      // the path in the message. A download that succeeds but returns zero bytes throws the same
      // way.
      if (originalBytesArray.Length <= 0)
      {
        throw new Exception("Image can not be downloaded - " + originalFilePath);
      }

      // The downloaded bytes are written into a new, expandable stream, which the caller owns and
      // must dispose.
      var m = new MemoryStream();
      m.Write(originalBytesArray, 0, originalBytesArray.Length);
      m.Flush();

      return m;
    }

    /// <summary>
    /// Same download and retry rule as the overload above (up to four attempts, then an exception
    /// on empty data), but without the option to use bytes already in memory.
    /// </summary>
    internal static MemoryStream GetStream(string originalFilePath)
    {
      var originalBytesArray = new byte[0];
      using (var wc = new WebClient())
      {
        int i = 0;
        while (true)
        {
          try
          {
            i++;
            originalBytesArray = wc.DownloadData(new Uri(originalFilePath));
            break;
          }
          catch
          {
            if (i > 3)
            {
              break;
            }
          }
        }
      }

      if (originalBytesArray.Length <= 0)
      {
        throw new Exception("Image can not be downloaded - " + originalFilePath);
      }

      var m = new MemoryStream();
      m.Write(originalBytesArray, 0, originalBytesArray.Length);
      m.Flush();

      return m;
    }

    /// <summary>
    /// Adds the converted image.
    /// </summary>
    /// <param name="bytesArray">The bytes array.</param>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="path">The path.</param>
    /// <param name="clientLanguage">The client language.</param> 
    /// <param name="contentLanguage">The content language.</param>
    /// <param name="processID">The process ID.</param>
    /// <param name="originalFilePath">The original file path.</param>
    /// <param name="meta">The meta.</param>
    /// <param name="iccImageName">File name of the between cmyk.</param>
    /// <param name="userID">The user ID.</param>
    /// <param name="deleteFiles">if set to <c>true</c> [delete files].</param>
    /// <param name="previewExt">The preview ext.</param>
    /// <param name="highResBytesArray">The high res bytes array.</param>
    /// <param name="referencedItemID">The referenced item id.</param>
    /// <param name="noReplace">if set to <c>true</c> [no replace].</param>
    /// <param name="highResExtension">The high res extension.</param>
    /// <param name="originalWidth">The original width.</param>
    /// <param name="originalHeight">The original height.</param>
    /// <returns>
    /// Item ID.
    /// </returns>
    internal static string AddConvertedImage(byte[] bytesArray, string fileName, string path, string clientLanguage, string contentLanguage, string processID, string originalFilePath, string meta, string iccImageName, string userID, bool deleteFiles, string previewExt, byte[] highResBytesArray, string referencedItemID, bool noReplace, string highResExtension, int originalWidth, int originalHeight)
    {
      // Every failure inside is logged to the media log and rethrown, so callers see the original
      // exception after it has been recorded.
      try
      {
        // Round brackets are stripped before any other naming step, e.g. "photo (1).jpg" becomes
        // "photo 1.jpg".
        fileName = fileName.Replace("(", string.Empty).Replace(")", string.Empty);
        var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        Item refItem = null;

        // A missing or unknown referenced item leaves refItem null. For jobs that store
        // resolutions as references, StoreHighRes and StoreLowRes then fall through to clearing
        // the fields.
        if (!string.IsNullOrEmpty(referencedItemID))
        {
          refItem = database.GetItem(referencedItemID);
        }

        var userItem = UserHelper.GetUser(userID);

        if (userItem == null)
        {
          LoggingManager.MediaLogger.LogMessage(userID + " user is null", log4net.spi.Level.ERROR);
          throw new Exception(userID + " user is null");
        }

        // The processing job drives the rest of the method: upload folder, name suffix, file-based
        // storage, upload type, workflow and the high/low resolution store settings.
        var processItem = MediaProcessingHelper.GetMediaProcessingJobByID(processID, clientLanguage);

        if (processItem == null)
        {
          LoggingManager.MediaLogger.LogMessage(processID + " process is null", log4net.spi.Level.ERROR);
          throw new Exception(processID + " process is null");
        }

        // The folder lookup and creation, the item creation and all edits below run as the
        // uploading user, so that user's rights and name apply to the new items.
        using (new UserSwitcher(userItem))
        {
          // Get upload folder path
          var parentItem = GetUploadFolderPath(ref path, database, processItem);

          // A job-specific suffix goes before the extension: "photo.jpg" with suffix "web" becomes
          // "photo_web.jpg".
          var fileNameExtention = MediaJobHelper.GetMediaNameExtention(processItem);
          if (!string.IsNullOrEmpty(fileNameExtention))
          {
            fileName = Path.GetFileNameWithoutExtension(fileName) + "_" + fileNameExtention + Path.GetExtension(fileName);
          }

          // With noReplace the name is made unique in the target folder: if photo.jpg exists,
          // photo_1.jpg (or the next free counter) is used. This leaves any existing item alone.
          if (noReplace)
          {
            fileName = GenerateUniqueFileName(fileName, parentItem);
          }

          // Matching uses the part before the first dot and the extension after the last dot,
          // skipping folders. After a noReplace rename this is normally null.
          Item existingItem = GetExistingItem(fileName, parentItem);

          // The final name is kept for the creator and for the resolution storing steps.
          var originalFileName = fileName;

          Item mediaItem = null;
          Guid itemID;

          // The stream holds the converted bytes unless the upload type is File or the bytes are
          // empty, in which case the original file is downloaded.
          using (var sourceStream = GetStream(bytesArray, originalFilePath, processItem.UploadType))
          {
            // Create new media item
            var creatorOptions = new MediaCreatorOptions();
            // The media name is the text before the first dot: "my.photo.jpg" gives "my". A name
            // without any dot makes Substring throw, which reaches the outer handler and is
            // rethrown.
            var mediaName = fileName.Substring(0, fileName.IndexOf('.'));
            // GetUploadFolderPath leaves path ending in "/", so the destination is the folder path
            // followed directly by the trimmed media name.
            creatorOptions.Destination = path + mediaName.Trim();
            creatorOptions.Database = database;
            creatorOptions.FileBased = processItem.FileBased;
            if (existingItem == null)
            {
              // Alternate text is set only for a brand-new item, so replacing an existing item
              // keeps its current alternate text.
              creatorOptions.AlternateText = mediaName;
            }

            // With no existing item the creator keeps anything it finds. When an item with the
            // same name and extension exists, noReplace decides: false lets the creator replace
            // the item at that destination, true keeps it.
            creatorOptions.KeepExisting = existingItem == null ? true : noReplace;
            // The media item is created in the content language the client asked for, not the
            // default language.
            using (new LanguageSwitcher(LanguageHelper.GetLanguage(contentLanguage, false)))
            {
              try
              {
                mediaItem = MediaManager.Creator.CreateFromStream(sourceStream, originalFileName, creatorOptions);
              }
              catch (Exception ex)
              {
                LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
                throw;
              }

              // The stream is released as soon as the item has been created, before the template
              // and workflow work below.
              sourceStream.Close();
              sourceStream.Dispose();

              // If the creator returns nothing while a matching item exists, that existing item is
              // used, so the fields below update it.
              if (mediaItem == null && existingItem != null)
              {
                mediaItem = database.GetItem(existingItem.ID);
              }

              if (mediaItem == null)
              {
                LoggingManager.MediaLogger.LogMessage("Media item is null", log4net.spi.Level.ERROR);
                throw new Exception("Media item is null");
              }

              itemID = mediaItem.ID.Guid;
              // Print image uploads are switched to the configured image template, which carries
              // the resolution and dimension fields written later.
              if (processItem.UploadType == MediaUploadType.PrintImage)
              {
                SetTemplateID(database, mediaItem);
              }
            }
          }

          // Workflow assignment errors are only logged, so an upload still succeeds and returns
          // its ID when the workflow cannot be set.
          if (processItem.WorkflowID != Guid.Empty)
          {
            try
            {
              WorkflowOperations.SetWorkflow(mediaItem, processItem.WorkflowID);
            }
            catch (Exception ex)
            {
              LoggingManager.MediaLogger.LogMessage("SetWorkflow: " + ex.Message, ex, log4net.spi.Level.ERROR);
            }
          }

          // Setting meta data
          MetaHelper.SaveMetaItems(meta, itemID, userID, contentLanguage, SilverlightConfigHandler.MediaSettings.MediaMetaSectionName);
          // The outer try guarantees EndEdit even if a field write throws. The inner catch logs
          // the error so the high/low resolution steps still run.
          try
          {
            /* mandatory: template PriveVo Image nessassary fields */
            try
            {
              mediaItem.Editing.BeginEdit();

              // Each field is written only when the item's template defines it, so items on other
              // templates skip the missing ones silently.
              if (mediaItem.Fields["For Web"] != null)
              {
                // For Web is "1" for web jobs and empty otherwise.
                mediaItem.Fields["For Web"].Value = processItem.IsForWeb ? "1" : string.Empty;
              }

              if (mediaItem.Fields["Reference Store Paths"] != null)
              {
                // The job's path setting is stored as a Sitecore ID string; a job without one
                // clears the field.
                mediaItem.Fields["Reference Store Paths"].Value = processItem.PathSettingID != Guid.Empty ? new ID(processItem.PathSettingID).ToString() : string.Empty;
              }

              if (mediaItem.Fields["Original Width"] != null)
              {
                mediaItem.Fields["Original Width"].Value = originalWidth.ToString();
              }

              if (mediaItem.Fields["Original Height"] != null)
              {
                mediaItem.Fields["Original Height"].Value = originalHeight.ToString();
              }
            }
            catch (Exception ex)
            {
              LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }
          }
          finally
          {
            mediaItem.Editing.EndEdit();
          }

          // save high res
          StoreHighRes(mediaItem, itemID, originalFilePath, originalFileName, deleteFiles, highResBytesArray, processItem, refItem, highResExtension);

          // save low res
          StoreLowRes(mediaItem, itemID, originalFilePath, originalFileName, previewExt, bytesArray, processItem, refItem);

          // now delete temporally originalFilePath and meta data xml
          if (processItem.UploadType != MediaUploadType.PrintImage)
          {
            // Temporary originals are removed only for non-print uploads and only when the caller
            // asked for deletion; print image uploads keep the file.
            if (deleteFiles)
            {
              DeleteFileOnServer(originalFilePath);
            }
          }

          // The returned ID is the Sitecore ID string of the created or reused item.
          return mediaItem.ID.ToString();
        }
      }
      catch (Exception ex)
      {
        LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
        throw;
      }
    }


    /// <summary>
    /// Adds the image.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="originalFilePath">The original file path.</param>
    /// <param name="parentFolderPath">The parent folder path.</param>
    /// <param name="processID">The process ID.</param>
    /// <param name="userID">The user ID.</param>
    /// <param name="clientLanguage">The client language.</param>
    /// <returns>Item ID.</returns>
    internal static string AddImage(string fileName, string originalFilePath, string parentFolderPath, string processID, string userID, string clientLanguage)
    {
      // Like AddConvertedImage, but with no converted bytes. The file is always downloaded from
      // originalFilePath, the name is always made unique, and the item is created in the default
      // language. Resolutions come only from the job settings, and the temporary original is
      // always deleted afterwards.
      try
      {
        fileName = fileName.Replace("(", string.Empty).Replace(")", string.Empty);
        var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

        var userItem = UserHelper.GetUser(userID);
        if (userItem == null)
        {
          LoggingManager.MediaLogger.LogMessage(userID + " user is null", log4net.spi.Level.ERROR);
          throw new Exception(userID + " user is null");
        }

        var processItem = MediaProcessingHelper.GetMediaProcessingJobByID(processID, clientLanguage);

        if (processItem == null)
        {
          LoggingManager.MediaLogger.LogMessage(processID + " process is null", log4net.spi.Level.ERROR);
          throw new Exception(processID + " process is null");
        }

        using (new UserSwitcher(userItem))
        {
          // Get upload folder path
          Item parentItem = GetUploadFolderPath(ref parentFolderPath, database, processItem);

          var fileNameExtention = MediaJobHelper.GetMediaNameExtention(processItem);
          if (!string.IsNullOrEmpty(fileNameExtention))
          {
            fileName = Path.GetFileNameWithoutExtension(fileName) + "_" + fileNameExtention + Path.GetExtension(fileName);
          }

          // The name is always made unique here, so an upload never replaces an item with the same
          // name.
          fileName = GenerateUniqueFileName(fileName, parentItem);
          var existingItem = GetExistingItem(fileName, parentItem);

          var originalFileName = fileName;

          Item mediaItem = null;
          Guid itemID;

          // Passing null bytes forces GetStream to download originalFilePath whatever the upload
          // type.
          using (var sourceStream = GetStream(null, originalFilePath, processItem.UploadType))
          {
            // Create new media item
            var creatorOptions = new MediaCreatorOptions();
            var mediaName = fileName.Substring(0, fileName.IndexOf('.'));
            creatorOptions.Destination = parentFolderPath + mediaName.Trim();
            creatorOptions.Database = database;
            creatorOptions.FileBased = processItem.FileBased;
            if (existingItem == null)
            {
              creatorOptions.AlternateText = mediaName;
            }

            // KeepExisting is always true, in line with the unique name above.
            creatorOptions.KeepExisting = true;

            // Items added this way are created in the default language, not in any client-chosen
            // language.
            using (new LanguageSwitcher(LanguageManager.DefaultLanguage))
            {
              try
              {
                mediaItem = MediaManager.Creator.CreateFromStream(sourceStream, originalFileName, creatorOptions);
              }
              catch (Exception ex)
              {
                LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
                throw;
              }

              sourceStream.Close();
              sourceStream.Dispose();

              if (mediaItem == null && existingItem != null)
              {
                mediaItem = database.GetItem(existingItem.ID);
              }

              if (mediaItem == null)
              {
                LoggingManager.MediaLogger.LogMessage("Media item is null", log4net.spi.Level.ERROR);
                throw new Exception("Media item is null");
              }

              itemID = mediaItem.ID.Guid;
              if (processItem.UploadType == MediaUploadType.PrintImage)
              {
                SetTemplateID(database, mediaItem);
              }
            }
          }

          if (processItem.WorkflowID != Guid.Empty)
          {
            try
            {
              WorkflowOperations.SetWorkflow(mediaItem, processItem.WorkflowID);
            }
            catch (Exception ex)
            {
              LoggingManager.MediaLogger.LogMessage("SetWorkflow: " + ex.Message, ex, log4net.spi.Level.ERROR);
            }
          }

          // Setting additional data
          try
          {
            /* mandatory: template PriveVo Image nessassary fields */
            try
            {
              mediaItem.Editing.BeginEdit();

              // Only the store path reference is set; For Web and the original dimensions are left
              // at their template defaults.
              if (mediaItem.Fields["Reference Store Paths"] != null)
              {
                mediaItem.Fields["Reference Store Paths"].Value = processItem.PathSettingID != Guid.Empty ? new ID(processItem.PathSettingID).ToString() : string.Empty;
              }
            }
            catch (Exception ex)
            {
              LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }
          }
          finally
          {
            mediaItem.Editing.EndEdit();
          }

          /* optional: preview, settings... */
          // save high res
          StoreHighRes(mediaItem, itemID, originalFilePath, originalFileName, false, null, processItem, null, string.Empty);

          // save low res
          StoreLowRes(mediaItem, itemID, originalFilePath, originalFileName, string.Empty, null, processItem, null);

          // now delete temporally originalFilePath and meta data xml
          DeleteFileOnServer(originalFilePath);

          // The ID string of the created item is returned; all failures above are logged and
          // rethrown by the outer handler.
          return mediaItem.ID.ToString();
        }

      }
      catch (Exception ex)
      {
        LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
        throw;
      }
    }



    /// <summary>
    /// Switches an item to the template named by the ImageTemplate setting. An empty setting or a
    /// template item that cannot be found leaves the item unchanged. Errors while changing the
    /// template are logged, not thrown.
    /// </summary>
    internal static void SetTemplateID(Database sitecoreDataBase, Item mediaItem)
    {
      using (new SecurityDisabler())
      {
        // The setting check comes first so that no database lookup happens when no template is
        // configured.
        if (string.IsNullOrEmpty(SilverlightConfigHandler.MediaSettings.ImageTemplate))
        {
          return;
        }
        var imageTemplateItem = sitecoreDataBase.GetItem(SilverlightConfigHandler.MediaSettings.ImageTemplate);
        if (imageTemplateItem != null)
        {
          try
          {
            mediaItem.Editing.BeginEdit();
            mediaItem.TemplateID = imageTemplateItem.ID;
          }
          catch (Exception ex)
          {
            LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
          }
          finally
          {
            mediaItem.Editing.EndEdit();
          }
        }
      }
    }

    /// <summary>
    /// Moves the image to.
    /// </summary>
    /// <param name="itemID">The itemID.</param>
    /// <param name="destinationItemID">The destination item ID.</param>
    /// <param name="copyName">Name of the copy.</param>
    /// <param name="userName">Name of the user.</param>
    /// <param name="contentLanguage">The content language.</param>
    /// <returns>Error string.</returns>
    internal static string MoveImageTo(Guid itemID, Guid destinationItemID, string copyName, string userName, string contentLanguage)
    {
      // Any failure after the user check is logged and swallowed. Apart from a missing user, the
      // method always returns an empty string, so callers cannot tell a failed move from a
      // successful one.
      try
      {
        var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

        if (!UserHelper.UserExist(userName))
        {
          return "User does not exist!";
        }

        // The item is read and moved in the given content language and as the named user.
        var userItem = UserHelper.GetUser(userName);
        using (new LanguageSwitcher(contentLanguage))
        {
          using (new UserSwitcher(userItem))
          {
            Item item = database.GetItem(new ID(itemID));
            var destinationItem = database.GetItem(new ID(destinationItemID));
            try
            {
              item.Fields.ReadAll();
              // The candidate name is the item name plus its Extension field, made unique among
              // the destination's children, e.g. "logo" with extension "png" becomes "logo_1.png"
              // if logo.png already exists there.
              var filename = GenerateUniqueFileName(item.Name + "." + item.Fields["Extension"].Value, destinationItem);

              // Check if item with such name already exists and rename
              if (filename != item.Name)
              {
                item.Editing.BeginEdit();
                RenameFile(itemID, filename, item.DisplayName, userName, contentLanguage);
                item.Editing.EndEdit();
              }

              // Move item
              item = database.GetItem(new ID(itemID));
              item.Editing.BeginEdit();
              // After the move, UpdateMediaPaths rewrites the Path field of the item and all its
              // descendants to the new media location.
              item.MoveTo(destinationItem);
              item.Editing.EndEdit();
              item.Editing.BeginEdit();
              UpdateMediaPaths(item);
              item.Editing.EndEdit();
            }
            catch (Exception ex)
            {
              LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }
            finally
            {
              item.Editing.EndEdit();
            }
          }
        }
      }
      catch (Exception ex)
      {
        LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      return string.Empty;
    }

    /// <summary>
    /// Copies the image to.
    /// </summary>
    /// <param name="itemID">The itemID.</param>
    /// <param name="destinationItemID">The destination item ID.</param>
    /// <param name="copyName">Name of the copy.</param>
    /// <param name="userName">Name of the user.</param>
    /// <param name="contentLanguage">The content language.</param> 
    /// <returns>Error string.</returns>
    internal static string CopyImageTo(Guid itemID, Guid destinationItemID, string copyName, string userName, string contentLanguage)
    {
      // Reads the source's For Web flag in the content language and delegates to the overload that
      // takes it. A missing source item returns an empty string without copying.
      var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

      if (!UserHelper.UserExist(userName))
      {
        return "User does not exist";
      }

      var userItem = UserHelper.GetUser(userName);
      using (new UserSwitcher(userItem))
      {
        var clientLanguage = LanguageHelper.GetLanguage(contentLanguage, false);
        var sourceItem = database.GetItem(new ID(itemID), clientLanguage);

        if (sourceItem != null)
        {
          bool forWeb = false;

          if (sourceItem.Fields["For Web"] != null)
          {
            // Only the exact value "1" counts as web; empty or any other value copies as non-web.
            forWeb = sourceItem.Fields["For Web"].Value == "1";
          }

          return CopyImageTo(itemID, destinationItemID, copyName, userName, contentLanguage, forWeb);
        }
      }

      return string.Empty;
    }

    /// <summary>
    /// Copies the image to.
    /// </summary>
    /// <param name="itemID">The itemID.</param>
    /// <param name="destinationItemID">The destination item ID.</param>
    /// <param name="copyName">Name of the copy.</param>
    /// <param name="userName">Name of the user.</param>
    /// <param name="contentLanguage">The content language.</param>
    /// <param name="forWeb">if set to <c>true</c> [for web].</param>
    /// <returns>Error string.</returns>
    internal static string CopyImageTo(Guid itemID, Guid destinationItemID, string copyName, string userName, string contentLanguage, bool forWeb)
    {
      // All failures are logged and swallowed. A short message is returned only for a missing
      // user, a missing source or destination, or a copy that produced no item; otherwise the
      // result is an empty string.
      try
      {
        var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

        if (!UserHelper.UserExist(userName))
        {
          return "User does not exist";
        }

        var userItem = UserHelper.GetUser(userName);
        using (new LanguageSwitcher(contentLanguage))
        {
          using (new UserSwitcher(userItem))
          {
            var item = database.GetItem(new ID(itemID));
            var destinationItem = database.GetItem(new ID(destinationItemID));
            if (item == null || destinationItem == null)
            {
              return "Sourse or destination is null";
            }

            var originalExtension = item.Fields["Extension"].Value;
            // The copy name is the given name, with brackets removed and trimmed, or else the
            // source name, plus the source extension, made unique in the destination. For example
            // "Banner (2)" with extension png gives "Banner 2.png", or "Banner 2_1.png" if that
            // name is taken.
            copyName = GenerateUniqueFileName((!string.IsNullOrEmpty(copyName) ? copyName.Replace("(", string.Empty).Replace(")", string.Empty).Trim() : item.Name) + "." + originalExtension, destinationItem);
            // Only the text before the first dot names the new item.
            string mediaName = copyName.Substring(0, copyName.IndexOf('.'));
            Item copiedItem = null;

            // The copy and the media stream writes run with security disabled, so they succeed
            // even where the user cannot write media blobs directly.
            using (new SecurityDisabler())
            {
              try
              {
                // CopyTo duplicates the item's fields. The media data is then copied separately
                // into the new item so the copy gets its own stored content.
                copiedItem = item.CopyTo(destinationItem, mediaName);
                var sourceMedia = MediaManager.GetMedia(item);
                var targetMedia = MediaManager.GetMedia(copiedItem);
                var targetMediaItem = (MediaItem)copiedItem;
                using (var sourceStream = sourceMedia.GetStream().Stream)
                {
                  if (sourceStream != null)
                  {
                    // The whole source media is buffered into memory, sized by the stream length
                    // cast to int.
                    var sourceStreamArray = ItemHelper.BufferStream(sourceStream, (int)sourceStream.Length);

                    using (var destinationStream = new MemoryStream(sourceStreamArray))
                    {
                      string mediaPath = string.Empty;

                      // A non-web copy of file-based media gets a fresh unique file under
                      // Media.FileFolder, so writing its stream cannot overwrite the source's
                      // file. In every other case FilePath is set to an empty string.
                      if (!forWeb && targetMediaItem.FileBased)
                      {
                        mediaPath = MediaManager.Creator.GetMediaStorageFolder(targetMediaItem.ID, copyName);

                        mediaPath = Sitecore.IO.FileUtil.MakePath(Sitecore.Configuration.Settings.Media.FileFolder, mediaPath);
                        // Create unique file path to asure that file will not be overwrited by new copied file
                        mediaPath = Sitecore.IO.FileUtil.GetUniqueFilename(mediaPath);
                      }

                      targetMediaItem.BeginEdit();
                      targetMediaItem.FilePath = mediaPath;
                      targetMediaItem.EndEdit();

                      // The buffered bytes are written to the copy with the source's original
                      // extension.
                      targetMedia.SetStream(destinationStream, originalExtension);
                    }
                  }
                }
              }
              catch (Exception ex)
              {
                LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
              }
            }

            // A CopyTo that threw leaves copiedItem null, and that is reported as an error string.
            if (copiedItem == null)
            {
              return "Result item is null";
            }

            item.Fields.ReadAll();
            copiedItem.Fields.ReadAll();

            // Only PriveVo Image and Pdf items carry convert history and resolution files that
            // need extra handling.
            if (item.TemplateName == "PriveVo Image" ||
              item.TemplateName == "Pdf")
            {
              using (new SecurityDisabler())
              {
                if (copiedItem.Fields["Convert History"] != null &&
                  item.Fields["Convert History"] != null &&
                  !string.IsNullOrEmpty(item.Fields["Convert History"].Value))
                {
                  var convertHistoryItem = database.GetItem(item.Fields["Convert History"].Value);

                  if (convertHistoryItem != null)
                  {
                    // The convert history item is duplicated under a new GUID name, so the copy
                    // points to its own history rather than sharing the source's.
                    var newConvertHistoryItem = convertHistoryItem.Duplicate(Guid.NewGuid().ToString());

                    if (newConvertHistoryItem != null)
                    {
                      copiedItem.Editing.BeginEdit();
                      copiedItem.Fields["Convert History"].Value = newConvertHistoryItem.ID.ToString();
                      copiedItem.Editing.EndEdit();
                    }
                  }
                }
              }

              // Web copies keep the resolution paths inherited from the source by CopyTo. Non-web
              // copies get duplicated files and new path fields from UpdateImageReferencePaths.
              if (!forWeb)
              {
                UpdateImageReferencePaths(item, copiedItem);
              }

              using (new SecurityDisabler())
              {
                copiedItem.Fields.ReadAll();
                copiedItem.Editing.BeginEdit();
                if (copiedItem.Fields["For Web"] != null)
                {
                  // Here For Web is written as "1" or "0", whereas uploads write "1" or an empty
                  // string.
                  copiedItem.Fields["For Web"].Value = forWeb ? "1" : "0";
                }

                if (copiedItem.Fields[FieldIDs.Updated] != null)
                {
                  // The Updated field is set to the local time formatted with the invariant
                  // culture.
                  copiedItem.Fields[FieldIDs.Updated].Value = DateTime.Now.ToString(CultureInfo.InvariantCulture);
                }

                copiedItem.Editing.EndEdit();
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      return string.Empty;
    }

    /// <summary>
    /// Workboxes the specified user name.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="contentLanguage">The content Language.</param>
    /// <returns>List of print tree nodes.</returns>
    internal static List<PrintTreeNode> GetWorkbox(string userName, string contentLanguage)
    {
      // The returned list is empty when the user is unknown, when no start item exists, or when an
      // error occurs, since errors are logged and swallowed.
      var workboxNodes = new List<PrintTreeNode>();
      try
      {
        var userItem = UserHelper.GetUser(userName);
        if (userItem == null)
        {
          return workboxNodes;
        }

        using (new UserSwitcher(userItem))
        {
          using (new LanguageSwitcher(LanguageHelper.GetLanguage(contentLanguage, false)))
          {
            var rootItemMedia = UserHelper.GetUserMediaStartItem(userItem);
            var rootItemImages = UserHelper.GetUserImagesStartItem(userItem);

            var myBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
            var rootItems = new Dictionary<Item, MediaTreeType>();
            // When the media and image start items are the same or one contains the other, a
            // single Default tree root is used. This lists each workflow item only once. Otherwise
            // each existing start item is searched with its own tree type.
            if (rootItemMedia != null && rootItemImages != null &&
              (rootItemMedia.ID == rootItemImages.ID || rootItemMedia.Paths.IsAncestorOf(rootItemImages) ||
                rootItemMedia.Paths.IsDescendantOf(rootItemImages)))
            {
              var imageRootItem = ImageTreeManager.GetStartItem(MediaTreeType.Default, userItem);
              if (imageRootItem != null)
              {
                rootItems.Add(imageRootItem, MediaTreeType.Default);
              }
            }
            else
            {
              if (rootItemMedia != null)
              {
                rootItems.Add(rootItemMedia, MediaTreeType.Media);
              }

              if (rootItemImages != null)
              {
                rootItems.Add(rootItemImages, MediaTreeType.Image);
              }
            }

            if (rootItems.Count == 0)
            {
              return workboxNodes;
            }

            foreach (var pair in rootItems)
            {
              // Each root adds its matching workflow items to the same list, in dictionary
              // enumeration order.
              GetWorkboxItems(workboxNodes, userItem, pair.Key, pair.Value, myBase);
            }
          }
        }
      }
      catch (Exception ex)
      {
        LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      return workboxNodes;
    }

    /// <summary>
    /// Gets the image editor settings.
    /// </summary>
    /// <returns>Settings dictionary.</returns>
    internal static Dictionary<string, string> GetImageEditorSettings()
    {
      // Returns null when the settings item is missing. Otherwise the dictionary holds only the
      // crop fields the item defines, so callers must allow for absent keys.
      var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
      var item = database.GetItem(SilverlightConfigHandler.MediaSettings.ImageEditorSettings);
      Dictionary<string, string> settings = null;
      if (item != null)
      {
        settings = new Dictionary<string, string>();

        if (item.Fields["Crop Fixed"] != null)
        {
          settings["Crop Fixed"] = item.Fields["Crop Fixed"].Value;
        }

        if (item.Fields["Crop Width"] != null)
        {
          settings["Crop Width"] = item.Fields["Crop Width"].Value;
        }

        if (item.Fields["Crop Height"] != null)
        {
          settings["Crop Height"] = item.Fields["Crop Height"].Value;
        }
      }

      return settings;
    }

    /// <summary>
    /// Renames the file.
    /// </summary>
    /// <param name="itemID">The itemID.</param>
    /// <param name="newfilename">The newfilename.</param>
    /// <param name="displayName">The displayName.</param>
    /// <param name="userName">Name of the user.</param>
    /// <param name="contentLanguage">The content language.</param>
    /// <returns>Error message.</returns>
    internal static string RenameFile(Guid itemID, string newfilename, string displayName, string userName, string contentLanguage)
    {
      // The item is loaded in the content language before the user check, and is edited as that
      // user. Errors during the edit are logged, not thrown, and the result is always an empty
      // string unless the user is unknown.
      var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

      using (new LanguageSwitcher(LanguageHelper.GetLanguage(contentLanguage, false)))
      {
        var item = database.GetItem(new ID(itemID));

        if (!UserHelper.UserExist(userName))
        {
          return "User does not exist!";
        }

        var userItem = UserHelper.GetUser(userName);
        using (new UserSwitcher(userItem))
        {
          try
          {
            item.Editing.BeginEdit();

            newfilename = newfilename.Trim();
            displayName = displayName.Trim();

            // Only the text before the first dot is kept: "summer.final.jpg" becomes "summer". A
            // name starting with a dot (splitPos 0) or without a dot is kept whole.
            int splitPos = newfilename.IndexOf('.');
            if (splitPos > 0)
            {
              newfilename = newfilename.Substring(0, splitPos);
            }

            // The display name is cut the same way, so "Summer.jpg" is shown as "Summer".
            splitPos = displayName.IndexOf('.');
            if (splitPos > 0)
            {
              displayName = displayName.Substring(0, splitPos);
            }

            item.Name = newfilename;
            item.Fields[FieldIDs.DisplayName].Value = displayName;
          }
          catch (Exception ex)
          {
            LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
          }
          finally
          {
            item.Editing.EndEdit();
          }

          // Renaming changes the media path of the item and its descendants, so their Path fields
          // are refreshed after the edit has ended.
          UpdateMediaPaths(item);
        }
      }

      return string.Empty;
    }

    /// <summary>
    /// Deletes the item.
    /// </summary>
    /// <param name="itemID">The item ID.</param>
    /// <param name="userName">Name of the user.</param>
    /// <returns>Error message.</returns>
    internal static string DeleteItem(Guid itemID, string userName)
    {
      // Deletes the item's subtree, children before parents, together with their resolution files
      // and convert history. Errors are logged and an empty string is always returned.
      try
      {
        var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

        var item = database.GetItem(new ID(itemID));
        RecursiveDelete(item, userName, database);
      }
      catch (Exception ex)
      {
        LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      return string.Empty;
    }

    /// <summary>
    /// Generates the name of the unique file.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="item">The item.</param>
    /// <returns>New name.</returns>
    internal static string GenerateUniqueFileName(string fileName, Item item)
    {
      // Returns the name unchanged when it is free. Otherwise a counter is inserted before the
      // first dot until no match exists: with photo.jpg and photo_1.jpg taken it returns
      // photo_2.jpg. A name such as "a.b.jpg" becomes "a_1.b.jpg". A name with no dot makes the
      // lookup throw, and the method then returns an empty string.
      try
      {
        if (IsExistingItem(fileName, item))
        {
          var fn = fileName.Substring(0, fileName.IndexOf('.')); // file name
          var fileNameExt = fileName.Substring(fileName.IndexOf('.')); // extension
          int counter = 0;
          do
          {
            counter++;
          }
          while (IsExistingItem(fn + "_" + counter + fileNameExt, item));

          fileName = fn + "_" + counter + fileNameExt;
        }
      }
      catch (Exception ex)
      {
        LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
        fileName = string.Empty;
      }

      return fileName;
    }

    /// <summary>
    /// Copies the folder to.
    /// </summary>
    /// <param name="folderID">The folder ID.</param>
    /// <param name="destinationFolderID">The destination folder ID.</param>
    /// <param name="userName">Name of the user.</param>
    /// <param name="contentLanguage">The content Language.</param>
    /// <returns> Error string.</returns>
    internal static string CopyFolderTo(Guid folderID, Guid destinationFolderID, string userName, string contentLanguage)
    {
      // Copies a folder tree into the destination. Only the top folder gets the "Copy_" prefix,
      // and non-folder items inside are copied through CopyImageTo. Errors are logged and
      // swallowed.
      try
      {
        var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

        if (!UserHelper.UserExist(userName))
        {
          return "User does not exist";
        }

        var userItem = UserHelper.GetUser(userName);
        using (new LanguageSwitcher(contentLanguage))
        {
          using (new UserSwitcher(userItem))
          {
            var items = database.GetItem(new ID(folderID));
            var destItem = database.GetItem(new ID(destinationFolderID));

            if (items == null || destItem == null)
            {
              return "Item is null";
            }

            CopyRecursive(items, destItem, "Copy_", userName, contentLanguage);
          }
        }
      }
      catch (Exception ex)
      {
        LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      return string.Empty;
    }

    /// <summary>
    /// Moves the folder to.
    /// </summary>
    /// <param name="folderID">The folder ID.</param>
    /// <param name="destinationFolderID">The destination folder ID.</param>
    /// <param name="userName">Name of the user.</param>
    /// <param name="contentLanguage">The content Language.</param>
    /// <returns> Error string.</returns>
    internal static string MoveFolderTo(Guid folderID, Guid destinationFolderID, string userName, string contentLanguage)
    {
      // Moves the folder item under the destination after both have been resolved as the user.
      // Errors are logged and an empty string is returned.
      try
      {
        var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

        if (!UserHelper.UserExist(userName))
        {
          return "User does not exist";
        }

        var userItem = UserHelper.GetUser(userName);
        using (new LanguageSwitcher(contentLanguage))
        {
          using (new UserSwitcher(userItem))
          {
            var items = database.GetItem(new ID(folderID));
            var destItem = database.GetItem(new ID(destinationFolderID));

            if (items == null || destItem == null)
            {
              return "Item is null";
            }

            Item item = database.GetItem(new ID(folderID));
            item.Editing.BeginEdit();
            item.MoveTo(destItem);
            item.Editing.EndEdit();
          }
        }
      }
      catch (Exception ex)
      {
        LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      return string.Empty;
    }

    /// <summary>
    /// Saves the high res file on server on a hard disc.
    /// </summary>
    /// <param name="originalFilePath">The temp file path which should be deleted.</param>
    /// <param name="itemID">The itemID.</param>
    /// <param name="fileName">Name of the file (already unique name).</param>
    /// <param name="highResFilePath">The store file path.</param>
    /// <param name="urlHighResFilePath">The store url path.</param>
    /// <param name="deleteFiles">if set to <c>true</c> [delete files].</param>
    /// <param name="highResBytesArray">The high res bytes array.</param>
    /// <param name="highResExt">The high res ext.</param>
    internal static void SaveHighResFileOnServer(string originalFilePath, Guid itemID, string fileName, string highResFilePath, string urlHighResFilePath, bool deleteFiles, byte[] highResBytesArray, string highResExt)
    {
      // Writes the high resolution file as "{item ID}" plus extension into highResFilePath and
      // records the file name in the item's fields. All errors are logged and swallowed, so a
      // failed store does not stop the caller.
      try
      {
        var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        Item mediaItem = database.GetItem(new ID(itemID));

        // Extension rule: an empty highResExt takes the original file's extension. "tif" becomes
        // ".tif", and ".tif" is kept as given.
        var ext = string.IsNullOrEmpty(highResExt) ? Path.GetExtension(originalFilePath) : (highResExt.StartsWith(".") ? highResExt : "." + highResExt);
        // The store folder is created on first use.
        if (!Directory.Exists(highResFilePath))
        {
          Directory.CreateDirectory(highResFilePath);
        }

        if (ext != null)
        {
          // The file on disk uses a lowercase extension, while the fields below keep the
          // extension's original case.
          var dstFilepath = Path.Combine(highResFilePath, mediaItem.ID + ext.ToLower());

          using (new SecurityDisabler())
          {
            mediaItem.Editing.BeginEdit();

            // Only the file name, not the folder, is stored. The URL field gets the same name when
            // a URL root is configured.
            mediaItem.Fields["High Resolution File Path"].Value = mediaItem.ID + ext;
            if (urlHighResFilePath != null)
            {
              mediaItem.Fields["High Resolution Url"].Value = mediaItem.ID + ext;
            }

            mediaItem.Editing.EndEdit();
          }

          // Attributes of an already present target file are logged for diagnosis.
          if (File.Exists(dstFilepath))
          {
            var fi = new FileInfo(dstFilepath);
            LoggingManager.MediaLogger.LogMessage(fi.Attributes.ToString(), log4net.spi.Level.INFO);
          }

          // An existing target is removed beforehand only when deleteFiles is set; otherwise the
          // write or copy below overwrites it.
          if (File.Exists(dstFilepath))
          {
            if (deleteFiles)
            {
              File.Delete(dstFilepath);
            }
          }

          // Nothing is written when the temporary original is not on disk, even if high resolution
          // bytes were supplied.
          if (File.Exists(originalFilePath))
          {
            // Without deleteFiles the original stays: the supplied bytes are written, or the
            // original is copied over the target.
            if (!deleteFiles)
            {
              if (highResBytesArray != null && highResBytesArray.Length > 0)
              {
                using (FileStream stream = new FileStream(dstFilepath, FileMode.Create, FileAccess.Write))
                {
                  stream.Write(highResBytesArray, 0, highResBytesArray.Length);
                }
              }
              else
              {
                File.Copy(originalFilePath, dstFilepath, true);
              }
            }
            else
            {
              // With deleteFiles the bytes are written or the original is moved to the target, and
              // the original path is then deleted.
              if (highResBytesArray != null && highResBytesArray.Length > 0)
              {
                using (FileStream stream = new FileStream(dstFilepath, FileMode.Create, FileAccess.Write))
                {
                  stream.Write(highResBytesArray, 0, highResBytesArray.Length);
                }
              }
              else
              {
                File.Move(originalFilePath, dstFilepath);
              }

              File.Delete(originalFilePath);

              // clean up the remaining meta data file and, if configured, the empty temp folder
              try
              {
                // Cleanup failures are only logged, so a locked temp folder does not undo the
                // stored file.
                var folderPath = Path.GetDirectoryName(originalFilePath);
                if (!string.IsNullOrEmpty(folderPath))
                {
                  var folder = new DirectoryInfo(folderPath);
                  var files = folder.GetFiles();
                  // A single remaining .xml file is taken to be the upload's metadata and is
                  // deleted.
                  if (files.Length == 1 && files[0].Extension.ToLower() == ".xml")
                  {
                    files[0].Delete();
                  }

                  // files is the listing taken before the xml deletion above, so the folder is
                  // removed only when the "folder" clean mode is set and the folder was already
                  // empty at that point.
                  if (SilverlightConfigHandler.MediaSettings.ImageCleanTemp.ToLower() == "folder" && files.Length == 0)
                  {
                    folder.Delete();
                  }
                }
              }
              catch (Exception ex)
              {
                LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }
    }

    /// <summary>
    /// Saves the low res file on server on a hard disc.
    /// </summary>
    /// <param name="bytesArray">The bytes array.</param>
    /// <param name="originalFilePath">The name of the file on server storage path.</param>
    /// <param name="itemID">The item a unique id.</param>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="lowResFilePath">The store file path.</param>
    /// <param name="urlLowResFilePath">The store url path.</param>
    /// <param name="previewExt">The preview ext.</param>
    internal static void SaveLowResFileOnServer(byte[] bytesArray, string originalFilePath, Guid itemID, string fileName, string lowResFilePath, string urlLowResFilePath, string previewExt)
    {
      // Writes the preview into lowResFilePath as "{item ID}" plus extension and records that file
      // name in the item. Failures are logged and rethrown, so StoreLowRes and the upload fail
      // with them.
      try
      {
        var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        Item mediaItem = database.GetItem(new ID(itemID));

        // save preview img in low res folder on storage server
        if (!Directory.Exists(lowResFilePath))
        {
          Directory.CreateDirectory(lowResFilePath);
        }

        // A file carrying the upload's original name may already sit in the low resolution folder;
        // it is renamed to the ID-based name below.
        var filepath = Path.Combine(lowResFilePath, fileName); // orig file path
        // previewExt, when given, is appended as passed (e.g. ".png" gives "{ID}.png"); otherwise
        // the original file name's extension is used.
        var dstFileName = mediaItem.ID + (string.IsNullOrEmpty(previewExt) ? Path.GetExtension(fileName) : previewExt); // low file name;
        var dstFilepath = Path.Combine(lowResFilePath, dstFileName); // low file path

        // if the target storage file exists, delete it
        if (File.Exists(dstFilepath))
        {
          File.Delete(dstFilepath);
        }

        // if original file path exists move it to storage server, and rename it
        if (File.Exists(filepath))
        {
          File.Move(filepath, dstFilepath);
          File.Delete(filepath);
        }

        // if bytes are available copy them to storage path, otherwise copy file from original file path
        if (bytesArray != null)
        {
          using (var fs = File.Create(dstFilepath))
          {
            fs.Write(bytesArray, 0, bytesArray.Length);
          }
        }
        else
        {
          File.Copy(originalFilePath, dstFilepath, true);
        }

        using (new SecurityDisabler())
        {
          // rename fields low res
          mediaItem.Editing.BeginEdit();
          // Only the file name is stored; the URL field gets the same name when a URL root is
          // configured.
          mediaItem.Fields["Low Resolution File Path"].Value = dstFileName;
          if (urlLowResFilePath != null)
          {
            mediaItem.Fields["Low Resolution Url"].Value = dstFileName;
          }

          mediaItem.Editing.EndEdit();
        }
      }
      catch (Exception ex)
      {
        LoggingManager.MediaLogger.LogMessage("SaveLowResFileOnServer " + ex.Message, ex, log4net.spi.Level.ERROR);
        throw;
      }
    }

    /// <summary>
    /// Deletes temp file on server
    /// which is stored in a temp folder under file name and sended to server in bytes format.
    /// </summary>
    /// <param name="fileNameOnServer">The file path which will be deleted.</param>
    /// <returns>Return true if the file will be delete sucessfully</returns>
    internal static bool DeleteFileOnServer(string fileNameOnServer)
    {
      // Returns true when the file is gone afterwards, including when it never existed, and false
      // only when the delete throws.
      if (File.Exists(fileNameOnServer))
      {
        try
        {
          File.Delete(fileNameOnServer);
          return true;
        }
        catch
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Does nothing when the destination is empty or the source is missing; an existing destination
    /// is deleted and then replaced.
    /// </summary>
    internal static void CopyFile(string sourcePath, string destinationPath)
    {
      if (!string.IsNullOrEmpty(destinationPath))
      {
        if (!File.Exists(sourcePath))
        {
          return;
        }

        if (File.Exists(destinationPath))
        {
          File.Delete(destinationPath);
        }

        File.Copy(sourcePath, destinationPath);
      }
    }

    /// <summary>
    /// Are the item has reference.
    /// </summary>
    /// <param name="itemId">
    /// The item id.
    /// </param>
    /// <returns>
    /// Return true or false.
    /// </returns>
    internal static bool ItemHasReference(Guid itemId)
    {
      // Checks, with security disabled, whether anything in the database links to the item or to
      // any of its descendants. An unknown item ID yields false.
      using (new SecurityDisabler())
      {
        var database = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
        var item = database.GetItem(ID.Parse(itemId));

        if (item != null)
        {
          // Stop recursive iteration when the reference was found
          if (HasReference(item, database))
          {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// With a reference store setting the new path is just the new ID plus extension, e.g.
    /// "{ID}.jpg". Without one, everything up to the last separator is kept: "img\\old\\{X}.jpg"
    /// with "\\" becomes "img\\{new ID}.jpg" under that folder. An empty source, no separator, or
    /// one at index 0 gives an empty string.
    /// </summary>
    private static string GetNewImageReferencePath(string sourcePath, string splitChar, string referencePathID, ID itemID, string extension)
    {
      if (string.IsNullOrEmpty(sourcePath))
      {
        return string.Empty;
      }

      if (!string.IsNullOrEmpty(referencePathID))
      {
        return itemID + extension;
      }
      else
      {
        var linkPosition = sourcePath.LastIndexOf(splitChar);
        if (linkPosition > 0)
        {
          return sourcePath.Substring(0, linkPosition + 1) + itemID + extension;
        }
      }

      return string.Empty;
    }

    /// <summary>
    /// Gives a copied image its own resolution files. It reads the source's path fields, derives
    /// names based on the new item's ID, copies the files on disk, and writes the new names into
    /// the copy.
    /// </summary>
    private static void UpdateImageReferencePaths(Item sourceItem, Item resultItem)
    {
      sourceItem.Fields.ReadAll();
      resultItem.Fields.ReadAll();
      var newHighResFilePath = string.Empty;
      var newHighResUrl = string.Empty;
      var newLowResFilePath = string.Empty;
      var newLowResUrl = string.Empty;
      var sourceHighResFilePath = string.Empty;
      var sourceHighResUrl = string.Empty;
      var sourceLowResFilePath = string.Empty;
      var sourceLowResUrl = string.Empty;
      var referencePathID = string.Empty;

      // Get source field's values
      if (sourceItem.TemplateName == "PriveVo Image")
      {
        if (sourceItem.Fields["High Resolution File Path"] != null)
        {
          sourceHighResFilePath = sourceItem.Fields["High Resolution File Path"].Value;
        }

        if (sourceItem.Fields["High Resolution Url"] != null)
        {
          sourceHighResUrl = sourceItem.Fields["High Resolution Url"].Value;
        }
      }

      if (sourceItem.Fields["Low Resolution File Path"] != null)
      {
        sourceLowResFilePath = sourceItem.Fields["Low Resolution File Path"].Value;
      }

      if (sourceItem.Fields["Low Resolution Url"] != null)
      {
        sourceLowResUrl = sourceItem.Fields["Low Resolution Url"].Value;
      }

      if (sourceItem.Fields["Reference Store Paths"] != null)
      {
        referencePathID = sourceItem.Fields["Reference Store Paths"].Value;
      }

      // Pdf previews keep the extension of the stored low resolution file (such as ".png"). Other
      // items use "." plus the copy's Extension field.
      var extension = (sourceItem.TemplateName.ToLower() == "pdf" ? Path.GetExtension(sourceLowResFilePath) : "." + resultItem.Fields["Extension"].Value);

      // Prepare new reference fields values
      try
      {
        if (sourceItem.TemplateName == "PriveVo Image")
        {
          // The high resolution path keeps its own stored extension, which may differ from the
          // media extension.
          var existingHighResDatabaseName = !string.IsNullOrEmpty(sourceHighResFilePath) ? Path.GetExtension(sourceHighResFilePath) : string.Empty;
          newHighResFilePath = GetNewImageReferencePath(sourceHighResFilePath, "\\", referencePathID, resultItem.ID, existingHighResDatabaseName);
          newHighResUrl = GetNewImageReferencePath(sourceHighResUrl, "/", referencePathID, resultItem.ID, existingHighResDatabaseName);
        }

        newLowResFilePath = GetNewImageReferencePath(sourceLowResFilePath, "\\", referencePathID, resultItem.ID, extension);
        newLowResUrl = GetNewImageReferencePath(sourceLowResUrl, "/", referencePathID, resultItem.ID, extension);
      }
      catch (Exception ex)
      {
        LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      // Copy source images with new names
      try
      {
        // Both full paths are resolved against the source item's settings, and files are copied
        // only for paths that could be derived.
        if (sourceItem.TemplateName == "PriveVo Image" && !string.IsNullOrEmpty(newHighResFilePath))
        {
          var sourchHighResImageFilePath = ImageHelper.GetFullPath(sourceItem, "High Resolution File Path", sourceHighResFilePath);
          var newHighResImageFilePath = ImageHelper.GetFullPath(sourceItem, "High Resolution File Path", newHighResFilePath);
          CopyFile(sourchHighResImageFilePath, newHighResImageFilePath);
        }

        if (!string.IsNullOrEmpty(newLowResFilePath))
        {
          var sourchLowResImageFilePath = ImageHelper.GetFullPath(sourceItem, "Low Resolution File Path", sourceLowResFilePath);
          var newLowResImageFilePath = ImageHelper.GetFullPath(sourceItem, "Low Resolution File Path", newLowResFilePath);
          CopyFile(sourchLowResImageFilePath, newLowResImageFilePath);
        }
      }
      catch (Exception ex)
      {
        LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      // Set new image reference fields values
      using (new SecurityDisabler())
      {
        // The new values are written even when empty, so a path that could not be derived clears
        // the copy's inherited field.
        resultItem.Editing.BeginEdit();
        if (sourceItem.TemplateName == "PriveVo Image")
        {
          if (resultItem.Fields["High Resolution File Path"] != null)
          {
            resultItem.Fields["High Resolution File Path"].Value = newHighResFilePath;
          }

          if (resultItem.Fields["High Resolution Url"] != null)
          {
            resultItem.Fields["High Resolution Url"].Value = newHighResUrl;
          }
        }

        if (resultItem.Fields["Low Resolution File Path"] != null)
        {
          resultItem.Fields["Low Resolution File Path"].Value = newLowResFilePath;
        }

        if (resultItem.Fields["Low Resolution Url"] != null)
        {
          resultItem.Fields["Low Resolution Url"].Value = newLowResUrl;
        }

        resultItem.Editing.EndEdit();
      }
    }

    /// <summary>
    /// Are item has reference.
    /// </summary>
    /// <param name="item">
    /// The item.
    /// </param>
    /// <param name="sitecoreDataBase">
    /// The sitecore Data Base.
    /// </param>
    /// <returns>
    /// Returns true or false.
    /// </returns>
    private static bool HasReference(Item item, Database sitecoreDataBase)
    {
      // Depth-first search that stops at the first item with a referrer, so large trees are not
      // walked once a link is found.
      if (HasSitecoreReferences(item, sitecoreDataBase))
      {
        // stop iteration
        return true;
      }

      foreach (Item childItem in item.Children)
      {
        if (HasReference(childItem, sitecoreDataBase))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Are item has Sitecore references.
    /// </summary>
    /// <param name="item">
    /// The item.
    /// </param>
    /// <param name="sitecoreDataBase">
    /// The sitecore Data Base.
    /// </param>
    /// <returns>
    /// Return true or false.
    /// </returns>
    private static bool HasSitecoreReferences(Item item, Database sitecoreDataBase)
    {
      // A referrer counts only if its source item still exists in this database; links from
      // deleted items are ignored.
      LinkDatabase linkDatabase = Globals.LinkDatabase;
      ItemLink[] links = linkDatabase.GetReferrers(item);
      foreach (ItemLink link in links)
      {
        Item sourceItem = sitecoreDataBase.Items[link.SourceItemID];
        if (sourceItem != null)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Copies recursive.
    /// </summary>
    /// <param name="myItem">My item.</param>
    /// <param name="destinationItem">The destination item.</param>
    /// <param name="rootPrefix">The root prefix.</param>
    /// <param name="userName">Name of the user.</param>
    /// <param name="contentLanguage">The content Language.</param>
    private static void CopyRecursive(Item myItem, Item destinationItem, string rootPrefix, string userName, string contentLanguage)
    {
      // Each recursion level checks the user again and runs as that user. Folders are copied
      // shallowly under a new ID with the prefix, and each child is then copied into the new
      // folder.
      if (!UserHelper.UserExist(userName))
      {
        return;
      }

      var userItem = UserHelper.GetUser(userName);
      using (new UserSwitcher(userItem))
      {
        if (myItem.TemplateName != "Media folder" &&
          myItem.TemplateName != "Folder")
        {
          // Non-folder items are copied with an empty copy name, so they keep their source name,
          // made unique in the target.
          CopyImageTo(myItem.ID.Guid, destinationItem.ID.Guid, string.Empty, userName, contentLanguage);
          return;
        }

        // The last argument false copies only the folder item itself; children are handled by the
        // loop so images get proper media copies.
        Item newTargetItem = myItem.CopyTo(destinationItem, rootPrefix + myItem.Name, new ID(Guid.NewGuid()), false);

        if (myItem.HasChildren)
        {
          foreach (Item child in myItem.Children)
          {
            CopyRecursive(child, newTargetItem, string.Empty, userName, contentLanguage);
          }
        }
      }
    }

    /// <summary>
    /// Updates the media paths.
    /// </summary>
    /// <param name="myItem">The current item.</param>
    private static void UpdateMediaPaths(Item myItem)
    {
      // Recomputes the Path and File Path fields of an item and, recursively, of all its
      // descendants after a rename or move. Errors are logged with the item ID and the edit is
      // always closed.
      using (new SecurityDisabler())
      {
        try
        {
          myItem.Fields.ReadAll();
          var mp = myItem.Paths.MediaPath;

          myItem.Editing.BeginEdit();
          //// Set Path and File Path fields
          if (myItem.Fields["Path"] != null && myItem.Fields["File Path"] != null)
          {
            // Path is built from the media path, e.g. "/Images/Cars/red" becomes
            // "~/media/Images/Cars/red.ashx".
            myItem.Fields["Path"].Value = "~/media" + myItem.Paths.MediaPath + ".ashx";
            var filePath = Settings.GetSetting("Media.FileFolder");
            // A non-empty File Path gets the Media.FileFolder setting prefixed, unless the value
            // already contains that folder.
            if (!string.IsNullOrEmpty(myItem.Fields["File Path"].Value) && !myItem.Fields["File Path"].Value.Contains(filePath))
            {
              myItem.Fields["File Path"].Value = filePath + myItem.Fields["File Path"].Value;
            }
          }
        }
        catch (Exception ex)
        {
          LoggingManager.MediaLogger.LogMessage("DeepRename error - " + ex.Message + myItem.ID, ex, log4net.spi.Level.ERROR);
        }
        finally
        {
          myItem.Editing.EndEdit();
        }
      }

      // Children are handled after the parent's edit has ended, each inside its own security
      // disabler.
      if (myItem.HasChildren)
      {
        foreach (Item child in myItem.Children)
        {
          UpdateMediaPaths(child);
        }
      }
    }

    /// <summary>
    /// Recursives the delete.
    /// </summary>
    /// <param name="sitecoreItem">The sitecore item.</param>
    /// <param name="userName">The user name.</param>
    /// <param name="sitecoreDataBase">The sitecore data base.</param>
    private static void RecursiveDelete(Item sitecoreItem, string userName, Database sitecoreDataBase)
    {
      // Children are handled first, so a parent is deleted only after its subtree has been
      // processed.
      if (sitecoreItem.HasChildren)
      {
        foreach (Item child in sitecoreItem.Children)
        {
          RecursiveDelete(child, userName, sitecoreDataBase);
        }
      }

      if (!UserHelper.UserExist(userName))
      {
        return;
      }

      var userItem = UserHelper.GetUser(userName);
      // Items the user may not delete are skipped, and their files and convert history stay.
      if (!sitecoreItem.Security.CanDelete(userItem))
      {
        return;
      }

      if (sitecoreItem.Fields["High Resolution File Path"] != null)
      {
        // A file is removed only when the stored path contains this item's own GUID. Paths copied
        // from a referenced item name another item's file and are left in place.
        if (sitecoreItem.Fields["High Resolution File Path"].Value.ToLower().Contains(sitecoreItem.ID.ToGuid().ToString().ToLower()))
        {
          var fileName = ImageHelper.GetImagePath(sitecoreItem, "High Resolution File Path");
          DeleteFileOnServer(fileName);
        }
      }

      if (sitecoreItem.Fields["Low Resolution File Path"] != null)
      {
        if (sitecoreItem.Fields["Low Resolution File Path"].Value.ToLower().Contains(sitecoreItem.ID.ToGuid().ToString().ToLower()))
        {
          var fileName = ImageHelper.GetImagePath(sitecoreItem, "Low Resolution File Path");
          DeleteFileOnServer(fileName);
        }
      }

      using (new UserSwitcher(userItem))
      {
        // The linked convert history item is deleted along with the image.
        if (sitecoreItem.Fields["Convert History"] != null && !string.IsNullOrEmpty(sitecoreItem.Fields["Convert History"].Value))
        {
          var convertHistoryItem = sitecoreDataBase.GetItem(sitecoreItem.Fields["Convert History"].Value);
          if (convertHistoryItem != null)
          {
            convertHistoryItem.Delete();
          }
        }

        sitecoreItem.Delete();
      }
    }

    /// <summary>
    /// Gets the upload folder path.
    /// In case the process specified folder is not present, the method tries to create it
    /// </summary>
    /// <param name="path">The original folder path.</param>
    /// <param name="sitecoreDataBase">The sitecore data base.</param>
    /// <param name="processItem">The media process item.</param>
    /// <returns>Sitecore item as Item</returns>
    /// <exception cref="Exception">Path is null!</exception> 
    private static Item GetUploadFolderPath(ref string path, Database sitecoreDataBase, MediaProcessingJob processItem)
    {
      // Get media root item by the path
      var originalParentItem = sitecoreDataBase.GetItem(path);
      // An unknown path is logged and thrown, which fails the whole upload.
      if (originalParentItem == null)
      {
        LoggingManager.MediaLogger.LogMessage(path + " is null", log4net.spi.Level.ERROR);
        throw new Exception(path + " is null");
      }

      // The path is replaced by the parent's ID-based long path and always ends in "/".
      path = originalParentItem.Paths.LongID;
      if (path.LastIndexOf('/') != path.Length - 1)
      {
        path = path + "/";
      }

      Item effectiveParentItem = originalParentItem;

      // If process selected specific folder to upload, try to create it
      var uploadFolder = processItem.UploadFolder;
      if (!string.IsNullOrEmpty(uploadFolder))
      {
        bool createForParent = false;

        // Check if folder specified above root
        if (uploadFolder.StartsWith("../") || uploadFolder.StartsWith(@"..\"))
        {
          int lastSlashPosition = path.LastIndexOf('/');
          // This holds because the trailing slash was added above; the slash is removed so the
          // last segment can be swapped.
          if (lastSlashPosition == path.Length - 1)
          {
            path = path.Remove(lastSlashPosition);

            var array = path.Split('/');

            array[array.Length - 1] = uploadFolder.Remove(0, 3);

            path = string.Join("/", array);

            uploadFolder = uploadFolder.Remove(0, 3);
            createForParent = true;
          }
        }
        else
        {
          // Otherwise the upload folder is a child: "/{A}/{B}/" with "Uploads" becomes
          // "/{A}/{B}/Uploads".
          path = path + uploadFolder;
        }

        // The static lock together with the item lock makes the look-up-then-create step run one
        // upload at a time in this process, so concurrent uploads do not both create the folder.
        lock (LockObject)
        {
          try
          {
            originalParentItem.Locking.Lock();
            effectiveParentItem = sitecoreDataBase.GetItem(path);
            if (effectiveParentItem == null)
            {
              // try create it
              try
              {
                if (createForParent)
                {
                  originalParentItem.Parent.Editing.BeginEdit();

                  // A new folder uses the same template as the original parent.
                  effectiveParentItem = originalParentItem.Parent.Add(uploadFolder, originalParentItem.Template);
                  originalParentItem.Parent.Editing.EndEdit();
                }
                else
                {
                  originalParentItem.Editing.BeginEdit();
                  effectiveParentItem = originalParentItem.Add(uploadFolder, originalParentItem.Template);
                  originalParentItem.Editing.EndEdit();
                }
              }
              catch (Exception ex)
              {
                LoggingManager.MediaLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
              }

              // Creation errors are only logged above; a folder that still does not exist is
              // reported and thrown here.
              if (effectiveParentItem == null)
              {
                LoggingManager.MediaLogger.LogMessage(path + " is null", log4net.spi.Level.ERROR);
                throw new Exception(path + " is null");
              }
            }
          }
          finally
          {
            originalParentItem.Locking.Unlock();
          }
        }

        // The returned path again ends in "/" so callers can append item names directly.
        if (path.LastIndexOf('/') != path.Length - 1)
        {
          path = path + "/";
        }
      }

      return effectiveParentItem;
    }

    /// <summary>
    /// Stores and returns low resolution image
    /// </summary>
    /// <param name="mediaItem">The media item.</param>
    /// <param name="itemID">The item ID.</param>
    /// <param name="originalFilePath">The original file path which will be stored as low resolution image.</param>
    /// <param name="originalFileName">Name of the original file.</param>
    /// <param name="previewExt">The preview ext.</param>
    /// <param name="bytesArray">The bytes array of converted image.</param>
    /// <param name="processItem">The media process item.</param>
    /// <param name="referencedItem">The referenced item.</param>
    /// <exception cref="Exception">Low res store error</exception>
    private static void StoreLowRes(Item mediaItem, Guid itemID, string originalFilePath, string originalFileName, string previewExt, byte[] bytesArray, MediaProcessingJob processItem, Item referencedItem)
    {
      // Decision table: items without both low resolution fields are left alone. For a
      // store-as-reference job with a referenced item, its values are copied. For a store-as-file
      // job, the file is saved when a path and a non-empty URL are configured. Any other case
      // clears both fields.
      try
      {
        // The media item has To be
        // template PriveVo image must have fields with specific names
        if (mediaItem.Fields["Low Resolution File Path"] != null && mediaItem.Fields["Low Resolution Url"] != null)
        {
          // Should the image be stored as a low res image?
          if (processItem.StoreLowRes)
          {
            // Should it be stored as a reference to an exsting image
            if (processItem.LowResIsReference)
            {
              // A reference job without a referenced item falls through to clearing the fields.
              if (referencedItem != null)
              {
                mediaItem.Editing.BeginEdit();
                mediaItem.Fields["Low Resolution File Path"].Value =
                  referencedItem.Fields["Low Resolution File Path"].Value;
                mediaItem.Fields["Low Resolution Url"].Value = referencedItem.Fields["Low Resolution Url"].Value;
                mediaItem.Editing.EndEdit();
                return;
              }
            }
            else
            {
              if (processItem.LowResFilePath != null && processItem.LowResUrl != string.Empty)
              {
                SaveLowResFileOnServer(bytesArray, originalFilePath, itemID, originalFileName, processItem.LowResFilePath, processItem.LowResUrl, previewExt);
              }

              // Returns even when no store path is configured, so the existing field values are
              // then left as they are.
              return;
            }
          }
          
          // If not store it, leave the fields empty
          mediaItem.Editing.BeginEdit();
          mediaItem.Fields["Low Resolution File Path"].Value = string.Empty;
          mediaItem.Fields["Low Resolution Url"].Value = string.Empty;
          mediaItem.Editing.EndEdit();
        }
      }
      catch (Exception ex)
      {
        // Every failure, including one rethrown by SaveLowResFileOnServer, is wrapped so callers
        // see "Low res store error" with the cause inside.
        throw new Exception("Low res store error", ex);
      }
    }
    
    /// <summary>
    /// Stores the high res.
    /// </summary>
    /// <param name="mediaItem">The media item.</param>
    /// <param name="itemID">The item ID.</param>
    /// <param name="originalFilePath">The original file path which will be stored as high resolution image.</param>
    /// <param name="originalFileName">Name of the original file.</param>
    /// <param name="deleteFiles">if set to <c>true</c> [delete files].</param>
    /// <param name="highResBytesArray">The high res bytes array.</param>
    /// <param name="processItem">The media process item.</param>
    /// <param name="referencedItem">The referenced item.</param>
    /// <param name="highResExtension">
    /// The high Res Extension.
    /// </param>
    /// <exception cref="Exception">
    /// High res store error.
    /// </exception>
    private static void StoreHighRes(Item mediaItem, Guid itemID, string originalFilePath, string originalFileName, bool deleteFiles, byte[] highResBytesArray, MediaProcessingJob processItem, Item referencedItem, string highResExtension)
    {
      // Same decision table as StoreLowRes, applied to the high resolution fields. Errors inside
      // SaveHighResFileOnServer are swallowed there and never reach this wrapper.
      try
      {
        // The media item has To be
        // template PriveVo image must have fields with specific names
        if (mediaItem.Fields["High Resolution File Path"] != null && mediaItem.Fields["High Resolution Url"] != null)
        {
          // Should the image be stored as a high res image?
          if (processItem.StoreHighRes)
          {
            // Should it be stored as a reference to an exsting image
            if (processItem.HighResIsReference)
            {
              // Without a referenced item a reference job ends with both high resolution fields
              // cleared.
              if (referencedItem != null)
              {
                mediaItem.Editing.BeginEdit();
                mediaItem.Fields["High Resolution File Path"].Value = referencedItem.Fields["High Resolution File Path"].Value;
                mediaItem.Fields["High Resolution Url"].Value = referencedItem.Fields["High Resolution Url"].Value;
                mediaItem.Editing.EndEdit();
                return;
              }
            }
            else
            {
              if (processItem.HighResFilePath != null && processItem.HighResUrl != string.Empty)
              {
                SaveHighResFileOnServer(originalFilePath, itemID, originalFileName, processItem.HighResFilePath, processItem.HighResUrl, deleteFiles, highResBytesArray, highResExtension);
              }

              // The file-store branch always returns; deleteFiles decides inside
              // SaveHighResFileOnServer whether the original is moved or copied.
              return;
            }
          }
          
          // If not store it, leave the fields empty
          mediaItem.Editing.BeginEdit();
          mediaItem.Fields["High Resolution File Path"].Value = string.Empty;
          mediaItem.Fields["High Resolution Url"].Value = string.Empty;
          mediaItem.Editing.EndEdit();
        }
      }
      catch (Exception ex)
      {
        // Failures are wrapped as "High res store error" with the cause inside.
        throw new Exception("High res store error", ex);
      }
    }

    /// <summary>
    /// Gets the existing item.
    /// </summary>
    /// <param name="fileName">The file name.</param>
    /// <param name="parentItem">The parent item.</param>
    /// <returns>Sitecore media item.</returns>
    private static Item GetExistingItem(string fileName, Item parentItem)
    {
      // The extension is the text after the last dot and the name the text before the first dot.
      // Both are compared case-insensitively with each non-folder child, and the first match is
      // returned.
      var originalExtension = fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower();
      var mediaName = fileName.Substring(0, fileName.IndexOf('.'));
      Item existingItem = null;

      foreach (Item child in parentItem.Children)
      {
        if (child.TemplateName != "Media folder" &&
          child.TemplateName != "Folder" &&
          child.Name.ToLower() == mediaName.ToLower())
        {
          child.Fields.ReadAll();
          // Children of the same name but a different Extension field value are not treated as
          // existing.
          if (child.Fields["Extension"].Value.ToLower() == originalExtension)
          {
            existingItem = child;
            break;
          }
        }
      }

      return existingItem;
    }

    /// <summary>
    /// Determines whether [is existing item] [the specified file name].
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="item">The item.</param>
    /// <returns> Return true of false.</returns>
    private static bool IsExistingItem(string fileName, Item item)
    {
      // True exactly when GetExistingItem finds a child with the same name and extension; it
      // throws for names without a dot.
      var existingItem = GetExistingItem(fileName, item);
      return !(existingItem == null);
    }

    /// <summary>
    /// Converts the node.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="sitecoreDataBase">The sitecore data base.</param>
    /// <param name="refID">The ref ID.</param>
    private static void ConvertNode(Item item, Database sitecoreDataBase, ID refID)
    {
      // Folders are descended into recursively, Image and Jpeg items are converted, and items of
      // any other template are ignored.
      switch (item.TemplateName)
      {
        case "Media folder":
        case "Folder":
          if (!item.HasChildren)
          {
            break;
          }

          foreach (Item child in item.Children)
          {
            ConvertNode(child, sitecoreDataBase, refID);
          }

          break;
        case "Image":
        case "Jpeg":
          ConvertPrintImage(item, sitecoreDataBase, refID);
          break;
      }
    }

    /// <summary>
    /// Converts the print image.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="sitecoreDataBase">The sitecore data base.</param>
    /// <param name="refID">The ref ID.</param>
    private static void ConvertPrintImage(Item item, Database sitecoreDataBase, ID refID)
    {
      // Converts a plain image item in place: it reads the pixel size from the high resolution
      // file, shortens the stored paths, switches the template and fills the PriveVo attribute
      // fields.
      item.Fields.ReadAll();
      var width = string.Empty;
      var height = string.Empty;
      var highResFilePath = item.Fields["High Resolution File Path"] != null ? item.Fields["High Resolution File Path"].Value : string.Empty;

      ////Get the bitmap dimensions
      try
      {
        // The high resolution path is opened as a local file. When it is empty or unreadable,
        // width and height stay empty and the error goes to the desktop log.
        using (Stream stream = new FileStream(highResFilePath, FileMode.Open, FileAccess.Read))
        {
          var sourceImage = new Bitmap(stream);
          height = sourceImage.Height.ToString();
          width = sourceImage.Width.ToString();
        }
      }
      catch (Exception ex)
      {
        LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }

      var highResUrl = item.Fields["High Resolution Url"] != null ? item.Fields["High Resolution Url"].Value : string.Empty;
      // The stored file path is preferred; the URL is used only when the path field is empty.
      var highResDBPath = !string.IsNullOrEmpty(highResFilePath) ? highResFilePath : highResUrl;

      if (!string.IsNullOrEmpty(highResDBPath))
      {
        // Everything before the first "{" is dropped, so "D:\\store\\{GUID}.tif" becomes
        // "{GUID}.tif". Values with no brace, or starting with one, are kept.
        var splitPos = highResDBPath.IndexOf("{");
        if (splitPos > 0)
        {
          highResDBPath = highResDBPath.Substring(splitPos);
        }
      }

      var lowResFilePath = item.Fields["Low Resolution File Path"] != null ? item.Fields["Low Resolution File Path"].Value : string.Empty;
      var lowResUrl = item.Fields["Low Resolution Url"] != null ? item.Fields["Low Resolution Url"].Value : string.Empty;
      var lowResDBPath = !string.IsNullOrEmpty(lowResFilePath) ? lowResFilePath : lowResUrl;

      if (!string.IsNullOrEmpty(lowResDBPath))
      {
        var splitPos = lowResDBPath.IndexOf("{");
        if (splitPos > 0)
        {
          lowResDBPath = lowResDBPath.Substring(splitPos);
        }
      }

      ////adding PriveVo Image template and inserting field values
      SetTemplateID(sitecoreDataBase, item);

      // The template switch above must come first, because the section and field lookups read the
      // item's new template.
      try
      {
        // If the section or one of the fields is missing, the null access is caught and logged,
        // and EndEdit still runs.
        var section = item.Template.GetSection("PriveVo Attributes");
        var referenceStorePathsField = section.GetField("Reference Store Paths");
        var highResFilePathField = section.GetField("High Resolution File Path");
        var highResUrlField = section.GetField("High Resolution Url");
        var lowResFilePathField = section.GetField("Low Resolution File Path");
        var lowResUrlField = section.GetField("Low Resolution Url");
        var originalWidthField = section.GetField("Original Width");
        var originalHeightField = section.GetField("Original Height");

        item.Editing.BeginEdit();
        item.Fields.ReadAll();
        item.Fields[referenceStorePathsField.ID].Value = refID.ToString();
        item.Fields[highResFilePathField.ID].Value = highResDBPath;
        // The URL fields receive the same shortened value as the file path fields.
        item.Fields[highResUrlField.ID].Value = highResDBPath;
        item.Fields[lowResFilePathField.ID].Value = lowResDBPath;
        item.Fields[lowResUrlField.ID].Value = lowResDBPath;
        item.Fields[originalWidthField.ID].Value = width;
        item.Fields[originalHeightField.ID].Value = height;
      }
      catch (Exception ex)
      {
        LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
      }
      finally
      {
        item.Editing.EndEdit();
      }
    }

    /// <summary>
    /// Gets the workbox items.
    /// </summary>
    /// <param name="workboxNodes">The workbox items.</param>
    /// <param name="userItem">The user Item.</param>
    /// <param name="rootItem">The root item.</param>
    /// <param name="treeType">Type of the tree.</param>
    /// <param name="myBase">My Sitecore database.</param>
    private static void GetWorkboxItems(List<PrintTreeNode> workboxNodes, User userItem, Item rootItem, MediaTreeType treeType, Database myBase)
    {
      // Scans every workflow state that offers at least one command. Items in that state are kept
      // when they load, share the root's language, are not approved and lie under the root, and
      // each becomes a node labelled with its workflow and state.
      var workflows = myBase.WorkflowProvider.GetWorkflows();
      foreach (var workflow in workflows)
      {
        var states = workflow.GetStates();
        foreach (var state in states.Where(state => workflow.GetCommands(state.StateID).Length > 0))
        {
          var uris = workflow.GetItems(state.StateID);
          PrintWorkflow printWorkflow;
          PrintWorkflowState printWorkflowState;
          // Workflow and state display objects are resolved once per state and reused for each
          // item in it.
          WorkflowOperations.SetItemWorkflowAndState(userItem, rootItem.Language, workflow, state, out printWorkflow, out printWorkflowState);
          foreach (var workflowItem in uris.Select(dataUri => myBase.GetItem(dataUri)).Where(workflowItem =>
            workflowItem != null && workflowItem.Language.Name.Equals(rootItem.Language.Name) &&
              !workflow.IsApproved(workflowItem) && workflowItem.Paths.IsDescendantOf(rootItem)))
          {
            var workBoxItem = GetWorkboxItem(workflowItem, userItem, rootItem, treeType);
            // Items the user cannot read, folders and non-print PriveVo images yield no node and
            // are skipped.
            if (workBoxItem == null)
            {
              continue;
            }

            workBoxItem.WorkflowName = printWorkflow.Name;
            workBoxItem.WorkflowStateName = printWorkflowState.Name;
            workboxNodes.Add(workBoxItem);
          }
        }
      }
    }

    /// <summary>
    /// Gets the workbox item.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="userItem">The user item.</param>
    /// <param name="rootItem">The root item.</param>
    /// <param name="treeType">Type of the tree.</param>
    /// <returns>Print tree node.</returns>
    private static PrintTreeNode GetWorkboxItem(Item item, User userItem, Item rootItem, MediaTreeType treeType)
    {
      // Read access is checked as the given user; without it the method returns null.
      using (new UserSwitcher(userItem))
      {
        // Check read permission
        var haveAccess = UserHelper.CanRead(item, userItem);

        if (haveAccess)
        {
          PrintTreeNode node = null;

          // Create specified tree type node
          switch (item.TemplateName)
          {
            // Folders never appear in the workbox.
            case "Media folder":
            case "Folder":
              break;
            case "PriveVo Image":
              // PriveVo Image items appear only when ImageHelper classifies them as print images.
              if (ImageHelper.IsPrintImage(item))
              {
                node = ImageHelper.CreatePrintImageItem(item, rootItem, userItem);
              }

              break;
            case "Pdf":
              node = ImageHelper.CreatePdfItem(item, rootItem, userItem);
              break;
            default:
              // Every other template is shown as a generic media item.
              node = ImageHelper.CreateMediaItem(item, rootItem, userItem);
              break;
          }

          // Setting pdf item for the media item
          if (node != null)
          {
            // Attributes such as tree type and workbox availability are added to the node before
            // it is returned.
            ImageHelper.CreatePrintTreeNodeAttributes(userItem, node, item, treeType, SilverlightConfigHandler.MediaSettings.HasWorkbox);
            return node;
          }
        }
      }

      return null;
    }
  }
}
