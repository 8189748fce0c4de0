/*
 * Displays a styled message popup with a single confirmation button, an optional status icon and
 * localized button text. The static Show overloads build the control, optionally attach a caller
 * callback to CloseEvent, and hand it to PopupManager.OpenPopup with the owner and title. The
 * constructor applies skin styles, picks the icon and layout for the message type, and then
 * localizes the button. Close is reached from the button click or from OnEnter, and it raises
 * OnClosing before CloseEvent.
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
  public partial class MessageBoxControl : UserControl, IDialogControl, ILocalizable
  {
    /// <summary>
    /// Signature of the callback that Show attaches to CloseEvent; it takes no arguments, so the
    /// caller learns only that the box was dismissed.
    /// </summary>
    public delegate void OnClose();

    public event OnClose CloseEvent;

    public event CloseHandler OnClosing;

    public UserControl ParentControl { get; set; }

    /// <summary>
    /// Looks up the root visual's localization table for AppType and returns null when that type
    /// has no entry, so callers must check for null. The cast throws InvalidCastException if the
    /// root visual does not implement ILocalizableRoot.
    /// </summary>
    public Dictionary<string, string> Localization
    {
      get
      {
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(this.AppType))
        {
          return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[this.AppType];
        }

        return null;
      }
    }

    public PrintApplicationType AppType { get; set; }

    public static void Show(string title, string message, UserControl owner, MessageBoxType type, PrintApplicationType appType)
    {
      var messageBox = new MessageBoxControl(message, type, appType);

      PopupManager.OpenPopup(messageBox, owner, title);
    }

    /// <summary>
    /// Same as the other overload, except closeEvent is subscribed before the popup opens, so it is
    /// raised on every Close after OnClosing.
    /// </summary>
    public static void Show(string title, string message, UserControl owner, MessageBoxType type, OnClose closeEvent, PrintApplicationType appType)
    {
      var messageBox = new MessageBoxControl(message, type, appType);
      messageBox.CloseEvent += closeEvent;

      PopupManager.OpenPopup(messageBox, owner, title);
    }

    /// <summary>
    /// InitializeComponent must run first because every later step touches named XAML elements.
    /// AppType is assigned before InitLanguage because Localization reads it.
    /// </summary>
    public MessageBoxControl(string message, MessageBoxType type, PrintApplicationType appType)
    {
      this.InitializeComponent();
      this.AppType = appType;

      this.SetStyles();
      this.SetPicture(type);
      this.InitLanguage();

      this.txtMessage.Text = message;
    }

    /// <summary>
    /// Each handler is raised only when it has subscribers, so closing a box opened without a
    /// callback is a no-op beyond OnClosing.
    /// </summary>
    public void Close()
    {
      if (this.OnClosing != null)
      {
        this.OnClosing();
      }

      if (this.CloseEvent != null)
      {
        this.CloseEvent();
      }
    }

    /// <summary>
    /// The Enter key has the same effect as clicking the button.
    /// </summary>
    public void OnEnter()
    {
      this.Close();
    }

    /// <summary>
    /// Without a table or an "/Buttons/OK" key, the button keeps the content set in XAML.
    /// </summary>
    private void InitLanguage()
    {
      if (this.Localization != null)
      {
        if (this.Localization.ContainsKey("/Buttons/OK"))
        {
          this.btnYes.Content = this.Localization["/Buttons/OK"];
        }
      }
    }

    /// <summary>
    /// Applies the skin's icon style, then sizes the first grid column to fit the icon.
    /// </summary>
    private void SetPicture(MessageBoxType messageBoxType)
    {
      try
      {
        switch (messageBoxType)
        {
          case MessageBoxType.Error:
            this.imgSign.Style = SkinManager.UserSkin["ErrorSignPictureStyle"] as Style;
            // The width is read after the style is applied, so a style-set width counts; for
            // example, an icon 32 wide with a left margin of 8 gives a 40-wide column.
            this.grdWrapper.ColumnDefinitions[0].Width = new GridLength(this.imgSign.Width + this.imgSign.Margin.Left);
            break;
          case MessageBoxType.Warning:
            this.imgSign.Style = SkinManager.UserSkin["WarningSignPictureStyle"] as Style;
            this.grdWrapper.ColumnDefinitions[0].Width = new GridLength(this.imgSign.Width + this.imgSign.Margin.Left);
            break;
          case MessageBoxType.Info:
            this.imgSign.Style = SkinManager.UserSkin["InfoSignPictureStyle"] as Style;
            this.grdWrapper.ColumnDefinitions[0].Width = new GridLength(this.imgSign.Width + this.imgSign.Margin.Left);
            break;
          case MessageBoxType.NoRights:
            this.imgSign.Style = SkinManager.UserSkin["LockSignPictureStyle"] as Style;
            this.grdWrapper.ColumnDefinitions[0].Width = new GridLength(this.imgSign.Width + this.imgSign.Margin.Left);
            break;
          case MessageBoxType.Question:
            this.imgSign.Style = SkinManager.UserSkin["HelpSignPictureStyle"] as Style;
            this.grdWrapper.ColumnDefinitions[0].Width = new GridLength(this.imgSign.Width + this.imgSign.Margin.Left);
            break;
          // Hides the icon and centers the text instead of reserving the icon column.
          case MessageBoxType.NoImage:
            this.imgSign.Visibility = Visibility.Collapsed;
            this.stpText.HorizontalAlignment = HorizontalAlignment.Center;
            break;
          // Any unlisted type falls back to the warning icon.
          default:
            this.imgSign.Style = SkinManager.UserSkin["WarningSignPictureStyle"] as Style;
            this.grdWrapper.ColumnDefinitions[0].Width = new GridLength(this.imgSign.Width + this.imgSign.Margin.Left);
            break;
        }
      }
      catch
      {
        // Any failure here, such as a missing skin entry or column, degrades to the same icon-less
        // layout as NoImage rather than failing construction.
        this.imgSign.Visibility = Visibility.Collapsed;
        this.stpText.HorizontalAlignment = HorizontalAlignment.Center;
      }
    }

    private void BtnYesClick(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Entries missing from the skin yield null styles, because the results are cast with "as".
    /// </summary>
    private void SetStyles()
    {
      this.txtMessage.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      this.btnYes.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
    }
  }
}
