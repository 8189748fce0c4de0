// Stands in for the parts of Liquid RichText (Liquid.RichText.dll, namespace Liquid) that the page editor's
// text frames use: styles and table styles built from the document's styles, paragraph selection, undo history.
// No registry serves it; only the members the editor calls are declared. Compile-only: the client is not run here.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Liquid
{
  public enum RichTextSpecialFormatting
  {
    None
  }

  public enum TextBlockPlusEffect
  {
    None,
    StrikethroughEffect
  }

  public enum BorderEffect
  {
    None
  }

  public enum ShadowEffect
  {
    None
  }

  public partial class RichTextBoxStyle
  {
    public RichTextBoxStyle(string id, bool allCaps, double? lineHeight, string family, FontSource fontSource, double? size,
      Brush background, Brush foreground, Brush borderBrush, Brush shadowBrush, FontWeight weight, FontStyle style,
      TextDecorationCollection decorations, HorizontalAlignment alignment, RichTextSpecialFormatting special,
      TextBlockPlusEffect effect, BorderEffect borderEffect, ShadowEffect shadowEffect, Thickness margin,
      VerticalAlignment verticalAlignment)
    {
      Weight = weight;
      Style = style;
      Decorations = decorations;
      Size = size;
    }
  }

  public class RichTextBoxTableStyle
  {
    public RichTextBoxTableStyle(string id, Brush background, Brush headerBackground, Brush footerBackground,
      Brush borderBrush, Thickness borderThickness, Brush cellBorderBrush, Thickness cellBorderThickness, double cellPadding)
    {
    }
  }

  public class RichTextBoxPosition
  {
    public UIElement Element { get; set; }

    public int GlobalIndex { get; set; }

    public void CalculateGlobalIndex(IList<UIElement> children)
    {
      throw new NotSupportedException();
    }
  }

  public partial class RichTextBox
  {
    public event RichTextBoxEventHandler ContentChanged;

    public event RichTextBoxEventHandler HistoryEventAdded;

    public event RichTextBoxEventHandler LoadError;

    public event RichTextBoxEventHandler LinkClicked;

    public event RichTextBoxEventHandler StyleDeleted;

    public bool AcceptsReturn { get; set; }

    public bool AutoWrap { get; set; }

    public bool EnableGlobalLinkStyle { get; set; }

    public bool EnableObjectSelection { get; set; }

    public uint UndoHistory { get; set; }

    public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }

    public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }

    public Dictionary<string, RichTextBoxStyle> Styles { get; set; }

    public Dictionary<string, RichTextBoxTableStyle> TableStyles { get; set; }

    public bool IsReady { get; }

    public List<UIElement> Children { get; } = new List<UIElement>();

    public RichTextBoxPosition ElementSelectionStart { get; }

    public RichTextBoxPosition ElementSelectionEnd { get; }

    public int GetIndexOfNextParagraph(UIElement element, bool forward)
    {
      throw new NotSupportedException();
    }

    public void Select(int start, int length)
    {
    }

    public void ClearSelection()
    {
    }

    public void ShowCursor()
    {
    }

    public void HideCursor()
    {
    }

    public void Clear()
    {
    }

    public void Undo()
    {
    }

    public void Redo()
    {
    }
  }
}
