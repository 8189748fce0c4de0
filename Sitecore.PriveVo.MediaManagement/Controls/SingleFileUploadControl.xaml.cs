/*
 * Provides one row of an upload dialog, where the user picks a file, a processing workflow and
 * optional meta items for it. Delete and Browse clicks are passed on as events carrying the row
 * itself, so the owning dialog does the removal and file picking. The constructor applies skin
 * styles and localized texts. The host then sets ParentFolder before calling InitWorkflowsAndMeta,
 * and sets IsForAll before calling InitControl. With IsForAll set, the row becomes a shared
 * "choose for all" header: its file controls are hidden, and meta editing no longer needs a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Sitecore.PriveVo.MediaManagement.Classes;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.Meta;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.MediaManagement.Controls
{
  public partial class SingleFileUploadControl : UserControl, ILocalizable
  {
    #region Delegates and Events

    #region Events

    /// <summary>
    /// The handler receives the row itself, so one handler can serve many rows and still know which
    /// row was clicked.
    /// </summary>
    public delegate void BtnClickHandler(SingleFileUploadControl convertControl);

    public event BtnClickHandler DeleteClick;

    #endregion

    #region BrowseClick

    public delegate void BrowseClickHandler(SingleFileUploadControl uploadControl);

    public event BrowseClickHandler BrowseClick;

    #endregion
    #endregion

    #region ILocalizable

    /// <summary>
    /// The root visual must implement ILocalizableRoot, or the cast throws. Callers such as
    /// InitLanguage index the result directly, so a MediaManager dictionary holding the keys they
    /// use must exist by the time the constructor runs.
    /// </summary>
    public Dictionary<string, string> Localization
    {
      get
      {
        var r = (ILocalizableRoot)Application.Current.RootVisual;

        if (r.Localizations.ContainsKey(PrintApplicationType.MediaManager))
        {
          return r.Localizations[PrintApplicationType.MediaManager];
        }

        return null;
      }
    }

    #endregion

    #region Public Properties

    public bool IsForAll { get; set; }

    public bool IsRejected { get; set; }

    public string FileName { get; set; }

    public FileInfo SelectedFile { get; set; }

    public string DetailXml { get; set; }

    public List<MetaItem> MetaList { get; set; }

    public Grid Wrapper { get; set; }

    public UserControl Owner { get; set; }

    public PrintTreeNode ParentFolder { get; set; }

    public PrintToolBarItem RtbToolbar { get; set; }

    public MediaProcessingJob JobUsedForCurrentUpload { get; set; }
    #endregion

    #region Constructor

    public SingleFileUploadControl()
    {
      InitializeComponent();

      SetStyles();
      InitLanguage();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Requires ParentFolder to be set. An Image tree offers only PrintImage workflows, a Media
    /// tree offers every other workflow, and Default offers the whole list. Any other tree type
    /// keeps the empty list, which replaces the earlier full ItemsSource and leaves the combo box
    /// empty. Choosing index 0 raises ComboBoxSelectionChanged, which stores that job in
    /// cbWorkflows.Tag.
    /// </summary>
    public void InitWorkflowsAndMeta()
    {
      cbWorkflows.ItemsSource = GlobalValues.UploadWorkflows;

      List<MediaProcessingJob> tempList = new List<MediaProcessingJob>();

      switch (ParentFolder.TreeType)
      {
        case MediaTreeType.Image:
          tempList = GlobalValues.UploadWorkflows.Where(p => p.UploadType == MediaUploadType.PrintImage).ToList();
          break;
        case MediaTreeType.Media:
          tempList = GlobalValues.UploadWorkflows.Where(p => p.UploadType != MediaUploadType.PrintImage).ToList();
          break;
        case MediaTreeType.Default:
          tempList = GlobalValues.UploadWorkflows;
          break;
      }

      // tempList can only be null here in the Default case, when GlobalValues.UploadWorkflows
      // itself is null.
      if (tempList != null)
      {
        cbWorkflows.ItemsSource = tempList;

        if (tempList.Count > 0)
        {
          cbWorkflows.SelectedIndex = 0;
        }
      }

      // Meta is built only when none exists yet, so items already edited survive repeated calls.
      if (MetaList == null)
      {
        MetaList = MetaItem.CloneList(GlobalValues.MetaFileTemplate);

        // The "Alt" item is kept only for Image and Default trees, so a Media tree's rows never
        // offer it.
        if (ParentFolder.TreeType != MediaTreeType.Image && ParentFolder.TreeType != MediaTreeType.Default)
        {
          MetaList = MetaList.Where(p => p.Name != "Alt").ToList();
        }
      }
    }

    /// <summary>
    /// Only the for-all mode changes anything here, and nothing restores the hidden controls, so
    /// IsForAll must be final before this call.
    /// </summary>
    public void InitControl()
    {
      if (IsForAll)
      {
        tbCaption.Visibility = Visibility.Visible;

        cbOverride.Visibility = btnBrowse.Visibility = btnDelete.Visibility = tbFile.Visibility = Visibility.Collapsed;
      }
    }

    #endregion

    #region Private Methods

    #region Color And Language Methods

    private void InitLanguage()
    {
      // The tooltip is set only for non-empty text, so the button never shows a blank tooltip.
      if (!string.IsNullOrEmpty(Localization["/Dialogs/Upload/Remove"]))
      {
        btnDelete.SetValue(ToolTipService.ToolTipProperty, Localization["/Dialogs/Upload/Remove"]);
      }

      btnMeta.Content = Localization["/Buttons/Meta"];

      btnBrowse.Content = Localization["/Buttons/Browse"];

      tbCaption.Text = Localization["/Dialogs/Upload/Choose For All"];

      cbOverride.Content = Localization["/Dialogs/Upload/Override"];

      if (!string.IsNullOrEmpty(Localization["/Dialogs/Upload/Override Tooltip"]))
      {
        cbOverride.SetValue(ToolTipService.ToolTipProperty, Localization["/Dialogs/Upload/Override Tooltip"]);
      }
    }

    /// <summary>
    /// The "as Style" casts give null when a resource is not a Style.
    /// </summary>
    private void SetStyles()
    {
      btnMeta.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      btnBrowse.Style = SkinManager.UserSkin["ButtonStyle"] as Style;

      chbMeta.Style = SkinManager.UserSkin["CheckBoxStyle"] as Style;
      chbWorkflow.Style = SkinManager.UserSkin["CheckBoxStyle"] as Style;
      cbOverride.Style = SkinManager.UserSkin["CheckBoxStyle"] as Style;

      cbWorkflows.Style = SkinManager.UserSkin["ComboBoxStyle"] as Style;

      tbCaption.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
      tbFile.Style = SkinManager.UserSkin["TextBoxStyle"] as Style;

      btnDelete.Style = SkinManager.UserSkin["CloseButtonStyle"] as Style;

    }
    #endregion

    #region User Action Methods

    private void BtnDeleteClick(object sender, RoutedEventArgs e)
    {
      if (DeleteClick != null)
      {
        DeleteClick(this);
      }
    }

    private void BtnBrowseClick(object sender, RoutedEventArgs e)
    {
      if (BrowseClick != null)
      {
        BrowseClick(this);
      }
    }

    /// <summary>
    /// cbWorkflows.Tag carries the chosen MediaProcessingJob for later reading, and the tooltip
    /// shows its description. Items that are not jobs leave the Tag unchanged, and any exception is
    /// swallowed.
    /// </summary>
    private void ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (e.AddedItems.Count > 0)
      {
        try
        {
          MediaProcessingJob el = e.AddedItems[0] as MediaProcessingJob;

          if (el != null)
          {
            cbWorkflows.Tag = el;
            cbWorkflows.SetValue(ToolTipService.ToolTipProperty, el.Description);
          }
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// The combo box is enabled only while the checkbox is checked. In for-all mode, checking it
    /// forces a selection (the first item) if none exists and copies the shown item into Tag.
    /// </summary>
    private void ChbWorkflowClick(object sender, RoutedEventArgs e)
    {
      bool fl = chbWorkflow.IsChecked != null && chbWorkflow.IsChecked.Value;

      try
      {
        if (IsForAll)
        {
          if (fl)
          {
            if (cbWorkflows.SelectedItem == null || cbWorkflows.SelectedIndex < 0)
            {
              if (cbWorkflows.Items.Count > 0)
              {
                cbWorkflows.SelectedIndex = 0;
              }
            }
            try
            {
              cbWorkflows.Tag = cbWorkflows.SelectionBoxItem;
            }
            catch
            {
            }
          }
        }

        cbWorkflows.IsEnabled = fl;
      }
      catch
      {
      }
    }

    /// <summary>
    /// In for-all mode the MetaControl is built without a file, since that row has none.
    /// </summary>
    private void BtnMetaClick(object sender, RoutedEventArgs e)
    {
      if (MetaList == null)
      {
        MetaList = MetaItem.CloneList(GlobalValues.MetaFileTemplate);
      }

      MetaControl metaControl;

      if (IsForAll)
      {
        metaControl = new MetaControl(MetaList, PrintApplicationType.MediaManager);
      }
      else
      {
        metaControl = new MetaControl(MetaList, SelectedFile, PrintApplicationType.MediaManager);
      }

      metaControl.InitRichTextEditorToolbar(RtbToolbar);
      metaControl.SaveMeta += MetaControlSaveMeta;

      // The control is measured with unlimited space to get its natural size, then clamped to the
      // host size minus a 60 pixel margin, never below zero. Example: host height 700 and desired
      // height 900 give Height 640.
      metaControl.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

      Size fSize = metaControl.DesiredSize;

      if (fSize.Height > Application.Current.Host.Content.ActualHeight - 60)
      {
        metaControl.Height = Application.Current.Host.Content.ActualHeight - 60 < 0 ? 0 : Application.Current.Host.Content.ActualHeight - 60;
      }

      if (metaControl.DesiredSize.Width > Application.Current.Host.Content.ActualWidth - 60)
      {
        metaControl.Width = Application.Current.Host.Content.ActualWidth - 60 < 0 ? 0 : Application.Current.Host.Content.ActualWidth - 60;
      }

      PopupManager.OpenPopup(metaControl, this, Localization["/User Interface/Meta/Title"]);
    }

    /// <summary>
    /// MetaControl, when asking to be closed, will save the meta items to this control.
    /// </summary>
    /// <param name="result">the result of the MetaControl, the meta items.</param>
    private void MetaControlSaveMeta(object result, string language)
    {
      // A null result keeps the current MetaList, so cancelling the popup loses nothing.
      if (result != null)
      {
        MetaList = (List<MetaItem>)result;
      }
    }

    /// <summary>
    /// In per-file mode, checking is refused until a file is chosen: the box is unchecked again and
    /// btnMeta stays as it was. Unchecking always disables btnMeta.
    /// </summary>
    private void ChbMetaClick(object sender, RoutedEventArgs e)
    {
      bool cbChecked = chbMeta.IsChecked != null && chbMeta.IsChecked.Value;

      bool fileSelected = CheckForSelectedFile();

      if (cbChecked && !fileSelected)
      {
        chbMeta.IsChecked = false;
        return;
      }

      btnMeta.IsEnabled = cbChecked;
    }
    #endregion

    #region General Methods

    /// <summary>
    /// A for-all row always passes this check. The warning appears only when Owner is set, but
    /// false is returned either way.
    /// </summary>
    private bool CheckForSelectedFile()
    {
      if (!IsForAll && string.IsNullOrEmpty(tbFile.Text))
      {
        if (Owner != null)
        {
          MessageBoxControl.Show(
                  Localization["/Captions/Warning"],
                  Localization["/Dialogs/Upload/Upload File First"], 
                  Owner, 
                  MessageBoxType.Info,
                  PrintApplicationType.MediaManager);
        }

        return false;
      }

      return true;
    }

    #endregion

    #endregion
  }
}
