using System.Web;
using Sitecore.Configuration;
using Sitecore.IO;

namespace Sitecore.PriveVo.Configuration
{
  /// <summary>
  /// The PriveVo settings of the site's config that the web services share: node privevo/common.
  /// </summary>
  public static class WebConfigHandler
  {
    private static CommonSection commonSettings;
    private static EngineSection engineSettings;

    public static CommonSection CommonSettings
    {
      get { return commonSettings ?? (commonSettings = new CommonSection(Factory.CreateObject<ISettingsSection>(Factory.GetConfigNode("privevo/common")))); }
    }

    public static EngineSection PriveVoEngineSettings
    {
      get { return engineSettings ?? (engineSettings = new EngineSection(Factory.CreateObject<ISettingsSection>(Factory.GetConfigNode("privevo/common")))); }
    }

    /// <summary>
    /// The publishing engine's folders and templates, from node privevo/common.
    /// </summary>
    public class EngineSection
    {
      private readonly ISettingsSection settings;

      public EngineSection(ISettingsSection settings)
      {
        this.settings = settings;
      }

      /// <summary>The folder of the projects' publishing files, as a file path.</summary>
      public string ProjectsFolder
      {
        get { return FileUtil.MapPath(settings.GetSetting("PriveVo.ProjectsFolder", "/App_Data/PriveVo/Projects")); }
      }

      /// <summary>The folder of the engine's cached files, as a file path.</summary>
      public string PublishingCachePath
      {
        get { return FileUtil.MapPath(settings.GetSetting("PriveVo.PublishingCachePath", "/App_Data/PriveVo/Cache")); }
      }

      /// <summary>The item path of the engine's templates, ending in "/".</summary>
      public string EngineTemplates
      {
        get { return settings.GetSetting("PriveVo.EngineTemplates", "/sitecore/templates/PriveVo/Engine/"); }
      }
    }

    public class CommonSection
    {
      private readonly ISettingsSection settings;

      public CommonSection(ISettingsSection settings)
      {
        this.settings = settings;
      }

      /// <summary>The content database.</summary>
      public string Database
      {
        get { return settings.GetSetting("PriveVo.Database", "master"); }
      }

      /// <summary>The domain of the PriveVo users.</summary>
      public string Domain
      {
        get { return settings.GetSetting("PriveVo.Domain", "sitecore"); }
      }

      /// <summary>The content folder that holds "App Settings", "Files Processing" and "Publishing Settings".</summary>
      public string AppSettings
      {
        get { return settings.GetSetting("PriveVo.AppSettings"); }
      }

      /// <summary>The log4net logger.</summary>
      public string LoggerName
      {
        get { return settings.GetSetting("PriveVo.LoggerName", "PriveVo"); }
      }

      /// <summary>The site's address, "http://host:port"; by default that of the current request.</summary>
      public string WebHost
      {
        get
        {
          var webHost = settings.GetSetting("PriveVo.WebHost");
          if (string.IsNullOrEmpty(webHost) && HttpContext.Current != null)
            webHost = HttpContext.Current.Request.Url.GetLeftPart(System.UriPartial.Authority);
          return webHost;
        }
      }
    }
  }
}
