using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
	public partial class DownloadControl : UserControl, IDialogControl, ILocalizable
	{
		/// <summary>
		/// Set on the first Close, so OnClosing is raised at most once even when the link, Cancel
		/// and Enter all close the dialog.
		/// </summary>
		private bool closed;

		/// <summary>
		/// Initializes a new instance of the <see cref="DownloadControl" /> class.
		/// </summary>
		/// <param name="downloadLink">The download link.</param>
		/// <param name="txtLink">The TXT link.</param>
		/// <param name="appType">Type of the app.</param>
		public DownloadControl(string downloadLink, string txtLink, PrintApplicationType appType)
		{
			InitializeComponent();
			this.SetStyles();

			// AppType must be set before InitLanguage, because Localization looks its strings up
			// by AppType.
			AppType = appType;
			InitLanguage();

			// The Uri constructor throws for a null or relative link, so downloadLink must be an
			// absolute URI.
			this.hplLink.NavigateUri = new Uri(downloadLink);
			this.hplLink.Content = txtLink;

			// The hyperlink navigates by itself from NavigateUri; this handler only closes the
			// dialog.
			this.hplLink.Click += this.HplLinkClick;
		}

        /// <summary>
        /// Occurs when [on closing].
        /// </summary>
        public event CloseHandler OnClosing;

		/// <summary>
		/// Gets or sets the type of the app.
		/// </summary>
		/// <value>The type of the app.</value>
		public PrintApplicationType AppType { get; set; }

        /// <summary>
        /// Gets the localization.
        /// </summary>
        /// <value>The localization.</value>
        public Dictionary<string, string> Localization
        {
            get
            {
                // The root visual must implement ILocalizableRoot, or this cast throws.
                var root = (ILocalizableRoot)Application.Current.RootVisual;

                if (root.Localizations.ContainsKey(AppType))
                {
                    return root.Localizations[AppType];
                }

                return null;
            }
        }

		public UserControl ParentControl { get; set; }

		/// <summary>
		/// Closes this instance.
		/// </summary>
		public void Close()
		{
            if (this.closed)
            {
                return;
            }

		    this.closed = true;
		    if (this.OnClosing != null)
		    {
		        this.OnClosing();
		    }
		}

		/// <summary>
		/// Called on enter
		/// </summary>
		public void OnEnter()
		{
			// Enter closes the dialog without opening the link.
			Close();
		}

		/// <summary>
		/// Initializes the Language.
		/// </summary>
		private void InitLanguage()
		{
			this.txtDownload.Text = this.Localization["/Dialogs/Download/Click Link"];
			this.btnCancel.Content = this.Localization["/Buttons/Cancel"];
		}

		/// <summary>
		/// Handles the Click event of the HplLink control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
		private void HplLinkClick(object sender, RoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Handles the Click event of the ButtonCancel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
		private void ButtonCancelClick(object sender, RoutedEventArgs e)
		{
            Close();
		}

		private void SetStyles()
		{
			this.txtDownload.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
			this.btnCancel.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
		}
	}
}
