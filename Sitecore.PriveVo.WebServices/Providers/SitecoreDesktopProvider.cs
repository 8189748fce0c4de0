/*
 * Implements the desktop service contract by handing each call to a static helper or manager.
 * Localization, skins, home panels, users, languages, workflow, grid columns and tree nodes pass
 * straight through. GetLocalizationMessages turns any exception into null, while the plain
 * pass-throughs let exceptions reach the caller. GetToolBar maps the requested toolbar kind to an
 * item ID read from the print or media settings, asks ToolbarManager to build it, and logs any
 * error before returning null.
 */
#region Using Directives
using System.Collections.Generic;
using System;

using log4net.spi;

using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.Models.Projects;
using Sitecore.PriveVo.Models.Skin;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.WebServices.Helpers;
using Sitecore.PriveVo.WebServices.Helpers.UI;
using Sitecore.PriveVo.WebServices.Logging;
using Sitecore.PriveVo.WebServices.Providers.DesktopProviderUtils;
using Sitecore.PriveVo.WebServices.Workflows;
using Sitecore.PriveVo.WebServices.Configuration;
#endregion

namespace Sitecore.PriveVo.WebServices.Providers
{
    /// <summary>
    /// A concrete type that ProvidersHelper can create when its type name is the configured desktop
    /// provider name, since BaseService passes that name as the type.
    /// </summary>
    public class SitecoreDesktopProvider : DesktopServiceProvider
    {
        #region Methods

        #region GetLocalizationMessages

