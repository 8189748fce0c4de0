//-----------------------------------------------------------------------
// <summary>Defines the WebEditorPath type.</summary>
//-----------------------------------------------------------------------

namespace Sitecore.PriveVo.Editor.DrawingItems {
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Markup;
  using System.Windows.Media;
  using System.Windows.Shapes;
  using Sitecore.PriveVo.Editor.Common;
  using Sitecore.PriveVo.Models.WebEditor;
  using Sitecore.PriveVo.Silverlight.Controls.Common;
  using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

  /// <summary>
  /// A path web editoritem
  /// </summary>
  public class WebEditorPath : WebEditorItem {
    #region Private Fields

    /// <summary>
    /// The path
    /// </summary>
    private Path innerPath;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="WebEditorPath"/> class.
    /// </summary>
    /// <param name="offsetX">The offset X.</param>
    /// <param name="offsetY">The offset Y.</param>
    /// <param name="path">The path</param>
    /// <param name="parentContainer">The parent container.</param>
    /// <param name="core">The Core.</param>
    public WebEditorPath(double offsetX, double offsetY, PrintWebEditorPath path, WebEditorItem parentContainer, ICore core) : base(core) {
      this.Type = path.Type;
      this.ParentContainer = parentContainer;
      this.Page = parentContainer;
      this.Layer = this.Core.GetLayer(path.LayerName);
      this.ZIndex = this.Layer.ZIndex + path.ZIndex;
      this.Layer.AddItem(this);
      this.IsLocked = !path.AllowWrite || this.Layer.IsLocked;
      // OriginalItem is set here as a PrintWebEditorPath, which is what the cast in LinkItem
      // relies on.
      this.OriginalItem = path;
      this.ItemID = this.OriginalItem.ID;
      // The raw point data is wrapped in a Path element and passed with the Closed flag to
      // LinePointParser, which returns the geometry string used below.
      string pathData = LinePointParser.GetPathData("<Path>" + path.Data + "</Path>", path.Closed);

      // The geometry string is placed into the Data attribute of a XAML Path, and XamlReader
      // parses it into a shape.
      this.innerPath = (Path)XamlReader.Load("<Path xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" Data=\"" + pathData + "\"/>");
      // The thickness is scaled and negated as for the ellipse, so 2 becomes -2.6; only its
      // absolute value is used for layout.
      this.innerPath.StrokeThickness = -path.StrokeThickness * 1.3;
      // Round joins are set on the path's corners.
      this.innerPath.StrokeLineJoin = PenLineJoin.Round;

      // The stroke follows the same name rules as the ellipse: empty gives black, "None" gives no
      // stroke, an unknown name goes through CmykHelper with dark gray as the fallback, and a
      // document colour uses its RealColor.
      if (string.IsNullOrEmpty(path.Stroke)) {
        this.innerPath.Stroke = new SolidColorBrush(Colors.Black);
      } else if (path.Stroke == "None") {
        this.innerPath.StrokeThickness = 0;
      } else if (!this.Core.DocumentColors.ContainsKey(path.Stroke)) {
        this.innerPath.Stroke = new SolidColorBrush(CmykHelper.Convert(path.Stroke, Colors.DarkGray));
      } else {
        this.innerPath.Stroke = new SolidColorBrush(this.Core.DocumentColors[path.Stroke].RealColor);
        // A known document colour with zero thickness gets -1, so the outline is still drawn.
        if (Math.Abs(this.innerPath.StrokeThickness - 0.0d) < double.Epsilon) {
          this.innerPath.StrokeThickness = -1d;
        }
      }
      
      // Empty, "None" and unknown background names start as transparent; known names use the
      // document colour.
      this.innerPath.Fill = string.IsNullOrEmpty(path.Background) || path.Background == "None" || !this.Core.DocumentColors.ContainsKey(path.Background)
                            ? (Brush)new SolidColorBrush(Colors.Transparent)
                            : new SolidColorBrush(this.Core.DocumentColors[path.Background].RealColor);
      // An unknown non-empty name other than "None" is then converted by CmykHelper, so only empty
      // or "None" stays transparent.
      if(!string.IsNullOrEmpty(path.Background) && path.Background != "None" && !this.Core.DocumentColors.ContainsKey(path.Background)) {
        this.innerPath.Fill = new SolidColorBrush(CmykHelper.Convert(path.Background, Colors.DarkGray));
      }

      // Stretch.Fill scales the geometry to whatever Width and Height the SizeChanged handler
      // gives the path.
      this.innerPath.Stretch = Stretch.Fill;
      this.OffsetX = offsetX;
      this.OffsetY = offsetY;

      // LinkItem must come after innerPath is built, because the override reads
      // innerPath.Data.Bounds, and before X and Y are used for canvas placement.
      this.LinkItem();
      this.AddHostedItem(this.innerPath);
      // The path is inset by half the stroke width so the outline is not clipped at the top and
      // left edges.
      Canvas.SetLeft(this.innerPath, Math.Abs(this.innerPath.StrokeThickness / 2));
      Canvas.SetTop(this.innerPath, Math.Abs(this.innerPath.StrokeThickness / 2));

      Canvas.SetLeft(this, this.X);
      Canvas.SetTop(this, this.Y);
      Canvas.SetZIndex(this, this.ZIndex);

      this.BorderWrapper.CornerRadius = new CornerRadius(0.0);
      this.SizeChanged += this.WebEditorPath_SizeChanged;
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Changes the color.
    /// </summary>
    /// <param name="colorToSet">The color to set.</param>
    /// <returns>An old color.</returns>
    public override string ChangeBackGroundColor(WebEditorSwatch colorToSet) {
      // The old background name is captured before it is overwritten, so it can be returned.
      string oldColor = this.OriginalItem.Background;

      this.innerPath.Fill = new SolidColorBrush(colorToSet.RealColor);
      // A transparent swatch is saved as an empty name, which the constructor turns back into a
      // transparent fill.
      this.OriginalItem.Background = colorToSet.RealColor != Colors.Transparent ? colorToSet.Name : string.Empty;

      return oldColor;
    }

    /// <summary>
    /// Sets new data to original item and updates item.
    /// </summary>
    public override void LinkItem() {
      // The base linking runs first, so the bounds below replace any position or size it set.
      base.LinkItem();

      // When UsePathDataBounds is set, the item takes its position and size from the parsed
      // geometry's bounding box, for example bounds (10, 20, 50, 30) give X 10, Y 20, Width 50 and
      // Height 30.
      if(((PrintWebEditorPath)this.OriginalItem).UsePathDataBounds) {
        this.X = this.innerPath.Data.Bounds.X;
        this.Y = this.innerPath.Data.Bounds.Y;
        this.Width = this.innerPath.Data.Bounds.Width;
        this.Height = this.innerPath.Data.Bounds.Height;
      }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Handles the SizeChanged event of the WebEditorPath control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
    private void WebEditorPath_SizeChanged(object sender, SizeChangedEventArgs e) {
      // The path is made smaller than the item by the full stroke width, so a 100-wide item with
      // thickness -2.6 gives a 97.4-wide path that Stretch.Fill scales the geometry into.
      this.innerPath.Width = this.Width - Math.Abs(this.innerPath.StrokeThickness);
      this.innerPath.Height = this.Height - Math.Abs(this.innerPath.StrokeThickness);
    }

    #endregion
  }
}
