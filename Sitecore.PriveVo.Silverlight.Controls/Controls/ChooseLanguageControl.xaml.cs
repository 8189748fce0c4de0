/*
 * A dialog body that lets the user pick one language from a combo box and confirm it. Button
 * captions and the validation text come from the root visual's localization dictionary for
 * AppType. Styles come from the user skin. Confirming with OK or Enter closes the dialog through
 * OnClosing, then raises Create with the chosen LanguageItem. Each change of selection also raises
 * SelectedLanguageChanged with the selected value's text. When ShowButtonsBar is false at load
 * time, only the combo box row keeps its space.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public partial class ChooseLanguageControl : UserControl, IDialogControl, ILocalizable
  {
    public event CloseHandler OnClosing;

    public delegate void OnCreate(LanguageItem selectedLanguage);

    public event OnCreate Create;
    public delegate void OnSelectedLanguageChanged(string selectedLanguage);

    public event OnSelectedLanguageChanged SelectedLanguageChanged;

    public UserControl ParentControl { get; set; }

    /// <summary>
    /// Per-application string table taken from the root visual; it is null when the root has no
    /// entry for AppType.
    /// </summary>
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

    public PrintApplicationType AppType { get; set; }

    public bool ShowButtonsBar { get; set; }

    public ChooseLanguageControl()
    {
      // Added before InitializeComponent so the XAML it loads can find this resource.
      Resources.Add("SmallIconHeightWidth", SkinManager.UserSkin["SmallIconHeightWidth"]);
      Loaded += ChooseLanguageControlLoaded;
      InitializeComponent();
      SetStyles();
      // Default application type; the overload below replaces it before localizing.
      AppType = PrintApplicationType.PrintCenter;
    }

    public ChooseLanguageControl(List<LanguageItem> languages, PrintApplicationType appType) : this()
    {
      // Must be set before Localize, because Localization is keyed by AppType.
      AppType = appType;
      Localize();
      SetStyles();
      if (languages != null)
      {
        LoadLanguages(languages);
      }

    }

    public void Close()
    {
      if (OnClosing != null)
      {
        OnClosing();
      }
    }

    /// <summary>
    /// The Enter key goes through the same path as the OK button.
    /// </summary>
    public void OnEnter()
    {
      BtnCreateClick(null, null);
    }

    public void LoadLanguages(List<LanguageItem> languages)
    {
      languagesComboBox.ItemsSource = languages;
      // Preselects the language whose Name equals the current content language, leaving no
      // selection when none matches; SingleOrDefault throws if two items share that name.
      languagesComboBox.SelectedItem = languages != null
        ? languages.SingleOrDefault(o => o.Name == GlobalVariables.ContentLanguage)
        : null;
    }

    public void Localize()
    {
      btnNo.Content = Localization["/Buttons/Cancel"];
      btnCreate.Content = Localization["/Buttons/OK"];
    }

    /// <summary>
    /// Reads ShowButtonsBar only once, at load, so it must be set before the control is shown.
    /// </summary>
    private void ChooseLanguageControlLoaded(object sender, RoutedEventArgs e)
    {
      txtValidatorMessage.Visibility = actionsPanel.Visibility = ShowButtonsBar ? Visibility.Visible : Visibility.Collapsed;

      if (ShowButtonsBar)
      {
        return;
      }

      // Row 0 holds the combo box; every other row shrinks to Auto so the hidden bar and message
      // take no space.
      for (var i = 0; i < masterWrapper.RowDefinitions.Count; i++)
      {
        if (i != 0)
        {
          masterWrapper.RowDefinitions[i].Height = new GridLength(0, GridUnitType.Auto);
        }
      }
      languagesComboBox.Margin = new Thickness(0);
    }

    private void BtnNoClick(object sender, RoutedEventArgs e)
    {
      Close();
    }

    private void BtnCreateClick(object sender, RoutedEventArgs e)
    {
      // Nothing happens past validation unless an item is selected; SelectedIndex is -1 when none
      // is.
      if (languagesComboBox.SelectedIndex >= 0)
      {
        // The dialog is closed before Create is raised, so handlers run after OnClosing
        // subscribers.
        Close();
        if (Create != null)
        {
          Create(languagesComboBox.SelectedItem as LanguageItem);
        }
      }
      else
      {
        // The message sits beside the buttons bar, so it is only visible when ShowButtonsBar is
        // true.
        txtValidatorMessage.Text = Localization["/Dialogs/Choose Language/Select Language Validator Message"];
      }
    }

    private void ImageImageFailed(object sender, ExceptionRoutedEventArgs e)
    {
    }

    private void LanguagesComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Empty or null selections are not forwarded.
      if (languagesComboBox.SelectedValue != null 
        && !string.IsNullOrEmpty(languagesComboBox.SelectedValue.ToString())
        && SelectedLanguageChanged != null)
      {
        SelectedLanguageChanged(languagesComboBox.SelectedValue != null
          ? languagesComboBox.SelectedValue.ToString()
          : string.Empty);
      }
    }

    private void SetStyles()
    {
      languagesComboBox.Style = SkinManager.UserSkin["ComboBoxStyle"] as Style;
      btnCreate.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      btnNo.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
    }
  }
}
