/*
 * Runs a dialog that lists the images queued for conversion, with one row control per image and a
 * default row whose workflow serves any row that has not checked its own. On Convert, or on Enter,
 * it builds an XML request describing each image that passes validation. Any validation messages
 * are shown one after another, each box's close callback opening the next. It then sends the
 * request asynchronously to the media service, clears the shared convert list and closes once the
 * info box is dismissed. The message list, its index, the XML string and the proceed flag carry
 * state from preparing the request to sending it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Models.ProcessingJobs;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.MediaManagement.Classes;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.WebServices.Proxy;

namespace Sitecore.PriveVo.MediaManagement.Controls
{
  public partial class ConvertAndDownloadControl : IDialogControl, ILocalizable
  {
    #region Fields

    /// <summary>
    /// Index of the next message to show; it is advanced after each Show so MessageClose can tell
    /// when every message has been seen.
    /// </summary>
    private int messageIndex;
    /// <summary>
    /// Validation messages from the latest CreateXmlSourceFile call; it stays null until
    /// PrepareUpload runs.
    /// </summary>
    private List<ErrorMessage> messages;
    /// <summary>
    /// True only when at least one file produced a File element; DoUpload sends nothing otherwise.
    /// </summary>
    private bool isAlowedToProcced;

    #endregion

    public ConvertAndDownloadControl()
    {
      InitializeComponent();

      this.InitLanguage();

      this.SetStyles();

      // Fits MaxVisibleUploadsCount rows of 26 pixels plus 3, so with 5 rows the height is 133 and
      // any further rows scroll.
      this.svUploadContainer.MaxHeight = GlobalValues.MaxVisibleUploadsCount * 26 + 3;

      // Builds one row per image in the shared convert list and wires each row's delete event
      // before adding it to the stack.
      foreach (var imageTreeNode in GlobalValues.ConvertList)
      {
        var control = new SingleConvertControl { IsUpload = false, CurrentImage = imageTreeNode, Margin = new Thickness(5, 2, 0, 0) };
        control.DeleteClickEvent += DefaultControlDeleteClickEvent;
        control.InitControl();
        this.stackUpload.Children.Add(control);
      }

      // This row applies to all images; its workflow combo is the fallback used by
      // GetProcessingWorkflow.
      this.defaultFileControl.IsForAll = true;
      this.defaultFileControl.IsUpload = false;
      this.defaultFileControl.InitControl();

    }

    #region Properies

    #region IDialogControl Members

    public event CloseHandler OnClosing;

    #endregion

    #region ILocalizable Members

    /// <summary>
    /// Returns null when the root visual has no MediaManager table, and every caller in this class
    /// indexes the result directly.
    /// </summary>
    public Dictionary<String, String> Localization
    {
      get
      {
        Dictionary<string, string> localData = null;
        if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.MediaManager) == true)
        {
          localData = ((ILocalizableRoot)Application.Current.RootVisual).Localizations[PrintApplicationType.MediaManager];
        }
        return localData;
      }
    }

    #endregion

    /// <summary>
    /// Holds the request built by CreateXmlSourceFile so that DoUpload can send it later, possibly
    /// after the message boxes have been closed.
    /// </summary>
    private String xml = String.Empty;

    #endregion

    /// <summary>
    /// Raises OnClosing only when a handler is attached.
    /// </summary>
    public void Close()
    {
      if (OnClosing != null)
        this.OnClosing();
    }

    #region Properies

    public UserControl ParentControl { get; set; }

    #endregion

    /// <summary>
    /// Makes Enter behave like the Convert button, passing null for both the sender and the event
    /// args.
    /// </summary>
    public void OnEnter()
    {
      this.UploadClick(null, null);
    }

    #region Events

    private void InitLanguage()
    {
      this.btnUpload.Content = this.Localization["/Dialogs/Convert And Download/Convert"];
      this.btnClose.Content = this.Localization["/Buttons/Cancel"];
    }

    private void SetStyles()
    {
      this.sccBorder.Style = SkinManagement.SkinManager.UserSkin["RoundedBorderStyle"] as Style;
      this.svUploadContainer.Style = SkinManagement.SkinManager.UserSkin["ScrollViewerStyle"] as Style;
      this.btnUpload.Style = SkinManagement.SkinManager.UserSkin["ButtonStyle"] as Style;
      this.btnClose.Style = SkinManagement.SkinManager.UserSkin["ButtonStyle"] as Style;
    }

    #region BeginUpload Methods

    /// <summary>
    /// Builds the request, then either shows the first message with MessageClose as its callback,
    /// which continues the chain, or uploads at once.
    /// </summary>
    private void PrepareUpload()
    {
      this.isAlowedToProcced = this.CreateXmlSourceFile(out xml, out messages);

      if (messages.Count > 0)
      {
        messageIndex = 0;
        MessageBoxControl.Show(messages[messageIndex].Title, messages[messageIndex].Message, this.ParentControl, MessageBoxType.Info,
                      MessageClose, PrintApplicationType.MediaManager);
        messageIndex++;
      }
      else
      {
        DoUpload();
      }
    }

    /// <summary>
    /// Runs after each box closes. With 3 messages the index is 1 after the first box; this method
    /// then shows the second and third boxes, and once the index reaches 3 it uploads.
    /// </summary>
    private void MessageClose()
    {
      if (this.messageIndex == this.messages.Count)
      {
        this.DoUpload();
      }
      else
      {
        MessageBoxControl.Show(messages[messageIndex].Title, messages[messageIndex].Message, this.ParentControl, MessageBoxType.Info,
                      MessageClose, PrintApplicationType.MediaManager);
        messageIndex++;
      }
    }

    /// <summary>
    /// When no file was valid, the messages are still shown but nothing is sent and the dialog
    /// stays open.
    /// </summary>
    private void DoUpload()
    {
      if (this.isAlowedToProcced)
      {
        // Passes a new GUID and the built XML; the call is asynchronous and its completion is not
        // awaited here.
        ServiceHelper.MediaService.CreateSoapMessageAsync(GlobalValues.CurrentUser.UserName,
          GlobalVariables.ClientLanguage, Guid.NewGuid().ToString(), xml, false, GlobalValues.CurrentUser.UserId);
        GlobalValues.ConvertList.Clear();
        MessageBoxControl.Show(Localization["/Captions/Info"], Localization["/Dialogs/Convert And Download/Convert In Process"], ParentControl,
        MessageBoxType.Info, MessageBoxClose, PrintApplicationType.MediaManager);
      }
    }

    private void MessageBoxClose()
    {
      this.Close();
    }

    /// <summary>
    /// Writes a Files root holding the user email, any configured download settings and one File
    /// element per valid row, and returns true if any File element was written.
    /// </summary>
    private bool CreateXmlSourceFile(out string xml, out List<ErrorMessage> messages)
    {
      var utility = new XmlUtility();
      utility.CreateStartDocument();
      utility.CreateStartElement("Files");

      utility.CreateStartElement("UserEmail", GlobalValues.CurrentUser.Email);
      utility.CreateEndElement();

      this.AddDownloadSetting(utility, "DownloadHandler");
      this.AddDownloadSetting(utility, "ImageJobStorePath");
      this.AddDownloadSetting(utility, "ImageJobStoreUrl");

      bool result = false;

      var fileNames = new List<string>();
      messages = new List<ErrorMessage>();
      xml = String.Empty;

      foreach (var fuc in this.GetFilesCollection)
      {
        var procJob = this.GetProcessingWorkflow(fuc);

        string url = fuc.CurrentImage.HightResUrl;

        var sb = new StringBuilder();
        // A file with an invalid extension gets an error message and is marked rejected; it is
        // left out of the request.
        bool fileNameIsValid = CheckProcess.CheckForValidExtention(procJob, url, null, ref sb, true);

        if (!fileNameIsValid)
        {
          messages.Add(new ErrorMessage(Localization["/Captions/Error"], sb.ToString()));

          fuc.IsRejected = true;

          continue;
        }

        string fileName = fuc.CurrentImage.Name;

        string newExt = string.Empty;

        string emptyNameErrorMessage = string.Empty;

        // Takes the extension, dot included, from the URL's last dot, so a URL ending in "a.jpg"
        // gives ".jpg", which is appended to the item name.
        var ext = url.Substring(url.LastIndexOf("."));

        fileName += ext;

        // The check sees the names already used in this request; when it fails, newExt holds the
        // replacement, which is used as the whole file name.
        if (!CheckProcess.CheckFileName(procJob, fileName, null, ref newExt, ref emptyNameErrorMessage, fileNames, true))
        {
          fileName = newExt;
        }

        // Dots in the base name become underscores, so "my.photo.jpg" becomes "my_photo.jpg".
        fileName = (Path.GetFileNameWithoutExtension(fileName) ?? string.Empty).Replace('.', '_') + Path.GetExtension(fileName);

        // When emptyNameErrorMessage is set, the name recorded for later rows is the base name
        // plus that text, not the final file name.
        if (emptyNameErrorMessage != String.Empty)
          fileNames.Add(fileName.Substring(0, fileName.LastIndexOf(".")) + emptyNameErrorMessage);
        else
          fileNames.Add(fileName);

        // The final name is stored on the row as well as written into the request.
        fuc.FileName = fileName;

        utility.CreateStartElement("File");

        utility.CreateStartElement("Name", fileName);
        utility.CreateEndElement();

        utility.CreateStartElement("ItemId", fuc.CurrentImage.ID.ToString());
        utility.CreateEndElement();

        utility.CreateStartElement("WorkFlowID", procJob.ID.ToString());
        utility.CreateEndElement();

        utility.CreateStartElement("ClientLanguage", GlobalVariables.ClientLanguage);
        utility.CreateEndElement();

        utility.CreateStartElement("ContentLanguage", GlobalVariables.ContentLanguage);
        utility.CreateEndElement();

        utility.CreateEndElement();

        result = true;
      }

      utility.CreateEndElement();
      utility.CreateEndDocument();

      xml = utility.ToString();

      return result;
    }

    /// <summary>
    /// Writes the setting as an element only when the key exists and its value is non-empty.
    /// </summary>
    private void AddDownloadSetting(XmlUtility xmlUtility, string settingName)
    {
      string setting = string.Empty;

      if (GlobalValues.AppSettings.ContainsKey(settingName))
      {
        setting = GlobalValues.AppSettings[settingName];
      }

      if (!string.IsNullOrEmpty(setting))
      {
        xmlUtility.CreateStartElement(settingName, setting);
        xmlUtility.CreateEndElement();
      }
    }

    /// <summary>
    /// Uses the row's own workflow when its checkbox is checked and the default row's otherwise; an
    /// exception, or a Tag of another type, yields null.
    /// </summary>
    private MediaProcessingJob GetProcessingWorkflow(SingleConvertControl fuc)
    {
      MediaProcessingJob procJob = null;

      try
      {
        if (fuc.chbWorkflow.IsChecked.HasValue && fuc.chbWorkflow.IsChecked.Value)
        {
          procJob = fuc.cbWorkflows.Tag as MediaProcessingJob;
        }
        else
        {
          procJob = this.defaultFileControl.cbWorkflows.Tag as MediaProcessingJob;
        }
      }
      catch (Exception)
      { }

      return procJob;
    }

    #endregion
    #region FileBucket Methods
    /// <summary>
    /// Removes the image from the shared list; the row is removed only while the stack holds more
    /// than one child, and otherwise the dialog closes.
    /// </summary>
    private void DefaultControlDeleteClickEvent(SingleConvertControl convertControl)
    {
      ConvertAndDownloadManager.RemoveItemFromConvertList(convertControl.CurrentImage);
      if (this.stackUpload.Children.Count > 1)
      {
        this.stackUpload.Children.Remove(convertControl);
      }
      else
      {
        Close();
      }
    }

    /// <summary>
    /// Returns a new list of the rows on each read, so the count is current.
    /// </summary>
    private List<SingleConvertControl> GetFilesCollection
    {
      get { return this.stackUpload.Children.OfType<SingleConvertControl>().Select(t => t).ToList(); }
    }

    #region Button Click Events

    private void BtnCloseClick(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Warns and stops when no rows remain.
    /// </summary>
    private void UploadClick(object sender, RoutedEventArgs e)
    {
      if (GetFilesCollection.Count < 1)
      {
        MessageBoxControl.Show(this.Localization["/Captions/Warning"], this.Localization["/Dialogs/Convert And Download/Please Select Images"], this.ParentControl, MessageBoxType.Warning, PrintApplicationType.MediaManager);
        return;
      }

      this.PrepareUpload();
    }
    #endregion

    #endregion

    #endregion
  }
}
