/*
 * Exposes the desktop client's WCF operations and hands each one to the provider held in the
 * service field. Most operations first call ValidateLicense with the caller's userId, which always
 * fills the out userStatusMessage. If the license check fails, they return null, false or an empty
 * string without reaching the provider. Otherwise they return the provider's result.
 * ResetAndSendPassword skips the license check. The ASP.NET compatibility attribute is set to
 * Required, so the host must enable ASP.NET compatibility mode or WCF refuses to activate the
 * service. MaxItemsInObjectGraph set to Int32.MaxValue lifts the serializer's object count limit
 * for large lists such as tree nodes and panels.
 */
using System;
using System.Collections.Generic;
using Sitecore.PriveVo.WebServices.Providers;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Skin;
using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.WebServices
{
    /// <summary>
    /// This service holds all the methods for the desktop part of the print app
    /// </summary>
    [ServiceContract(Namespace = "http://sitecore.net/privevo/")]
    [ServiceBehavior(MaxItemsInObjectGraph = Int32.MaxValue)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    public class DesktopService
    {
        #region CONSTRUCTORS

        /// <summary>
        /// Provider that every operation except ValidateLicense delegates to. It is assigned only
        /// in the constructor and is readonly, so it never changes for the life of this service
        /// object.
        /// </summary>
        private readonly DesktopServiceProvider service;
        public DesktopService()
        {
            // Each new DesktopService gets whatever DesktopServiceManager.Instance() hands back,
            // so any sharing of the provider between instances depends on that manager.
            service = DesktopServiceManager.Instance();
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Validates whether the user has a license to use the PriveVo
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool ValidateLicense(string userId, out LicenseStatusMessage userStatusMessage)
        {
            // This method is public but has no [OperationContract], so clients cannot call it; it
            // only serves the operations below. The out parameter is passed straight through, so
            // userStatusMessage holds whatever UserHelper set.
            return Sitecore.PriveVo.WebServices.Helpers.UserHelper.ValidateLicense(userId, out userStatusMessage);
        }

        #endregion

        #region USER METHODS

        [OperationContract]
        public SkinItem GetSkin(string userName, string userId, out LicenseStatusMessage userStatusMessage)
        {
            // If the license fails, the method returns null and the provider is never called; the
            // client tells this apart from a null skin only through userStatusMessage.
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            return service.GetSkin(userName);
        }

        [OperationContract]
        public bool ExecuteWorkflowCommand(Guid itemID, string commandID, string comment, string userID, string contentLanguage, out LicenseStatusMessage userStatusMessage)
        {
            // A false result means either the license failed or the provider's command returned
            // false; only userStatusMessage separates the two.
            if (!ValidateLicense(userID, out userStatusMessage))
                return false;

            return service.ExecuteWorkflowCommand(itemID, commandID, comment, userID, contentLanguage);
        }

        [OperationContract]
        public string StartWorkfow(Guid itemID, string userName, string contentLanguage, string userId, out LicenseStatusMessage userStatusMessage)
        {
            // The return value is string.Empty whether or not the workflow was started, so a
            // license failure shows up only in userStatusMessage.
            if (ValidateLicense(userId, out userStatusMessage))
                service.StartWorkflow(itemID, userName, contentLanguage);
            return string.Empty;
        }

        [OperationContract]
        public List<PrintPanel> GetHomePanels(string userName, string clientLanguage, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            return service.GetHomePanels(userName, clientLanguage);
        }

        [OperationContract]
        public PrintUser SaveUser(PrintUser user, string userId, out LicenseStatusMessage userStatusMessage)
        {
            // The save runs only after a valid license; otherwise null is returned and the user
            // object is not passed on.
            if (ValidateLicense(userId, out userStatusMessage))
            {
                PrintUser savedUser = service.SaveUser(user);
                return savedUser; 
            }
            return null;
        }

        [OperationContract]
        public List<LanguageItem> GetAllLanguages(string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (ValidateLicense(userId, out userStatusMessage))
            {
                List<LanguageItem> languages = service.GetAllLanguages();
                return languages;
            }
            return null;
        }

        [OperationContract]
        public List<SkinItem> GetAllSkins(string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (ValidateLicense(userId, out userStatusMessage))
            {
                List<SkinItem> skins = service.GetAllSkins();
                return skins;
            }
            return null;
        }

        [OperationContract]
        public bool ChangePassword(string userName, string oldPass, string newPass, string userId, out LicenseStatusMessage userStatusMessage)
        {
            // Because && short-circuits, ChangePassword on the provider is never called when the
            // license check returns false; the result is true only when both steps succeed.
            return ValidateLicense(userId, out userStatusMessage) && service.ChangePassword(userName, oldPass, newPass);
        }

        [OperationContract]
        public bool ResetAndSendPassword(string userName, string email)
        {
            // No userId is taken and no license check is made here; the provider's result is
            // returned as is.
            return service.ResetAndSendPassword(userName, email);
        }

        #endregion

        #region LOCALIZATION

        [OperationContract]
        public Dictionary<string, string> GetLocalizationMessages(PrintApplicationType application, string clientLanguage, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            // Takes the messages for the given application type and client language straight from
            // the provider; on license failure the dictionary is null rather than empty.
            return service.GetLocalizationMessages(application, clientLanguage);
        }

        #endregion

        #region UI

        [OperationContract]
        public List<PrintGridColumn> GetGridColumns(GridType gridType, string clientLanguage, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            // gridType and clientLanguage are passed to the provider unchanged to build the column
            // list.
            return service.GetGridColumns(gridType, clientLanguage);
        }

        #endregion

        #region TREE METHODS

        [OperationContract]
        public List<PrintTreeNode> GetNodeParentsList(Guid itemID, string userName, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            // Returns the provider's list of parent nodes for itemID as seen by userName.
            return service.GetNodeParentsList(itemID, userName);
        }

        [OperationContract]
        public List<PrintTreeNode> GetChildNodes(Guid nodeID, string userName, string contentLanguage, Guid rootID, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            // rootID is forwarded with the node so the provider can scope the children; all four
            // values keep their order.
            return service.GetChildNodes(nodeID, userName, contentLanguage, rootID);
        }

        [OperationContract]
        public PrintToolBarItem GetToolBar(string userName, string clientLanguage, PrintToolbar menuType, string userId, out LicenseStatusMessage userStatusMessage)
        {
            if (!ValidateLicense(userId, out userStatusMessage))
                return null;

            // menuType selects which toolbar the provider builds for this user and language.
            return service.GetToolBar(userName, clientLanguage, menuType);
        }

        #endregion
    }
}