        public override Dictionary<string, string> GetLocalizationMessages(PrintApplicationType application, string clientLanguage)
        {
            // The bare catch covers every exception thrown by LocalizationManager, so callers
            // receive null rather than an error and must check for it.
            try
            {
                return LocalizationManager.GetLocalizationMessages(application, clientLanguage);
            }
            catch
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// This method and the ones below it, down to GetChildNodes, add no handling of their own:
        /// arguments, results and exceptions pass to and from the helper unchanged.
        /// </summary>
        public override SkinItem GetSkin(string userName)
        {
            return SkinHelper.GetSkin(userName);
        }

        public override List<PrintPanel> GetHomePanels(string userName, string clientLanguage)
        {
            return HomePanelsManager.GetHomePanels(userName, clientLanguage);
        }

        public override PrintUser SaveUser(PrintUser user)
        {
            return UserHelper.SaveUser(user);
        }

        public override List<LanguageItem> GetAllLanguages()
        {
            // Languages and skins are listed without a user argument.
            return LanguageHelper.GetAllLanguages();
        }

        public override List<SkinItem> GetAllSkins()
        {
            return SkinHelper.GetAllSkins();
        }

        public override bool ChangePassword(string userName, string oldPass, string newPass)
        {
            return UserHelper.ChangePassword(userName, oldPass, newPass);
        }

        public override bool ResetAndSendPassword(string userName, string email)
        {
            return UserHelper.ResetAndSendPassword(userName, email);
        }

        public override bool ExecuteWorkflowCommand(Guid itemID, string commandID, string comment, string userID, string contentLanguage)
        {
            // The command ID stays a string, and the user is identified by ID here rather than by
            // name.
            return WorkflowOperations.ExecuteCommand(itemID, commandID, comment, userID, contentLanguage);
        }

        public override void StartWorkflow(Guid itemID, string userName, string contentLanguage)
        {
            // WorkflowOperations.StartWorkfow is called under that name; because the result is
            // void, failures reach the caller only as exceptions.
            WorkflowOperations.StartWorkfow(itemID, userName, contentLanguage);
        }

        public override List<PrintGridColumn> GetGridColumns(GridType gridType, string clientLanguage)
        {
            return GridColumnsManager.GetColumns(gridType, clientLanguage);
        }

        public override List<PrintTreeNode> GetNodeParentsList(Guid itemID, string userName)
        {
            // Node parents come from ItemHelper.GetItemParentsList, and no language argument is
            // passed.
            return ItemHelper.GetItemParentsList(itemID, userName);
        }

        public override List<PrintTreeNode> GetChildNodes(Guid nodeID, string userName, string contentLanguage, Guid rootID)
        {
            return ItemHelper.GetChildNodes(nodeID, userName, contentLanguage, rootID);
        }


        /// <summary>
        /// Example: PrintToolbar.Zoom reads PrintSettings.PageEditorZoomToolBar, and that ID goes
        /// with the user name and client language to ToolbarManager.GetToolBar.
        /// </summary>
        public override PrintToolBarItem GetToolBar(string userName, string clientLanguage, PrintToolbar menuType)
        {
            // Starts as string.Empty, so an enum value with no case below reaches ToolbarManager
            // with an empty ID instead of failing here.
            var itemIdValue = string.Empty;
            try
            {
                // Enum and setting names do not always match. For example, PageEditor uses
                // PageEditorToolBar and PageEditorAdditionalToolBox uses AdditionalToolBoxesPanel,
                // so check the case when adding or renaming a toolbar.
                switch (menuType)
                {
                    // The cases from here through RichTextEditor read PrintSettings.
                    case PrintToolbar.MainMenu:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.MainMenu;
                        break;
                    case PrintToolbar.ViewMenu:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.ViewMenu;
                        break;
                    case PrintToolbar.ContextMenu:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.ContextMenu;
                        break;
                    case PrintToolbar.FolderContextMenu:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.FolderContextMenu;
                        break;
                    case PrintToolbar.DocumentsContextMenu:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.DocumentsContextMenu;
                        break;
                    case PrintToolbar.PagesContextMenu:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.PagesContextMenu;
                        break;
                    case PrintToolbar.PageContextMenu:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.PageContextMenu;
                        break;
                    case PrintToolbar.PageEditorToolBox:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.PageEditorToolBox;
                        break;
                    case PrintToolbar.PageEditorAdditionalToolBox:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.AdditionalToolBoxesPanel;
                        break;
                    case PrintToolbar.PageEditor:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.PageEditorToolBar;
                        break;
                    case PrintToolbar.UndoRedo:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.PageEditorUndoRedoPanel;
                        break;
                    case PrintToolbar.Zoom:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.PageEditorZoomToolBar;
                        break;
                    case PrintToolbar.MetaControl:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.ImageMetaToolBar;
                        break;
                    // The three WebEditor toolbox values map to PageEditor...ToolBoxMenu settings.
                    case PrintToolbar.WebEditorLibraryToolBox:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.PageEditorLibraryToolBoxMenu;
                        break;
                    case PrintToolbar.WebEditorStructureToolBox:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.PageEditorStructureToolBoxMenu;
                        break;
                    case PrintToolbar.WebEditorPagesToolBox:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.PageEditorPagesToolBoxMenu;
                        break;
                    case PrintToolbar.RichTextEditor:
                        itemIdValue = SilverlightConfigHandler.PrintSettings.RichTextEditorToolbar;
                        break;
                    // The cases from here to the end read MediaSettings; MediaMainMenu uses
                    // MainToolbar and MediaViewMenu uses ViewToolBar.
                    case PrintToolbar.MediaMainMenu:
                        itemIdValue = SilverlightConfigHandler.MediaSettings.MainToolbar;
                        break;
                    case PrintToolbar.MediaFolderContextMenu:
                        itemIdValue = SilverlightConfigHandler.MediaSettings.FolderContextMenu;
                        break;
                    // FileContextMenu has no Media prefix in the enum but still reads
                    // MediaSettings.
                    case PrintToolbar.FileContextMenu:
                        itemIdValue = SilverlightConfigHandler.MediaSettings.FileContextMenu;
                        break;
                    case PrintToolbar.MediaViewMenu:
                        itemIdValue = SilverlightConfigHandler.MediaSettings.ViewToolBar;
                        break;
                    case PrintToolbar.MediaContextMenu:
                        itemIdValue = SilverlightConfigHandler.MediaSettings.MediaContextMenu;
                        break;
                    case PrintToolbar.MediaMetaControl:
                        itemIdValue = SilverlightConfigHandler.MediaSettings.ImageMetaToolBar;
                        break;
                    case PrintToolbar.ImageEditor:
                        itemIdValue = SilverlightConfigHandler.MediaSettings.ImageEditorToolBar;
                        break;
                    case PrintToolbar.MediaUndoRedo:
                        itemIdValue = SilverlightConfigHandler.MediaSettings.UndoRedoToolBar;
                        break;
                    case PrintToolbar.MediaRichTextEditor:
                        itemIdValue = SilverlightConfigHandler.MediaSettings.RichTextEditorToolbar;
                        break;
                }
                // The disabled flag from ToolbarManager is discarded here and not returned to the
                // caller.
                bool disabled;
                return ToolbarManager.GetToolBar(itemIdValue, userName, clientLanguage, out disabled);
            }
            catch (Exception ex)
            {
                // Errors from reading settings or building the toolbar are logged with the
                // exception at ERROR level on the desktop logger, and the caller gets null.
                LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, Level.ERROR);
                return null;
            }
        }
        #endregion
    }
}
