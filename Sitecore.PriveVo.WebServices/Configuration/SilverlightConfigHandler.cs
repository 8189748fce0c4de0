/*
 * Gives static, lazily built access to the four settings objects. Each getter returns its stored
 * instance if there is one. Otherwise it reads its node under "privevo/" from the Sitecore
 * configuration, asserts the node exists, has the factory create an ISettingsSection from it,
 * wraps that in the settings class and stores the result for later calls. If any step throws, the
 * field stays null and the next read tries again. The settings objects use CommonSettings from
 * here to build localization paths, so reading those properties also builds CommonSettings if it
 * does not exist yet.
 */
using Sitecore.Configuration;
using Sitecore.Diagnostics;
using Sitecore.PriveVo.Configuration;

namespace Sitecore.PriveVo.WebServices.Configuration
{
  public class SilverlightConfigHandler
  {
    private static CommonSettings commonSettings;
    private static PrintExplorerSettings printSettings;
    private static MediaSettings mediaSettings;
    private static FileServiceSettings fileServiceSettings;

    public static CommonSettings CommonSettings
    {
      get
      {
        if(commonSettings != null)
        {
          return commonSettings;
        }

        var configNode = Sitecore.Configuration.Factory.GetConfigNode("privevo/common");
        // Assert.IsNotNull throws when the node is missing, so a missing config section fails here
        // rather than inside the factory.
        Assert.IsNotNull(configNode, "privevo/common");

        var settingsSection = Sitecore.Configuration.Factory.CreateObject<ISettingsSection>(configNode);

        // Assigns and returns in one step. From then on the same instance, with the App Settings
        // item it looked up in its constructor, is returned for as long as the static field holds
        // it.
        return commonSettings = new CommonSettings(settingsSection);
      }
    }

    public static MediaSettings MediaSettings
    {
      get
      {
        if(mediaSettings != null)
        {
          return mediaSettings;
        }

        var configNode = Sitecore.Configuration.Factory.GetConfigNode("privevo/media");
        Assert.IsNotNull(configNode, "privevo/media");

        var settingsSection = Sitecore.Configuration.Factory.CreateObject<ISettingsSection>(configNode);

        return mediaSettings = new MediaSettings(settingsSection);
      }
    }

    public static PrintExplorerSettings PrintSettings
    {
      get
      {
        if(printSettings != null)
        {
          return printSettings;
        }

        var configNode = Sitecore.Configuration.Factory.GetConfigNode("privevo/privevoexplorer");
        Assert.IsNotNull(configNode, "privevo/privevoexplorer");

        var settingsSection = Sitecore.Configuration.Factory.CreateObject<ISettingsSection>(configNode);

        return printSettings = new PrintExplorerSettings(settingsSection);
      }
    }

    public static FileServiceSettings FileServiceSettings
    {
      get
      {
          if (fileServiceSettings != null)
          {
              return fileServiceSettings;
          }

          var configNode = Sitecore.Configuration.Factory.GetConfigNode("privevo/fileservice");
          Assert.IsNotNull(configNode, "privevo/fileservice");

          var settingsSection = Sitecore.Configuration.Factory.CreateObject<ISettingsSection>(configNode);

          return fileServiceSettings = new FileServiceSettings(settingsSection);
      }
    }
  }
}
