/*
 * Builds a canvas rectangle from a print rectangle model. It registers itself with the model's
 * layer and takes its z-order and lock state from that layer. Fill and stroke brushes come from
 * the document's named swatches, and names that are not swatches are read through CmykHelper.
 * After construction, a resize keeps the border wrapper and corner radii in step with the new
 * size. ChangeBackGroundColor writes back to the same model object that the constructor read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

namespace Sitecore.PriveVo.Editor.DrawingItems
{
  public class WebEditorRectangle : WebEditorItem
  {
    public WebEditorRectangle(double offsetX, double offsetY, PrintWebEditorRectangle rectangle, WebEditorItem parentContainer, ICore core)
      : base(core)
    {
      Type = rectangle.Type;
      ParentContainer = parentContainer;
      Page = parentContainer;
      Layer = Core.GetLayer(rectangle.LayerName);
      // The stacking order is the layer's base plus the item's own order, so layer 100 and item 3
      // give 103.
      ZIndex = Layer.ZIndex + rectangle.ZIndex;
      Layer.AddItem(this);
      // The rectangle is read-only if the model forbids writing or the whole layer is locked.
      IsLocked = !rectangle.AllowWrite || Layer.IsLocked;
      OriginalItem = rectangle;
      ItemID = OriginalItem.ID;
      OffsetX = offsetX;
      OffsetY = offsetY;

      LinkItem();
      BorderWrapper.Background = string.IsNullOrEmpty(rectangle.Background) || rectangle.Background == "None" || !Core.DocumentColors.ContainsKey(rectangle.Background) ? (Brush)new SolidColorBrush(Colors.Transparent) : new SolidColorBrush(Core.DocumentColors[rectangle.Background].RealColor);
      // A non-empty name that is not "None" and is not a swatch replaces the transparent brush set
      // above with a CMYK conversion, using DarkGray as the fallback.
      if (!string.IsNullOrEmpty(rectangle.Background) && rectangle.Background != "None" && !Core.DocumentColors.ContainsKey(rectangle.Background))
      {
        BorderWrapper.Background = new SolidColorBrush(CmykHelper.Convert(rectangle.Background, Colors.DarkGray));
      }

      // An empty stroke draws black, "None" removes the border, an unknown name converts from
      // CMYK, and a swatch also forces a thickness of at least 1.
      if (string.IsNullOrEmpty(rectangle.Stroke))
      {
        BorderWrapper.BorderBrush = new SolidColorBrush(Colors.Black);
      }
      else if (rectangle.Stroke == "None")
      {
        BorderWrapper.BorderThickness = new Thickness(0);
      }
      else
      {
        if (!Core.DocumentColors.ContainsKey(rectangle.Stroke))
        {
          BorderWrapper.BorderBrush = new SolidColorBrush(CmykHelper.Convert(rectangle.Stroke, Colors.DarkGray));
        }
        else
        {
          BorderWrapper.BorderBrush = new SolidColorBrush(Core.DocumentColors[rectangle.Stroke].RealColor);

          if (Math.Abs(BorderWrapper.BorderThickness.Left - 0) < double.Epsilon)
          {
            BorderWrapper.BorderThickness = new Thickness(1);
          }
        }
      }

      SizeChanged += WebEditorRectangleSizeChanged;
      // X and Y are read only after OffsetX and OffsetY have been assigned.
      Canvas.SetLeft(this, X);
      Canvas.SetTop(this, Y);
      Canvas.SetZIndex(this, ZIndex);
    }

    /// <summary>
    /// Returns the previous background name so the caller can restore it; a transparent swatch is
    /// stored as an empty string, which the constructor reads back as transparent.
    /// </summary>
    public override string ChangeBackGroundColor(WebEditorSwatch colorToSet)
    {
      var prevValue = OriginalItem.Background;
      BorderWrapper.Background = new SolidColorBrush(colorToSet.RealColor);
      OriginalItem.Background = colorToSet.RealColor != Colors.Transparent ? colorToSet.Name : string.Empty;

      return prevValue;
    }

    private void WebEditorRectangleSizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Only the left thickness is added, as a uniform border.
      BorderWrapper.Height = Height + BorderWrapper.BorderThickness.Left;
      BorderWrapper.Width = Width + BorderWrapper.BorderThickness.Left;
      NormalizeCornerRadius();
    }

    private void NormalizeCornerRadius()
    {
      // Each radius is the stored corner value times 3, capped at half the smaller side; corner 10
      // at 40×100 gives min(30, 20, 50) = 20.
      var cornerTopLeft = Math.Min(Math.Min(((PrintWebEditorFramedItem)(object)OriginalItem).CornerTopLeft * 3, Width / 2), Math.Min(((PrintWebEditorFramedItem)(object)OriginalItem).CornerTopLeft * 3, Height / 2));
      var cornerTopRight = Math.Min(Math.Min(((PrintWebEditorFramedItem)(object)OriginalItem).CornerTopRight * 3, Width / 2), Math.Min(((PrintWebEditorFramedItem)(object)OriginalItem).CornerTopRight * 3, Height / 2));
      var cornerBottomRight = Math.Min(Math.Min(((PrintWebEditorFramedItem)(object)OriginalItem).CornerBottomRight * 3, Width / 2), Math.Min(((PrintWebEditorFramedItem)(object)OriginalItem).CornerBottomRight * 3, Height / 2));
      var cornerBottomLeft = Math.Min(Math.Min(((PrintWebEditorFramedItem)(object)OriginalItem).CornerBottomLeft * 3, Width / 2), Math.Min(((PrintWebEditorFramedItem)(object)OriginalItem).CornerBottomLeft * 3, Height / 2));

      BorderWrapper.CornerRadius = new CornerRadius(cornerTopLeft, cornerTopRight, cornerBottomRight, cornerBottomLeft);
    }
  }
}
