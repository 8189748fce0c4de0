/*
 * Runs the print engine on behalf of a named user. Each method looks the user up, uses the context
 * user when the name is unknown, and runs under a UserSwitcher so the engine works with that
 * user's rights. GetPreviewImage renders one page to JPEG and hands the file to
 * PagePreviewManager, which stores it as the page's preview media and returns that media's ID.
 * PublishPdf runs a full print tied to a workflow ID. Exceptions in either method are logged and
 * never rethrown.
 */
namespace Sitecore.PriveVo.WebServices.Helpers
{
    using System;
    using System.IO;
    using Sitecore.Collections;
    using Sitecore.Configuration;
    using Sitecore.Data;
    using Sitecore.Data.Fields;
    using Sitecore.Data.Items;
    using Sitecore.Data.Managers;
    using Sitecore.Web;
    using Sitecore.PriveVo.Configuration;
    using Sitecore.PriveVo.Models.Common;
    using Sitecore.PriveVo.Models.WebEditor;
    using Sitecore.PriveVo.PublishingEngine;
    using Sitecore.PriveVo.WebServices.Helpers.WebEditor;
    using Sitecore.Security.Accounts;
    using log4net.spi;
    using Sitecore.PriveVo.WebServices.Logging;
    using PrintItem = Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem;

	/// <summary>
	/// Defines the <see cref="PublishManager" />
	/// </summary>
	public class PublishManager
	{
		/// <summary>
		/// The GetPreviewImage
		/// </summary>
		/// <param name="itemID">The itemID<see cref="string"/></param>
		/// <param name="userName">The userName<see cref="string"/></param>
		/// <param name="userSessionID">The userSessionID<see cref="string"/></param>
		/// <param name="lang">The lang<see cref="string"/></param>
		/// <param name="useHighRes">The useHighRes<see cref="bool"/></param>
		/// <returns>The <see cref="string"/></returns>
		public static string GetPreviewImage(string itemID, string userName, string userSessionID, string lang, bool useHighRes)
		{
			User curentUser = UserHelper.GetUser(userName);
			if (curentUser == null)
			{
				// An unknown user name does not stop the call; it proceeds as the current context
				// user.
				curentUser = Context.User;
			}

			using (new UserSwitcher(curentUser))
			{
				try
				{
					// The database and language are resolved from configuration and the lang code
					// on every call.
					Database layoutDataBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
					var contentLanguage = LanguageManager.GetLanguage(lang, layoutDataBase);
					var options = new PrintOptions()
					{
						UseHighRes = useHighRes,
						PrintExportType = PrintExportType.Jpeg
					};

					// Passed through to the engine as an option parameter; its effect is decided
					// inside PrintManager.
					options.Parameters.Add("IgnoreSpread", true);
					PrintManager printManager = new PrintManager(layoutDataBase, contentLanguage);

					string outFileName = printManager.PrintPagePreview(itemID, options);
					// Only an output file that exists is stored as a preview; otherwise control
					// falls through to the empty-string return.
					if (File.Exists(outFileName))
					{
						return PagePreviewManager.SavePreview(itemID, lang, outFileName, layoutDataBase);
					}
				}
				catch (Exception exc)
				{
					LoggingManager.PrintLogger.LogMessage(exc.Message, exc, log4net.spi.Level.ERROR); 
				}
			}

			// An empty string means no preview: the output file was missing or an exception was
			// logged.
			return string.Empty;
		}

		/// <summary>
		/// The PublishPdf
		/// </summary>
		/// <param name="itemID">The itemID<see cref="string"/></param>
		/// <param name="documentXml">The documentXml<see cref="string"/></param>
		/// <param name="userName">The userName<see cref="string"/></param>
		/// <param name="userSessionID">The userSessionID<see cref="string"/></param>
		/// <param name="contentLanguage">The contentLanguage<see cref="string"/></param>
		/// <param name="workFlowID">The workFlowID<see cref="Guid"/></param>
		/// <param name="clientLanguage">The clientLanguage<see cref="string"/></param>
		public static void PublishPdf(string itemID, string documentXml, string userName, string userSessionID, string contentLanguage, Guid workFlowID, string clientLanguage)
		{
			User curentUser = UserHelper.GetUser(userName);
			if (curentUser == null)
			{
				curentUser = Context.User;
			}

			using (new UserSwitcher(curentUser))
			{
				try
				{
					// This constructor overload receives the database name and language code as
					// strings, and Print runs with default options and the workflow ID as text.
					var layoutPrintManager = new PrintManager(WebConfigHandler.CommonSettings.Database, contentLanguage);
					layoutPrintManager.Print(itemID, workFlowID.ToString(), new PrintOptions());
				}
				catch (Exception exc)
				{
					LoggingManager.PrintLogger.LogMessage(exc.Message, exc, log4net.spi.Level.ERROR); 
				}
			}
		}
	}
}
