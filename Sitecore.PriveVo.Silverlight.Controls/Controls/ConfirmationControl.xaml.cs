/*
 * Shows a message with localized Yes, No and Cancel buttons as a dialog. The constructor fills in
 * button captions, the message text and skin styles, then hides buttons according to the
 * ConfirmationType. Each button click first calls Close, which raises OnClosing, and then raises
 * its matching Yes, No or Cancel event with the control itself as sender. OnEnter behaves like a
 * click on Yes.
 */
using System.Windows;
using System.Windows.Controls;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public partial class ConfirmationControl : UserControl, IDialogControl, ILocalizable
  {
    #region Events

    public event RoutedEventHandler Yes;

    public event RoutedEventHandler No;

    public event RoutedEventHandler Cancel;

    public event CloseHandler OnClosing;

    #endregion Events

    #region Constructors

    /// <summary>
    /// With no ConfirmationType given this uses YesCancel, so the No button is collapsed.
    /// </summary>
    public ConfirmationControl(string text, PrintApplicationType appType) : this(text, appType, ConfirmationType.YesCancel)
    {
    }

    public ConfirmationControl(string text, PrintApplicationType appType, ConfirmationType confirmationType)
    {
      // InitializeComponent has to run first because InitLanguage and SetStyles use the named
      // elements it creates.
      this.InitializeComponent();
      // AppType is set before InitLanguage because the Localization lookup uses it as its key.
      this.AppType = appType;
      this.InitLanguage();
      this.txtMessage.Text = text;
      this.SetStyles();
      // The Yes button is never hidden here. For example, YesNo shows No and collapses Cancel,
      // while YesNoCancel shows all three.
      this.btnNo.Visibility = confirmationType == ConfirmationType.YesNoCancel || confirmationType == ConfirmationType.YesNo ? Visibility.Visible : Visibility.Collapsed;
      this.btnCancel.Visibility = confirmationType == ConfirmationType.YesCancel || confirmationType == ConfirmationType.YesNoCancel ? Visibility.Visible : Visibility.Collapsed;
    }

    #endregion Constructors

    #region Properties

    public UserControl ParentControl { get; set; }

    public System.Collections.Generic.Dictionary<string, string> Localization
    {
      get
      {
        // Captions come from the application's root visual, cast to ILocalizableRoot. The getter
        // returns null when there is no entry for AppType.
        ILocalizableRoot root = (ILocalizableRoot)Application.Current.RootVisual;
        if (root.Localizations.ContainsKey(this.AppType))
        {
          return root.Localizations[this.AppType];
        }

        return null;
      }
    }

    public PrintApplicationType AppType { get; set; }

    #endregion Properties

    #region Methods

    public void Close()
    {
      if (this.OnClosing != null)
      {
        this.OnClosing();
      }
    }

    public void OnEnter()
    {
      // The null sender is replaced by this in BtnYesClick, so Yes handlers receive the control
      // and null event args.
      this.BtnYesClick(null, null);
    }

    protected virtual void OnYes(object sender, RoutedEventArgs args)
    {
      if (this.Yes != null)
      {
        this.Yes(sender, args);
      }
    }

    protected virtual void OnNo(object sender, RoutedEventArgs args)
    {
      if (this.No != null)
      {
        this.No(sender, args);
      }
    }

    protected virtual void OnCancel(object sender, RoutedEventArgs args)
    {
      if (this.Cancel != null)
      {
        this.Cancel(sender, args);
      }
    }

    private void InitLanguage()
    {
      // The Yes button shows the "/Buttons/OK" caption, not a "Yes" entry.
      this.btnYes.Content = this.Localization["/Buttons/OK"];
      this.btnNo.Content = this.Localization["/Buttons/No"];
      this.btnCancel.Content = this.Localization["/Buttons/Cancel"];
    }
    #endregion Methods

    #region Event Handlers

    private void BtnYesClick(object sender, RoutedEventArgs e)
    {
      // Close runs first, so OnClosing handlers fire before the Yes handlers.
      this.Close();
      this.OnYes(this, e);
    }

    private void BtnNoClick(object sender, RoutedEventArgs e)
    {
      this.Close();
      this.OnNo(this, e);
    }

    private void BtnCancelClick(object sender, RoutedEventArgs e)
    {
      this.Close();
      this.OnCancel(this, e);
    }

    #endregion Event Handlers

    private void SetStyles()
    {
      this.txtMessage.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      this.btnYes.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      this.btnNo.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      this.btnCancel.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
    }
  }
}
