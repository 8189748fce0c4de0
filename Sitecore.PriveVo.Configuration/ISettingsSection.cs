namespace Sitecore.PriveVo.Configuration
{
  /// <summary>
  /// The settings of one PriveVo config node.
  /// </summary>
  public interface ISettingsSection
  {
    string GetSetting(string name);

    string GetSetting(string name, string defaultValue);

    int GetIntSetting(string name, int defaultValue);

    bool GetBoolSetting(string name, bool defaultValue);
  }
}
