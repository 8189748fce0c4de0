using System.Windows.Media;

using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor
{
  /// <summary>
  /// Swatch represents a color saved in PriveVo Engine.
  /// </summary>
  public class WebEditorSwatch
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="WebEditorSwatch"/> class.
    /// </summary>
    public WebEditorSwatch()
    {            
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="WebEditorSwatch"/> class.
    /// </summary>
    /// <param name="parentSwatch">The parent swatch.</param>
    public WebEditorSwatch(PrintWebEditorSwatch parentSwatch)
    {
      Name = parentSwatch.Name;

      // Only Rgb and Cmyk are handled. Any other mode leaves RealColor at default(Color), with
      // every channel including alpha at zero.
      switch (parentSwatch.ColorMode)
      {
        case PrintWebEditorColorMode.Rgb:
          // Alpha is fixed at 255, so an RGB swatch is always fully opaque.
          RealColor = Color.FromArgb(255, parentSwatch.Red, parentSwatch.Green, parentSwatch.Blue);
          break;
        case PrintWebEditorColorMode.Cmyk:
          // CMYK components go through CmykHelper to get a displayable RGB Color.
          var rgbColor = CmykHelper.Convert(parentSwatch.Cyan, parentSwatch.Magenta, parentSwatch.Yellow, parentSwatch.Key);
          RealColor = rgbColor;
          break;
      }
    }

    /// <summary>
    /// Gets or sets the real color.
    /// </summary>
    /// <value>
    /// The real color.
    /// </value>
    public Color RealColor { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    public string Name { get; set; }
  }
}
