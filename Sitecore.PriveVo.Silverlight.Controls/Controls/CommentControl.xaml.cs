/*
 * A dialog body for entering one comment about an item. It hands back the Guid and comment id it
 * was built with, together with the typed text. Captions come from the root visual's localization
 * dictionary for AppType, and styles from the user skin. Saving with the button or Enter first
 * rejects blank input with an info message box. Otherwise it closes through OnClosing and then
 * raises Save. Cancel only closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public partial class CommentControl : UserControl, ILocalizable, IDialogControl
  {

    public event OnSave Save;
    public event CloseHandler OnClosing;

    /// <summary>
    /// The identifiers are the ones passed to the constructor, returned unchanged.
    /// </summary>
    public delegate void OnSave(Guid itemID, String commentID, String comment);

    public CommentControl(Guid itemID, String commentID, PrintApplicationType appType)
    {
      InitializeComponent();
      Loaded += CommentControlLoaded;
      // Set before InitLanguage, because Localization is keyed by AppType.
      AppType = appType;
      InitLanguage();
      SetStyles();
      ItemID = itemID;
      CommentID = commentID;
    }

    public CommentControl(Guid itemID, String commentID, Boolean isMultiLine, PrintApplicationType appType)
      : this(itemID, commentID, appType)
    {
      // Multi-line mode accepts Return, wraps text, fixes the height at 100 and scrolls vertically
      // when needed.
      if (isMultiLine)
      {
        txtComment.AcceptsReturn = true;
        txtComment.Height = 100;
        txtComment.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        txtComment.TextWrapping = TextWrapping.Wrap;
      }
    }

    public System.Collections.Generic.Dictionary<String, String> Localization
    {
      get
      {
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(AppType))
        {
          return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[AppType];
        }
        return null;
      }
    }
    public UserControl ParentControl { get; set; }

    public PrintApplicationType AppType { get; set; }

    /// <summary>
    /// Opaque values held only to pass back through Save.
    /// </summary>
    private Guid ItemID { get; set; }
    private String CommentID { get; set; }

    #region Methods

    public void Close()
    {
      if (OnClosing != null)
      {
        OnClosing();
      }
    }

    public void OnEnter()
    {
      BtnSaveClick(null, null);
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Puts the caret after any existing text. It then unsubscribes, so focusing happens only on
    /// the first load.
    /// </summary>
    private void CommentControlLoaded(object sender, RoutedEventArgs e)
    {
      txtComment.Focus();
      txtComment.SelectionStart = txtComment.Text.Length;
      Loaded -= CommentControlLoaded;
    }

    #endregion

    #region Private functions

    private void InitLanguage()
    {
      btnCancel.Content = Localization["/Buttons/Cancel"];
      btnSave.Content = Localization["/Buttons/Save"];
      lblEnterComment.Text = Localization["/Dialogs/Command Comment/Enter Comment"];
    }

    private bool IsValid()
    {
      // Whitespace-only text counts as empty; the warning box is parented to ParentControl.
      if (txtComment.Text.Trim().Equals(string.Empty))
      {
        MessageBoxControl.Show(Localization["/Captions/Warning"], Localization["/Dialogs/Command Comment/Please Enter Comment"], ParentControl,
          MessageBoxType.Info, AppType);
        return false;
      }

      return true;
    }

    #endregion

    #region Control Events

    private void BtnSaveClick(object sender, RoutedEventArgs e)
    {
      if (!IsValid())
      {
        return;
      }
      // Closing comes before Save, and the saved text is the untrimmed box content.
      this.Close();
      if (Save != null)
      {
        Save(ItemID, CommentID, txtComment.Text);
      }
    }

    private void BtnCancelClick(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    #endregion

    private void SetStyles()
    {
      lblEnterComment.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      txtComment.Style = SkinManager.UserSkin["TextBoxStyle"] as Style;
      btnSave.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      btnCancel.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
    }
  }
}
