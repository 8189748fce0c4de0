/*
 * Holds the media manager's settings, drawn from three sources: an injected settings section for
 * counts, queue names and paths; fields of the App Settings item in master, looked up once in the
 * constructor; and fixed item paths built on the AppSettings root of WebConfigHandler or on
 * Localizations from the shared SilverlightConfigHandler.CommonSettings. Item-backed getters
 * return an empty string or false when the App Settings item is missing. The image processing
 * paths form a small tree: ImageProcessing is the base, and Download, Upload and Convert each
 * append one segment to it.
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
  public class MediaSettings
  {
    private readonly Database db;
    /// <summary>
    /// Null when no App Settings item exists under the AppSettings root. Each getter that reads a
    /// field checks this first.
    /// </summary>
    private readonly Item appSettings;
    private readonly ISettingsSection settingsSection;

    public MediaSettings(ISettingsSection settingsSection)
    {
      this.settingsSection = settingsSection;

      this.db = Factory.GetDatabase("master");
      this.appSettings = db.GetItem(Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.AppSettings + "/App Settings/App Settings");
    }

    public string MediaMetaSectionName
    {
      // Returns the field's raw value, or an empty string when the settings item is absent.
      get { if(this.appSettings != null) return this.appSettings.Fields["Media Meta Section Name"].Value; return string.Empty; }
    }

    public int MaxVisibleUploadsCount
    {
      // 5 is passed as the fallback here, and MaxUploadsCount passes 15.
      get { return this.settingsSection.GetIntSetting("PriveVo.MaxVisibleUploadsCount", 5); }
    }

    public int MaxUploadsCount
    {
      get { return this.settingsSection.GetIntSetting("PriveVo.MaxUploadsCount", 15); }
    }

    public string RichTextEditorToolbar
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Media Manager/Toolbars/Rich Text Editor Toolbar"; }
    }

    public string PathToIccFile
    {
      get { return this.settingsSection.GetSetting("PriveVo.PathToICCFile"); }
    }

    #region Wcf Settings

    public string ImageProcessing
    {
      // The base path for image processing, the AppSettings root plus "/Files Processing".
      // ImageProcessingDownload, Upload and Convert all extend it, so changing it moves all three.
      get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.AppSettings + @"/Files Processing"; }
    }

    #endregion //Wcf Settings

    #region Localization Settings

    public string Localization
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + @"/Media Manager/Localization"; }
    }

    #endregion //Localization Settings

    public string DashboardServiceType
    {
      // Uses the convert queue name, whereas FileServiceSettings reads the upload queue name for
      // its property of the same name.
      get { return this.settingsSection.GetSetting("PriveVo.ConvertDashboardQueueName"); }
    }

    public string DashboardServiceMethod
    {
      // A fixed method name, the same one FileServiceSettings returns.
      get { return "ImageProcessing"; }
    }

    public string ImageProcessingDownload
    {
      // With the AppSettings root R, this gives R + "/Files Processing/Download".
      get { return ImageProcessing + "/Download"; }
    }

    public string ImageProcessingUpload
    {
      get { return ImageProcessing + "/Upload"; }
    }

    public string ImageProcessingConvert
    {
       get { return ImageProcessing + "/Convert"; }
    }

    public string MediaServiceProvider
    {
      get { return this.settingsSection.GetSetting("PriveVo.MediaServiceProvider"); }
    }

    #region Settings Paths

    /// <summary>
    /// Resolves the referenced template item in master and returns its name path (FullPath), not
    /// the ID path CommonSettings returns for folders. It returns an empty string when either
    /// lookup fails.
    /// </summary>
    public string ImageTemplate
    {
      get
      {
        if(this.appSettings == null) return string.Empty;

        var templateItem = db.GetItem(this.appSettings.Fields["Image Template"].Value);
        if(templateItem == null) return string.Empty;

        return templateItem.Paths.FullPath;
      }
    }

    public string ResponseType
    {
      get { return "Notifying"; }
    }

    public string SearchNode
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Media Manager/Search Node"; }
    }

    public string MainToolbar
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Media Manager/Toolbars/Main Tab Toolbar"; }
    }

    public string FileContextMenu
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Media Manager/Toolbars/File Context Menu"; }
    }

    public string FolderContextMenu
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Media Manager/Toolbars/Folder Context Menu"; }
    }

    public string ViewToolBar
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Media Manager/Toolbars/View Toolbar"; }
    }

    public string MediaContextMenu
    {
        get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Media Manager/Toolbars/Media Context Menu"; }
    }

    public string ImageGridColumns
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Media Manager/Grid Columns/Image Columns"; }
    }

    public string ImageSearchGridColumns
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Media Manager/Grid Columns/Search Image Columns"; }
    }

    public string ImageCleanTemp
    {
      get { return this.settingsSection.GetSetting("PriveVo.ImageCleanTemp"); }
    }

    public string MediaThumbnailPath
    {
        get { return settingsSection.GetSetting("PriveVo.MediaThumbnailPath"); }
    }

    [Obsolete]
    public string EmptyImageItem
    {
      get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.AppSettings + "/App Settings/Empty Image Item"; }
    }

    public string ImageStorePaths
    {
        // Points at the item holding image store paths, under "/App Settings/Url Settings".
        get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.AppSettings + "/App Settings/Url Settings/Image Store Paths"; }
    }

    public string WorkboxNode
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Media Manager/Workbox Node"; }
    }

    public string WorkboxGridColumns
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Media Manager/Grid Columns/Workbox Columns"; }
    }

    public bool HasWorkbox
    {
      // false is passed to the section as the fallback value.
      get { return this.settingsSection.GetBoolSetting("PriveVo.MediaHasWorkbox", false); }
    }

    public string ImageMetaToolBar
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Media Manager/Toolbars/Image Meta Toolbar"; }
    }

    public string ImageEditorToolBar
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Media Manager/Toolbars/Image Editor Toolbar"; }
    }

    public string UndoRedoToolBar
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Media Manager/Toolbars/Undo Redo Toolbar"; }
    }

    public string ImageEditorSettings
    {
      get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.AppSettings + "/App Settings/Image Editor Settings"; }
    }
    
    public bool ValidateReferredItemDelete
    {
      get
      {
        // True only when the settings item exists and the field value is exactly "1", which is
        // what a checked checkbox field stores. Any other value, including an empty one, reads as
        // false.
        return this.appSettings != null && this.appSettings.Fields["Validate Referred Items Delete"].Value == "1";
      }
    }
    
    #endregion

  }
}
