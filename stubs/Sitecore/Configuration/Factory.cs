// Stand-in for Sitecore's configuration API (Sitecore.Configuration): the site folder, the <sitecore>
// section of its web.config, settings, config nodes, objects made from config nodes, databases and domains.
// The site folder is the ASP.NET application's folder; tests run in such an application domain too, on a
// copy of the site folder (tests/SiteFolder.cs).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Web.Hosting;
using System.Xml;
using Sitecore.Data;
using Sitecore.Security.Domains;

namespace Sitecore.Configuration
{
  public static class ConfigReader
  {
    private static XmlNode section;

    public static string SiteFolder
    {
      get { return HostingEnvironment.ApplicationPhysicalPath; }
    }

    // The <sitecore> element of the site's web.config.
    public static XmlNode Section
    {
      get
      {
        if (section == null)
        {
          var doc = new XmlDocument();
          doc.Load(Path.Combine(SiteFolder, "web.config"));
          section = doc.SelectSingleNode("/configuration/sitecore");
          if (section == null)
            throw new ConfigurationErrorsException("web.config has no <sitecore> section: " + SiteFolder);
        }
        return section;
      }
    }

    // Maps "~/a/b", "/a/b" or "a/b" to a file path under the site folder.
    public static string MapPath(string path)
    {
      path = (path ?? string.Empty).TrimStart('~').TrimStart('/', '\\');
      return Path.Combine(SiteFolder, path.Replace('\\', '/'));
    }
  }

  public static class Factory
  {
    private static readonly Dictionary<string, Database> Databases = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);

    public static XmlNode GetConfigNode(string xpath)
    {
      return ConfigReader.Section.SelectSingleNode(xpath);
    }

    // Creates the object named by the node's "type" attribute, handing it the node when it has a constructor for one.
    public static T CreateObject<T>(XmlNode configNode) where T : class
    {
      var type = Type.GetType(configNode.Attributes["type"].Value, true);
      var withNode = type.GetConstructor(new[] { typeof(XmlNode) });
      return (T)(withNode != null ? withNode.Invoke(new object[] { configNode }) : Activator.CreateInstance(type));
    }

    // A database is a folder of content files: App_Data/content/<name>/*.xml under the site folder.
    public static Database GetDatabase(string name)
    {
      lock (Databases)
      {
        Database database;
        if (!Databases.TryGetValue(name, out database))
        {
          var folder = ConfigReader.MapPath("App_Data/content/" + name);
          if (!Directory.Exists(folder))
            throw new InvalidOperationException("Could not find database: " + name);
          Databases[name] = database = new Database(name, folder);
        }
        return database;
      }
    }

    // The domains are listed in <sitecore><domains><domain name="..."/>.
    public static Domain GetDomain(string name)
    {
      foreach (XmlElement node in ConfigReader.Section.SelectNodes("domains/domain"))
      {
        if (string.Equals(node.GetAttribute("name"), name, StringComparison.OrdinalIgnoreCase))
          return new Domain(node.GetAttribute("name"));
      }
      return null;
    }

  }

  // <sitecore><settings><setting name="..." value="..."/>
  public static class Settings
  {
    public static string GetSetting(string name)
    {
      return GetSetting(name, string.Empty);
    }

    public static string GetSetting(string name, string defaultValue)
    {
      var node = ConfigReader.Section.SelectSingleNode("settings/setting[@name='" + name + "']") as XmlElement;
      return node != null ? node.GetAttribute("value") : defaultValue;
    }

    public static int GetIntSetting(string name, int defaultValue)
    {
      int value;
      return int.TryParse(GetSetting(name), out value) ? value : defaultValue;
    }

    internal static bool GetBoolSetting(string name, bool defaultValue)
    {
      bool value;
      return bool.TryParse(GetSetting(name), out value) ? value : defaultValue;
    }

    public static string ClientLanguage
    {
      get { return GetSetting("ClientLanguage", "en"); }
    }

    public static string ItemNameValidation
    {
      get { return GetSetting("ItemNameValidation"); }
    }

    public static bool RecycleBinActive
    {
      get { return GetBoolSetting("RecycleBinActive", true); }
    }

    public static class Media
    {
      // The folder of file-based media, a site path.
      public static string FileFolder
      {
        get { return GetSetting("Media.FileFolder", "/App_Data/MediaFiles"); }
      }
    }

    public static class Login
    {
      public static bool DisableChangePassword
      {
        get { return GetBoolSetting("Login.DisableChangePassword", false); }
      }

      public static bool DisablePasswordRecovery
      {
        get { return GetBoolSetting("Login.DisablePasswordRecovery", false); }
      }

      public static bool RememberLastLoggedInUserName
      {
        get { return GetBoolSetting("Login.RememberLastLoggedInUserName", false); }
      }
    }
  }
}
