/*
 * Exposes the shared settings the web services need, drawn from three sources: values from an
 * injected settings section, fields of one App Settings item in the master database, and URLs
 * built from the WebHost and AppSettings roots of WebConfigHandler. The constructor resolves the
 * master database and the App Settings item once, and the item-backed properties then read fields
 * from that stored item, returning empty strings when it is missing. Several localization paths
 * are built from SilverlightConfigHandler.CommonSettings.Localizations, the shared cached
 * instance, rather than from this object. Every other property recomputes its value on each read.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Web;

using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Diagnostics;
using Sitecore.PriveVo.Configuration;

namespace Sitecore.PriveVo.WebServices.Configuration
{
  public class CommonSettings
  {
    /// <summary>
    /// The master database, kept so the folder properties can resolve the item references stored in
    /// settings fields.
    /// </summary>
    private readonly Database db;
    /// <summary>
    /// The App Settings item, looked up once in the constructor. It is null when that item does not
    /// exist, and every item-backed getter checks for that first.
    /// </summary>
    private readonly Item appSettings;
    private readonly ISettingsSection settingsSection;

    public CommonSettings(ISettingsSection settingsSection)
    {
      this.settingsSection = settingsSection;

      this.db = Factory.GetDatabase("master");
      // The path is the AppSettings root followed by "/App Settings/App Settings", the same item
      // that MediaSettings and PrintExplorerSettings read.
      this.appSettings = db.GetItem(Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.AppSettings + "/App Settings/App Settings");
    }

    /// <summary>
    /// Does two lookups: the field holds an item reference, which is resolved in master, and the
    /// result is that item's LongID, its path of item IDs rather than its name path. A missing
    /// settings item or a reference that cannot be resolved both give an empty string.
    /// </summary>
    public string ProjectManagerFolder
    {
      get
      {
        if(this.appSettings == null) return string.Empty;

        var folderItem = db.GetItem(this.appSettings.Fields["Project Manager Folder"].Value);
        if(folderItem == null) return string.Empty;

        return folderItem.Paths.LongID;
      }
    }

    /// <summary>
    /// Splits the pipe-separated setting and drops empty pieces, so "Title||Text|" gives ["Title",
    /// "Text"]. A new array is built on every read.
    /// </summary>
    public string[] StandardFields
    {
      get { return this.settingsSection.GetSetting("PriveVo.StandardFields").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries); }
    }

    public string MediaManagerFiles
    {
      get
      {
        if(this.appSettings == null) return string.Empty;

        var folderItem = db.GetItem(this.appSettings.Fields["Media Manager Files"].Value);
        if(folderItem == null) return string.Empty;

        return folderItem.Paths.LongID;
      }
    }

    public string MediaLibraryImages
    {
      get
      {
        if(this.appSettings == null) return string.Empty;

        var folderItem = db.GetItem(this.appSettings.Fields["Media Library Images"].Value);
        if(folderItem == null) return string.Empty;

        return folderItem.Paths.LongID;
      }
    }

    /// <summary>
    /// Returns the raw field value without resolving it, unlike the folder properties, so callers
    /// get whatever the field stores.
    /// </summary>
    public string DefaultSkinID
    {
      get
      {
        if(this.appSettings == null) return string.Empty;

        return this.appSettings.Fields["Default Skin"].Value;
      }
    }

    public string FolderIcon
    {
      get { return this.settingsSection.GetSetting("PriveVo.FolderIcon"); }
    }

    public string PhotoSceneryIcon
    {
      get { return this.settingsSection.GetSetting("PriveVo.PhotoSceneryIcon"); }
    }

    public string FontsService
    {
      get { return this.settingsSection.GetSetting("PriveVo.FontsService"); }
    }

    /// <summary>
    /// "core" is passed to the settings section as the fallback value.
    /// </summary>
    public string CoreDatabase
    {
      get { return this.settingsSection.GetSetting("PriveVo.CoreDatabase", "core"); }
    }

    /// <summary>
    /// Ends in an open "url=" query parameter, so callers append the value they want looked up
    /// directly after it.
    /// </summary>
    public string IconHandler
    {
      get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.WebHost + "/PriveVo/Handlers/IconHandler.ashx?url="; }
    }

    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "uint")]
    public string DownloadHandler
    {
      get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.WebHost + "/PriveVo/Handlers/DownloadHandler.ashx"; }
    }

    public string Shell
    {
      get { return this.settingsSection.GetSetting("PriveVo.Shell", "shell"); }
    }

    public string MediaService
    {
      get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.WebHost + "/PriveVo/Services/MediaService.svc"; }
    }

    public string DesktopService
    {
      get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.WebHost + "/PriveVo/Services/DesktopService.svc"; }
    }

    public string FileService
    {
      get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.WebHost + "/PriveVo/Services/FileService.svc"; }
    }

    public string QrCodeHandler
    {
      get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.WebHost + "/PriveVo/Handlers/QrCodeGeneratorHandler.ashx"; }
    }

    [Obsolete()]
    public string Root
    {
      // Depends on HttpContext.Current, so it only works while an HTTP request is being served.
      get { return HttpContext.Current.Request.MapPath("/"); }
    }

    public string PrintService
    {
      get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.WebHost + "/PriveVo/Services/PrintService.svc"; }
    }

    #region Settings Paths

    public string Localizations
    {
      get { return this.settingsSection.GetSetting("PriveVo.Localizations"); }
    }

    /// <summary>
    /// Goes through the static SilverlightConfigHandler instance, so it follows that instance's
    /// Localizations even when this object was built with a different settings section.
    /// </summary>
    public string EmptySelectionNode
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Empty Selection Node"; }
    }

    public string PrintEditorSettings
    {
      get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.AppSettings + "/App Settings/Print Editor Settings"; }
    }

    /// <summary>
    /// A fixed key, not read from configuration.
    /// </summary>
    public string NoPreviewImage
    {
      get { return "NoPreview"; }
    }

    [Obsolete()]
    public string MailSetting
    {
        get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.AppSettings + "/App Settings/Mail Settings"; }
    }

    public string ResetPasswordMailSetting
    {
        get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.AppSettings + "/App Settings/Reset Password Mail Settings"; }
    }

    #endregion

    public int WcfServiceOpenCloseTimeout
    {
      // 10 is passed as the fallback here and 20 in WcfServiceSendReceiveTimeout. The numbers go
      // to callers unchanged.
      get { return this.settingsSection.GetIntSetting("PriveVo.WcfServiceOpenCloseTimeout", 10); }
    }

    public int WcfServiceSendReceiveTimeout
    {
      get { return this.settingsSection.GetIntSetting("PriveVo.WcfServiceSendReceiveTimeout", 20); }
    }

    public string Localization
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Center/Localization"; }
    }

    #region Profile Management

    public string HomePanels
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Center/Home Panels"; }
    }

    #endregion //Profile Management

    public string SkinsPath
    {
      get { return this.settingsSection.GetSetting("PriveVo.SkinsPath"); }
    }

    /// <summary>
    /// Fixed at 1 whatever the configuration says.
    /// </summary>
    public int TreeLoadDepth
    {
      get { return 1; }
    }

    public string DesktopServiceProvider
    {
      get { return this.settingsSection.GetSetting("PriveVo.DesktopServiceProvider"); }
    }


  }
}
