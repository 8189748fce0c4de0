/*
 * Implements an upload dialog where the user picks files one per row, optionally with per-file
 * workflow and metadata overriding a shared default row, and sends them to the file service. Rows
 * live in stackUpload, which always gets a fresh empty row appended once the current empty row
 * receives a file. On upload, CreateXmlSourceFile validates each filled row and builds its XML job
 * description. Rejection messages are then shown one after another through MessageBoxControl
 * callbacks, and the fields messages, messageIndex and isAlowedToProcced carry that state until
 * DoUpload sends the accepted rows. Closing is signalled only through the OnClosing event.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using System.Windows;
using System.Windows.Controls;
using Sitecore.PriveVo.MediaManagement.Classes;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.Meta;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.MediaManagement.Controls;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.WebServices.Proxy;

using Sitecore.PriveVo.Silverlight.Controls.UploadUtils;

#endregion

namespace Sitecore.PriveVo.MediaManagement.Controls
{
  public partial class UploadControl : UserControl, IDialogControl, ILocalizable
  {
    #region Private variables
    private PrintTreeNode parentNode;
    private PrintToolBarItem rtbToolbar;
    private OpenFileDialog openFileDialog;
    /// <summary>
    /// Count of rejection messages already shown; MessageClose compares it with messages.Count to
    /// decide whether to show the next one or start the upload.
    /// </summary>
    private int messageIndex;
    private List<ErrorMessage> messages;
    /// <summary>
    /// True when at least one row passed CreateXmlSourceFile; DoUpload does nothing without it.
    /// </summary>
    private bool isAlowedToProcced;
    #endregion

    public UploadControl(PrintTreeNode node, PrintToolBarItem rtbToolbar)
    {
      this.InitializeComponent();

      this.parentNode = node;
      this.rtbToolbar = rtbToolbar;

      this.InitLanguage();
      this.SetStyles();

      // Caps the scroll area so that only a limited number of rows show before scrolling; for
      // example, a MaxVisibleUploadsCount of 5 gives a height of 153.
      this.svUploadContainer.MaxHeight = GlobalValues.MaxVisibleUploadsCount * 30 + 3;
      
      // The default row is the one marked IsForAll: its workflow and metadata apply to any row
      // that does not tick its own chbWorkflow or chbMeta boxes.
      this.defaultFileControl.BrowseClick += this.DefaultFileControlBrowseClick;
      this.defaultFileControl.DeleteClick += this.DefaultControlDeleteClickEvent;
      this.defaultFileControl.RtbToolbar = this.rtbToolbar;
      this.defaultFileControl.Wrapper = this.masterWrapper;
      this.defaultFileControl.IsForAll = true;
      this.defaultFileControl.InitControl();
      this.defaultFileControl.Owner = this.ParentControl;
      this.defaultFileControl.ParentFolder = this.parentNode;
      this.defaultFileControl.InitWorkflowsAndMeta();

      // Starts the list with one empty row; this row stays last until a file is chosen in it.
      this.AddUploadControl();

      this.openFileDialog = new OpenFileDialog
                              {
                                Multiselect = false
                              };
    }

    public event CloseHandler OnClosing;

    #region Properties

    public UserControl ParentControl { get; set; }

    /// <summary>
    /// Returns null when the root visual has no MediaManager entry, so every indexer lookup below
    /// depends on that entry being loaded.
    /// </summary>
    public Dictionary<string, string> Localization
    {
      get
      {
        if ((Application.Current.RootVisual as ILocalizableRoot).Localizations.ContainsKey(PrintApplicationType.MediaManager))
        {
          return (Application.Current.RootVisual as ILocalizableRoot).Localizations[PrintApplicationType.MediaManager];
        }

        return null;
      }
    }

    /// <summary>
    /// Stops one short of the last child, which is normally the empty trailing row appended by
    /// AddUploadControl, so the result holds only rows that have a file.
    /// </summary>
    private List<SingleFileUploadControl> GetFilesCollection
    {
      get
      {
        var result = new List<SingleFileUploadControl>();

        for (var i = 0; i < this.stackUpload.Children.Count - 1; i++)
        {
          if (this.stackUpload.Children[i] is SingleFileUploadControl)
          {
            result.Add(this.stackUpload.Children[i] as SingleFileUploadControl);
          }
        }

        return result;
      }
    }

    #endregion

    #region Methods

    #region Init control

    private void InitLanguage()
    {
      this.btnClose.Content = this.Localization["/Buttons/Cancel"];
      this.btnUpload.Content = this.Localization["/Buttons/Upload"];
    }

    private void SetStyles()
    {
      this.sfuBorder.Style = SkinManagement.SkinManager.UserSkin["RoundedBorderStyle"] as Style;
      this.svUploadContainer.Style = SkinManagement.SkinManager.UserSkin["ScrollViewerStyle"] as Style;
      this.btnUpload.Style = SkinManagement.SkinManager.UserSkin["ButtonStyle"] as Style;
      this.btnClose.Style = SkinManagement.SkinManager.UserSkin["ButtonStyle"] as Style;
    }

    private void AddUploadControl()
    {
      var newUC = new SingleFileUploadControl();
      newUC.DeleteClick += this.DefaultControlDeleteClickEvent;
      newUC.BrowseClick += this.DefaultFileControlBrowseClick;
      newUC.RtbToolbar = this.rtbToolbar;
      newUC.Wrapper = this.masterWrapper;
      newUC.ParentFolder = this.parentNode;
      newUC.InitWorkflowsAndMeta();
      newUC.Margin = new Thickness(5, 2, 0, 0);
      // New rows start with Delete hidden, which keeps the empty trailing row from being removed;
      // the button is shown once a file is chosen.
      newUC.btnDelete.Visibility = Visibility.Collapsed;
      newUC.Owner = this.ParentControl;

      newUC.Focus();
      newUC.btnBrowse.Focus();

      this.stackUpload.Children.Add(newUC);
    }
    #endregion

    #region Browse & Delete Events

    private void DefaultFileControlBrowseClick(SingleFileUploadControl uploadControl)
    {
      // Children.Count - 1 is the number of filled rows; with MaxUploadsCount 5 and six children,
      // the limit is reached and the dialog is not opened.
      if (this.stackUpload.Children.Count - 1 >= GlobalValues.MaxUploadsCount)
      {
        MessageBoxControl.Show(
          this.Localization["/Captions/Warning"], 
          string.Format(this.Localization["/Dialogs/Upload/Max Files Count"], GlobalValues.MaxUploadsCount.ToString()), 
          this.ParentControl, MessageBoxType.Warning,
          PrintApplicationType.MediaManager);

        return;
      }

      var dialogResult = this.openFileDialog.ShowDialog();

      // Continues only when the user confirmed a file; a cancel or a null result leaves the row
      // unchanged.
      if (dialogResult.GetValueOrDefault() && dialogResult.HasValue)
      {
        var currentFile = this.openFileDialog.File;

        if (!ItemValidation.IsValidName(Path.GetFileNameWithoutExtension(currentFile.Name)))
        {
          MessageBoxControl.Show(
            this.Localization["/Captions/Warning"], 
            this.Localization["/Messages/Special Symbols Not Allowed"], 
            this.ParentControl,
            MessageBoxType.Warning,
            PrintApplicationType.MediaManager);

          return;
        }

        // Rejects a file whose name matches, ignoring case, any file already chosen in a filled
        // row, including the row now being browsed.
        if (this.GetFilesCollection.Any(fileControl => string.Compare(fileControl.SelectedFile.Name, currentFile.Name, StringComparison.InvariantCultureIgnoreCase) == 0))
        {
          MessageBoxControl.Show(
            this.Localization["/Captions/Warning"],
            this.Localization["/Dialogs/Upload/Image Exists In List"],
            this.ParentControl, MessageBoxType.Warning,
            PrintApplicationType.MediaManager);

          return;
        }

        // When the browsed row was still empty it was the trailing row, so a new empty row is
        // appended first to keep one blank row at the end.
        if (uploadControl.tbFile.Text.Equals(string.Empty))
        {
          this.AddUploadControl();
        }
        
        uploadControl.SelectedFile = currentFile;
        uploadControl.tbFile.Text = currentFile.Name;
        uploadControl.btnMeta.Tag = currentFile.Name;
        uploadControl.btnDelete.Visibility = Visibility.Visible;
      }
    }

    private void DefaultControlDeleteClickEvent(SingleFileUploadControl convertControl)
    {
      // Removes the row while more than one child remains; when only one child is left, the whole
      // dialog closes instead.
      if (this.stackUpload.Children.Count > 1)
      {
        this.stackUpload.Children.Remove(convertControl);

        return;
      }

      this.Close();
    }
    #endregion

    #region Upload service section

    private void UploadClick(object sender, RoutedEventArgs e)
    {
      if (ServiceHelper.FileService == null)
      {
        MessageBoxControl.Show(
         this.Localization["/Captions/Error"],
         this.Localization["/Messages/Upload Service Not Available"],
         this.ParentControl,
         MessageBoxType.Error,
         PrintApplicationType.MediaManager);

        return;
      }

      // GetFilesCollection leaves out the empty trailing row, so a count of zero means no file has
      // been chosen yet.
      if (GetFilesCollection.Count < 1)
      {
        MessageBoxControl.Show(
             this.Localization["/Captions/Warning"],
             this.Localization["/Dialogs/Upload/Select File To Upload"],
             this.ParentControl,
             MessageBoxType.Warning,
             PrintApplicationType.MediaManager);

        return;
      }

      this.PrepareUpload();
    }

    private void PrepareUpload()
    {
      // Every rejection is collected before anything is sent, so the user sees all problems before
      // the accepted files go out.
      this.isAlowedToProcced = this.CreateXmlSourceFile(out this.messages);

      if (this.messages.Count > 0)
      {
        this.messageIndex = 0;

        // The MessageClose callback chains the remaining messages; messageIndex is advanced after
        // each one is shown so that it counts the messages displayed.
        MessageBoxControl.Show(messages[messageIndex].Title, messages[messageIndex].Message, this.ParentControl, MessageBoxType.Error, MessageClose, PrintApplicationType.MediaManager);

        this.messageIndex++;

        return;
      }

      this.DoUpload();
    }

    /// <summary>
    /// Builds one standalone XML document per row and stores it in DetailXml; each row's IsRejected
    /// is reset on every pass, so state left over from an earlier attempt does not carry into
    /// DoUpload. Returns true if any row was accepted.
    /// </summary>
    private bool CreateXmlSourceFile(out List<ErrorMessage> messages)
    {
      bool result = false;
      List<string> processedFiles = new List<string>();
      messages = new List<ErrorMessage>();

      foreach (var uploadControl in this.GetFilesCollection)
      {
        var resultXml = new XmlUtility();
        resultXml.CreateStartDocument();
        resultXml.CreateStartElement("Files");
        resultXml.CreateStartElement("UserEmail", GlobalValues.CurrentUser.Email);
        resultXml.CreateEndElement();

        // Empty files are rejected before the workflow is looked up, so JobUsedForCurrentUpload is
        // not updated for such rows.
        if (uploadControl.SelectedFile.Length == 0)
        {
          //Error
          messages.Add(new ErrorMessage(this.Localization["/Captions/Error"], 
            string.Format(this.Localization["/Dialogs/Upload/File Is Empty"], uploadControl.SelectedFile.Name)));
          uploadControl.IsRejected = true;

          continue;
        }

        // Also records the chosen job on the row, which DoUpload later reads for the mail subject.
        var workFlow = this.GetProcessingWorkflow(uploadControl);
        string errorMessage = this.Localization["/Dialogs/Upload/File Upload Rejected"];
        var message = new StringBuilder();
        message.Append(string.Format(errorMessage, uploadControl.SelectedFile.Name));
        message.AppendLine();

        if (!ItemValidation.IsValidName(Path.GetFileNameWithoutExtension(uploadControl.SelectedFile.Name)))
        {
          message.Append(this.Localization["/Messages/Special Symbols Not Allowed"]);
          messages.Add(new ErrorMessage(this.Localization["/Captions/Error"], message.ToString()));
          uploadControl.IsRejected = true;

          continue;
        }

        // CheckProcessingWorkflow appends its own reason to message, which already starts with the
        // localized rejection line for this file.
        var checkResult = CheckProcess.CheckProcessingWorkflow(workFlow, uploadControl.SelectedFile, this.parentNode, ref message, false);

        if (!checkResult)
        {
          messages.Add(new ErrorMessage(this.Localization["/Captions/Error"], message.ToString()));
          uploadControl.IsRejected = true;

          continue;
        }

        string newPath = string.Empty;
        string outExtention = string.Empty;

        bool checkName;
        bool publicItemExist = false;

        // An existing public item is looked up only for web workflows; when one exists, the
        // override checkbox is ignored and the parent folder is always passed to CheckFileName.
        if (workFlow.IsForWeb)
        {
          publicItemExist = CheckProcess.ForPrintItemExist(this.parentNode, uploadControl.SelectedFile, workFlow);
        }

        if (!publicItemExist)
        {
          // With override ticked, CheckFileName receives null instead of the parent folder.
          if (uploadControl.cbOverride.IsChecked.GetValueOrDefault() && uploadControl.cbOverride.IsChecked.HasValue)
          {
            checkName = CheckProcess.CheckFileName(workFlow, uploadControl.SelectedFile, null, ref newPath, ref outExtention, processedFiles, false);              
          }
          else
          {
            checkName = CheckProcess.CheckFileName(workFlow, uploadControl.SelectedFile, this.parentNode, ref newPath, ref outExtention, processedFiles, false);              
          }
        }
        else
        {
          checkName = CheckProcess.CheckFileName(workFlow, uploadControl.SelectedFile, this.parentNode, ref newPath, ref outExtention, processedFiles, false);
        }

        // A false result means CheckFileName supplied a replacement name in newPath; otherwise
        // dots in the base name become underscores, so my.photo.jpg is sent as my_photo.jpg.
        if (!checkName)
        {
          uploadControl.FileName = newPath;
        }
        else
        {
          uploadControl.FileName = (Path.GetFileNameWithoutExtension(uploadControl.SelectedFile.Name) ?? string.Empty).Replace('.', '_') + Path.GetExtension(uploadControl.SelectedFile.Name);
        }

        // processedFiles is passed to CheckFileName for later rows in this batch; when the
        // workflow reports an output extension, the base name is stored with that extension
        // instead of the source one.
        if (outExtention != string.Empty)
        {
          processedFiles.Add(Path.GetFileNameWithoutExtension(uploadControl.FileName) + outExtention);
        }
        else
        {
          processedFiles.Add(uploadControl.FileName);
        }

        resultXml.CreateStartElement("File");

        // File Name
        resultXml.CreateStartElement("Name", uploadControl.FileName);
        resultXml.CreateEndElement();

        // Source File Name
        resultXml.CreateStartElement("OriginalFileName", uploadControl.SelectedFile.Name);
        resultXml.CreateEndElement();

        // Sitecore Path
        resultXml.CreateStartElement("SitecorePath", this.parentNode.ID.ToString());
        resultXml.CreateEndElement();

        // Workflow ID
        resultXml.CreateStartElement("WorkFlowID", workFlow.ID.ToString());
        resultXml.CreateEndElement();

        // Client language
        resultXml.CreateStartElement("ClientLanguage", GlobalVariables.ClientLanguage);
        resultXml.CreateEndElement();

        // Content language
        resultXml.CreateStartElement("ContentLanguage", GlobalVariables.ContentLanguage);
        resultXml.CreateEndElement();

        // Meta Data
        resultXml.CreateStartElement("MetaCollection");
        
        var fileMeta = this.GetMeta(uploadControl);
        
        // A null metadata list still produces an empty MetaCollection element.
        if (fileMeta != null)
        {
          foreach (var metaItem in fileMeta)
          {
            resultXml.CreateStartElement("Meta");
            resultXml.CreateAttribute("Name", metaItem.ID);
            resultXml.CreateAttribute("Value", this.GetMetaValue(metaItem));
            resultXml.CreateEndElement();
          }
        }

        // Closes MetaCollection, then File, then the Files root.
        resultXml.CreateEndElement();

        resultXml.CreateEndElement();

        resultXml.CreateEndElement();
        resultXml.CreateEndDocument();

        uploadControl.DetailXml = resultXml.ToString();
        uploadControl.IsRejected = false;
        result = true;
      }

      return result;
    }

    private string GetMetaValue(MetaItem metaItem)
    {
      // Multi-select field types send the IDs of their selected values joined by a pipe with no
      // trailing separator, so three selections a, b, c give a|b|c; other types send Value as is.
      if (metaItem.MetaType == MetaItemType.Checklist ||
          metaItem.MetaType == MetaItemType.Multilist ||
          metaItem.MetaType == MetaItemType.TreeList)
      {
        var value = new StringBuilder();
        var ic = 0;

        foreach (var selectedValueItem in metaItem.SelectedValues)
        {
          value.Append(selectedValueItem.ID);

          ic++;

          if (ic < metaItem.SelectedValues.Count)
          {
            value.Append("|");
          }
        }

        return value.ToString();
      }

      return metaItem.Value;
    }

    private void MessageClose()
    {
      // Once every message has been shown and closed, the upload starts; if no row was accepted,
      // DoUpload does nothing and the dialog stays open.
      if (this.messageIndex == this.messages.Count)
      {
        this.DoUpload();
      }
      else
      {
        MessageBoxControl.Show(messages[messageIndex].Title, messages[messageIndex].Message, this.ParentControl, MessageBoxType.Error, MessageClose, PrintApplicationType.MediaManager);
        this.messageIndex++;
      }
    }

    private void DoUpload()
    {
      if (this.isAlowedToProcced)
      {
        foreach (var uploadControl in this.GetFilesCollection)
        {
          if (!uploadControl.IsRejected)
          {
            // Uses the mail subject of the job recorded for the row, falling back to a fixed text
            // when there is no job or its subject is empty.
            this.UploadFile(uploadControl.DetailXml, uploadControl.SelectedFile,
                            uploadControl.JobUsedForCurrentUpload != null && !string.IsNullOrEmpty(uploadControl.JobUsedForCurrentUpload.MailSubject) ? uploadControl.JobUsedForCurrentUpload.MailSubject : "APS message");
          }
        }

        // Closing this info box closes the dialog through MessageBoxClose.
        MessageBoxControl.Show(this.Localization["/Captions/Info"], this.Localization["/Dialogs/Upload/Upload In Process"], this.ParentControl, MessageBoxType.Info, MessageBoxClose, PrintApplicationType.MediaManager);
      }
    }

    private void MessageBoxClose()
    {
      Close();
    }

    private void UploadFile(string xmlString, FileInfo file, string mailSubject)
    {
      // The workflow ID sent with the upload comes from the MediaService app setting, or is empty
      // when that key is absent.
      var workFlowID = string.Empty;

      if (GlobalValues.AppSettings.ContainsKey("MediaService"))
      {
        workFlowID = GlobalValues.AppSettings["MediaService"];
      }

      var fileUploader = new FileUploader();
      
      // Each file gets a new GUID, and the stream opened by OpenRead is handed to the
      // FileUploader.
      fileUploader.UploadFile(
        GlobalValues.CurrentUser.UserName,
        xmlString,
        Guid.NewGuid().ToString(),
        GlobalValues.CurrentUser.UserId,
        GlobalValues.CurrentUser.Email,
        mailSubject,
        workFlowID,
        file.Name,
        file.OpenRead());
    }

    private List<MetaItem> GetMeta(SingleFileUploadControl fuc)
    {
      List<MetaItem> result;

      try
      {
        // The row's own metadata is used only when chbMeta is explicitly ticked; otherwise the
        // default row's list applies, and any exception falls back to the global template.
        if (fuc.chbMeta.IsChecked != null && fuc.chbMeta.IsChecked.Value)
        {
          result = fuc.MetaList;
        }
        else
        {
          result = this.defaultFileControl.MetaList;
        }
      }
      catch
      {
        result = GlobalValues.MetaFileTemplate;
      }

      return result;
    }

    private MediaProcessingJob GetProcessingWorkflow(SingleFileUploadControl fuc)
    {
      MediaProcessingJob result = null;

      try
      {
        // A null Tag casts to null without error; a Tag of another type throws, and the empty
        // catch then leaves the result null.
        if (fuc.chbWorkflow.IsChecked != null && fuc.chbWorkflow.IsChecked.Value)
        {
          result = (MediaProcessingJob)fuc.cbWorkflows.Tag;
        }
        else
        {
          result = (MediaProcessingJob)this.defaultFileControl.cbWorkflows.Tag;
        }
      }
      catch
      {
      }

      fuc.JobUsedForCurrentUpload = result;

      return result;
    }
    #endregion

    #region Buttons events

    private void BtnCloseClick(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// The Enter key goes through the same checks as the Upload button; the null arguments are
    /// unused.
    /// </summary>
    public void OnEnter()
    {
      this.UploadClick(null, null);
    }

    /// <summary>
    /// Nothing happens when no handler is attached to OnClosing.
    /// </summary>
    public void Close()
    {
      if (this.OnClosing != null)
      {
        this.OnClosing();
      }
    }
    #endregion
    #endregion
  }
}
