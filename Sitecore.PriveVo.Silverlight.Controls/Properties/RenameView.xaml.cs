/*
 * Hosts a dialog for entering a name and display name when an item in a print tree is renamed or a
 * folder is created. The constructor runs MEF composition, stores the operation context and
 * applies skin styles. The view model is built only once the view has loaded, so ParentControl and
 * the localization table are read at that point. The view model's OnClosing is routed back through
 * Close, and Enter triggers its SaveCommand.
 */
namespace Sitecore.PriveVo.Silverlight.Controls
{
	using System.Collections.Generic;
	using System.ComponentModel.Composition;
	using System.ServiceModel;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Ink;
	using System.Windows.Media.Animation;

	using Sitecore.PriveVo.Models.Common;
	using Sitecore.PriveVo.Models.Enums;
	using Sitecore.PriveVo.Models.Interfaces;
	using Sitecore.PriveVo.Models.UI;
	using Sitecore.PriveVo.Silverlight.Controls.Common;
	using Sitecore.PriveVo.SkinManagement;

  public partial class RenameView : UserControl, ILocalizable, IDialogControl, IPartImportsSatisfiedNotification
  {
        #region Fields

        private readonly PrintTreeNode selectedElement;

        private readonly ItemOperationType itemOperationType;

        private readonly PrintApplicationType appType;

        private readonly UserControl masterParent;

        private readonly PrintUser currentUser;

        private readonly bool createFolder;

        private RenameViewModel viewModel;

        public event CloseHandler OnClosing;

    #endregion

    #region Constructors and Destructors

		/// <summary>
		/// The arguments are only stored here and forwarded to the view model on Loaded.
		/// </summary>
		public RenameView(PrintTreeNode selectedElement, ItemOperationType itemOperationType, UserControl masterParent, PrintUser currentUser, PrintApplicationType appType, bool createFolder)
    {
      this.InitializeComponent();
			CompositionInitializer.SatisfyImports(this);
      txtName.Focus();
      this.appType = appType;
      this.selectedElement = selectedElement;
      this.itemOperationType = itemOperationType;
      this.currentUser = currentUser;
      this.masterParent = masterParent;
      this.createFolder = createFolder;
      // Construction of the view model is deferred to Loaded, so ParentControl must be set by
      // then.
      this.Loaded += this.RenameViewLoaded;
      this.SetStyles();
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Returns the root visual's table for appType, or null when none is registered.
    /// </summary>
    public Dictionary<string, string> Localization
    {
      get
      {
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(this.appType))
        {
          return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[this.appType];
        }

        return null;
      }
    }

    public UserControl ParentControl { get; set; }

    /// <summary>
    /// Each assignment subscribes another OnClosing handler without removing the previous one, and
    /// assigning null throws NullReferenceException.
    /// </summary>
    public RenameViewModel ViewModel
    {
      get
      {
        return this.viewModel;
      }

      set
      {
        this.viewModel = value;
        this.viewModel.OnClosing += this.ViewModel_OnClosing;
      }
    }

    #endregion

    #region Public Methods

    public void Close()
    {
      if (this.OnClosing != null)
      {
        this.OnClosing();
      }
    }

    /// <summary>
    /// Before Loaded has created the view model, this throws NullReferenceException.
    /// </summary>
    public void OnEnter()
    {
      this.viewModel.SaveCommand.Execute();
    }

    #endregion

    public void OnImportsSatisfied()
    {
    }

      #region Methods

      /// <summary>
      /// Passes ParentControl and Localization as they stand when the view loads, then makes the
      /// view model the binding source.
      /// </summary>
      private void RenameViewLoaded(object sender, RoutedEventArgs e)
      {
          txtName.Focus();
          this.ViewModel = new RenameViewModel(this.selectedElement, this.appType, this.itemOperationType, this.ParentControl, this.masterParent, this.currentUser, Localization, this.createFolder);
          this.DataContext = ViewModel;

          // Unsubscribing keeps a second Loaded event from replacing the view model and adding a
          // duplicate OnClosing subscription.
          this.Loaded -= this.RenameViewLoaded;
      }

    private void ViewModel_OnClosing()
    {
      this.Close();
    }

      #endregion

      /// <summary>
      /// Silverlight's TextBox normally updates its bound source on focus loss. Pushing the value
      /// on every keystroke keeps the view model current, so saving with Enter while the box has
      /// focus sees the typed text.
      /// </summary>
      private void TxtNameTextChanged(object sender, TextChangedEventArgs e)
      {
          TextBox tb = sender as TextBox;
          if (tb != null)
          {
              BindingExpression exp = tb.GetBindingExpression(TextBox.TextProperty);
              if (exp != null)
              {
                  exp.UpdateSource();
              }
          }
      }

    /// <summary>
    /// Entries missing from the skin leave null styles, because the results are cast with "as".
    /// </summary>
    private void SetStyles()
    {
      this.lblName.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      this.lblDisplayName.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      this.txtName.Style = SkinManager.UserSkin["TextBoxStyle"] as Style;
      this.txtDisplayName.Style = SkinManager.UserSkin["TextBoxStyle"] as Style;
      this.btnSave.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      this.btnCancel.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
    }
  }
}
