/*
 * Shows a dialog in which the user picks one of the supplied print processing jobs for an item,
 * with a localized placeholder entry at the top of the list that cannot be confirmed. OK closes
 * the dialog and then passes the item's ID and the chosen job to Create. Cancel closes and then
 * raises Cancel, and Enter acts as OK. Close only raises OnClosing, so hiding the dialog is left
 * to whoever listens.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public partial class ChooseWorkflowControl : UserControl, IDialogControl, ILocalizable
  {
    #region Delegates
    public delegate void OnCreate(Guid itemID, PrintProcessingJob publishingWorkflow);
    public delegate void OnCancel();
    #endregion

    #region Fields

    private readonly Guid itemID;

    #endregion

    #region Events

    public event OnCreate Create;
    public event OnCancel Cancel;

    #endregion

    #region Properties

    public UserControl ParentControl { get; set; }
    /// <summary>
    /// Returns the string table for AppType from the root visual, or null when the root visual has
    /// none for that type.
    /// </summary>
    public Dictionary<string, string> Localization
    {
      get
      {
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(AppType))
          return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[AppType];
        return null;
      }
    }
    private PrintApplicationType AppType { get; set; }

    #endregion

    #region Constructors

    public ChooseWorkflowControl(Guid itemID, IEnumerable<PrintProcessingJob> publishingSettings, PrintApplicationType appType)
    {
      // Added before InitializeComponent so the resource already exists while the XAML is loaded.
      Resources.Add("SmallIconHeightWidth", SkinManager.UserSkin["SmallIconHeightWidth"]);
      InitializeComponent();
      this.itemID = itemID;
      // Must be set before InitLanguage, because Localization reads AppType to pick the string
      // table.
      AppType = appType;
      InitLanguage();
      SetStyles();
      if (publishingSettings != null)
      {
        // Copies the jobs so the placeholder can be inserted without touching the caller's
        // sequence; index 0 is the placeholder, so real jobs start at index 1.
        var stringPublishingSettings = new List<PrintProcessingJob>(publishingSettings);
        stringPublishingSettings.Insert(0, new PrintProcessingJob { Name = Localization["/Dialogs/Choose Workflow/Choose Workflow Default"] });
        this.publishingWorkflowsComboBox.ItemsSource = stringPublishingSettings;
        this.publishingWorkflowsComboBox.SelectedIndex = 0;
      }
    }

    #endregion

    #region Private method

    private void InitLanguage()
    {
      this.btnNo.Content = Localization["/Buttons/Cancel"];
      this.btnOk.Content = Localization["/Buttons/OK"];
    }

    #endregion

    #region ButtonsClick
    private void BtnNoClick(object sender, RoutedEventArgs e)
    {
      Close();
      if (Cancel != null)
        Cancel();
    }

    private void BtnOkClick(object sender, RoutedEventArgs e)
    {
      var pubType = this.publishingWorkflowsComboBox.SelectedItem as PrintProcessingJob;
      // Index 0 is the placeholder and -1 means nothing is selected, as when no jobs were passed;
      // neither counts as a choice.
      if (this.publishingWorkflowsComboBox.SelectedIndex > 0)
      {
        Close();
        Create(this.itemID, pubType);
      }
      else
      {
        // Only the placeholder case shows the validation text; with no selection at all the
        // message is cleared.
        this.txtWorkflowValidatorMessage.Text = this.publishingWorkflowsComboBox.SelectedIndex == 0
                                                  ? Localization["/Dialogs/Choose Workflow/Choose Workflow Validator Message"]
                                                  : string.Empty;
      }
    }
    #endregion

    public event CloseHandler OnClosing;
    public void Close()
    {
      if (OnClosing != null)
      {
        OnClosing();
      }
    }

    /// <summary>
    /// Treated like a click on OK, passing null sender and arguments, which BtnOkClick does not
    /// read.
    /// </summary>
    public void OnEnter()
    {
      this.BtnOkClick(null, null);
    }

    private void SetStyles()
    {
      publishingWorkflowsComboBox.Style = SkinManager.UserSkin["ComboBoxStyle"] as Style;
      btnOk.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      btnNo.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
    }
  }
}
