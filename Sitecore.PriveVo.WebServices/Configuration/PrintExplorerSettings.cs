/*
 * Supplies the print explorer and its page editor with settings drawn from an injected section,
 * from reference fields of the App Settings item in master, and from fixed item paths under the
 * Explorer localization tree or the AppSettings root. The App Settings item is fetched once in the
 * constructor. Each item-backed getter checks it, resolves the referenced item in master, and
 * returns either its name path or its ID path, several with a trailing "/" so callers can append a
 * child name. Missing items give an empty string with no slash. Localization paths come from the
 * shared SilverlightConfigHandler.CommonSettings, not from this section.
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
  public class PrintExplorerSettings
  {
    private readonly Database db;
    /// <summary>
    /// Null when the App Settings item is absent, in which case every item-backed getter returns an
    /// empty string.
    /// </summary>
    private readonly Item appSettings;
    private readonly ISettingsSection settingsSection;

    public PrintExplorerSettings(ISettingsSection settingsSection)
    {
      this.settingsSection = settingsSection;

      this.db = Factory.GetDatabase("master");
      // The same App Settings item path that CommonSettings and MediaSettings use.
      this.appSettings = db.GetItem(Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.AppSettings + "/App Settings/App Settings");
    }

    public string PrintServiceProvider
    {
      get { return this.settingsSection.GetSetting("PriveVo.PrintServiceProvider"); }
    }
    
    public string Localization
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Localization"; }
    }

    public string WorkboxNode
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Workbox Node"; }
    }

    public string RichTextEditorToolbar
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Rich Text Editor Toolbar"; }
    }

    public string SearchNode
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Search Node"; }
    }
    
    public bool HasWorkbox
    {
      // false is passed to the section as the fallback value.
      get { return this.settingsSection.GetBoolSetting("PriveVo.PrintHasWorkbox", false); }
    }
    
    public int ReportItemMinUsageCount
    {
      // 0 is passed to the section as the fallback value.
      get { return this.settingsSection.GetIntSetting("PriveVo.ReportItemMinUsageCount", 0); }
    }
    
    /// <summary>
    /// Grid column definitions live under "/Explorer/Grid Columns", and each of these properties
    /// appends its own child name.
    /// </summary>
    public string ProjectsGridColumns
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Grid Columns/Projects Grid Columns"; }
    }

    public string PagesGridColumns
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Grid Columns/Pages Grid Columns"; }
    }

    public string PageDataGridColumns
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Grid Columns/Page Data Grid Columns"; }
    }

    public string SearchProjectsGridColumns
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Grid Columns/Search Projects Grid Columns"; }
    }

    public string ProjectsWorkboxGridColumns
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Grid Columns/Projects Workbox Grid Columns"; }
    }

    public string DocumentsGridColumns
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Grid Columns/Documents Grid Columns"; }
    }

    #region Toolbars

    /// <summary>
    /// Named ViewMenu, but it points at the "View Toolbar" item.
    /// </summary>
    public string ViewMenu
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/View Toolbar"; }
    }

    public string MainMenu
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Main Menu"; }
    }

    public string ContextMenu
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Context Menu"; }
    }

    public string FolderContextMenu
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Folder Context Menu"; }
    }

    public string DocumentsContextMenu
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Documents Context Menu"; }
    }

    public string PagesContextMenu
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Pages Context Menu"; }
    }

    public string PageContextMenu
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Page Context Menu"; }
    }

    #endregion

    /// <summary>
    /// A pipe-separated list with empty entries removed, so "Title|Author|" gives ["Title",
    /// "Author"]. MetaSections splits its setting the same way, and both build a new array on each
    /// read.
    /// </summary>
    public string[] MetaFields
    {
      get { return this.settingsSection.GetSetting("PriveVo.MetaFields").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries); }
    }

    public string[] MetaSections
    {
      get { return this.settingsSection.GetSetting("PriveVo.MetaSections").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries); }
    }

    /// <summary>
    /// Returns the name path of the branch item the field references. It is empty if either the
    /// settings item or the referenced item is missing, and DocumentBranch follows the same steps.
    /// </summary>
    public string ProjectBranch
    {
      get
      {
        if(this.appSettings == null) return string.Empty;

        var projectItem = db.GetItem(this.appSettings.Fields["Project Branch"].Value);
        if(projectItem == null) return string.Empty;

        return projectItem.Paths.FullPath;
      }
    }

    public string DocumentBranch
    {
      get
      {
        if(this.appSettings == null) return string.Empty;

        var docItem = db.GetItem(this.appSettings.Fields["Document Branch"].Value);
        if(docItem == null) return string.Empty;

        return docItem.Paths.FullPath;
      }
    }
    
    public string IDSettings
    {
      // Ends in "/" so a child item name can be appended directly without adding a separator.
      get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.AppSettings + "/App Settings/ProjectID Settings/"; }
    }

    /// <summary>
    /// Adds a trailing "/" to the resolved name path so callers can append a page type name. The
    /// empty result has no slash, so appending to it gives a bare name. EngineBranches and
    /// FolderTemplates work the same way.
    /// </summary>
    public string PageTypes
    {
      get
      {
        if(this.appSettings == null) return string.Empty;

        var pagesItem = db.GetItem(this.appSettings.Fields["Page Types"].Value);
        if(pagesItem == null) return string.Empty;

        return pagesItem.Paths.FullPath + "/";
      }
    }

    public string EngineBranches
    {
      get
      {
        if(this.appSettings == null) return string.Empty;

        var pagesItem = db.GetItem(this.appSettings.Fields["Engine Branches"].Value);
        if(pagesItem == null) return string.Empty;

        return pagesItem.Paths.FullPath + "/";
      }
    }

    public string FolderTemplates
    {
      get
      {
        if(this.appSettings == null) return string.Empty;

        var folderItem = db.GetItem(this.appSettings.Fields["Folder Templates"].Value);
        if(folderItem == null) return string.Empty;

        return folderItem.Paths.FullPath + "/";
      }
    }

    public string PagePreviewsFolder
    {
      get
      {
        if (this.appSettings == null) return string.Empty;

        // Checks that the field exists on the settings item before reading its value.
        var folderItem = db.GetItem(this.appSettings.Fields["Page Previews Folder"] != null ? this.appSettings.Fields["Page Previews Folder"].Value : string.Empty);
        if (folderItem == null) return string.Empty;

        // Returns the ID path (LongID) with a trailing "/", whereas the branch and template
        // lookups above return name paths.
        return folderItem.Paths.LongID + "/";
      }
    }

    public string FontsFolderPath
    {
      get { return this.settingsSection.GetSetting("PriveVo.FontsFolderPath"); }
    }

    public string FontsListXmlPath
    {
      get { return this.settingsSection.GetSetting("PriveVo.FontsListXmlPath"); }
    }

    #region PageEditor

    /// <summary>
    /// The page editor's toolbars live under "/Explorer/Toolbars/Editor Control", and each property
    /// in this region appends one child name.
    /// </summary>
    public string PageEditorToolBar
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Editor Control/Toolbar"; }
    }

    public string PageEditorToolBox
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Editor Control/Toolbox"; }
    }

    public string PageEditorZoomToolBar
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Editor Control/Zoom Panel"; }
    }

    public string AdditionalToolBoxesPanel
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Editor Control/Additional Toolbox"; }
    }

    public string PageEditorStructureToolBoxMenu
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Editor Control/Editor Structure Toolbox Menu"; }
    }

    public string PageEditorLibraryToolBoxMenu
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Editor Control/Editor Library Toolbox Menu"; }
    }

    public string PageEditorPagesToolBoxMenu
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Editor Control/Editor Pages Toolbox Menu"; }
    }

    public string PageEditorUndoRedoPanel
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Editor Control/Undo Redo Panel"; }
    }

    #endregion //PageEditor

    /// <summary>
    /// Has the same child name as MediaSettings.ImageMetaToolBar, but sits under the Explorer
    /// branch instead of Media Manager.
    /// </summary>
    public string ImageMetaToolBar
    {
      get { return SilverlightConfigHandler.CommonSettings.Localizations + "/Explorer/Toolbars/Image Meta Toolbar"; }
    }

    public string PublishSettings
    {
      // Sits directly under the AppSettings root, not under "/App Settings" like IDSettings.
      get { return Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.AppSettings + "/Publishing Settings"; }
    }
  }
}
