using System.Collections.Generic;

namespace Sitecore.PriveVo.PublishingEngine
{
  /// <summary>
  /// What the print engine makes of a page or document.
  /// </summary>
  public class PrintOptions
  {
    public PrintOptions()
    {
      PrintExportType = PrintExportType.Pdf;
      Parameters = new Dictionary<string, object>();
    }

    /// <summary>Draws at the high resolution.</summary>
    public bool UseHighRes { get; set; }

    public PrintExportType PrintExportType { get; set; }

    /// <summary>Further settings of the renderer, by name.</summary>
    public Dictionary<string, object> Parameters { get; private set; }
  }

  /// <summary>
  /// The file the print engine writes.
  /// </summary>
  public enum PrintExportType
  {
    Pdf,
    Jpeg
  }
}
