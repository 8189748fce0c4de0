/*
 * Shows and edits the current print user's profile inside a skinned, localized Silverlight
 * control. The constructor styles the fixed controls and sets their localized text. FillUserData
 * then clears the grid and builds one row per field, with a label in column 0 and an editor in
 * column 1. The update button finds those editors again by the names they were given, copies their
 * values onto GlobalValues.CurrentUser, opens a refresh popup and starts an asynchronous save of
 * that user. FillUserData must therefore run before an update, or the lookups find nothing and no
 * field is copied.
 */
namespace Sitecore.PriveVo.ProfileManager
{
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using Classes;
  using Models.Common;
  using Models.Enums;
  using Models.Interfaces;
  using Models.Skin;
  using Silverlight.Controls;
  using SkinManagement;
  using WebServices.Proxy;

  public partial class ProfileControl : UserControl, ILocalizable
  {
    /// <summary>
    /// Width in pixels shared by every text box and combo box built below, so the editor column
    /// lines up.
    /// </summary>
    private const double ControlWidth = 300;

    public ProfileControl()
    {
      InitializeComponent();

      btnUpdate.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      headerBorder.BorderBrush = SkinManager.UserSkin["SeparatorSecondBorderBrush"] as System.Windows.Media.SolidColorBrush;
      headerText.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;

      // Runs after InitializeComponent because it writes to btnUpdate and headerText, which exist
      // only once the XAML has loaded.
      this.InitLanguage();
    }

    public PrintApplicationType AppType
    {
      get
      {
        return PrintApplicationType.PrintCenter;
      }
    }

