/*
 * Builds PrintProcessingJob objects from Sitecore items. GetPrintJobs lists every child of the
 * configured publish settings item, GetPrintJobSettings loads one job by ID, and both go through
 * CreatePrintJob. CreatePrintJob fills the shared base fields through
 * ProcessJobHelper.InitProcess, then reads the print-specific fields and falls back to defaults
 * when they are missing or empty.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.IO;
using System.Web;

using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Diagnostics;
using Sitecore.Globalization;
using Sitecore.Security.Authentication;
using Sitecore.Security.Accounts;
using Sitecore.SecurityModel;
using Sitecore.Resources.Media;
using Sitecore.Sites;
using Sitecore.Pipelines;

using Sitecore.PriveVo.Configuration;

using Sitecore.PriveVo.PublishingEngine;

using log4net.spi;
using Sitecore.PriveVo.WebServices.Configuration;
using Leadtools.Codecs;

using Sitecore.PriveVo.WebServices.Logging;

using Sitecore.PriveVo.Models.ProcessingJobs;

using File = System.IO.File;
using Sitecore.Web;

#endregion

namespace Sitecore.PriveVo.WebServices.Helpers.ProcessingJobs
{
    public class PrintJobHelper
    {
        public static PrintProcessingJob CreatePrintJob(Item item , Sitecore.Globalization.Language language)
		{
			Sitecore.Data.Database database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
			// Makes the configured database the context database for the whole construction; it is
			// switched back when the block is disposed.
			using (new DatabaseSwitcher(database))
			{

				var process = new PrintProcessingJob();

                ProcessJobHelper.InitProcess(item, language, ref process);

				item.Fields.ReadAll();

                process.AbsoluteFileNamePath = SitecoreHelper.GetPrintFilePath(item, "absolute filename path");
                process.RelativeFileNamePath = SitecoreHelper.GetPrintFilePath(item, "relative filename path");

				// Download File and Use High Resolution default to false and become true only for
				// the exact value "1".
				process.DownloadFile = false;
				if (item.Fields["Download File"] != null && item.Fields["Download File"].Value != string.Empty)
				{
					process.DownloadFile = item.Fields["Download File"].Value == "1";
				}

				process.UseHighRes = false;
				if (item.Fields["Use High Resolution"] != null && item.Fields["Use High Resolution"].Value != string.Empty)
				{
					process.UseHighRes = item.Fields["Use High Resolution"].Value == "1";
				}

				process.ExportType = PrintProcessingJobExportType.Pdf;
				// The export type stays Pdf unless Export Type is a droplink or droplist whose
				// target item is named "pdf" or "flash", in any case. Other field types leave the
				// key empty, so no case matches.
				if (item.Fields["Export Type"] != null && item.Fields["Export Type"].Value != string.Empty)
				{
					var key = String.Empty;

					if (item.Fields["Export Type"].Type.ToLower() == "droplink" || item.Fields["Export Type"].Type.ToLower() == "droplist")
					{
						if (item.Fields["Export Type"].HasValue && !String.IsNullOrEmpty(item.Fields["Export Type"].Value))
						{
							var exportItem = database.GetItem(item.Fields["Export Type"].Value);
							if (exportItem != null)
							{
								key = exportItem.Name;
							}
						}
					}

					switch (key.ToLower())
					{
						case "pdf":
							process.ExportType = PrintProcessingJobExportType.Pdf;
							break;
						case "flash":
							process.ExportType = PrintProcessingJobExportType.Flash;
							break;
					}
				}

                // The linked item's name becomes the setting; an empty field or a missing target
                // falls back to "SmallSize".
                if (item.Fields["PDF Export Setting"] != null && item.Fields["PDF Export Setting"].Value != string.Empty)
				{
					var pdfSettingItem = database.GetItem(item.Fields["PDF Export Setting"].Value);
					process.PdfExportSetting = pdfSettingItem != null ? pdfSettingItem.Name : "SmallSize";
				}
				else
				{
					process.PdfExportSetting = "SmallSize";
				}

				return process;
			}
		}

		public static PrintProcessingJob GetPrintJobSettings(string printJobID, User sitecoreUser, Sitecore.Globalization.Language contentLanguage)
		{
			Sitecore.Data.Database database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
			// Looks the item up without a language; CreatePrintJob applies the content language.
			var item = database.GetItem(printJobID);
			return CreatePrintJob(item, contentLanguage);
		}

        public static List<PrintProcessingJob> GetPrintJobs(string userName , string contentLanguage)
		{
            var id = SilverlightConfigHandler.PrintSettings.PublishSettings;

			var database = Sitecore.Configuration.Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
			// The publish settings item ID comes from the Silverlight print settings; when the
			// item is missing, an empty list is returned.
			var items = database.GetItem(id);

			var language = LanguageHelper.GetLanguage(contentLanguage, false);
			var process = new List<PrintProcessingJob>();

			if (items == null)
				return process;
			
			// Each child becomes one job, kept in child order.
			foreach( Item childItem in items.Children)
			{
				var printJob = CreatePrintJob(childItem, language);
				if (printJob != null)
				{
					process.Add(printJob);
				}
			}

			return process;
		}
	
	}
}
