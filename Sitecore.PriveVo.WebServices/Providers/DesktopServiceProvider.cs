/*
 * Declares the desktop service contract: localization, skins, home panels, users and passwords,
 * languages, workflow, grid columns, tree navigation and toolbars.
 */
using System.Configuration.Provider;
using System.Collections.Generic;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Skin;
using Sitecore.PriveVo.Models.Common;
using System;

namespace Sitecore.PriveVo.WebServices.Providers
{
    /// <summary>
    /// Deriving from ProviderBase lets ProvidersHelper create and initialize the provider from
    /// settings. It also supplies the Name that DesktopServiceManager compares when deciding
    /// whether to reload.
    /// </summary>
    public abstract class DesktopServiceProvider : ProviderBase
    {
        public abstract Dictionary<string, string> GetLocalizationMessages(PrintApplicationType application, string clientLanguage);

        public abstract SkinItem GetSkin(string userName);

        public abstract List<PrintPanel> GetHomePanels(string userName, string clientLanguage);

        public abstract PrintUser SaveUser(PrintUser user);

        public abstract List<LanguageItem> GetAllLanguages();

        public abstract List<SkinItem> GetAllSkins();

        public abstract bool ChangePassword(string userName, string oldPass, string newPass);

        public abstract bool ResetAndSendPassword(string userName, string email);

        public abstract bool ExecuteWorkflowCommand(Guid itemID, string commandID, string comment, string userID, string contentLanguage);

        public abstract void StartWorkflow(Guid itemID, string userName, string contentLanguage);

        public abstract List<PrintGridColumn> GetGridColumns(GridType gridType, string clientLanguage);

        public abstract List<PrintTreeNode> GetNodeParentsList(Guid itemID, string userName);

        /// <summary>
        /// Takes an extra rootID Guid, where the media provider's GetChildNodes takes a tree type.
        /// </summary>
        public abstract List<PrintTreeNode> GetChildNodes(Guid nodeID, string userName, string contentLanguage, Guid rootID);

        /// <summary>
        /// SitecoreDesktopProvider resolves menuType to a configured item ID before building the
        /// toolbar.
        /// </summary>
        public abstract PrintToolBarItem GetToolBar(string userName, string clientLanguage, PrintToolbar menuType);
    }
}
