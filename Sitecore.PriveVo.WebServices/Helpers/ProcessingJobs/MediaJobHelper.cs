/*
 * Turns a Sitecore item tree into a MediaProcessingJob. CreateMediaJob reads the job item's
 * settings, then walks its children: nested job items become sub-jobs through recursion, and each
 * recognised step item becomes a MediaProcessingJobItem through CreateMediaJobItem. Each step gets
 * a type, an action type and a fixed priority from its template name. It also gets a Checks
 * dictionary of its field values from InitCheck, and ready or rejected messages that InitMessage
 * finds two levels below it. ProcessJobHelper.InitProcess must run before GetStorePaths, because
 * GetStorePaths reads the PathSettingID that InitProcess sets. GetMediaNameExtention later reads
 * the built job to derive a file name suffix from its fill-field step.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.XPath;

using Sitecore.Configuration;
using Sitecore.Diagnostics;
using Sitecore.Data;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;

using Sitecore.PriveVo.Configuration;

using Sitecore.PriveVo.PublishingEngine;

using Sitecore.PriveVo.WebServices.Configuration;

using Sitecore.PriveVo.WebServices.Logging;

using Sitecore.Resources;
using Sitecore.SecurityModel;
using Sitecore.Security.Accounts;
using Sitecore.PriveVo.Models.ProcessingJobs;

#endregion

namespace Sitecore.PriveVo.WebServices.Helpers.ProcessingJobs
{
    internal sealed class MediaJobHelper
    {
        /// <summary>
        /// Returns null for items of any other template. It also returns null when building a
        /// sub-job or a step throws, so one bad child drops the whole job.
        /// </summary>
        internal static MediaProcessingJob CreateMediaJob(Sitecore.Globalization.Language language, ref Boolean langOk, Item item)
		{
			if (item.TemplateName.ToLower() != "media processing job")
				return null;

			var process = new MediaProcessingJob();

			ProcessJobHelper.InitProcess(item, language, ref process);

			var description = string.Empty;
			var descriptions = new List<string>();

			// Collects the non-empty, language-specific description of each direct child whose
			// template is a known step or a nested job; the continue in the default branch skips
			// all other children.
			foreach (Item processItem in item.Children)
			{
				switch (processItem.TemplateName.ToLower())
				{
					case "media processing job":
					case "p_check file size":
					case "p_check input file":
					case "p_check pages count":
					case "p_check resolution high or low":
					case "p_convert highres":
					case "p_convert image":
					case "p_change resolution":
					case "p_color_conversions":
					case "p_proportional resize":
					case "p_crop":
					case "p_fill field":
						break;
					default:
						continue;
				}

				var processItemMessage = SitecoreHelper.GetItem(processItem.ID, language);
				if (processItemMessage != null)
				{
					if (processItemMessage.Fields["description"] != null)
					{
						if (processItemMessage.Fields["description"].Value != string.Empty)
						{
							descriptions.Add(processItemMessage.Fields["description"].Value);
						}
					}
				}
			}

			// Joins the collected descriptions with newlines and adds none at the end, so ["A",
			// "B"] becomes "A\nB".
			for (var i = 0; i < descriptions.Count; i++)
			{
				description += descriptions[i];
				if (i < descriptions.Count - 1)
					description = description + "\n" ;
			}

			// A newline goes between the InitProcess description and the joined step descriptions
			// only when both are non-empty: "X" plus "A\nB" gives "X\nA\nB", while "X" plus ""
			// stays "X".
			if (!string.IsNullOrEmpty(process.Description) && !string.IsNullOrEmpty(description))
			{
				process.Description = process.Description + "\n";
			}

			process.Description = process.Description + description;

			process.Items = new List<MediaProcessingJobItem>();
			process.SubProcessLists = new List<MediaProcessingJob>();
			
			item.Fields.ReadAll();
			process.ProcessingFailure = SitecoreHelper.GetMessage(item, language, "Process Rejected");
			process.ProcessingSuccess = SitecoreHelper.GetMessage(item, language, "Process Ready");

			var db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

			// Defaults to file-based storage. Only a Store Type target item named exactly "DB"
			// turns it off, and that comparison is case-sensitive, unlike the other name checks
			// here. A missing field or target keeps the default.
			process.FileBased = true;
			if (item.Fields["Store Type"] != null)
			{
				var storeType = db.GetItem(item.Fields["Store Type"].Value, language);
				if (storeType != null)
				{
					process.FileBased = storeType.Name != "DB";
				}
			}

			// The upload type stays PrintImage unless Upload Type is a droplink or droplist
			// pointing at an existing item. Then, compared case-insensitively, "pdf" maps to Pdf,
			// "privevo image" to PrintImage, and "file" or any unrecognised name to File.
			process.UploadType = MediaUploadType.PrintImage;
			if (item.Fields["Upload Type"] != null)
			{
				if (item.Fields["Upload Type"].Type.ToLower() == "droplink" || item.Fields["Upload Type"].Type.ToLower() == "droplist")
				{
					var uploadType = db.GetItem(item.Fields["Upload Type"].Value, language);
					if (uploadType != null)
					{
						switch (uploadType.Name.ToLower())
						{
							case "file":
								process.UploadType = MediaUploadType.File;
								break;
							case "privevo image":
								process.UploadType = MediaUploadType.PrintImage;
								break;
							case "pdf":
								process.UploadType = MediaUploadType.Pdf;
								break;
							default:
								process.UploadType = MediaUploadType.File;
								break;
						}
					}
				}
			}

			// Guid.Empty stands for no workflow; it is replaced only when the Workflow link field
			// resolves to an item.
			process.WorkflowID = Guid.Empty;
			if (item.Fields["Workflow"] != null)
			{
				if (item.Fields["Workflow"].Type.ToLower() == "droplink" || item.Fields["Workflow"].Type.ToLower() == "droplist")
				{
					var workflow = db.GetItem(item.Fields["Workflow"].Value, language);
					if (workflow != null)
						process.WorkflowID = workflow.ID.ToGuid();
				}
			}

			if (item.Fields["Upload Folder"] != null)
				process.UploadFolder = item.Fields["Upload Folder"].Value;

			// These checkbox fields count as set only when their raw value is exactly "1"; absent
			// fields read as false.
			process.LowResIsReference = item.Fields["Low Resolution is Reference"] != null && item.Fields["Low Resolution is Reference"].Value == "1";
			process.HighResIsReference = item.Fields["High Resolution is Reference"] != null && item.Fields["High Resolution is Reference"].Value == "1";
			process.IsForWeb = item.Fields["Is For Web"] != null && item.Fields["Is For Web"].Value == "1";

			// Relies on the PathSettingID that InitProcess set above.
			GetStorePaths(ref process, language);

			try
			{
				// This flag is shared by reference across all non-job children, so each
				// GetExistingLanguageVersion call sees the value the previous call left.
				bool parentContentLanguage = true;
				foreach (Item child in item.Children)
				{
					if (child.TemplateName.ToLower() == "media processing job")
					{
						// Nested job items become sub-jobs built recursively by this same method;
						// a null result is not added.
						var processList = CreateMediaJob(language, ref langOk, child);
						if (processList != null)
							process.SubProcessLists.Add(processList);
					}
					else
					{
						var itemChild = SitecoreHelper.GetExistingLanguageVersion(child, language, ref parentContentLanguage);
						if (itemChild != null)
						{
							var pItem = CreateMediaJobItem(itemChild, language);
							if (pItem != null)
								process.Items.Add(pItem);
						}
					}
				}

				// Orders steps by the priorities fixed in CreateMediaJobItem: checks 1–4,
				// conversions 5–10, fill field 11. List.Sort is not stable, so two steps of the
				// same template may swap places.
				process.Items.Sort((i1, i2) => i1.Priority.CompareTo(i2.Priority));
			}
			catch
			{
				// Any exception from recursion, language lookup or step building discards the
				// whole job, including a repeated key while filling a step's Checks.
				return null;
			}

			return process;
		}

		internal static String GetMediaNameExtention(MediaProcessingJob process)
		{
			var nameExtention = string.Empty;
            // Only the first fill-field step counts. A suffix is taken from it only when its
            // Checks hold "field name", "field value", and "append to file name" set to "1".
            MediaProcessingJobItem mediaProcessingJobItem = process.Items.Find(p => p.Type == MediaProcessingJobItemType.FillField);
            if (mediaProcessingJobItem != null && (mediaProcessingJobItem.Type == MediaProcessingJobItemType.FillField && mediaProcessingJobItem.Checks.ContainsKey("field name") && mediaProcessingJobItem.Checks.ContainsKey("field value")) && (mediaProcessingJobItem.Checks.ContainsKey("append to file name") && mediaProcessingJobItem.Checks["append to file name"] == "1"))
            {
                // A field value that parses as an ID is treated as a link and replaced by the
                // target item's name, read from the configured database without a language. If
                // that item is missing, the suffix stays empty. Plain values are used as they are.
                if (ID.IsID(mediaProcessingJobItem.Checks["field value"]))
                {
                    Sitecore.Data.Database database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
					Item itemById = database.GetItem(mediaProcessingJobItem.Checks["field value"]);
                    if (itemById != null)
                    {
						nameExtention = itemById.Name;
                    }
                }
                else
                    nameExtention = mediaProcessingJobItem.Checks["field value"];
            }
			// The suffix must match Settings.ItemNameValidation under ECMAScript rules; otherwise
			// an empty string is returned.
			if (!Regex.IsMatch(nameExtention, Settings.ItemNameValidation, RegexOptions.ECMAScript))
			{
				return string.Empty;
			}
			return nameExtention;
		}

		#region Private Helpers

		/// <summary>
		/// Copies the low and high resolution URL and file path fields from the storing settings
		/// item, in the job's language, onto the job. If that item is not found, or a field is
		/// absent, the matching property keeps its earlier value.
		/// </summary>
		private static void GetStorePaths(ref MediaProcessingJob currentProcess, Sitecore.Globalization.Language language)
		{
			Sitecore.Data.Database database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
			var itemById = database.GetItem(new ID(currentProcess.PathSettingID), language);
			if (itemById == null)
				return;
						itemById.Fields.ReadAll();
						if (itemById.Fields["Low Resolution Url"] != null)
							currentProcess.LowResUrl = itemById.Fields["Low Resolution Url"].Value;

						if (itemById.Fields["Low Resolution File Path"] != null)
							currentProcess.LowResFilePath = itemById.Fields["Low Resolution File Path"].Value;

						if (itemById.Fields["High Resolution Url"] != null)
							currentProcess.HighResUrl = itemById.Fields["High Resolution Url"].Value;

						if (itemById.Fields["High Resolution File Path"] != null)
							currentProcess.HighResFilePath = itemById.Fields["High Resolution File Path"].Value;
		}

		/// <summary>
		/// Returns null for a null item or for a template outside the eleven known step templates.
		/// Otherwise Key holds the lowercased template name, and that name fixes Type, ActionType
		/// and Priority.
		/// </summary>
		private static MediaProcessingJobItem CreateMediaJobItem(Item item , Sitecore.Globalization.Language language)
		{
			MediaProcessingJobItem processItem = null;

			if (item != null)
			{
				processItem = new MediaProcessingJobItem();
				item.Fields.ReadAll();
				processItem.Key = item.TemplateName.ToLower();

				switch (processItem.Key.ToLower())
				{
					case "p_check file size":
						processItem.Type = MediaProcessingJobItemType.FileSize;
						processItem.ActionType = MediaProcessingJobActionType.Check;
						processItem.Priority = 1;
						break;

					case "p_check input file":
						processItem.Type = MediaProcessingJobItemType.FileType;
						processItem.ActionType = MediaProcessingJobActionType.Check;
						processItem.Priority = 2;
						break;

					case "p_check pages count":
						processItem.Type = MediaProcessingJobItemType.PagesCount;
						processItem.ActionType = MediaProcessingJobActionType.Check;
						processItem.Priority = 3;
						break;

					case "p_check resolution high or low":
						processItem.Type = MediaProcessingJobItemType.Resolution;
						processItem.ActionType = MediaProcessingJobActionType.Check;
						processItem.Priority = 4;
						break;

					case "p_convert highres":
						processItem.Type = MediaProcessingJobItemType.ConvertHighRes;
						processItem.ActionType = MediaProcessingJobActionType.Convertion;
						processItem.Priority = 5;
						break;

					case "p_convert image":
						processItem.Type = MediaProcessingJobItemType.Convert;
						processItem.ActionType = MediaProcessingJobActionType.Convertion;
						processItem.Priority = 6;
						break;

					case "p_change resolution":
						processItem.Type = MediaProcessingJobItemType.ChangeResolution;
						processItem.ActionType = MediaProcessingJobActionType.Convertion;
						processItem.Priority = 7;
						break;

					case "p_color_conversions":
						processItem.Type = MediaProcessingJobItemType.ColorConvert;
						processItem.ActionType = MediaProcessingJobActionType.Convertion;
						processItem.Priority = 8;
						break;

					case "p_proportional resize":
						processItem.Type = MediaProcessingJobItemType.ProportionalResize;
						processItem.ActionType = MediaProcessingJobActionType.Convertion;
						processItem.Priority = 9;
						break;

					case "p_crop":
						processItem.Type = MediaProcessingJobItemType.Crop;
						processItem.ActionType = MediaProcessingJobActionType.Convertion;
						processItem.Priority = 10;
						break;

					case "p_fill field":
						processItem.Type = MediaProcessingJobItemType.FillField;
						processItem.ActionType = MediaProcessingJobActionType.Setting;
						processItem.Priority = 11;
						break;

					default:
						return null;
				}

				// Every field of the step item passes through InitCheck into this dictionary,
				// keyed by the field's key.
				processItem.Checks = new Dictionary<string, string>();
				
				foreach (Field field in item.Fields)
				{
					InitCheck(field, processItem, language);
				}

				// Messages sit two levels down. Each child and each grandchild is resolved to an
				// existing language version, and only the grandchildren's fields keyed "message"
				// are used, so the grandchild's template decides which message is filled. The flag
				// is shared by reference across all of these lookups.
				bool itemLanguage = true;
				foreach (Item child in item.Children)
				{
					Item childItemValue = SitecoreHelper.GetExistingLanguageVersion(child, language, ref itemLanguage);
					if (childItemValue != null)
					{
						foreach (Item childItem in childItemValue.Children)
						{
							var childItemNewValue = SitecoreHelper.GetExistingLanguageVersion(childItem, language, ref itemLanguage);
							if (childItemNewValue != null)
							{
								foreach (Field field in childItemNewValue.Fields)
								{
									if (field.Key.ToLower() == "message")
									{
										InitMessage(processItem, childItemNewValue, field, language);
									}
								}
							}
						}
					}
				}
			}

			return processItem;
		}

		/// <summary>
		/// Adds at most one Checks entry per field. Link fields store the linked item's name
		/// instead of its ID; other fields store their raw value.
		/// </summary>
		private static void InitCheck(Field field, MediaProcessingJobItem processItem, Sitecore.Globalization.Language language)
		{
			// Skips fields whose key starts with two underscores, which are the Sitecore standard
			// fields, and fields with no type.
			if (field.Key.StartsWith("__") || string.IsNullOrEmpty(field.Type))
				return;

			bool validCheck = false;
			KeyValuePair<string, string> check = new KeyValuePair<string, string>();

			try
			{
				// An empty link or a target not found in the configured database leaves validCheck
				// false, so no entry is added. An exception while resolving also drops the entry.
				if (field.Type.ToLower() == "droplink" || field.Type.ToLower() == "droplist")
				{
					Sitecore.Data.Database db = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
					if (field.HasValue && !string.IsNullOrEmpty(field.Value))
					{
						var uploadType = db.GetItem(field.Value , language);
						if (uploadType != null)
						{
							check = new KeyValuePair<string, string>(field.Key, uploadType.Name);
							validCheck = true;
						}
					}
				}
				else
				{
					check = new KeyValuePair<string, string>(field.Key, field.Value);
					validCheck = true;
				}
			}
			catch
			{
				validCheck = false;
			}

			if (validCheck)
			{
				// The Add call sits outside the try, so a key that is already present throws to
				// the caller.
				processItem.Checks.Add(check.Key, check.Value);
			}
		}

		/// <summary>
		/// Resolves a message value: the linked item's Message field for link fields, the raw value
		/// otherwise. It is stored as ReadyMessage or RejectedMessage according to the parent's
		/// template and discarded for any other template. Later calls for the same template
		/// overwrite earlier ones.
		/// </summary>
		private static void InitMessage(MediaProcessingJobItem processItem, Item parentItem, Field field, Sitecore.Globalization.Language language)
		{
			string fieldValue = string.Empty;
			if (field.Type.ToLower() == "droplink" || field.Type.ToLower() == "droplist")
			{
				var emailMessage = SitecoreHelper.GetLinkedItem(field, language);
				if (emailMessage != null && emailMessage.Fields["Message"] != null)
				{
					fieldValue = emailMessage.Fields["Message"].Value;
				}
			}
			else
			{
				fieldValue = field.Value;
			}

			if (parentItem.TemplateName.ToLower() == "p_ready")
				processItem.ReadyMessage = fieldValue;
			if (parentItem.TemplateName.ToLower() == "p_rejected")
				processItem.RejectedMessage = fieldValue;
		}

		#endregion
	}
}
