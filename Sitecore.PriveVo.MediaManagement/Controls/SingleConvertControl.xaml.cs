/*
 * A Silverlight user control that shows one row of a media convert dialog: either a single file or
 * a "choose for all" header row, used for uploads or downloads. The host sets IsUpload, IsForAll,
 * CurrentImage and the other properties, then calls InitControl. InitControl adjusts which parts
 * are visible, seeds metadata, fills the workflow combo and shows the file name. The chosen
 * workflow is kept in cbWorkflows.Tag and the edited metadata in MetaList. Row removal is handed
 * to the host through DeleteClickEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Sitecore.PriveVo.MediaManagement.Classes;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.Meta;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.MediaManagement.Controls
{
    public partial class SingleConvertControl : UserControl,ILocalizable
    {
        /// <summary>
        /// Passes the raising control itself, so a host holding several rows can tell which one to
        /// remove.
        /// </summary>
        public delegate void BtnClickHandler(SingleConvertControl convertControl);

        #region public properties
        public Dictionary<string, string> Localization
        {
            get
            {
                // Returns null when the root has no MediaManager entry. InitLanguage indexes the
                // result directly, so that entry and its keys must exist before the control is
                // constructed.
                return  ((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.MediaManager)
                           ? ((ILocalizableRoot)Application.Current.RootVisual).Localizations[PrintApplicationType.MediaManager]
                           : null;
            }
        }

        public bool IsUpload { get; set; }

        public ImageTreeNode CurrentImage { get; set; }

        public bool IsForAll { get; set; }

        public bool IsRejected { get; set; }

        public string FileName { get; set; }

        public List<MetaItem> MetaList { get; set; }

        public Grid Wrapper { get; set; }

        public PrintToolBarItem RtbToolbar { get; set; }
        #endregion
        #region life 
        /// <summary>
        /// Styles and texts are applied here, before the host sets any properties; everything that
        /// depends on those properties waits for InitControl.
        /// </summary>
        public SingleConvertControl()
        {
            InitializeComponent();
            SetStyles();
            InitLanguage();
        }

        public event BtnClickHandler DeleteClickEvent;

        /// <summary>
        /// Must run after the properties are set. The for-all row and the download mode are checked
        /// independently, so a for-all download row ends up with both sets of controls hidden.
        /// </summary>
        public void InitControl()
        {
            if (IsForAll)
            {
                tbCaption.Visibility = Visibility.Visible;
                 // The header row has no single file to show or remove, so its per-file controls
                 // are hidden and its metadata is seeded from the template straight away.
                 cbOverride.Visibility = btnDelete.Visibility = tbFile.Visibility = Visibility.Collapsed;
                 InitMeta();
            }
            if (!IsUpload)
            {
                // Metadata and override options apply only to uploads.
                btnMeta.Visibility = Visibility.Collapsed;
                chbMeta.Visibility = Visibility.Collapsed;
                cbOverride.Visibility = Visibility.Collapsed;
            }

            if (IsUpload)
            {
                // Widens the override column to 105 pixels so the upload-only checkbox fits.
                columnOverride.Width = new GridLength(105);
            }

            InitWorkflows();
            InitImageInfo();
        }

        private void InitLanguage()
        {
            if (!string.IsNullOrEmpty(Localization["/Dialogs/Upload/Remove"]))
            {
                btnDelete.SetValue(ToolTipService.ToolTipProperty, Localization["/Dialogs/Upload/Remove"]);
            }
            btnMeta.Content = Localization["/Buttons/Meta"];
            tbCaption.Text = Localization["/Dialogs/Upload/Choose For All"];
            cbOverride.Content = Localization["/Dialogs/Upload/Override"];
            if (!string.IsNullOrEmpty(Localization["/Dialogs/Upload/Override Tooltip"]))
            {
                cbOverride.SetValue(ToolTipService.ToolTipProperty, Localization["/Dialogs/Upload/Override Tooltip"]);
            }

        }

       

        private void SetStyles()
        {
            btnMeta.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
            chbMeta.Style = SkinManager.UserSkin["CheckBoxStyle"] as Style;
            chbWorkflow.Style = SkinManager.UserSkin["CheckBoxStyle"] as Style;
            cbOverride.Style = SkinManager.UserSkin["CheckBoxStyle"] as Style;
            tbCaption.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
            cbWorkflows.Style = SkinManager.UserSkin["ComboBoxStyle"] as Style;
            tbFile.Style = SkinManager.UserSkin["TextBoxStyle"] as Style;
            btnDelete.Style = SkinManager.UserSkin["CloseButtonStyle"] as Style;
        }
        #endregion

        #region meta
        /// <summary>
        /// Fills MetaList only for uploads and only while it is still null, so later calls from
        /// ChbMetaClick keep edits already saved. Per-file rows take the image's own metadata and
        /// fall back to the global template when that is null or empty.
        /// </summary>
        private void InitMeta()
        {
            if (IsUpload && MetaList == null)
            {
                if (IsForAll)
                {
                    MetaList = MetaItem.CloneList(GlobalValues.MetaFileTemplate);
                }
                else if (CurrentImage != null)
                {
                    MetaList = MetaItem.CloneList(CurrentImage.Meta);
                    if (MetaList == null || MetaList.Count == 0)
                    {
                        MetaList = MetaItem.CloneList(GlobalValues.MetaFileTemplate);
                    }
                }
                else
                {
                    MetaList = MetaItem.CloneList(GlobalValues.MetaFileTemplate);
                }
            }
          
        }

        /// <summary>
        /// Builds the shown name from the item name plus the extension of the high-resolution URL.
        /// For example, ".../img/photo.v2.jpg" gives the segment "photo.v2.jpg" and the suffix
        /// ".jpg". A segment with no dot, or with a dot only at index 0, adds no suffix.
        /// </summary>
        private void InitImageInfo()
        {
            if (CurrentImage != null)
            {
               string url= CurrentImage.HightResUrl;
               int pos = url.LastIndexOf("/");
               string suff = string.Empty;
               // If the last slash is missing or at index 0, the whole URL is searched for the
               // extension.
               string str = pos > 0 ? url.Substring(pos + 1) : url;
               int pp = str.LastIndexOf(".");
               if (pp > 0)
               {
                   suff = str.Substring(pp);
               }
               tbFile.Text = CurrentImage.Name + suff;
            }
        }
        #endregion

        #region CbWorkflows

        /// <summary>
        /// Uploads offer only convert workflows whose upload type is File; downloads offer every
        /// download workflow. Preselecting index 0 raises ComboBoxSelectionChanged, which stores
        /// the first job in Tag.
        /// </summary>
        private void InitWorkflows()
        {
            if (IsUpload)
            {
                List<MediaProcessingJob> items = GlobalValues.ConvertWorkflows.Where(p => p.UploadType == MediaUploadType.File).ToList();
                if (items!=null)
                {
                    cbWorkflows.ItemsSource = items;
                    if (items.Count>0)
                    {
                        cbWorkflows.SelectedIndex = 0;
                    }
                }
            }
            else
            {
                cbWorkflows.ItemsSource = GlobalValues.DownloadWorkflows;
                if (GlobalValues.DownloadWorkflows.Count>0)
                {
                    cbWorkflows.SelectedIndex = 0;
                }
            }
        }

       

        /// <summary>
        /// Stores the newly selected job in Tag, where the chosen workflow is read from, and shows
        /// its description as the tooltip. Items that are not a MediaProcessingJob are ignored.
        /// </summary>
        private void ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count>0)
            {
                try
                {
                    MediaProcessingJob workflow = e.AddedItems[0] as MediaProcessingJob;
                    if (workflow!=null)
                    {
                        cbWorkflows.Tag = workflow;
                        cbWorkflows.SetValue(ToolTipService.ToolTipProperty, workflow.Description);
                    }
                }
                catch
              {  
                  }
            }
        }
        #endregion

        #region event handler
        /// <summary>
        /// Does nothing unless the host has subscribed.
        /// </summary>
        private void BtnDeleteClick(object sender, RoutedEventArgs e)
        {
            if (DeleteClickEvent != null)
            {
                DeleteClickEvent(this);
            }
        }

        /// <summary>
        /// The header row opens the editor with only the shared list; per-file rows also pass the
        /// image. Each click builds a new editor and subscribes to its save.
        /// </summary>
        private void BtnMetaClick(object sender, RoutedEventArgs e)
        {
            MetaControl meta = IsForAll
                                   ? new MetaControl(MetaList, PrintApplicationType.MediaManager)
                                   : new MetaControl(CurrentImage, MetaList, PrintApplicationType.MediaManager);
            meta.InitRichTextEditorToolbar(RtbToolbar);
            meta.SaveMeta += MetaControlSaveMeta;
            PopupManager.OpenPopup(meta, this, Localization["/User Interface/Meta/Title"]);
        }

        /// <summary>
        /// A null result leaves the current metadata untouched; any other result must be a
        /// List&lt;MetaItem&gt;.
        /// </summary>
        private void MetaControlSaveMeta(object result, string language)
        {
            if (result != null)
            {
                MetaList = (List<MetaItem>)result;
            }
        }

        private void ChbMetaClick(object sender, RoutedEventArgs e)
        {

            // A null IsChecked state counts as unchecked.
            bool isChecked = chbMeta.IsChecked != null && chbMeta.IsChecked.Value;
            if (isChecked)
            {
                // Seeds the metadata before the Meta button becomes usable, so the editor gets a
                // list when it opens.
                InitMeta();
            }
            btnMeta.IsEnabled = isChecked;
        }

        private void ChbWorkflowClick(object sender, RoutedEventArgs e)
        {
            // Only the header row makes sure a workflow is selected and copies the shown item into
            // Tag; per-file rows only switch the combo on or off.
            bool isChecked = chbWorkflow.IsChecked != null && chbWorkflow.IsChecked.Value;
            try
            {
                if (IsForAll)
                {
                    if (isChecked)
                    {
                        if (cbWorkflows.SelectedItem==null || cbWorkflows.SelectedIndex<0)
                        {
                            if (cbWorkflows.Items.Count>0)
                            {
                                cbWorkflows.SelectedIndex = 0;
                            }
                        }
                        try
                        {
                            // Copies the item shown in the selection box into Tag, so Tag is set
                            // even when no SelectionChanged event fired.
                            cbWorkflows.Tag = cbWorkflows.SelectionBoxItem;
                        }
                        catch
                        {


                        }
                    }
                }
                // For both kinds of row, the combo is usable only while the workflow checkbox is
                // checked.
                cbWorkflows.IsEnabled = isChecked;
            }
            catch
            {

            }
        }
        #endregion


    }
}
