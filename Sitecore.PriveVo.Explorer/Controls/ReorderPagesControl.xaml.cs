/*
 * A dialog that asks for a start number for renumbering the pages under a tree node. Construction
 * localizes and styles the controls and presets the number to 1. Saving, either by button or by
 * Enter through OnEnter, checks that the text is a whole number of at least 1, raises OnClosing
 * and then passes the node and number to Save subscribers.
 */
namespace Sitecore.PriveVo.Explorer.Controls
{
    #region using directives

    using System.Collections.Generic;
    using System.Runtime.InteropServices.Automation;
    using System.Windows;
    using System.Windows.Controls;

    using Sitecore.PriveVo.Models.Enums;
    using Sitecore.PriveVo.Models.Interfaces;
    using Sitecore.PriveVo.Models.UI;
    using Sitecore.PriveVo.Silverlight.Controls.Common;

    #endregion

    public partial class ReorderPagesControl : ILocalizable, IDialogControl
    {
        #region Private variables

        private PrintTreeNode selectedElement;

        #endregion

        #region Public delegates

        /// <summary>
        /// The count parameter carries the start number typed by the user, shown under the "Start
        /// Number" label.
        /// </summary>
        public delegate void OnSave(PrintTreeNode selectedElement, int count);

        #endregion

        #region Public events

        public event OnSave Save;

        public event CloseHandler OnClosing;

        #endregion

        public ReorderPagesControl(PrintTreeNode selectedElement)
        {
            this.InitializeComponent();

            Loaded += this.ReorderPagesControlLoaded;

            this.InitLanguage();
            this.SetStyles();

            this.selectedElement = selectedElement;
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
                // Returns null when the root visual holds no PrintExplorer localization, so
                // InitLanguage relies on that entry being loaded first.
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
            // BtnSaveClick does not use its arguments, so Enter follows the same validation and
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
        private void ReorderPagesControlLoaded(object sender, RoutedEventArgs e)
        {
            this.txtCount.Focus();
            // Places the caret after the preset "1". The handler then detaches itself so this
            // happens only on the first Loaded.
            this.txtCount.SelectionStart = this.txtCount.Text.Length;
            this.Loaded -= this.ReorderPagesControlLoaded;
        }

        #endregion

        #region Private methods

        private void SetStyles()
        {
            this.lblCount.Style = SkinManagement.SkinManager.UserSkin["TextBlockStyle"] as Style;
            this.txtCount.Style = SkinManagement.SkinManager.UserSkin["TextBoxStyle"] as Style;
            this.btnSave.Style = SkinManagement.SkinManager.UserSkin["ButtonStyle"] as Style;
            this.btnCancel.Style = SkinManagement.SkinManager.UserSkin["ButtonStyle"] as Style;
        }

        private void InitLanguage()
        {
            this.btnCancel.Content = this.Localization["/Buttons/Cancel"];
            this.btnSave.Content = this.Localization["/Buttons/Save"];
            this.lblCount.Text = this.Localization["/Dialogs/Renumber Pages/Start Number"];
        }

        private void BtnSaveClick(object sender, RoutedEventArgs e)
        {
            if (!this.IsValid())
            {
                return;
            }

            // Close runs before Save, so subscribers get the close notification first.
            this.Close();

            int count;
            int.TryParse(this.txtCount.Text, out count);

            if (this.Save != null)
            {
                this.Save(this.selectedElement, count);
            }
        }

        private bool IsValid()
        {
            int count;
            // int.TryParse fails on empty or non-numeric text, so no separate blank check is
            // needed. "0" parses but is rejected by the lower bound, while "5" passes.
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
