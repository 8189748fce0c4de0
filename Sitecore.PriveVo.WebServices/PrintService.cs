namespace Sitecore.PriveVo.WebServices
{
    using Models.Common;
    using Models.Enums;
    using Models.Meta;
    using Models.Projects;
    using Models.ProcessingJobs;
    using Models.UI;
    using Models.WebEditor;
    using Providers;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using System;
    using Helpers;

    /// <summary>
    /// Provides access to server side PriveVo functions
    /// </summary>
    [ServiceBehavior(MaxItemsInObjectGraph = Int32.MaxValue)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    [ServiceContract(Namespace = "http://sitecore.net/privevo/")]
    public class PrintService
    {
        /// <summary>
        /// Provider used to perform any operations.
        /// </summary>
        private readonly PrintServiceProvider service;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintService" /> class.
        /// </summary>
        public PrintService()
        {
            // WCF constructs this class through the public parameterless constructor, and every
            // operation below forwards to the provider obtained here once the license check
            // passes. The class attributes lift the serializer's object-count limit so large trees
            // and documents fit in one reply. They also require ASP.NET compatibility mode to be
            // enabled in the hosting configuration, or the service will not activate.
            this.service = PrintServiceManager.Instance();
        }

        /// <summary>
        /// Validates the license.
        /// </summary>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Status message.</param>
        /// <returns>Validation success.</returns>
        public bool ValidateLicense(string userId, out LicenseStatusMessage userStatusMessage)
        {
            // This method has no OperationContract, so clients cannot call it; it is the shared
            // gate used by every operation here. Because the parameter is out, userStatusMessage
            // is always assigned when this returns, and each operation can hand its own out
            // parameter straight through. That out parameter travels back to the client in the
            // reply, and it is the only place a license rejection is reported.
            return UserHelper.ValidateLicense(userId, out userStatusMessage);
        }

        /// <summary>
        /// Returns tree containing projects tree item.
        /// </summary>
        /// <param name="userName">
        /// Indicated name of current user.
        /// </param>
        /// <param name="nodeToExpandId">
        /// Id of the tree node to expand.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// Project tree.
        /// </returns>
        [OperationContract]
        public PrintTree GetProjectTree(string userName, Guid nodeToExpandId, string userId, string contentLanguage, out LicenseStatusMessage userStatusMessage)
        {
            // The license is checked before any provider work. On rejection null comes back, so
            // the client has to read userStatusMessage to tell a rejected license from an empty
            // result. Parameter names and order form part of the operation's message contract, so
            // renaming or reordering them changes what clients must send.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }

            // userId is used only for the license check and is never passed to the provider.
            return this.service.GetProjectTree(userName, nodeToExpandId, contentLanguage);
        }

        /// <summary>
        /// Returns tree to select from while browsing.
        /// </summary>
        /// <param name="userName">
        /// Indicated name of current user.
        /// </param>
        /// <param name="nodeToExpandId">
        /// Id of the tree node to expand.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// Project tree.
        /// </returns>
        [OperationContract]
        public PrintTree GetBrowserProjectTree(
            string userName,
                Guid nodeToExpandId,
                    string userId,
                        string contentLanguage, 
                            out LicenseStatusMessage userStatusMessage)
        {
            // This uses the same gate as GetProjectTree. Only the provider method differs: here it
            // is the page-browser variant.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }
            return this.service.GetPageBrowserProjectTree(userName, nodeToExpandId, contentLanguage);
        }

        /// <summary>
        /// Returns list of tree nodes when browsing.
        /// </summary>
        /// <param name="nodeId">
        /// Indicated node id.
        /// </param>
        /// <param name="userName">
        /// Indicated name of current user.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// Child nodes.
        /// </returns>
        [OperationContractAttribute]
        public List<PrintTreeNode> GetBrowserProjectChildNodes(
            Guid nodeId,
                string userName,
                    string userId,
                        string contentLanguage,
                            out LicenseStatusMessage userStatusMessage)
        {
            // On rejection null is returned in place of the child list, not an empty list.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }
            // The browser and non-browser child-node operations have identical signatures and
            // differ only in the provider method called, so a parameter change to one should be
            // mirrored in the other.
            return this.service.GetBrowserProjectChildNodes(nodeId, userName, contentLanguage);
        }

        /// <summary>
        /// Gets the list of nodes which are inside of the indicated node.
        /// </summary>
        /// <param name="nodeId">
        /// Indicated node id.
        /// </param>
        /// <param name="userName">
        /// Indicated node name of current user.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// Child nodes.
        /// </returns>
        [OperationContractAttribute]
        public List<PrintTreeNode> GetProjectChildNodes(
            Guid nodeId,
                string userName,
                    string userId,
                        string contentLanguage,
                            out LicenseStatusMessage userStatusMessage)
        {
            // Same gate and same null-on-rejection rule as GetBrowserProjectChildNodes.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }
            return this.service.GetProjectChildNodes(nodeId, userName, contentLanguage);
        }

        /// <summary>
        /// Gets the project or project folder def with child nodes.
        /// </summary>
        /// <param name="nodeId">
        /// Id of the given project or project folder node.
        /// </param>
        /// <param name="userName">
        /// Name of current user.
        /// </param>
        /// <param name="language">
        /// Current Content Language.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// Project with child project nodes.
        /// </returns>
        [OperationContract]
        public PrintTreeNode GetNodeWithChildNodes(Guid nodeId, string userName, string language, string userId, out LicenseStatusMessage userStatusMessage)
        {
            // The language string is passed to the provider in third place, after nodeId and
            // userName.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }

            return this.service.GetNodeWithChildNodes(nodeId, userName, language);
        }

        /// <summary>
        /// Creates new item of the given type.
        /// </summary>
        /// <param name="itemId">
        /// New item parent Id.
        /// </param>
        /// <param name="nodeType">
        /// Type of the new item.
        /// </param>
        /// <param name="name">
        /// Item name.
        /// </param>
        /// <param name="displayName">
        /// Item display name.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// An empty string when the operation completed with no errors.
        /// Validation result otherwise.
        /// </returns>
        [OperationContractAttribute]
        public string CreateItem(
           Guid itemId,
           TreeNodeType nodeType,
           string name,
           string displayName,
           string userName,
           string contentLanguage,
           string userId,
           out LicenseStatusMessage userStatusMessage)
        {
            // The license test is positive here. string.Empty comes back whether the item was
            // created or the license was rejected, and nothing from the provider call reaches the
            // client. The client must check userStatusMessage to learn which case occurred.
            if (this.ValidateLicense(userId, out userStatusMessage))
            {
                this.service.CreateItem(itemId, nodeType, name, displayName, userName, contentLanguage);
            }

            // This is reached on both paths, so an empty reply does not by itself mean the item
            // exists.
            return string.Empty;
        }

        /// <summary>
        /// Delete item.
        /// </summary>
        /// <param name="itemId">
        /// Item Id.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// An empty string when the operation completed with no errors.
        /// Validation result otherwise.
        /// </returns>
        [OperationContractAttribute]
        public string DeleteItem(
            Guid itemId,
            string userName,
            string userId,
            out LicenseStatusMessage userStatusMessage)
        {
            // This has the same shape as CreateItem: the delete runs only for a valid license, yet
            // the reply is empty either way.
            if (this.ValidateLicense(userId, out userStatusMessage))
            {
                this.service.DeleteItem(itemId, userName);
            }

            return string.Empty;
        }

        /// <summary>
        /// Renames given item.
        /// </summary>
        /// <param name="itemId">
        /// Item to rename.
        /// </param>
        /// <param name="name">
        /// New item name.
        /// </param>
        /// <param name="displayName">
        /// New display name.
        /// </param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userName">
        /// Name of the current user.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// An empty string when the operation completed with no errors.
        /// Validation result otherwise.
        /// </returns>
        [OperationContractAttribute]
        public string RenameItem(
            Guid itemId,
            string name,
            string displayName,
            string contentLanguage,
            string userName,
            string userId,
            out LicenseStatusMessage userStatusMessage)
        {
            // The service declares contentLanguage before userName, but the provider is called
            // with userName first. Both are strings, so swapping them here would compile without
            // complaint.
            if (this.ValidateLicense(userId, out userStatusMessage))
            {
                this.service.RenameItem(itemId, name, displayName, userName, contentLanguage);
            }
            
            // The reply is empty whether or not the rename ran.
            return string.Empty;
        }

        /// <summary>
        /// Saves Meta Information in the Sitecore item.
        /// </summary>
        /// <param name="metaFields">
        /// The list of editor's meta items.
        /// </param>
        /// <param name="itemId">
        /// Identifier of the item to save meta information.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// An empty string when the operation completed with no errors.
        /// Validation result otherwise.
        /// </returns>
        [OperationContractAttribute]
        public string SaveMetaFields(
            List<MetaItem> metaFields,
            Guid itemId,
            string userName,
            string contentLanguage,
            string userId,
            out LicenseStatusMessage userStatusMessage)
        {
            // A rejected license returns the same empty string the documentation gives for
            // success. An empty reply alone does not show the fields were saved; userStatusMessage
            // decides.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return string.Empty;
            }

            // Only on this path does the provider's string reach the client, so any validation
            // text it produces is returned from here.
            return this.service.SaveMetaFields(metaFields, itemId, userName, contentLanguage);
        }

        /// <summary>
        /// Moves given item one position up/down.
        /// </summary>
        /// <param name="itemId">
        /// Item id.
        /// </param>
        /// <param name="movement">
        /// Describes where the item should be moved.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// An empty string when the operation completed with no errors.
        /// Validation result otherwise.
        /// </returns>
        [OperationContract]
        public string MoveItem(
            Guid itemId,
            ItemMovementType movement,
            string userName,
            string userId,
            string contentLanguage,
            out LicenseStatusMessage userStatusMessage)
        {
            // As in SaveMetaFields, an empty string is the reply both for success and for a
            // rejected license.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return string.Empty;
            }
            // The service takes userName, userId, contentLanguage, while the provider takes
            // userName then contentLanguage. userId is dropped after the license check.
            return this.service.MoveItem(itemId, movement, userName, contentLanguage);
        }

        /// <summary>
        /// Duplicates given item.
        /// </summary>
        /// <param name="itemId">
        /// Id of the item to duplicate.
        /// </param>
        /// <param name="name">
        /// New item name.
        /// </param>
        /// <param name="displayName">
        /// New item display name.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// An empty string when the operation completed with no errors.
        /// Validation result otherwise.
        /// </returns>
        [OperationContractAttribute]
        public string DuplicateItem(
            Guid itemId,
            string name,
            string displayName,
            string userName,
            string userId,
            string contentLanguage,
            out LicenseStatusMessage userStatusMessage)
        {
            // The duplicate is made only for a valid license. The empty reply below is the same
            // either way.
            if (this.ValidateLicense(userId, out userStatusMessage))
            {
                this.service.DuplicateItem(itemId, name, displayName, userName, contentLanguage);
            }
            return string.Empty;
        }

        /// <summary>
        /// Create new version of the given item with the given
        /// content language.
        /// </summary>
        /// <param name="itemId">
        /// Id of the item to create versions of.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// An empty string when the operation completed with no errors.
        /// Validation result otherwise.
        /// </returns>
        [OperationContractAttribute]
        public string EnsureItemVersion(
            Guid itemId,
            string userName,
            string userId,
            string contentLanguage,
            out LicenseStatusMessage userStatusMessage)
        {
            // A version is ensured only for a valid license; the reply carries no indication of
            // whether one was created.
            if (this.ValidateLicense(userId, out userStatusMessage))
            {
                this.service.EnsureItemVersion(itemId, userName, contentLanguage);
            }

            return string.Empty;
        }

        /// <summary>
        /// Copies given item under the given parent.
        /// </summary>
        /// <param name="itemId">
        /// Id of the item to copy.
        /// </param>
        /// <param name="parentId">
        /// Id of the new parent item.
        /// </param>
        /// <param name="name">
        /// New item name.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// An empty string when the operation completed with no errors.
        /// Validation result otherwise.
        /// </returns>
        [OperationContractAttribute]
        public string CopyItem(
            Guid itemId,
                Guid parentId,
                    string name,
                        string userName,
                            string userId,
                                string contentLanguage,
                                    out LicenseStatusMessage userStatusMessage)
        {
            // The copy goes under parentId with the given name, and only for a valid license. The
            // client learns of a rejection only through userStatusMessage.
            if (this.ValidateLicense(userId, out userStatusMessage))
            {
                this.service.CopyItem(itemId, parentId, name, userName, contentLanguage);;
            }

            return string.Empty;
        }

        /// <summary>
        /// Move item to the given parent.
        /// </summary>
        /// <param name="itemId">
        /// Id of the item to move.
        /// </param>
        /// <param name="parentId">
        /// Id of the new parent.
        /// </param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// An empty string when the operation completed with no errors.
        /// Validation result otherwise.
        /// </returns>
        [OperationContractAttribute]
        public string CutItem(
            Guid itemId,
                Guid parentId,
                    string contentLanguage, 
                        string userName,
                            string userId,
                                out LicenseStatusMessage userStatusMessage)
        {
            if (this.ValidateLicense(userId, out userStatusMessage))
            {
                // Here the provider takes contentLanguage before userName, matching this method's
                // own order. RenameItem is the other way round.
                this.service.CutItem(itemId, parentId, contentLanguage, userName);
            }
            return string.Empty;
        }

        /// <summary>
        /// Creates new folder.
        /// </summary>
        /// <param name="parentId">
        /// Id of the parent for the new folder.
        /// </param>
        /// <param name="folderName">
        /// New folder name.
        /// </param>
        /// <param name="folderDisplayName">
        /// New folder display name.
        /// </param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// An empty string when the operation completed with no errors.
        /// Validation result otherwise.
        /// </returns>
        [OperationContractAttribute]
        public string CreateFolder(
            Guid parentId,
                string folderName,
                    string folderDisplayName,
                        string contentLanguage,
                            string userName,
                                string userId,
                                    out LicenseStatusMessage userStatusMessage)
        {
            // Among the item-creating operations, this is the only one that returns the provider's
            // string. On a rejected license it falls through to an empty string.
            if (this.ValidateLicense(userId, out userStatusMessage))
            {
                return this.service.CreateFolder(parentId, folderName, folderDisplayName, contentLanguage, userName);
            }

            return string.Empty;
        }

        /// <summary>
        /// Get meta tree node for the given node id.
        /// </summary>
        /// <param name="nodeId">
        /// Given item id.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="clientLanguage">
        /// Current client language.
        /// </param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// Meta tree node.
        /// </returns>
        [OperationContractAttribute]
        public PrintTreeNode GetMetaTreeNode(
            Guid nodeId,
                string userName,
                    string clientLanguage,
                        string contentLanguage,
                            string userId,
                                out LicenseStatusMessage userStatusMessage)
        {
            // clientLanguage and contentLanguage are adjacent strings, and their order must match
            // the provider's parameters, since a swap compiles silently.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }

            return this.service.GetMetaTreeNode(nodeId, userName, clientLanguage, contentLanguage);
        }

        /// <summary>
        /// Returnes meta tree node for the given node id when browsing.
        /// </summary>
        /// <param name="nodeId">
        /// Given item id.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="clientLanguage">
        /// Current client language.
        /// </param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// Meta tree node.
        /// </returns>
        [OperationContractAttribute]
        public PrintTreeNode GetBrowserMetaTreeNode(
            Guid nodeId,
                string userName,
                    string clientLanguage,
                        string contentLanguage,
                            string userId,
                                out LicenseStatusMessage userStatusMessage)
        {
            // This method has no license check of its own. GetMetaTreeNode performs it and sets
            // userStatusMessage, so any change to that method's gate or result also changes this
            // operation.
            return this.GetMetaTreeNode(nodeId, userName, clientLanguage, contentLanguage, userId, out userStatusMessage);
        }

        /// <summary>
        /// Returns the list of available page types when moving pages.
        /// </summary>
        /// <param name="userId">Id of the user.</param>
        /// <param name="clientLanguage">
        /// Current client language.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// List of page branches.
        /// </returns>
        [OperationContractAttribute]
        public List<PrintPageType> GetPageTypes(
            string userId,
                string clientLanguage,
                    out LicenseStatusMessage userStatusMessage)
        {
            // Only clientLanguage reaches the provider; userId serves the license check alone.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }
            return this.service.GetPageTypes(clientLanguage);
        }

        /// <summary>
        /// Creates new Pages given count of items.
        /// </summary>
        /// <param name="parentNode">
        /// Parent to add pages to.
        /// </param>
        /// <param name="pageBranchId">
        /// Selected Page Branch Id.
        /// </param>
        /// <param name="afterElement">
        /// Element id to insert after.
        /// </param>
        /// <param name="count">
        /// Newly created elements count.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// An empty string when the operation completed with no errors.
        /// Validation result otherwise.
        /// </returns>
        [OperationContractAttribute]
        public string CreatePages(
            Guid parentNode,
                Guid pageBranchId,
                    Guid afterElement,
                        int count,
                            string userName,
                                string contentLanguage,
                                    string userId,
                                        out LicenseStatusMessage userStatusMessage)
        {
            // count is forwarded unchecked, so zero or negative values reach the provider as they
            // are. The reply is empty whether or not pages were created.
            if (this.ValidateLicense(userId, out userStatusMessage))
            {
                this.service.CreatePages(parentNode, pageBranchId, afterElement, count, userName, contentLanguage);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the page objects list.
        /// </summary>
        /// <param name="pageId">
        /// Id of the page to get objects for.
        /// </param>
        /// <param name="type">
        /// Page type.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="clientLanguage">
        /// Current client language.
        /// </param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="nodeToExpand">
        /// Id of the node to expand.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// Page objects list.
        /// </returns>
        [OperationContractAttribute]
        public PrintTree GetPageObjects(
            Guid pageId,
                TreeNodeType type,
                    string userName,
                        string clientLanguage,
                            string contentLanguage,
                                Guid nodeToExpand,
                                    string userId,
                                        out LicenseStatusMessage userStatusMessage)
        {
            // Both language strings and nodeToExpand are passed through in the order the provider
            // expects. On rejection null is returned.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }

            return this.service.GetPageObjects(pageId, type, userName, clientLanguage, contentLanguage, nodeToExpand);
        }

        /// <summary>
        /// Returns the image tree for the given user.
        /// </summary>
        /// <param name="username">
        /// The username.
        /// </param>
        /// <param name="addSearchNode">
        /// A value indicating whether to add the search node.
        /// </param>
        /// <param name="forPrint">
        /// A value indicating whether the function is executed from Print Web Editor.
        /// </param>
        /// <param name="currentNodeId">
        /// Current node Id.
        /// </param>
        /// <param name="nodeToExpand">
        /// Id of the node to expand.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// The Print tree.
        /// </returns>
        [OperationContractAttribute]
        public PrintTree GetImageTree(
            string username,
                bool addSearchNode,
                    bool forPrint,
                        string currentNodeId,
                            Guid nodeToExpand,
                                string userId,
                                    string contentLanguage,
                                        out LicenseStatusMessage userStatusMessage)
        {
            // currentNodeId arrives as a string while nodeToExpand is a Guid. Both are forwarded
            // unchanged, without parsing here.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }

            return this.service.GetImageTree(username, addSearchNode, forPrint, currentNodeId, nodeToExpand, contentLanguage);
        }

        /// <summary>
        /// Execute search and return list of relative result nodes for the given user and
        /// changes given tree node child nodes.
        /// </summary>
        /// <param name="nodeId">Current node</param>
        /// <param name="userName">The username.</param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="forPrint">
        /// The for print.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// List of Print Tree Nodes.
        /// </returns>
        [OperationContractAttribute]
        public List<PrintTreeNode> GetImageChildNodes(
            Guid nodeId,
                string userName,
                    string contentLanguage,
                        bool forPrint,
                            string userId,
                                out LicenseStatusMessage userStatusMessage)
        {
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }

            // forPrint is the last argument to the provider, although it comes before userId in
            // this method's signature.
            return this.service.GetImageChildNodes(nodeId, userName, contentLanguage, forPrint);
        }

        /// <summary>
        /// Gets the base64 encoded string representing an mage.
        /// </summary>
        /// <param name="itemId">
        /// Sitecore item id.
        /// </param>
        /// <param name="username">
        /// Sitecore username.
        /// </param>
        /// <param name="userSessionId">
        /// User session id.
        /// </param>
        /// <param name="lang">
        /// Requested item language.
        /// </param>
        /// <param name="useHighRes">
        /// Indicates whether to return image preview or standard size image.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// An image, getbase64 encoded string.
        /// </returns>
        [OperationContractAttribute]
        public string GetPreviewImage(
            string itemId,
                string username,
                    string userSessionId,
                        string lang,
                            bool useHighRes,
                                string userId,
                                    out LicenseStatusMessage userStatusMessage)
        {
            // On rejection this returns an empty string rather than null, so a client that decodes
            // the reply as base64 gets zero bytes instead of a null reference.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return string.Empty;
            }

            return this.service.GetPreviewImage(itemId, username, userSessionId, lang, useHighRes);
        }

        /// <summary>
        /// Publish PDF version of the given page.
        /// </summary>
        /// <param name="itemId">
        /// Given page Id.
        /// </param>
        /// <param name="username">
        /// User name.
        /// </param>
        /// <param name="userSessionId">
        /// Id of the current Sitecore user session.
        /// </param>
        /// <param name="clientLanguage">
        /// Current client language.
        /// </param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="printJobId">
        /// Print job Id.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// True if the license is valid and publishing was started, false otherwise.
        /// </returns>
        [OperationContractAttribute]
        public bool PublishPdf(
            string itemId,
                string username,
                    string userSessionId,
                        string contentLanguage,
                            Guid printJobId,
                                string clientLanguage,
                                    string userId,
                                        out LicenseStatusMessage userStatusMessage)
        {
            // A false reply means only that the license was rejected.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return false;
            }

            // The service order contentLanguage, printJobId, clientLanguage is passed through
            // unchanged. The two language strings are separated by the Guid.
            this.service.PublishPdf(itemId, username, userSessionId, contentLanguage, printJobId, clientLanguage);

            // True is returned as soon as the provider call returns, without any result from it.
            // It confirms the request was handed over, not that a PDF was produced.
            return true;
        }

        /// <summary>
        /// Gets the print processing jobs for the given user.
        /// </summary>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="clientLanguage">
        /// Current client language.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// List of Print processing jobs.
        /// </returns>
        [OperationContract]
        public List<PrintProcessingJob> GetPrintProcessingJobs(
            string userName,
                string clientLanguage,
                    string userId,
                        out LicenseStatusMessage userStatusMessage)
        {
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }

            // On rejection the job list is null rather than empty.
            return this.service.GetPrintProcessingJobs(userName, clientLanguage);
        }

        /// <summary>
        /// Gets Print document by given path.
        /// </summary>
        /// <param name="documentPath">
        /// Path - id of the document item.
        /// </param>
        /// <param name="username">
        /// Name of the user.
        /// </param>
        /// <param name="language">
        /// Current Content Language.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="fullContent">
        /// Get full content flag.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// Print web editor document.
        /// </returns>
        [OperationContract]
        public PrintWebEditorDocument GetDocument(
            string documentPath,
                string username,
                    string language,
                        string userId,
                            bool fullContent,
                                out LicenseStatusMessage userStatusMessage)
        {
            // In this method's signature userId sits between language and fullContent. It is
            // dropped for the provider, which takes fullContent last.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }

            return this.service.GetDocument(documentPath, username, language, fullContent);
        }

        /// <summary>
        /// Returns the page content wth printed objects.
        /// </summary>
        /// <param name="pageId">
        /// The page id.
        /// </param>
        /// <param name="username">
        /// The user name.
        /// </param>
        /// <param name="language">
        /// Content Language.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="fullContent">
        /// Get full content flag.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// Print Web Editor page(s).
        /// </returns>
        [OperationContract]
        public PrintWebEditorPage GetPage(
            string pageId,
                string username,
                    string language,
                        string userId,
                            bool fullContent,
                                out LicenseStatusMessage userStatusMessage)
        {
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }

            // This has the same argument layout as GetDocument, with pageId in place of
            // documentPath.
            return this.service.GetPage(pageId, username, language, fullContent);
        }
        
        /// <summary>
        /// Save WebEditor document to Sitecore item.
        /// </summary>
        /// <param name="documentToSave">
        /// Web editor document to save.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="insertedItemIDs">
        /// The inserted Item Ids.
        /// </param>
        /// <param name="savePagesStatus">
        /// Save result statuses for all printed pages.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// Save result statuses of Document.
        ///  0 - no errors occurred.
        ///  1 - 1 or more pages not saved to Sitecore.
        /// </returns>
        [OperationContractAttribute]
        public int SaveDocument(
            PrintWebEditorDocument documentToSave,
                string userName,
                    out Dictionary<Guid, Guid> insertedItemIDs,
                            out Dictionary<Guid, int> savePagesStatus,
                                string userId,
                                    out LicenseStatusMessage userStatusMessage)
        {
            // C# requires every out parameter to be assigned before returning, so both
            // dictionaries are created here on rejection. They are empty rather than null, so
            // callers can enumerate them without a check.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                insertedItemIDs = new Dictionary<Guid, Guid>(); 
                savePagesStatus = new Dictionary<Guid, int>();
                // 0 is the documented "no errors" code, so on this path only userStatusMessage
                // shows that nothing was saved.
                return 0;
            }

            // Both dictionaries are assigned by the provider through its out parameters.
            // insertedItemIDs maps Guid to Guid, and savePagesStatus holds an int status per page
            // Guid.
            return this.service.SaveDocument(documentToSave, userName, out insertedItemIDs, out savePagesStatus);
        }

        /// <summary>
        /// Saves the web editor page to Sitecore.
        /// </summary>
        /// <param name="pageToSave">
        /// Web editor page to save.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="insertedItemIDs">
        /// The inserted Item Ids.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// Save result statuses of Document.
        /// 0 - no errors occurred.
        /// 1 - 1 or more pages not saved to Sitecore.
        /// </returns>
        [OperationContractAttribute]
        public int SaveWebEditorPage(
            PrintWebEditorPage pageToSave,
                string userName,
                    out Dictionary<Guid, Guid> insertedItemIDs,
                        string userId,
                            out LicenseStatusMessage userStatusMessage)
        {
            // Only insertedItemIDs needs an empty assignment here, since this operation has a
            // single out dictionary besides the status message.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                insertedItemIDs = new Dictionary<Guid, Guid>();
                // As in SaveDocument, 0 is returned on rejection, which matches the code for a
                // save with no errors.
                return 0;
            }

            return this.service.SaveWebEditorPage(pageToSave, userName, out insertedItemIDs);
        }
        
        /// <summary>
        /// Executes search.
        /// </summary>
        /// <param name="rootNodeId">
        /// Search node id.
        /// </param>
        /// <param name="username">
        /// User name.
        /// </param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="allowedTemplates">
        /// List of templates to include into search results.
        /// </param>
        /// <param name="searchTerms">
        /// Search terms.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// List of search results.
        /// </returns>
        [OperationContractAttribute]
        public List<PrintTreeNode> Search(
            Guid rootNodeId,
            string username,
                string contentLanguage,
                    List<string> allowedTemplates,
                        List<SearchTerm> searchTerms,
                            string userId,
                                out LicenseStatusMessage userStatusMessage)
        {
            // allowedTemplates and searchTerms are forwarded as received. This method applies no
            // null or empty check to them.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }

            return this.service.Search(rootNodeId, username, contentLanguage, allowedTemplates, searchTerms);
        }

        /// <summary>
        /// Gets editor's settings from SiteSettings config file.
        /// </summary>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// Dictionary of settings.
        /// </returns>
        [OperationContractAttribute]
        public Dictionary<string, string> GetPrintEditorSettings(
            string userId,
                out LicenseStatusMessage userStatusMessage)
        {
            // No user or language information reaches the provider. userId serves only the license
            // check.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }

            return this.service.GetPrintEditorSettings();
        }

        /// <summary>
        /// Reorders pages.
        /// </summary>
        /// <param name="pagesId">
        /// Printed pages folder id.
        /// </param>
        /// <param name="startNumber">
        /// Starting number.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// An empty string when the operation completed with no errors.
        /// Validation result otherwise.
        /// </returns>
        [OperationContractAttribute]
        public string ReorderPages(Guid pagesId, 
            int startNumber, 
                string userName,
                    string userId,
                        out LicenseStatusMessage userStatusMessage)
        {
            // startNumber is forwarded unchecked. The reply is empty whether or not the pages were
            // reordered.
            if (this.ValidateLicense(userId, out userStatusMessage))
            {
                this.service.ReorderPages(pagesId, startNumber, userName);
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the project report.
        /// </summary>
        /// <param name="itemId">
        /// Item id to get report for.
        /// </param>
        /// <param name="userName">
        /// User name.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <returns>
        /// Project report items.
        /// </returns>
        [OperationContractAttribute]
        public List<PrintReportItem> GetProjectReport(
            Guid itemId,
                string userName,
                    string userId,
                        string contentLanguage,
                            out LicenseStatusMessage userStatusMessage)
        {
            // The test is written in positive form but has the same effect as the other read
            // operations: null on rejection.
            if (this.ValidateLicense(userId, out userStatusMessage))
            {
                return this.service.GetProjectReport(itemId, userName, contentLanguage);
            }

            return null;
        }

        /// <summary>
        /// Gets Snippet web editor items.
        /// </summary>
        /// <param name="snippetId">
        /// The snippet id.
        /// </param>
        /// <param name="userName">
        /// The user name.
        /// </param>
        /// <param name="lang">
        /// The language.
        /// </param>
        /// <param name="dataItemIds">
        /// A list of data Item Ids.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// A list of Web Editor Items based on the Snippet
        /// </returns>
        [OperationContractAttribute]
        public PrintWebEditorItem GetSnippetItems(
            Guid snippetId,
                string userName,
                    string lang,
                        Dictionary<Guid, Guid> dataItemIds,
                            string userId,
                                out LicenseStatusMessage userStatusMessage)
        {
            // The dataItemIds dictionary is forwarded as received, including when it is null or
            // empty.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }

            return this.service.GetSnippetItems(snippetId, userName, lang, dataItemIds);
        }

        /// <summary>
        /// Gets the workbox for the given user.
        /// </summary>
        /// <param name="userName">
        /// The username.
        /// </param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="contentLanguage">
        /// Current Content Language.
        /// </param>
        /// <param name="userStatusMessage">Returns the user status message.</param>
        /// <returns>
        /// List of Nodes inside Workbox.
        /// </returns>
        [OperationContractAttribute]
        public List<PrintTreeNode> GetWorkbox(
            string userName, 
                string userId,
                    string contentLanguage,
                        out LicenseStatusMessage userStatusMessage)
        {
            // On rejection null is returned instead of an empty workbox list.
            if (!this.ValidateLicense(userId, out userStatusMessage))
            {
                return null;
            }

            return this.service.GetWorkbox(userName, contentLanguage);
        }
    }
}
