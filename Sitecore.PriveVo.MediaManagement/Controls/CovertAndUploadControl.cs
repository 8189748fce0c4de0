/*
 * Shows one row for each image queued in GlobalValues.ConvertList and, on Convert, turns those
 * rows into an XML job description that is sent to the media web service. The constructor builds a
 * SingleConvertControl for each image. It also sets up the shared defaultFileControl, whose
 * workflow and metadata apply to rows that have no choices of their own. UploadClick, or OnEnter,
 * calls PrepareUpload, which builds the XML and stores the validation errors in fields. The errors
 * are shown one message box at a time through MessageClose, and only after the last one does
 * DoUpload send the request. Removing the last row closes the dialog instead of leaving an empty
 * list.
 */
namespace Sitecore.PriveVo.MediaManagement.Controls
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Windows;
  using System.Windows.Controls;
  using Classes;
  using Sitecore.PriveVo.Models.ProcessingJobs;
  using Sitecore.PriveVo.Silverlight.Controls;
  using Sitecore.PriveVo.Silverlight.Controls.Common;
  using Sitecore.PriveVo.Models;
  using Sitecore.PriveVo.Models.Enums;
  using Sitecore.PriveVo.Models.Interfaces;
  using Sitecore.PriveVo.Models.UI;
  using Sitecore.PriveVo.Models.UI.TreeView;
  using Sitecore.PriveVo.WebServices.Proxy;

  public partial class CovertAndUploadControl : UserControl, IDialogControl, ILocalizable
  {
    /// <summary>
    /// Target folder node: it is passed to the name and extension checks, and its ID is written as
    /// SitecorePath for every file.
    /// </summary>
    PrintTreeNode parentNode;
    PrintToolBarItem rtbToolbar;

    /// <summary>
    /// PrepareUpload sets messageIndex, messages, isAlowedToProcced and xml, and MessageClose and
    /// DoUpload read them later, after message boxes close, so this state must outlive a single
    /// call.
    /// </summary>
    private int messageIndex;
    private List<ErrorMessage> messages;
    private bool isAlowedToProcced;

    private string xml = string.Empty;

    public CovertAndUploadControl(PrintTreeNode node, PrintToolBarItem rtbToolbar)
    {
      this.InitializeComponent();

      this.InitLanguage();
      this.SetStyles();

      // Caps the list height at MaxVisibleUploadsCount rows of 30 plus 3; for example, 5 gives
      // 153, and any further rows scroll.
      this.svUploadContainer.MaxHeight = (GlobalValues.MaxVisibleUploadsCount * 30) + 3;

      this.parentNode = node;
      this.rtbToolbar = rtbToolbar;

      // One row per queued image; each row's delete click is routed to
      // DefaultControlDeleteClickEvent.
      foreach (ImageTreeNode imageTreeNode in GlobalValues.ConvertList)
      {
        var convertControl = new SingleConvertControl
                               {
                                 IsUpload = true,
                                 CurrentImage = imageTreeNode,
                                 Wrapper = this.masterWrapper,
                                 RtbToolbar = this.rtbToolbar,
                                 Margin = new Thickness(5, 2, 0, 0)
                               };
        convertControl.DeleteClickEvent += DefaultControlDeleteClickEvent;

        convertControl.InitControl();
        this.stackUpload.Children.Add(convertControl);
      }

      // This row stands for all files: its workflow and metadata are the fallback in
      // GetProcessingWorkflow and GetMeta.
      defaultFileControl.IsForAll = true;
      defaultFileControl.IsUpload = true;

      defaultFileControl.Wrapper = this.masterWrapper;
      defaultFileControl.RtbToolbar = this.rtbToolbar;
      defaultFileControl.InitControl();
    }

    public event CloseHandler OnClosing;

    public UserControl ParentControl { get; set; }

    /// <summary>
    /// Returns the MediaManager string table from the root visual, or null when the root has none;
    /// callers index the result directly.
    /// </summary>
    public Dictionary<string, string> Localization
    {
      get
      {
        return ((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.MediaManager)
          ? ((ILocalizableRoot)Application.Current.RootVisual).Localizations[PrintApplicationType.MediaManager] : null;
      }
    }

    /// <summary>
    /// Builds a new list on each read, so counts and loops see the rows present at that moment.
    /// </summary>
    List<SingleConvertControl> GetFilesCollection
    {
      get { return this.stackUpload.Children.OfType<SingleConvertControl>().Select(t => t).ToList(); }
    }

    public void Close()
    {
      if (this.OnClosing != null)
        this.OnClosing();
    }

    /// <summary>
    /// Enter behaves like clicking Convert.
    /// </summary>
    public void OnEnter()
    {
      UploadClick(null, null);

    }
    private void InitLanguage()
    {
      this.btnClose.Content = this.Localization["/Buttons/Cancel"];
      this.btnUpload.Content = this.Localization["/Dialogs/Convert/Convert"];
    }

    private void SetStyles()
    {
      this.sccBorder.Style = SkinManagement.SkinManager.UserSkin["RoundedBorderStyle"] as Style;
      this.svUploadContainer.Style = SkinManagement.SkinManager.UserSkin["ScrollViewerStyle"] as Style;
      this.btnUpload.Style = SkinManagement.SkinManager.UserSkin["ButtonStyle"] as Style;
      this.btnClose.Style = SkinManagement.SkinManager.UserSkin["ButtonStyle"] as Style;
    }

    /// <summary>
    /// Drops the image from the shared convert list, then removes its row; when only one child is
    /// left, the dialog closes instead, so it never shows an empty list.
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
        this.Close();
      }
    }

    private void BtnCloseClick(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    private void UploadClick(object sender, RoutedEventArgs e)
    {
      // With no rows, a warning is shown and nothing is built or sent.
      if (this.GetFilesCollection.Count < 1)
      {
        MessageBoxControl.Show(this.Localization["/Captions/Warning"], this.Localization["/Dialogs/Convert/Please Select Images"], this.ParentControl, MessageBoxType.Info, PrintApplicationType.MediaManager);
        return;
      }

      PrepareUpload();
    }
    private void PrepareUpload()
    {
      // The return value is true only when at least one file passed the extension check.
      this.isAlowedToProcced = CreateXmlSourceFile(out this.xml, out this.messages);

      // Errors are shown one at a time, and each box's close callback is MessageClose, which shows
      // the next one. With two messages: [0] is shown and the index becomes 1; closing it shows
      // [1] and the index becomes 2; closing that finds 2 == Count and calls DoUpload.
      if (this.messages.Count > 0)
      {
        this.messageIndex = 0;

        MessageBoxControl.Show(this.messages[this.messageIndex].Title, this.messages[this.messageIndex].Message, this.ParentControl, MessageBoxType.Error, MessageClose, PrintApplicationType.MediaManager);
        this.messageIndex++;
      }
      else
      {
        this.DoUpload();
      }
    }
    private void MessageClose()
    {
      if (this.messageIndex == this.messages.Count)
      {
        this.DoUpload();
      }
      else
      {
        MessageBoxControl.Show(this.messages[this.messageIndex].Title, this.messages[this.messageIndex].Message, this.ParentControl, MessageBoxType.Error, MessageClose, PrintApplicationType.MediaManager);
        this.messageIndex++;
      }
    }

    /// <summary>
    /// If every file was rejected, nothing is sent and the dialog stays open after the last error.
    /// Otherwise the request starts asynchronously with a new GUID per call, the convert list is
    /// cleared right after it starts, and closing the info box closes the dialog.
    /// </summary>
    private void DoUpload()
    {
      if (this.isAlowedToProcced)
      {
        ServiceHelper.MediaService.CreateSoapMessageAsync(GlobalValues.CurrentUser.UserName, GlobalVariables.ClientLanguage, Guid.NewGuid().ToString(), this.xml, true, GlobalValues.CurrentUser.UserId);

        GlobalValues.ConvertList.Clear();
        MessageBoxControl.Show(this.Localization["/Captions/Info"], this.Localization["/Dialogs/Convert/Convert In Process"], this.ParentControl, MessageBoxType.Info, MessageBoxClose, PrintApplicationType.MediaManager);
      }
    }
    private void MessageBoxClose()
    {
      this.Close();
    }

    /// <summary>
    /// Writes a Files root holding UserEmail, then one File element per row that passes the
    /// extension check. A rejected row gets an error message and IsRejected, and adds nothing to
    /// the XML. The duplicates list collects names already assigned in this batch and is passed to
    /// every CheckFileName call, so later rows are checked against earlier ones.
    /// </summary>
    private bool CreateXmlSourceFile(out string xml, out List<ErrorMessage> messages)
    {
      var builder = new XmlUtility();
      builder.CreateStartDocument();
      builder.CreateStartElement("Files");

      //Add user email
      builder.CreateStartElement("UserEmail", GlobalValues.CurrentUser.Email);
      builder.CreateEndElement();
      bool isValid = false;
      var duplicates = new List<string>();

      messages = new List<ErrorMessage>();
      xml = string.Empty;

      foreach (SingleConvertControl control in this.GetFilesCollection)
      {
        MediaProcessingJob workflow = GetProcessingWorkflow(control);

        string filePath = control.CurrentImage.HightResUrl;
        var error = new StringBuilder();

        if (!CheckProcess.CheckForValidExtention(workflow, filePath, this.parentNode, ref error, true))
        {
          messages.Add(new ErrorMessage(this.Localization["/Captions/Error"], error.ToString()));
          control.IsRejected = true;
          continue;
        }

        // The name is the image name plus the extension after the last dot of the high-res URL:
        // the name "photo" with ".../scan.v2.tif" gives "photo.tif".
        string checkedName = control.CurrentImage.Name;
        string checkDuplicate = string.Empty;
        string checType = string.Empty;
        string ext = filePath.Substring(filePath.LastIndexOf("."));
        checkedName += ext;

        // With Override checked, the name is checked without the parent node (null, false);
        // otherwise it is checked against the parent node. When the check fails, the name it
        // returned through checkDuplicate is used.
        bool isCorrectFileName = control.cbOverride.IsChecked == true
                                   ? CheckProcess.CheckFileName(workflow, checkedName, null, ref checkDuplicate, ref checType, duplicates, false)
                                   : CheckProcess.CheckFileName(workflow, checkedName, this.parentNode, ref checkDuplicate, ref checType, duplicates, true);

        if (!isCorrectFileName)
        {
          checkedName = checkDuplicate;
        }
        // Dots inside the base name become underscores while the extension stays: "my.photo.tif"
        // becomes "my_photo.tif".
        checkedName = (Path.GetFileNameWithoutExtension(checkedName) ?? string.Empty).Replace('.', '_') + Path.GetExtension(checkedName);

        // When checType is set, the recorded entry is the base name plus checType instead of the
        // full name.
        if (checType != string.Empty)
        {
          duplicates.Add(Path.GetFileNameWithoutExtension(checkedName) + checType);
        }
        else
        {
          duplicates.Add(checkedName);
        }

        // The final name is written back to the row as well as into the Name element.
        control.FileName = checkedName;

        builder.CreateStartElement("File");
        builder.CreateStartElement("Name", checkedName);
        builder.CreateEndElement();

        // OriginalFileName uses the image's own Type, not the extension taken from the high-res
        // URL.
        builder.CreateStartElement("OriginalFileName", control.CurrentImage.Name + control.CurrentImage.Type);
        builder.CreateEndElement();

        builder.CreateStartElement("ItemId", control.CurrentImage.ID.ToString());
        builder.CreateEndElement();

        builder.CreateStartElement("SitecorePath", this.parentNode.ID.ToString());
        builder.CreateEndElement();

        builder.CreateStartElement("WorkFlowID", workflow.ID.ToString());
        builder.CreateEndElement();

        builder.CreateStartElement("ClientLanguage", GlobalVariables.ClientLanguage);
        builder.CreateEndElement();

        builder.CreateStartElement("ContentLanguage", GlobalVariables.ContentLanguage);
        builder.CreateEndElement();

        // MetaCollection is always written, and stays empty when GetMeta returns null; each entry
        // is a Meta element with Name and Value attributes.
        builder.CreateStartElement("MetaCollection");
        List<Sitecore.PriveVo.Models.Meta.MetaItem> meta = this.GetMeta(control);
        if (meta != null)
        {
          foreach (Sitecore.PriveVo.Models.Meta.MetaItem metaItem in meta)
          {
            builder.CreateStartElement("Meta");
            builder.CreateAttribute("Name", metaItem.ID);
            builder.CreateAttribute("Value", this.GetMetaValue(metaItem));
            builder.CreateEndElement();
          }
        }

        builder.CreateEndElement();

        //"File"
        builder.CreateEndElement();
        isValid = true;
      }

      builder.CreateEndElement();
      builder.CreateEndDocument();

      xml = builder.ToString();
      return isValid;
    }

    /// <summary>
    /// For Media and TreeList, joins the selected item IDs with "|" and no trailing separator: A,
    /// B, C gives "A|B|C", and no selection gives an empty string. Every other type returns Value
    /// unchanged.
    /// </summary>
    private string GetMetaValue(Sitecore.PriveVo.Models.Meta.MetaItem metaItem)
    {
      switch (metaItem.MetaType)
      {
        case MetaItemType.Media:
        case MetaItemType.TreeList:
          {
            var sb = new StringBuilder();
            int i = 0;
            foreach (Sitecore.PriveVo.Models.Meta.MetaSourceItem item in metaItem.SelectedValues)
            {
              sb.Append(item.ID);
              i++;
              if (i < metaItem.SelectedValues.Count)
              {
                sb.Append("|");
              }
            }

            return sb.ToString();
          }

        case MetaItemType.Multilist:
        default:
          return metaItem.Value;
      }
    }

    /// <summary>
    /// Row metadata is used only when the row's Meta box is checked: its MetaList first, otherwise
    /// the image's Meta. When the box is unchecked, or both lists are null, the default row's list
    /// is used. Any exception returns GlobalValues.MetaFileTemplate.
    /// </summary>
    private List<Sitecore.PriveVo.Models.Meta.MetaItem> GetMeta(SingleConvertControl fuc)
    {
      try
      {
        if (fuc.chbMeta.IsChecked != null)
        {
          if (fuc.chbMeta.IsChecked.Value)
          {
            if (fuc.MetaList != null)
            {
              return fuc.MetaList;
            }
            else if (fuc.CurrentImage.Meta != null)
            {
              return fuc.CurrentImage.Meta;
            }
          }
        }

        return defaultFileControl.MetaList;
      }
      catch
      {
        return GlobalValues.MetaFileTemplate;
      }
    }

    /// <summary>
    /// A checked Workflow box uses the row's combo Tag; otherwise the default row's Tag is used. An
    /// exception, such as a Tag that is not a MediaProcessingJob, leaves null, with no fallback to
    /// the default row.
    /// </summary>
    private MediaProcessingJob GetProcessingWorkflow(SingleConvertControl fuc)
    {
      MediaProcessingJob workflow = null;

      try
      {
        if (fuc.chbWorkflow.IsChecked != null)
        {
          if (fuc.chbWorkflow.IsChecked.Value)
          {
            workflow = (MediaProcessingJob)fuc.cbWorkflows.Tag;
            return workflow;
          }
        }

        workflow = (MediaProcessingJob)this.defaultFileControl.cbWorkflows.Tag;
      }
      catch
      {
      }

      return workflow;
    }
  }
}
