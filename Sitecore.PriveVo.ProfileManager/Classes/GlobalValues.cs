/*
 * Static properties shared across the profile manager: the current user, the loading-popup
 * strings, the main grid, the control that owns popups, and the loaded languages and skins.
 */
namespace Sitecore.PriveVo.ProfileManager.Classes
{
  using System.Collections.Generic;
  using System.Windows.Controls;
  using Sitecore.PriveVo.Models.Common;
  using Sitecore.PriveVo.Models.Skin;

  public class GlobalValues
  {
    public static PrintUser CurrentUser { get; set; }
    public static Dictionary<string, string> LoadingLocalization { get; set; }
    public static Grid MainGrid { get; set; }
    public static UserControl MasterParent { get; set; }
    public static List<LanguageItem> AllLanguages { get; set; }
    public static List<SkinItem> AllSkins { get; set; }
  }
}
