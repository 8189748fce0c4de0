/*
 * A dialog that lets the user pick high or low resolution and reports the choice through the
 * ResolutionSelected event. The constructor stores the application type and builds the XAML tree.
 * It then fills the button and label texts from the root visual's localization table for that
 * type, and applies skin styles. OK and Enter both close the dialog first and then raise
 * ResolutionSelected. Cancel only closes it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
    public partial class ChooseResolutionControl : UserControl, IDialogControl, ILocalizable
    {
        public delegate void OnResolutionSelected(bool useHighRes);

        public ChooseResolutionControl(PrintApplicationType appType)
        {
            // AppType has to be set before InitLanguage runs, because Localization picks its
            // dictionary by this key.
            AppType = appType;

            // InitLanguage and SetStyles set properties on named XAML elements, so they must run
            // after InitializeComponent creates them.
            InitializeComponent();

            InitLanguage();
            SetStyles();
        }

        public event OnResolutionSelected ResolutionSelected;

        public event CloseHandler OnClosing;

        /// <summary>
        ///     Can be any type of control. But it has to be a user control. This is needed for scaling the control.
        /// </summary>
        public UserControl ParentControl { get; set; }
        private PrintApplicationType AppType { get; set; }

        /// <summary>
        ///     Gets the localization information dictionary.
        /// </summary>
        public Dictionary<string, string> Localization
        {
            get
            {
                // Returns null when the root's Localizations has no entry for AppType. The root
                // visual is assumed to implement ILocalizableRoot.
                return ((ILocalizableRoot) Application.Current.RootVisual).Localizations.ContainsKey(AppType) ? ((ILocalizableRoot) Application.Current.RootVisual).Localizations[AppType] : null;
            }
        }

        public void Close()
        {
            if (OnClosing != null)
                OnClosing();
        }

        public void OnEnter()
        {
            // Enter acts like the OK button. The null sender and args are harmless because
            // BtnOkClick does not read them.
            BtnOkClick(null, null);
        }

        /// <summary>
        ///     Set Localization.
        /// </summary>
        private void InitLanguage()
        {
            btnNo.Content = Localization["/Buttons/Cancel"];
            btnOK.Content = Localization["/Buttons/OK"];
            tbHighRes.Text = Localization["/Dialogs/Choose Resolution/High Resolution"];
            tbLowRes.Text = Localization["/Dialogs/Choose Resolution/Low Resolution"];
        }

        private void BtnNoClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BtnOkClick(object sender, RoutedEventArgs e)
        {
            Close();

            // Listeners get true only when the high-resolution radio button is checked. A null
            // IsChecked counts as false, so it reports low resolution.
            if (ResolutionSelected != null)
                ResolutionSelected(rbHighRes.IsChecked.HasValue && rbHighRes.IsChecked.Value);
        }

        private void SetStyles()
        {
            // Both style lookups use "as", so a skin entry that is not a Style leaves the
            // element's style null.
            tbLowRes.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
            tbHighRes.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
            btnOK.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
            btnNo.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
        }
    }
}
