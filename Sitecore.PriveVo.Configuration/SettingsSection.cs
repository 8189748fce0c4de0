/*
 * Reads named settings from the setting children of one config node. Each lookup takes the first
 * setting whose name matches and returns its value text. The int and bool readers parse that text
 * and fall back to the caller's default.
 */
using System.Xml;

namespace Sitecore.PriveVo.Configuration
{
  /// <summary>
  /// The &lt;setting name="..." value="..."/&gt; children of a config node such as
  /// &lt;privevo&gt;&lt;common type="Sitecore.PriveVo.Configuration.SettingsSection, Sitecore.PriveVo.Configuration"&gt;,
  /// made by Sitecore.Configuration.Factory.CreateObject.
  /// </summary>
  public class SettingsSection : ISettingsSection
  {
    private readonly XmlNode configNode;

    public SettingsSection(XmlNode configNode)
    {
      this.configNode = configNode;
    }

    public string GetSetting(string name)
    {
      return GetSetting(name, string.Empty);
    }

    public string GetSetting(string name, string defaultValue)
    {
      var setting = configNode.SelectSingleNode("setting[@name='" + name + "']") as XmlElement;
      return setting != null ? setting.GetAttribute("value") : defaultValue;
    }

    public int GetIntSetting(string name, int defaultValue)
    {
      int value;
      // A missing setting gives an empty string here, which fails to parse: "42" gives 42, while
      // an absent or "abc" value gives the default.
      return int.TryParse(GetSetting(name), out value) ? value : defaultValue;
    }

    public bool GetBoolSetting(string name, bool defaultValue)
    {
      bool value;
      // Only "true" or "false", in any case, parse; "1" gives the default.
      return bool.TryParse(GetSetting(name), out value) ? value : defaultValue;
    }
  }
}
