namespace Sitecore.PriveVo.Editor.Common
{
  /// <summary>
  /// Represents left panel mode of the web editor
  /// </summary>
  public enum WebEditorLeftPanelMode
  {
    /// <summary>
    /// Implicitly zero, so Collapsed is the default value; reordering renumbers members.
    /// </summary>
    Collapsed,
    Hidden,
    Pages,
    Properties,
  }
}
