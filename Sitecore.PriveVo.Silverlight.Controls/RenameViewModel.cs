/*
 * View model for a dialog that names an item being created, renamed or duplicated in either the
 * media manager or the print explorer. The constructor seeds the display name from the selected
 * node, and the ItemName getter seeds the name lazily. Label properties read a shared localization
 * dictionary, some with fallbacks. SaveCommand validates the trimmed name and raises OnClosing. It
 * then starts one asynchronous service call chosen by operation and application type, and reopens
 * the refresh popup if a call was made. CancelCommand only raises OnClosing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.SkinManagement;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.WebServices.Proxy;

namespace Sitecore.PriveVo.Silverlight.Controls
{
    public class RenameViewModel : ViewModelBase
    {
        #region Closing

        public event CloseHandler OnClosing;

        #endregion

        #region Fields

        /// <summary>
        /// Consulted only when creating in the print explorer, to choose a folder over a typed
        /// child item.
        /// </summary>
        private readonly bool createFolder;
        private readonly ItemOperationType itemOperationType;
        private readonly PrintApplicationType appType;
        private readonly UserControl parentControl;
        private readonly UserControl masterParent;
        private readonly PrintUser currentUser;
        /// <summary>
        /// Lookups without a ContainsKey check require their key to be present, or the indexer
        /// throws.
        /// </summary>
        private readonly Dictionary<string, string> localization;

        /// <summary>
        /// The node acted on: the parent for Create, the item itself for Rename and Duplicate.
        /// </summary>
        private PrintTreeNode selectedElement;
        private Visibility validatorVisibility = Visibility.Collapsed;
        private string itemName = string.Empty;
        private string itemDisplayName = string.Empty;

        #endregion

        #region Init

        public RenameViewModel(
            PrintTreeNode selectedElement,
            PrintApplicationType appType,
            ItemOperationType itemOperationType,
            UserControl parentControl,
            UserControl masterParent,
            PrintUser currentUser,
            Dictionary<string, string> localizations,
            bool createFolder)
        {
            localization = localizations;

            this.selectedElement = selectedElement;

            this.appType = appType;
            this.parentControl = parentControl;

            this.itemOperationType = itemOperationType;
            this.currentUser = currentUser;
            this.masterParent = masterParent;
            this.createFolder = createFolder;

            // Create leaves the display name empty, as does Duplicate of a node without one;
            // "Home" becomes "Copy_Home".
            switch (this.itemOperationType)
            {
                case ItemOperationType.Rename:
                    this.itemDisplayName = this.selectedElement.DisplayName;
                    break;
                case ItemOperationType.Duplicate:
                    if (!string.IsNullOrEmpty(selectedElement.DisplayName))
                    {
                        this.itemDisplayName = "Copy_" + this.selectedElement.DisplayName;
                    }
                    break;
            }

            this.SaveCommand = new DelegateCommand(this.Save);

            this.CancelCommand = new DelegateCommand(this.FireClose);
        }

        #endregion

        #region Properties

        public PrintTreeNode SelectedElement
        {
            get
            {
                return this.selectedElement;
            }

            set
            {
                selectedElement = value;
                this.OnNotifyPropertyChanged("SelectedElement");
            }
        }

        public string ButtonSaveContent
        {
            get
            {
                // Falls back to the English word when the key is absent.
                return !localization.ContainsKey("/Buttons/Save") ? "Save" : localization["/Buttons/Save"];
            }
        }

        public string ButtonCancelContent
        {
            get
            {
                return !localization.ContainsKey("/Buttons/Cancel") ? "Cancel" : localization["/Buttons/Cancel"];
            }
        }

        public string LabelName
        {
            get
            {
                switch (itemOperationType)
                {
                    case ItemOperationType.Create:
                        // A media manager create under a folder uses the folder-specific label
                        // when it exists.
                        if (appType == PrintApplicationType.MediaManager && selectedElement.NodeType == TreeNodeType.Folder &&
                            localization.ContainsKey("/Dialogs/Create Folder/Name"))
                        {
                            return localization["/Dialogs/Create Folder/Name"];
                        }

                        return !localization.ContainsKey("/Dialogs/Create/Name") ? string.Empty : localization["/Dialogs/Create/Name"];
                    case ItemOperationType.Duplicate:
                        return !localization.ContainsKey("/Dialogs/Duplicate/Name") ? 
                            string.Empty : 
                            localization["/Dialogs/Duplicate/Name"];
                    case ItemOperationType.Rename:
                        // Folders get the rename-folder label regardless of application type.
                        if (selectedElement.NodeType == TreeNodeType.Folder)
                        {
                            return localization["/Dialogs/Rename Folder/Name"];
                        }

                        return appType == PrintApplicationType.MediaManager ? localization["/Dialogs/Rename File/Name"] : localization["/Dialogs/Rename/Name"];
                    default:
                        return appType == PrintApplicationType.MediaManager ? localization["/Dialogs/Rename File/Name"] : localization["/Dialogs/Rename/Name"];
                }
            }
        }

        public string LabelDisplayName
        {
            get
            {
                // Only the two known application types get a label; any other gets an empty
                // string.
                switch (appType)
                {
                    case PrintApplicationType.MediaManager:
                        return !localization.ContainsKey("/Dialogs/Rename File/Display Name") ? "Display Name" : localization["/Dialogs/Rename File/Display Name"];
                    case PrintApplicationType.PrintExplorer:
                        return !localization.ContainsKey("/Dialogs/Rename/Display Name") ? "Display Name" : localization["/Dialogs/Rename/Display Name"];
                    default:
                        return string.Empty;
                }
            }
        }

        public Visibility ValidatorVisibility
        {
            get
            {
                return this.validatorVisibility;
            }

            set
            {
                this.validatorVisibility = value;
                this.OnNotifyPropertyChanged("ValidatorVisibility");
            }
        }

        public string ItemName
        {
            get
            {
                // A non-empty value is returned as stored. An empty one is reseeded from the node
                // on each read, so clearing the name during a rename brings back the original
                // name. For Create it stays empty.
                if (!string.IsNullOrEmpty(this.itemName))
                {
                    return this.itemName;
                }
                switch (itemOperationType)
                {
                    case ItemOperationType.Rename:
                        this.itemName = selectedElement.Name;
                        break;
                    case ItemOperationType.Duplicate:
                        this.itemName = "Copy_" + selectedElement.Name;
                        break;
                }

                return this.itemName;
            }

            set
            {
                // Updates the inline validator on every assignment, before the value is stored; no
                // change notification is raised for ItemName itself.
                this.ValidatorVisibility = !ItemValidation.IsValidName(value) ? Visibility.Visible : Visibility.Collapsed;

                this.itemName = value;
            }
        }

        public string ItemNameNotValid
        {
            get
            {
                // Indexed directly, so this key must exist in the dictionary.
                return this.localization["/Messages/Special Symbols Not Allowed"];
            }
        }

        public string ItemDisplayName
        {
            get
            {
                return this.itemDisplayName;
            }

            set
            {
                this.itemDisplayName = value;
            }
        }

        public DelegateCommand SaveCommand { get; set; }

        public DelegateCommand CancelCommand { get; set; }

        #endregion

        #region Methods

        protected virtual void FireClose()
        {
            // Also used by Save, so the dialog closes before the service call starts.
            if (this.OnClosing != null)
            {
                this.OnClosing();
            }
        }

        private void Save()
        {
            // Validation sees the trimmed text, e.g. "  Report " is checked and stored as
            // "Report".
            if (!this.IsValid(this.ItemName.Trim()))
            {
                return;
            }
            // Goes through the setter, so the validator state matches the stored trimmed name.
            this.ItemName = this.ItemName.Trim();

            this.FireClose();

            // Stays false when no branch starts a service call, so no refresh popup is opened.
            bool saveDone = false;

            switch (itemOperationType)
            {
                case ItemOperationType.Create:
                    if (appType == PrintApplicationType.MediaManager)
                    {
                        saveDone = true;
                        ServiceHelper.MediaService.CreateFolderAsync(
                        this.selectedElement.ID,
                        this.ItemName,
                        this.ItemDisplayName,
                        GlobalVariables.ContentLanguage,
                        string.Empty,
                        this.currentUser.UserName,
                        this.currentUser.UserId);
                    }
                    else if (appType == PrintApplicationType.PrintExplorer)
                    {
                        if (!this.createFolder)
                        {
                            TreeNodeType itemType;

                            // Each node type creates the next level down: Folder, Project,
                            // ProjectDocuments, Document, Pages, Page, PageData, Cell. A Cell or
                            // any other type has no child, so the method returns after the dialog
                            // has already closed and without a refresh.
                            switch (selectedElement.NodeType)
                            {
                                case TreeNodeType.Folder:
                                    itemType = TreeNodeType.Project;
                                    break;
                                case TreeNodeType.Project:
                                    itemType = TreeNodeType.ProjectDocuments;
                                    break;
                                case TreeNodeType.ProjectDocuments:
                                    itemType = TreeNodeType.Document;
                                    break;
                                case TreeNodeType.Document:
                                    itemType = TreeNodeType.Pages;
                                    break;
                                case TreeNodeType.Pages:
                                    itemType = TreeNodeType.Page;
                                    break;
                                case TreeNodeType.Page:
                                    itemType = TreeNodeType.PageData;
                                    break;
                                case TreeNodeType.PageData:
                                    itemType = TreeNodeType.Cell;
                                    break;
                                case TreeNodeType.Cell:
                                    return;
                                default:
                                    return;
                            }

                            saveDone = true;
                            ServiceHelper.PrintService.CreateItemAsync(
                                this.selectedElement.ID,
                            itemType,
                                this.ItemName,
                                this.ItemDisplayName,
                                this.currentUser.UserName,
                                GlobalVariables.ContentLanguage,
                                this.currentUser.UserId);
                        }
                        else
                        {
                            saveDone = true;
                            ServiceHelper.PrintService.CreateFolderAsync(
                                this.selectedElement.ID,
                                this.ItemName,
                                this.ItemDisplayName,
                                GlobalVariables.ContentLanguage,
                                this.currentUser.UserName,
                                this.currentUser.UserId);
                        }
                    }

                    break;
                case ItemOperationType.Rename:
                    if (appType == PrintApplicationType.MediaManager)
                    {
                        saveDone = true;
                        // Only the start of the asynchronous call happens here; its completion is
                        // not observed in this class.
                        ServiceHelper.MediaService.RenameItemAsync(
                        this.selectedElement.ID, this.ItemName, this.ItemDisplayName, GlobalVariables.ContentLanguage, this.currentUser.UserName, this.currentUser.UserId);
                    }
                    else if (appType == PrintApplicationType.PrintExplorer)
                    {
                        saveDone = true;
                        ServiceHelper.PrintService.RenameItemAsync(
                        this.selectedElement.ID,
                        this.ItemName,
                        this.ItemDisplayName,
                        GlobalVariables.ContentLanguage,
                        this.currentUser.UserName,
                        this.currentUser.UserId);
                    }

                    break;
                case ItemOperationType.Duplicate:
                    if (appType == PrintApplicationType.MediaManager)
                    {
                        saveDone = true;
                        // The media copy goes into the selected node's parent and passes no
                        // display name.
                        ServiceHelper.MediaService.CopyImageToAsync(
                            this.selectedElement.ID,
                            this.selectedElement.ParentID,
                            this.ItemName,
                            this.currentUser.UserName,
                            this.currentUser.UserId,
                            GlobalVariables.ContentLanguage);
                    }
                    else if (appType == PrintApplicationType.PrintExplorer)
                    {
                        saveDone = true;
                        // The print duplicate receives the display name, which the constructor
                        // prefixed with "Copy_".
                        ServiceHelper.PrintService.DuplicateItemAsync(
                            this.selectedElement.ID,
                            this.ItemName,
                            this.ItemDisplayName,
                            this.currentUser.UserName,
                            this.currentUser.UserId,
                            GlobalVariables.ContentLanguage);
                    }

                    break;
            }

            if (saveDone)
            {
                // Any open refresh popup is closed before a new one is opened over the master
                // parent.
                PopupManager.CloseRefresh();
                PopupManager.InitiateRefresh(this.masterParent, this.localization["/Dialogs/Refresh/Title"]);
            }
        }

        private bool IsValid(string name)
        {
            // An empty name gets the info message; the special-symbol check runs only on non-empty
            // names.
            if (string.IsNullOrEmpty(name))
            {
                MessageBoxControl.Show(localization["/Captions/Warning"], localization["/Messages/Enter Name"], parentControl, MessageBoxType.Info, appType);
                return false;
            }

            if (!ItemValidation.IsValidName(name))
            {
                MessageBoxControl.Show(localization["/Captions/Error"], localization["/Messages/Special Symbols Not Allowed"], parentControl, MessageBoxType.Error, appType);
                return false;
            }

            return true;
        }

        #endregion
    }
}
