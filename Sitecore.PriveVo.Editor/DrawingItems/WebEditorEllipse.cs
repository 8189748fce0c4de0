//-----------------------------------------------------------------------
// <summary>Defines the WebEditorEllipse type.</summary>
//-----------------------------------------------------------------------

namespace Sitecore.PriveVo.Editor.DrawingItems {
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;
  using System.Windows.Shapes;
  using Sitecore.PriveVo.Models.WebEditor;
  using Sitecore.PriveVo.Silverlight.Controls.Common;
  using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

  /// <summary>
  /// Ellipse web editor item <see href="http://en.wikipedia.org/wiki/Ellipse" />
  /// </summary>
  public class WebEditorEllipse : WebEditorItem {
    #region Private Fields

    /// <summary>
    /// Ellipse shape
    /// </summary>
    private Ellipse elip;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="WebEditorEllipse"/> class.
    /// </summary>
    /// <param name="offsetX">The offset X.</param>
    /// <param name="offsetY">The offset Y.</param>
    /// <param name="ellipse">The ellipse</param>
    /// <param name="parentContainer">The parent container.</param>
    /// <param name="core">The Core.</param>
    public WebEditorEllipse(double offsetX, double offsetY, PrintWebEditorEllipse ellipse, WebEditorItem parentContainer, ICore core) : base(core) {
      // The ellipse shape is created first because every later step configures it before it is
      // hosted inside this item.
      this.elip = new Ellipse();
      this.Type = ellipse.Type;
      this.ParentContainer = parentContainer;
      this.Page = parentContainer;
      this.Layer = this.Core.GetLayer(ellipse.LayerName);
      // The stacking order is the layer's ZIndex plus the item's own ZIndex, so a layer at 100 and
      // an item at 3 give 103.
      this.ZIndex = this.Layer.ZIndex + ellipse.ZIndex;
      this.Layer.AddItem(this);
      // The item is locked when its data forbids writing or when its layer is locked, so either
      // one is enough.
      this.IsLocked = !ellipse.AllowWrite || this.Layer.IsLocked;

      this.BorderWrapper.CornerRadius = new CornerRadius(0.0);

      // The ellipse starts at the item's current size; the SizeChanged handler later shrinks it by
      // the stroke width.
      this.elip.Height = this.Height;
      this.elip.Width = this.Width;
      // The stored thickness is scaled by 1.3 and negated, so 2 becomes -2.6; later layout code
      // takes the absolute value, so the sign does not affect placement or size.
      this.elip.StrokeThickness = -ellipse.StrokeThickness * 1.3;

      // The stroke is chosen by name: an empty name gives black, "None" removes the stroke, a name
      // missing from DocumentColors is converted by CmykHelper with dark gray as the fallback, and
      // a known name uses that swatch's RealColor.
      if (string.IsNullOrEmpty(ellipse.Stroke)) {
        this.elip.Stroke = new SolidColorBrush(Colors.Black);
      } else if (ellipse.Stroke == "None") {
        this.elip.StrokeThickness = 0;
      } else if (!this.Core.DocumentColors.ContainsKey(ellipse.Stroke)) {
        this.elip.Stroke = new SolidColorBrush(CmykHelper.Convert(ellipse.Stroke, Colors.DarkGray));
      } else {
        this.elip.Stroke = new SolidColorBrush(this.Core.DocumentColors[ellipse.Stroke].RealColor);

        // A document colour with zero thickness is given a thickness of -1, so a named stroke
        // stays visible as a one-unit outline.
        if (Math.Abs(this.elip.StrokeThickness - 0.0d) < double.Epsilon) {
          this.elip.StrokeThickness = -1d;
        }
      }

      if (Math.Abs(this.elip.StrokeThickness - 0.0d) > double.Epsilon) {
        this.elip.Fill = this.elip.Stroke;
      }

      // Empty, "None" or unknown background names first give a transparent fill; a known name uses
      // its document colour.
      this.elip.Fill = string.IsNullOrEmpty(ellipse.Background) || ellipse.Background == "None" || !this.Core.DocumentColors.ContainsKey(ellipse.Background)
         ? (Brush)new SolidColorBrush(Colors.Transparent)
         : new SolidColorBrush(this.Core.DocumentColors[ellipse.Background].RealColor);
      // An unknown but non-empty name that is not "None" replaces the transparent fill with its
      // CmykHelper conversion, so only an empty or "None" background stays transparent.
      if(!string.IsNullOrEmpty(ellipse.Background) && ellipse.Background != "None" && !this.Core.DocumentColors.ContainsKey(ellipse.Background)) {
        this.elip.Fill = new SolidColorBrush(CmykHelper.Convert(ellipse.Background, Colors.DarkGray));
      }

      this.AddHostedItem(this.elip);
      // The ellipse is inset by half the stroke width, so with -2.6 it sits 1.3 from the left and
      // top and the outline is not clipped.
      Canvas.SetLeft(this.elip, Math.Abs(this.elip.StrokeThickness / 2));
      Canvas.SetTop(this.elip, Math.Abs(this.elip.StrokeThickness / 2));

      this.OriginalItem = ellipse;
      this.ItemID = this.OriginalItem.ID;
      this.OffsetX = offsetX;
      this.OffsetY = offsetY;

      // LinkItem runs after OriginalItem and the offsets are set, and before X and Y are read for
      // the canvas position below.
      this.LinkItem();
      Canvas.SetLeft(this, this.X);
      Canvas.SetTop(this, this.Y);
      Canvas.SetZIndex(this, this.ZIndex);
      this.SizeChanged += this.WebEditorEllipse_SizeChanged;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Changes the color.
    /// </summary>
    /// <param name="colorToSet">The color to set.</param>
    /// <returns>An old color.</returns>
    public override string ChangeBackGroundColor(WebEditorSwatch colorToSet) {
      string oldColor = this.OriginalItem.Background;

      // The swatch colour is applied to the shape at once, including a transparent swatch.
      this.elip.Fill = new SolidColorBrush(colorToSet.RealColor);
      // A transparent swatch is stored as an empty name, which the constructor later turns into a
      // transparent fill; any other swatch is stored by name.
      this.OriginalItem.Background = colorToSet.RealColor != Colors.Transparent ? colorToSet.Name : string.Empty;

      // The previous background name is returned so the caller can restore it.
      return oldColor;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Handles the SizeChanged event of the WebEditorEllipse control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
    private void WebEditorEllipse_SizeChanged(object sender, SizeChangedEventArgs e) {
      // The ellipse is kept smaller than the item by the full stroke width, for example 100 minus
      // 2.6 gives 97.4, matching the half-stroke inset on each side.
      this.elip.Height = this.Height - Math.Abs(this.elip.StrokeThickness);
      this.elip.Width = this.Width - Math.Abs(this.elip.StrokeThickness);
    }

    #endregion
  }
}
