/*
 * Fills the fields common to every processing job type from a job definition item. MediaJobHelper
 * and PrintJobHelper call InitProcess first and then add their own settings. Messages come from
 * SitecoreHelper.GetMessage by field name, and errors are only logged.
 */
#region Imports

using System;

using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Diagnostics;
using Sitecore.Globalization;

using Sitecore.PriveVo.Models.ProcessingJobs;

using Sitecore.PriveVo.PublishingEngine;

using log4net.spi;

#endregion

namespace Sitecore.PriveVo.WebServices.Helpers.ProcessingJobs
{
    public class ProcessJobHelper
    {
        /// <summary>
        /// Name and Description are reset to empty first, and Name becomes the display name when
        /// one is set, else the item name. Any exception is logged and swallowed, so fields set
        /// before the failure keep their new values and the rest keep their previous ones.
        /// </summary>
        internal static void InitProcess<T>(Item item , Sitecore.Globalization.Language language, ref T process) where T : BaseProcessingJob
		{
			try
			{
				var jobDefinitionItem = SitecoreHelper.GetItem(item.ID, language);

				process.Name = string.Empty;
				process.Description = string.Empty;

				if (jobDefinitionItem != null)
				{
					process.Name = string.IsNullOrEmpty(jobDefinitionItem.Fields[FieldIDs.DisplayName].Value)
										? jobDefinitionItem.Name
										: jobDefinitionItem.Fields[FieldIDs.DisplayName].Value;

					if (jobDefinitionItem.Fields["Description"] != null)
					{
						process.Description = jobDefinitionItem.Fields["Description"].Value;
					}
				}

				process.ID = item.ID.ToGuid();

				process.JobFailure = SitecoreHelper.GetMessage(item, language, "Rejected Message");
				process.JobSuccess = SitecoreHelper.GetMessage(item, language, "Ready Message");

				process.MailFooter = SitecoreHelper.GetMessage(item, language, "Mail Footer");
				process.MailHeader = SitecoreHelper.GetMessage(item, language, "Mail Header");
				process.MailSubject = SitecoreHelper.GetMessage(item, language, "Mail Subject");

				// PathSettingID is set only when Storing Settings holds a parseable, non-null ID;
				// otherwise it keeps its earlier value.
				if (item.Fields["Storing Settings"] != null && !string.IsNullOrEmpty(item.Fields["Storing Settings"].Value) && ID.IsID(item.Fields["Storing Settings"].Value))
				{
					ID storePathsId = new ID(item.Fields["Storing Settings"].Value);
					if (!storePathsId.IsNull)
					{
						process.PathSettingID = storePathsId.ToGuid();
					}
				}

				// The store flags are true only for the exact checkbox value "1"; absent fields
				// read as false.
				process.StoreHighRes = item.Fields["Store High Resolution"] != null && item.Fields["Store High Resolution"].Value == "1";
				process.StoreLowRes = item.Fields["Store Low Resolution"] != null && item.Fields["Store Low Resolution"].Value == "1";
			}
			catch (Exception ex)
			{
				WebServices.Logging.LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, Level.ERROR);
			}
		}
    }
}