    public Dictionary<string, string> Localization
    {
      get
      {
        // Yields null when the root visual holds no dictionary for PrintCenter, which is why
        // InitLanguage and Refresh test for null before reading keys.
        return ((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(this.AppType)
                 ? ((ILocalizableRoot)Application.Current.RootVisual).Localizations[this.AppType]
                 : null;
      }
    }

    public void FillUserData(PrintUser user)
    {
      // Removes the controls of any earlier fill before new rows are appended.
      grdMetaContainerGeneral.Children.Clear();

      /* Username */
      var usernameBox = this.CreateTextBlock(user.UserName, "UserName", false);
      // The username box is built read-only, so it is shown but BtnUpdateClick never copies it
      // back.
      this.AddItemControl(this.Localization["/User Profile/Username"], usernameBox);

      /* Full Name */
      var fullNameBox = this.CreateTextBlock(user.FullName, "FullName", true);
      this.AddItemControl(this.Localization["/User Profile/Full Name"], fullNameBox);

      /* Email */
      var emailBox = this.CreateTextBlock(user.Email, "Email", true);
      this.AddItemControl(this.Localization["/User Profile/Email"], emailBox);

      /* Language */
      var languageBox = this.CreateComboBox("Language", true);
      languageBox.ItemsSource = GlobalValues.AllLanguages;

      // Languages are matched by Name against the user's ContentLanguage; with no match the box
      // keeps no selection, and BtnUpdateClick then leaves the stored language unchanged.
      LanguageItem language = GlobalValues.AllLanguages.FirstOrDefault(l => l.Name == user.ContentLanguage);
      if (language != null)
      {
        languageBox.SelectedItem = language;
      }

      this.AddItemControl(this.Localization["/User Profile/Language"], languageBox);

      /* Skin */
      var skinBox = this.CreateComboBox("Skin", true);
      skinBox.ItemsSource = GlobalValues.AllSkins;

      // Skins are matched by ID rather than by instance, and user.Skin must be non-null here or
      // the lambda throws.
      SkinItem skin = GlobalValues.AllSkins.FirstOrDefault(s => s.ID == user.Skin.ID);
      if (skin != null)
      {
        skinBox.SelectedItem = skin;
      }

      this.AddItemControl(this.Localization["/User Profile/Skin"], skinBox);
    }

    private void InitLanguage()
    {
      if (this.Localization != null && this.Localization.ContainsKey("/User Profile/Button Update"))
      {
        btnUpdate.Content = this.Localization["/User Profile/Button Update"];
      }

      if (this.Localization != null && this.Localization.ContainsKey("/User Profile/Header Text"))
      {
        headerText.Text = this.Localization["/User Profile/Header Text"];
      }
    }

    private void Refresh()
    {
      string refreshingTitle = "Refreshing";
      if (this.Localization != null)
      {
        refreshingTitle = this.Localization["/Dialogs/Refresh/Title"];
      }

      PopupManager.InitiateRefresh(GlobalValues.MasterParent, refreshingTitle, true);
    }

    #region Controls Creation

    /// <summary>
    /// The name given here is the key BtnUpdateClick passes to FindName, so it must stay in step
    /// with those lookups.
    /// </summary>
    private StyledTextBox CreateTextBlock(string value, string name, bool allowWrite)
    {
      var item = new StyledTextBox();

      item.Text = value;
      item.Name = name;
      item.Height = 25;
      item.Width = ControlWidth;
      item.Style = SkinManager.UserSkin["TextBoxStyle"] as Style;
      item.IsReadOnly = !allowWrite;

      return item;
    }

    private ComboBox CreateComboBox(string name, bool allowWrite)
    {
      var item = new ComboBox();
      item.Style = SkinManager.UserSkin["ComboBoxStyle"] as Style;
      item.ItemTemplate = SkinManager.UserSkin["MetaComboBoxItemTemplate"] as DataTemplate;
      item.Name = name;
      item.Height = 25;
      item.Width = ControlWidth;

      // A combo box has no read-only mode, so write access is expressed by disabling it.
      item.IsEnabled = allowWrite;

      return item;
    }

    private void AddItemControl(string label, FrameworkElement controlItem)
    {
      var itemHeader = new TextBlock();
      itemHeader.Text = label;
      itemHeader.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      itemHeader.HorizontalAlignment = HorizontalAlignment.Right;
      // The label copies the editor's visibility, and the top margins below are applied only when
      // the editor is visible.
      itemHeader.Visibility = controlItem.Visibility;

      controlItem.HorizontalAlignment = HorizontalAlignment.Left;

      if (controlItem.Visibility == Visibility.Visible)
      {
        itemHeader.Margin = new Thickness(0, 10, 0, 0);
        controlItem.Margin = new Thickness(10, 10, 0, 0);
      }

      // Each call appends an auto-sized row and places both elements in the last row, so fields
      // appear in call order; on the third call Count is 3 and both go into row 2.
      var rowDef = new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) };
      grdMetaContainerGeneral.RowDefinitions.Add(rowDef);

      grdMetaContainerGeneral.Children.Add(itemHeader);
      Grid.SetRow(itemHeader, grdMetaContainerGeneral.RowDefinitions.Count - 1);
      Grid.SetColumn(itemHeader, 0);

      grdMetaContainerGeneral.Children.Add(controlItem);
      Grid.SetRow(controlItem, grdMetaContainerGeneral.RowDefinitions.Count - 1);
      Grid.SetColumn(controlItem, 1);
    }

    #endregion Controls Creation

    private void BtnUpdateClick(object sender, RoutedEventArgs e)
    {
      // Full Name
      var fn = (TextBox)grdMetaContainerGeneral.FindName("FullName");
      if (fn != null)
      {
        GlobalValues.CurrentUser.FullName = fn.Text;
      }

      // Email
      var mailBox = (TextBox)grdMetaContainerGeneral.FindName("Email");
      if (mailBox != null)
      {
        GlobalValues.CurrentUser.Email = mailBox.Text;
      }

      // Language
      var lang = (ComboBox)grdMetaContainerGeneral.FindName("Language");
      // A combo box with no selection leaves the user's current value untouched.
      if ((lang != null) && (lang.SelectedItem != null))
      {
        GlobalValues.CurrentUser.ContentLanguage = ((LanguageItem)lang.SelectedItem).Name;
      }

      // Skin
      var skin = (ComboBox)grdMetaContainerGeneral.FindName("Skin");
      if ((skin != null) && (skin.SelectedItem != null))
      {
        GlobalValues.CurrentUser.Skin = (SkinItem)skin.SelectedItem;
      }

      // The refresh popup opens before the save starts; the save is asynchronous, so this handler
      // returns without waiting for its result.
      this.Refresh();

      // The user object and its own UserId are both handed to the service.
      ServiceHelper.DesktopService.SaveUserAsync(GlobalValues.CurrentUser, GlobalValues.CurrentUser.UserId);
    }
  }
}
