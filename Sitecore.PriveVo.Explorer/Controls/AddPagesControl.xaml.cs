/*
 * A dialog that collects how many pages of which page type to add under a tree node, and where
 * among that node's existing children to place them. The constructor localizes and styles the
 * controls, fills the type list from the shared page types, and shows the position and sibling
 * pickers only when the node already has children. Saving, either by button or by Enter through
 * OnEnter, validates the input, raises OnClosing and then passes the node, type, anchor sibling ID
 * and count to Save subscribers.
 */
namespace Sitecore.PriveVo.Explorer.Controls
{
    #region using directives

    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices.Automation;
    using System.Windows;
    using System.Windows.Controls;

    using Sitecore.PriveVo.Models.Enums;
    using Sitecore.PriveVo.Models.Interfaces;
    using Sitecore.PriveVo.Models.Projects;
    using Sitecore.PriveVo.Models.UI;
    using Sitecore.PriveVo.Silverlight.Controls.Common;

    #endregion

    public partial class AddPagesControl : ILocalizable, IDialogControl
    {
        #region Private variables

        /// <summary>
        /// The node the new pages go under. Its ChildNodes are the siblings offered in the position
        /// picker.
        /// </summary>
        private PrintTreeNode selectedElement;

        #endregion

        #region Public delegates

        /// <summary>
        /// afterItem is Guid.Empty when the pages go first or when the node has no children.
        /// Otherwise it is the ID of the child the new pages follow.
        /// </summary>
        public delegate void OnSave(PrintTreeNode selectedElement, PrintPageType pageType, Guid afterItem, int count);

        #endregion

        #region Public events

        public event OnSave Save;

        public event CloseHandler OnClosing;

        #endregion

        public AddPagesControl(PrintTreeNode selectedElement)
        {
            this.InitializeComponent();

            Loaded += this.AddPagesControlLoaded;

            this.InitLanguage();
            this.SetStyles();

            this.selectedElement = selectedElement;
            if (Classes.GlobalValues.PageTypes != null && Classes.GlobalValues.PageTypes.Count > 0)
            {
                this.cbType.ItemsSource = Classes.GlobalValues.PageTypes;
                this.cbType.SelectedIndex = 0;
            }

            // With no children there is nothing to position against, so the pickers keep their
            // markup visibility and cbSiblings stays empty, which later skips the position logic
            // in BtnSaveClick.
            if (selectedElement.ChildNodes.Count > 0)
            {
                this.stkSiblings.Visibility = Visibility.Visible;
                this.cbPosition.Visibility = Visibility.Visible;
                this.cbSiblings.Visibility = Visibility.Visible;
                this.cbSiblings.ItemsSource = selectedElement.ChildNodes;
                this.cbSiblings.SelectedIndex = 0;
            }

            this.txtCount.Text = "1";
        }

        #region Properties

