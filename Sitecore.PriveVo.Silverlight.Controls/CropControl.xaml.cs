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
	public partial class CropControl : UserControl, ILocalizable, IDialogControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CropControl" /> class.
		/// </summary>
		public CropControl(PrintApplicationType appType, int width, int height)
		{
			this.InitializeComponent();

            // Focus is set in Loaded, once the text box is part of the visual tree.
            this.Loaded += new RoutedEventHandler(this.CropControlLoaded);

            this.AppType = appType;

			this.txtWidth.Text = width.ToString();
			this.txtHeight.Text = height.ToString();
            // AppType must be set before this call, because Localization looks its strings up by
            // AppType.
            this.InitLanguage();

			this.SetStyles();
		}

        /// <summary>
        /// Handles saving of the entered size.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public delegate void OnSave(int width, int height);

        /// <summary>
        /// Occurs when [on closing].
        /// </summary>
        public event CloseHandler OnClosing;

		/// <summary>
		/// Gets or sets the type of the app.
		/// </summary>
		/// <value>The type of the app.</value>
		public PrintApplicationType AppType { get; set; }

		public UserControl ParentControl { get; set; }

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

                // This is null when the root has no strings for AppType.
                return null;
            }
        }

        /// <summary>
        /// Occurs when [on save].
        /// </summary>
        public event OnSave Save;

		/// <summary>
		/// Closes this instance.
		/// </summary>
		public void Close()
		{
			if (this.OnClosing != null)
			{
				this.OnClosing();
			}
		}

        /// <summary>
        /// Called on Enter
        /// </summary>
        public void OnEnter()
        {
            // Enter goes through the same validation and save path as the OK button. Sender and
            // args are not read.
            this.BtnSaveClick(null, null);
        }

        /// <summary>
        /// Handles the Loaded event of the CropControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void CropControlLoaded(object sender, RoutedEventArgs e)
        {
            this.txtWidth.Focus();
            // The caret goes to the end of the prefilled width.
            this.txtWidth.SelectionStart = this.txtWidth.Text.Length;
            // The handler removes itself, so focus and caret placement happen only on the first
            // Loaded.
            this.Loaded -= new RoutedEventHandler(this.CropControlLoaded);
        }

		/// <summary>
		/// Initializes the Language.
		/// </summary>
		private void InitLanguage()
		{
			this.btnCancel.Content = this.Localization["/Buttons/Close"];
            this.btnSave.Content = this.Localization["/Buttons/OK"];
            this.lblHeight.Text = this.Localization["/User Interface/Image Editor/Crop/Height"];
            this.lblWidth.Text = this.Localization["/User Interface/Image Editor/Crop/Width"];
		}

		/// <summary>
		/// Height is checked before width. The check stops at the first problem, so only one
		/// warning is shown at a time.
		/// </summary>
		private bool IsValid()
		{
			if (string.IsNullOrEmpty(this.txtHeight.Text))
			{
				MessageBoxControl.Show(
					this.Localization["/User Interface/Image Editor/Crop/Enter Height"],
					this.Localization["/User Interface/Image Editor/Crop/Enter Height Message"], 
					this.ParentControl, 
                    MessageBoxType.Warning,
					AppType);
				return false;
			}

			if (string.IsNullOrEmpty(this.txtWidth.Text))
			{
				MessageBoxControl.Show(
					this.Localization["/User Interface/Image Editor/Crop/Enter Width"],
					this.Localization["/User Interface/Image Editor/Crop/Enter Width Message"], 
					this.ParentControl, 
                    MessageBoxType.Warning,
					AppType);
				return false;
			}

			int tmp; // Number check 
			// Text that is not an integer, or is out of int range, fails the parse. Zero and
			// negative sizes are rejected as well.
			if (!int.TryParse(this.txtHeight.Text, out tmp) || tmp <= 0)
			{
				MessageBoxControl.Show(
					this.Localization["/User Interface/Image Editor/Crop/Enter Height"],
					this.Localization["/User Interface/Image Editor/Crop/Enter Valid Height"], 
					this.ParentControl, 
                    MessageBoxType.Warning,
					AppType);
				return false;
			}

			if (!int.TryParse(this.txtWidth.Text, out tmp) || tmp <= 0)
			{
				MessageBoxControl.Show(
					this.Localization["/User Interface/Image Editor/Crop/Enter Width"],
					this.Localization["/User Interface/Image Editor/Crop/Enter Valid Width"], 
					this.ParentControl, 
                    MessageBoxType.Warning,
					AppType);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Handles the Click event of the ButtonOk control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
		private void BtnSaveClick(object sender, RoutedEventArgs e)
		{
            // Valid check
            if (!this.IsValid())
            {
                return;
            }

            // Close and save
           this.Close();

            // Close above has already raised OnClosing by the time Save is raised.
            int height, width;
            // The parse results are not checked because IsValid has just proved both are positive
            // integers.
            int.TryParse(this.txtHeight.Text, out height);
            int.TryParse(this.txtWidth.Text, out width);

            if (this.Save != null)
			{
                // Save takes width first and height second, the reverse of the parse order above.
                this.Save(width, height);
			}
		}

		/// <summary>
		/// Handles the Click event of the ButtonCancel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
		private void BtnCancelClick(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void SetStyles()
		{
			// Styles come from the user's skin. `as` yields null when an entry is not a Style.
			this.lblWidth.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
			this.lblHeight.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
			this.txtWidth.Style = SkinManager.UserSkin["TextBoxStyle"] as Style;
			this.txtHeight.Style = SkinManager.UserSkin["TextBoxStyle"] as Style;
			this.btnSave.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
			this.btnCancel.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
		}
	}
}
