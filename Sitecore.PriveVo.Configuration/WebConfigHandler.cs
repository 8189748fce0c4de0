using System.Web;
using Sitecore.Configuration;

namespace Sitecore.PriveVo.Configuration
{
  /// <summary>
  /// The PriveVo settings of the site's config that the web services share: node privevo/common.
  /// </summary>
  public static class WebConfigHandler
  {
    private static CommonSection commonSettings;

    public static CommonSection CommonSettings
    {
      get { return commonSettings ?? (commonSettings = new CommonSection(Factory.CreateObject<ISettingsSection>(Factory.GetConfigNode("privevo/common")))); }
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