        /// <summary>
        ///   Gets Localization.
        /// </summary>
        public Dictionary<string, string> Localization
        {
            get
            {
                // Returns null when the root visual has no PrintExplorer entry, so the indexers in
                // InitLanguage depend on that entry being loaded before construction.
                return ((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.PrintExplorer) ? ((ILocalizableRoot)Application.Current.RootVisual).Localizations[PrintApplicationType.PrintExplorer] : null;
            }
        }

        public UserControl ParentControl { get; set; }

        #endregion

        #region Public methods

        public void Close()
        {
            if (this.OnClosing != null)
            {
                this.OnClosing();
            }
        }

        #region IDialogControl Members

        public void OnEnter()
        {
            // BtnSaveClick ignores its arguments, so passing nulls runs the same validation and
            // save path as the button.
            this.BtnSaveClick(null, null);
        }

        #endregion

        #endregion

        #region Main events

        /// <summary>
        /// Puts focus to textbox.
        /// </summary>
        /// <param name="sender">
        /// Event sender.
        /// </param>
        /// <param name="e">
        /// Event argument.
        /// </param>
        private void AddPagesControlLoaded(object sender, RoutedEventArgs e)
        {
            this.txtCount.Focus();
            // Places the caret after the preset "1". The handler then detaches itself so this
            // happens only on the first Loaded.
            this.txtCount.SelectionStart = this.txtCount.Text.Length;
            this.Loaded -= this.AddPagesControlLoaded;
        }

        #endregion

        #region Private methods

        private void SetStyles()
        {
            this.lblType.Style = SkinManagement.SkinManager.UserSkin["TextBlockStyle"] as Style;
            this.lblCount.Style = SkinManagement.SkinManager.UserSkin["TextBlockStyle"] as Style;
            this.cbType.Style = SkinManagement.SkinManager.UserSkin["ComboBoxStyle"] as Style;
            this.cbPosition.Style = SkinManagement.SkinManager.UserSkin["ComboBoxStyle"] as Style;
            this.cbSiblings.Style = SkinManagement.SkinManager.UserSkin["ComboBoxStyle"] as Style;
            this.txtCount.Style = SkinManagement.SkinManager.UserSkin["TextBoxStyle"] as Style;
            this.btnSave.Style = SkinManagement.SkinManager.UserSkin["ButtonStyle"] as Style;
            this.btnCancel.Style = SkinManagement.SkinManager.UserSkin["ButtonStyle"] as Style;
        }

        private void InitLanguage()
        {
            this.btnCancel.Content = this.Localization["/Buttons/Cancel"];
            this.btnSave.Content = this.Localization["/Buttons/Save"];
            this.lblType.Text = this.Localization["/Dialogs/Create/Select Page Type"];
            this.lblCount.Text = this.Localization["/Dialogs/Create/Page Options/Count"];

            // The keys match the cbPosition.SelectedIndex values 0 to 3 that BtnSaveClick switches
            // on, so the entry order here must stay in step with that switch.
            var comboBoxItems = new Dictionary<int, string>
            { 
                { 0, this.Localization["/Dialogs/Create/Page Options/In Front"] }, 
                { 1, this.Localization["/Dialogs/Create/Page Options/At Rear"] }, 
                { 2, this.Localization["/Dialogs/Create/Page Options/Before"] }, 
                { 3, this.Localization["/Dialogs/Create/Page Options/After"] } 
            };
            this.cbPosition.ItemsSource = comboBoxItems;
            this.cbPosition.SelectedIndex = 0;
        }

        private void BtnSaveClick(object sender, RoutedEventArgs e)
        {
            if (!this.IsValid())
            {
                return;
            }

            // The dialog closes before Save is raised, so Save subscribers run after the OnClosing
            // notification.
            this.Close();

            int count;
            // IsValid has already confirmed that the text parses to an integer of at least 1, so
            // the result is not checked again here.
            int.TryParse(this.txtCount.Text, out count);

            Guid afterItem = Guid.Empty;

            if (this.cbSiblings.Items.Count > 0)
            {
                switch (this.cbPosition.SelectedIndex)
                {
                    // In Front: afterItem stays Guid.Empty.
                    case 0:
                        break;
                    case 1:
                        // At Rear: anchors on the last child.
                        afterItem = this.selectedElement.ChildNodes[this.selectedElement.ChildNodes.Count - 1].ID;
                        break;
                    case 2:
                        // Before: anchors on the sibling just ahead of the selected one. For
                        // children A, B, C with B selected that is A, while selecting A leaves
                        // Guid.Empty, the same result as In Front.
                        if (this.cbSiblings.SelectedIndex > 0)
                        {
                            afterItem = ((PrintTreeNode)this.cbSiblings.Items[this.cbSiblings.SelectedIndex - 1]).ID;
                        }

                        break;
                    case 3:
                        // After: anchors on the selected sibling itself.
                        afterItem = ((PrintTreeNode)this.cbSiblings.SelectedItem).ID;
                        break;
                }
            }

            if (this.Save != null)
            {
                this.Save(this.selectedElement, (PrintPageType)this.cbType.SelectedItem, afterItem, count);
            }
        }

        private bool IsValid()
        {
            // Rejects a missing page type or a blank count. After that, "0", "-2" and "abc" also
            // fail, while "3" passes.
            if (this.cbType.SelectedItem == null || String.IsNullOrEmpty(this.txtCount.Text))
            {
                return false;
            }

            int count;
            bool isInt = int.TryParse(this.txtCount.Text, out count);

            return isInt && count >= 1;
        }

        private void BtnCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}
