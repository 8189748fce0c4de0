namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  /// <summary>
  /// Define Alignments.
  /// </summary>
  public enum Alignment
  {
    /// <summary>The left alignment.</summary>
    LeftAlignment,

    /// <summary>The top alignment.</summary>
    TopAlignment,

    /// <summary>The right alignment.</summary>
    RightAlignment,

    /// <summary>The bottom alignment.</summary>
    BottomAlignment,

    /// <summary>The horizontal alignment.</summary>
    HorizontalAlignment,

    /// <summary>The center alignment.</summary>
    CenterAlignment,

    /// <summary>The vertical alignment.</summary>
    VerticalAlignment,

    /// <summary>The original size.</summary>
    OriginalSize,

    /// <summary>The proportional adjust.</summary>
    ProportionalAdjust,

    /// <summary>The proportional fill.</summary>
    ProportionalFill,

    /// <summary>The fit content proportional center.</summary>
    FitContentProportionalCenter,

    /// <summary>The fill content proportional center.</summary>
    FillContentProportionalCenter,

    /// <summary>None - used in printing for centering images to container.</summary>
    None,

    /// <summary>Scaled both horizontally and vertically.</summary>
    HorizontalVertical,

    /// <summary>Placed at the top left.</summary>
    TopLeft,

    /// <summary>Placed at the top centre.</summary>
    TopCenter,

    /// <summary>Placed at the top right.</summary>
    TopRight,

    /// <summary>Placed at the middle left.</summary>
    MiddleLeft,

    /// <summary>Centred vertically, scaled to the height.</summary>
    CenterLeft,

    /// <summary>The graphic keeps its size.</summary>
    FitGraphicSize,

    /// <summary>The frame takes the graphic's size.</summary>
    FitFrameSize,

    /// <summary>The graphic masked by the frame.</summary>
    Mask,

    /// <summary>Scaled to fit the frame.</summary>
    ScaleToFit,

    /// <summary>Scaled to fit the frame's width.</summary>
    ScaleToFitHorizontal,

    /// <summary>Scaled to fit the frame's height.</summary>
    ScaleToFitVertical,

    /// <summary>Scaled to the parent.</summary>
    ScaleToParent,

    /// <summary>Bounded by the frame.</summary>
    Bounded,

    /// <summary>Bounded on all sides.</summary>
    BoundedAll,

    /// <summary>Bounded by the frame's height.</summary>
    BoundedHeight,

    /// <summary>Bounded by the frame's width.</summary>
    BoundedWidth,

    /// <summary>Extends to the bleed.</summary>
    Bleed,

    /// <summary>Stretched to the frame.</summary>
    Stretch,

    /// <summary>Scaled uniformly (an image frame's fit, beside ProportionalAdjust in one switch).</summary>
    Uniform,
  }

  /// <summary>
  /// Clipboard operation.
  /// </summary>
  public enum ClipboardOperationType
  {
    /// <summary>The cut.</summary>
    Cut,

    /// <summary>The copy.</summary>
    Copy,

    /// <summary>The paste.</summary>
    Paste,
  }

  /// <summary>
  /// The Item operation type.
  /// </summary>
  public enum ItemOperationType
  {
    /// <summary>
    /// Item renaming.
    /// </summary>
    Rename = 1,

    /// <summary>
    /// Item creation.
    /// </summary>
    Create,

    /// <summary>
    /// Item duplication.
    /// </summary>
    Duplicate
  }

  /// <summary>
  /// Layout modes.
  /// </summary>
  public enum LayoutMode
  {
    /// <summary>
    /// The large.
    /// </summary>
    Large = 0,

    /// <summary>
    /// The small.
    /// </summary>
    Small
  }
}
