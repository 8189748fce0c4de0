/*
 * Stores a rendered page preview image in the media library and links it to the page. SavePreview
 * runs with security disabled and in the requested language. If the page's Preview Image field
 * already points to media, the file's bytes replace that media's blob in place; otherwise
 * CreatePreviewItem creates a new media item under the configured previews folder and sets the
 * field to point at it. Both paths return the media item's ID as a string. Failures return an
 * empty string, except a failed blob upload, which is logged while the existing media ID is still
 * returned.
 */
namespace Sitecore.PriveVo.WebServices.Helpers.WebEditor
{
	using System;
	using System.IO;
	using Sitecore.Configuration;
	using Sitecore.Data;
	using Sitecore.Data.Fields;
	using Sitecore.Data.Items;
	using Sitecore.Data.Managers;
	using Sitecore.Globalization;
	using Sitecore.PriveVo.Configuration;
	using Sitecore.PriveVo.PublishingEngine;
	using Sitecore.Resources.Media;
	using Sitecore.SecurityModel;
    using Sitecore.PriveVo.WebServices.Logging;

	/// <summary>
	/// Defines the <see cref="PagePreviewManager" />
	/// </summary>
	internal class PagePreviewManager
	{
		/// <summary>
		/// The SavePreview
		/// </summary>
		/// <param name="itemID">The itemID<see cref="string"/></param>
		/// <param name="lang">The lang<see cref="string"/></param>
		/// <param name="imageFullPath">The imageFullPath<see cref="string"/></param>
		/// <param name="sitecoreDataBase">The sitecoreDataBase<see cref="Database"/></param>
		/// <returns>The <see cref="string"/></returns>
		internal static string SavePreview(string itemID, string lang, string imageFullPath, Database sitecoreDataBase)
		{
			try
			{
				using (new SecurityDisabler())
				{
					// The language is resolved from the code alone, and the page item is then read
					// in that language.
					Language contentLanguage = LanguageManager.GetLanguage(lang);
					using (new LanguageSwitcher(contentLanguage))
					{
						string extension = Path.GetExtension(imageFullPath);
						Item currentItem = sitecoreDataBase.GetItem(itemID, contentLanguage);
						if (currentItem != null)
						{
							// Media already linked in Preview Image is reused, so repeated
							// previews of a page keep the same media ID.
							if (((ImageField)currentItem.Fields["Preview Image"]).MediaItem != null)
							{
								Item prewMediaItem = ((ImageField)currentItem.Fields["Preview Image"]).MediaItem;
								using (var myFileStream = new FileStream(imageFullPath, FileMode.Open, FileAccess.Read))
								{
									try
									{
										// Wraps the existing media item so that SetStream replaces
										// its stored blob with the file contents under the file's
										// extension.
										Media myMedia = new Media(new MediaData(new MediaItem(prewMediaItem)));

										// Upload the stream
										myMedia.SetStream(new MediaStream(myFileStream, extension, new MediaItem(prewMediaItem)));
									}
									catch (Exception excmed)
									{
										// After an upload error is logged, control still reaches
										// the return of the existing media ID.
										LoggingManager.PrintLogger.LogMessage("myMedia.SetStream error : " + excmed.Message, excmed, log4net.spi.Level.ERROR);	
									}
								}

								return prewMediaItem.ID.ToString();
							}
							else
							{
								using (var myFileStream = new FileStream(imageFullPath, FileMode.Open, FileAccess.Read))
								{
									// Without a configured previews folder no media item can be
									// created, so the method logs and returns an empty ID.
									if (string.IsNullOrEmpty(Sitecore.PriveVo.WebServices.Configuration.SilverlightConfigHandler.PrintSettings.PagePreviewsFolder))
									{
										LoggingManager.PrintLogger.LogMessage("SavePreview : Mising configuration in AppSettings for PagePreviewsFolder");
										return string.Empty;
									}

									Item targetFolderItem = sitecoreDataBase.GetItem(Sitecore.PriveVo.WebServices.Configuration.SilverlightConfigHandler.PrintSettings.PagePreviewsFolder);
									if (targetFolderItem != null)
									{
										// The open file stream is handed to CreatePreviewItem and
										// stays open until this using block ends.
										return CreatePreviewItem(myFileStream, targetFolderItem, currentItem, sitecoreDataBase, lang, extension);
									}

									LoggingManager.PrintLogger.LogMessage("SavePreview : Error configuration in AppSettings for PagePreviewsFolder");
									return string.Empty;
								}
							}
						}
					}
				}
			}
			catch (Exception exc)
			{
				LoggingManager.PrintLogger.LogMessage("SavePreview : " + exc.Message, exc, log4net.spi.Level.ERROR);
				return string.Empty;
			}

			// Reached when the page item is not found in the given database and language.
			return string.Empty;
		}

		/// <summary>
		/// The CreatePreviewItem
		/// </summary>
		/// <param name="memoryStream">The memoryStream<see cref="FileStream"/></param>
		/// <param name="parenItem">The parenItem<see cref="Item"/></param>
		/// <param name="pageItem">The pageItem<see cref="Item"/></param>
		/// <param name="sitecoreBase">The sitecoreBase<see cref="Database"/></param>
		/// <param name="contentLanguage">The contentLanguage<see cref="string"/></param>
		/// <param name="ext">The ext<see cref="string"/></param>
		/// <returns>The <see cref="string"/></returns>
		private static string CreatePreviewItem(FileStream memoryStream, Item parenItem, Item pageItem, Database sitecoreBase, string contentLanguage, string ext)
		{
			try
			{
				using (new SecurityDisabler())
				{
					// The name is the page GUID with dashes changed to underscores, plus the
					// language; a page 11111111-2222-... in "en" gives 11111111_2222_..._en, so
					// each page and language gets its own name.
					string itemName = string.Format("{0}_{1}", pageItem.ID.ToGuid().ToString().Replace('-', '_'), contentLanguage);
					// The destination is built from the folder's long ID path plus the generated
					// name; with KeepExisting false, an item already at that path is overwritten
					// rather than kept.
					MediaCreatorOptions options = new MediaCreatorOptions()
					{
						KeepExisting = false,
						Destination = parenItem.Paths.LongID + "/" + itemName,
						Database = sitecoreBase,
						AlternateText = string.Format("{0}_{1}", pageItem.Name, contentLanguage)
					};

					// The rendered file's extension is appended to the file name passed to the
					// creator.
					var newItem = MediaManager.Creator.CreateFromStream(memoryStream, itemName + ext, options);
					// The field change is made between BeginEdit and EndEdit so that it is saved;
					// a null result sets the field to ID.Null and returns an empty string.
					pageItem.Editing.BeginEdit();
					((ImageField)pageItem.Fields["Preview Image"]).MediaID = newItem != null ? newItem.ID : ID.Null;
					pageItem.Editing.EndEdit();
					return newItem != null ? newItem.ID.ToString() : string.Empty;
				}
			}
			catch (Exception exc)
			{
				LoggingManager.PrintLogger.LogMessage("Create page preview error : " + exc.Message, exc, log4net.spi.Level.ERROR);
				return string.Empty;
			}
		}
	}
}
