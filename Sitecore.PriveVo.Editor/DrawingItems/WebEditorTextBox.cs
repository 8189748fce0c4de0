/*
 * Draws a print text frame on the editor canvas as an editable Liquid rich text box, or as a panel
 * of grey placeholder bars when the frame has no content type. The constructor links the item to
 * its layer, positions it, derives the border from the frame's stroke, and loads content through
 * InitTextFrameContent. SetTextFrameContent then hosts one of the two visuals, and InitClip clips
 * it to the rounded corners. Size changes resize the hosted visual and rebuild that clip. Rich
 * text box events drive undo registration, change tracking, selection and tool-dependent editing,
 * and ExecuteSavePreparations writes the text back into the frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Liquid;
using RichTextBox = Liquid.RichTextBox;
using Sitecore.PriveVo.Editor.CoreItems;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Models.WebEditor.Enums;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

namespace Sitecore.PriveVo.Editor.DrawingItems {
  public class WebEditorTextBox : WebEditorItem {
    /// <summary>
    /// Sized to the item minus twice the left border thickness on each axis and placed at that
    /// border offset, so it sits inside BorderWrapper.
    /// </summary>
    private RichTextBox rtbContent;

    /// <summary>
    /// Created by SetFakeLines only in placeholder mode and null otherwise, which is why InitClip
    /// checks it before assigning a clip.
    /// </summary>
    private StackPanel fakeLinesPanel;

    /// <summary>
    /// True when the frame's content type is not None. It decides which visual is hosted, which one
    /// gets clipped, and whether ContentChanged is subscribed at all.
    /// </summary>
    private bool fullContentLoaded;

    /// <summary>
    /// Set by RtbContentLoadError and never reset here; while set, content changes are not tracked
    /// and saving does not overwrite Text.Content with the error text.
    /// </summary>
    private bool errorWhenLoading;

    private bool textChanged;

    public WebEditorTextBox(double offsetX, double offsetY, PrintWebEditorTextFrame tframe, WebEditorItem parentContainer, ICore core)
      : base(core) {
      // InitTextFrameContent recomputes this from the frame's content type a few lines below.
      fullContentLoaded = true;
      Type = PrintWebEditorItemType.TextFrame;
      OriginalItem = tframe;
      ItemID = OriginalItem.ID;

      OffsetX = offsetX;
      OffsetY = offsetY;

      LinkItem();
      Layer = Core.GetLayer(tframe.LayerName);
      // Frame z-order is relative to its layer, e.g. a layer at 100 and a frame at 3 give 103.
      ZIndex = Layer.ZIndex + tframe.ZIndex;
      Layer.AddItem(this);
      // The item is locked if either the frame forbids writing or its whole layer is locked.
      IsLocked = !tframe.AllowWrite || Layer.IsLocked;
      ParentContainer = parentContainer;
      Page = parentContainer;
      Canvas.SetLeft(this, X);
      Canvas.SetTop(this, Y);
      Canvas.SetZIndex(this, ZIndex);
      // Must exist before InitTextFrameContent, which assigns style dictionaries to it and loads
      // the content.
      rtbContent = new RichTextBox
         {
           AcceptsReturn = true,
           AutoWrap = true
         };

      rtbContent.EnableGlobalLinkStyle = true;
      rtbContent.EnableObjectSelection = true;
      // The event handlers are attached only after this call, so loading during construction
      // raises none of them.
      InitTextFrameContent(tframe);

      rtbContent.HistoryEventAdded += RtbContentHistoryEventAdded;
      rtbContent.LoadError += RtbContentLoadError;
      rtbContent.LinkClicked += RtbContentLinkClicked;
      rtbContent.StyleDeleted += RtbContentStyleDeleted;
      rtbContent.GotFocus += RtbContentGotFocus;
      rtbContent.MouseLeftButtonDown += RtbContentMouseLeftButtonDown;

      // The largest value the property accepts.
      rtbContent.UndoHistory = uint.MaxValue;

      rtbContent.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
      rtbContent.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
      rtbContent.Padding = new Thickness(0);
      rtbContent.BorderThickness = new Thickness(0);

      BorderWrapper.Width = Width;
      BorderWrapper.Height = Height;
      Canvas.SetLeft(BorderWrapper, 0);
      Canvas.SetTop(BorderWrapper, 0);

      // Three cases: an empty or "None" stroke gives a transparent, zero-width border; a name
      // missing from DocumentColors is converted by CmykHelper, falling back to dark grey; a known
      // swatch uses its colour and forces a 1-unit border if the thickness is still zero.
      if (string.IsNullOrEmpty(tframe.Stroke) || tframe.Stroke == "None") {
        BorderWrapper.BorderBrush = new SolidColorBrush(Colors.Transparent);
        BorderWrapper.BorderThickness = new Thickness(0);
      }
      else if (!Core.DocumentColors.ContainsKey(tframe.Stroke)) {
        BorderWrapper.BorderBrush = new SolidColorBrush(CmykHelper.Convert(tframe.Stroke, Colors.DarkGray));
      }
      else {
        BorderWrapper.BorderBrush = new SolidColorBrush(Core.DocumentColors[tframe.Stroke].RealColor);
        var width = BorderWrapper.BorderThickness;
        // Compares the left thickness with zero; only that side is used for insets throughout this
        // class.
        if (Math.Abs(width.Left - 0) < double.Epsilon) {
          BorderWrapper.BorderThickness = new Thickness(1);  
        }        
      }

      rtbContent.HorizontalAlignment = HorizontalAlignment.Stretch;
      rtbContent.VerticalAlignment = VerticalAlignment.Stretch;

      rtbContent.HideCursor();

      // The inset removes the border on both sides, e.g. height 50 with a border of 1 gives 48;
      // Math.Max keeps the result from going negative on tiny frames.
      rtbContent.Height = Math.Max(Height - 2 * BorderWrapper.BorderThickness.Left, 0);
      rtbContent.Width = Math.Max(Width - 2 * BorderWrapper.BorderThickness.Left, 0);
      SizeChanged += WebEditorTextBoxSizeChanged;

      // Runs after the border is final because it offsets the hosted visual by the border
      // thickness.
      SetTextFrameContent();
      InitClip();
    }

    /// <summary>
    /// The setter always unsubscribes ContentChanged first so the handler can never be attached
    /// twice, then re-subscribes only when the flag is cleared and content is loaded. The first
    /// content change therefore sets the flag and stops further notifications until
    /// ClearTextChanged re-arms it.
    /// </summary>
    public bool TextChanged {
      get {
        return textChanged;
      }

      private set {
        textChanged = value;
        rtbContent.ContentChanged -= RtbContentContentChanged;
        if (!textChanged && fullContentLoaded && rtbContent != null) {
          rtbContent.ContentChanged += RtbContentContentChanged;
        }
      }
    }

    public RichTextBox RichTextBoxControl {
      get {
        return rtbContent;
      }

      // Replacing the control only changes the reference used by later calls.
      set {
        rtbContent = value;
      }
    }

    /// <summary>
    /// Resets the flag and, through the setter, re-arms change tracking.
    /// </summary>
    public void ClearTextChanged() {
      TextChanged = false;
    }

    public void ChangeTextSelectionStyle(WebEditorTextStyle styleToSet) {
      // Styles apply only to enabled, writable frames whose text is rich text.
      if (!rtbContent.IsEnabled || rtbContent.IsReadOnly || ((PrintWebEditorTextFrame)OriginalItem).Text.ContentType != PrintWebEditorContentType.RichText ) {
        return;
      }

      // The key must already be registered in the control's own style dictionary, which
      // InitTextFrameContent fills.
      if (rtbContent.Styles.ContainsKey(styleToSet.Key)) {
        // Document-type styles act on whole paragraphs, so the selection is first widened to the
        // paragraphs it touches.
        if (styleToSet.ParentStyle.Type == PrintWebEditorTextStyleType.Document) {
          SelectContainingParagraph();
        }

        rtbContent.ApplyFormatting(Formatting.Style, rtbContent.Styles[styleToSet.Key]);
      }
    }

    public void ClearTextSelection() {
      rtbContent.ClearSelection();
      rtbContent.HideCursor();
    }

    /// <summary>
    /// Loading XML replaces the whole current content of the control.
    /// </summary>
    public void SubstituteRichText(string richTextString) {
      rtbContent.Load(Liquid.Format.XML, richTextString);
    }

    public string GetRichText() {
      return rtbContent.Save(Liquid.Format.XML, RichTextSaveOptions.None);
    }

    /// <summary>
    /// Only the data item fields are copied onto OriginalItem; content and background are then
    /// reloaded from the incoming frame and the visual is hosted again.
    /// </summary>
    public override void Update(PrintWebEditorItem item) {
      OriginalItem.DataItemID = item.DataItemID;
      OriginalItem.AllowAssignDataItem = item.AllowAssignDataItem;
      InitTextFrameContent(item as PrintWebEditorTextFrame);
      SetTextFrameContent();
    }

    /// <summary>
    /// Undo and Redo use the rich text box's own history; Core only tracks which item to call.
    /// </summary>
    public override void Undo() {
      rtbContent.Undo();
    }

    public override void Redo() {
      rtbContent.Redo();
    }

    /// <summary>
    /// For Formatting, registers with Core a single operation that points back to this item. Since
    /// RtbContentHistoryEventAdded calls this, each entry in the control's history gets a matching
    /// Core entry, and undoing it in Core calls Undo here. Other operation types only run the base
    /// logic.
    /// </summary>
    public override void MakeUndoRedoPreperations(WebEditorUndoRedoOperationType type) {
      base.MakeUndoRedoPreperations(type);
      switch (type) {
        case WebEditorUndoRedoOperationType.Formatting:
          var operation = new WebEditorUndoRedoOperation<WebEditorItem>();

          var operationList = new List<WebEditorUndoRedoOperation<WebEditorItem>>();
          operation.OperationType = WebEditorUndoRedoOperationType.Formatting;
          operation.ManagedItem = this;
          operationList.Add(operation);
          Core.AddUndoOperation(operationList, false);

          break;
      }
    }

    public override void ExecuteSavePreparations() {
      base.ExecuteSavePreparations();
      // Skipped after a load error so the error text is not saved, and for non rich-text frames,
      // whose content is never edited here.
      if (!errorWhenLoading && ((PrintWebEditorTextFrame)OriginalItem).Text.ContentType == PrintWebEditorContentType.RichText ) {
        ((PrintWebEditorTextFrame)OriginalItem).Text.Content = RichTextHelper.RecognizeText(GetRichText());
      }
    }


    /// <summary>
    /// Returns the previous background name. The colour goes to the rich text box only when it is
    /// in the visual tree, that is when it is hosted, and otherwise to the placeholder panel. A
    /// transparent swatch is stored as an empty name.
    /// </summary>
    public override string ChangeBackGroundColor(WebEditorSwatch colorToSet) {
      var oldBackground = OriginalItem.Background;
      SetBackgroundColor(colorToSet, true, VisualTreeHelper.GetParent(rtbContent) != null);
      OriginalItem.Background = colorToSet.RealColor != Colors.Transparent ? colorToSet.Name : string.Empty;
      return oldBackground;
    }

    public override void HitTestibilityDisable() {
      // Even when disabling, the box stays editable if the frame is unlocked, the text tool is
      // active, and the text is writable rich text.
      if (!IsLocked && Core.SelectedTool == WebEditorSelectedTool.TextTool && ((PrintWebEditorTextFrame)OriginalItem).Text.AllowWrite && ((PrintWebEditorTextFrame)OriginalItem).Text.ContentType == PrintWebEditorContentType.RichText) {
        rtbContent.IsHitTestVisible = true;
        rtbContent.SelectMode = SelectMode.Normal;
        return;
      }

      rtbContent.IsHitTestVisible = false;
      rtbContent.SelectMode = SelectMode.Disabled;
      rtbContent.ClearSelection();
    }

    public override void HitTestibilityEnable() {
      // Here only the active tool matters; lock and write permissions are not checked.
      if (Core.SelectedTool == WebEditorSelectedTool.TextTool) {
        rtbContent.IsHitTestVisible = true;
        rtbContent.SelectMode = SelectMode.Normal;
        return;
      }

      rtbContent.IsHitTestVisible = false;
      rtbContent.SelectMode = SelectMode.Disabled;
      rtbContent.ClearSelection();
    }

    /// <summary>
    /// Copies Core's style dictionaries so keys added here do not change Core's.
    /// GenerateRtbXmlContent returns the styles it found in the content. Each is registered with
    /// Core and then added under its key: "0_" plus the name for Document styles, "1_" otherwise,
    /// e.g. a Document style "Body" becomes "0_Body". This lookup relies on AddNewStyle having
    /// placed that key in RichTextStyles.
    /// </summary>
    public virtual void InitTextFrameContent(PrintWebEditorTextFrame tframe) {
      fullContentLoaded = tframe.Text.ContentType != PrintWebEditorContentType.None;
      if (fullContentLoaded) {
        rtbContent.Styles = new Dictionary<string, RichTextBoxStyle>(((WebEditorCore)Core).RichTextStyles);
        rtbContent.TableStyles = new Dictionary<string, RichTextBoxTableStyle>(((WebEditorCore)Core).RichTableStyles);
        List<PrintWebEditorTextStyle> styles;
        rtbContent.Load(
          Liquid.Format.XML,
          RichTextHelper.GenerateRtbXmlContent(
            tframe.Text.Content,
            ((WebEditorCore)Core).DocumentParagraphStyles.Select(o => o.Key).ToList(),
            ((WebEditorCore)Core).DocumentCharacterStyles.Select(o => o.Key).ToList(),
            out styles));
        foreach (var textStyle in styles) {
          ((WebEditorCore)Core).AddNewStyle(textStyle, false);
          var key = textStyle.Name.Insert(0, textStyle.Type == PrintWebEditorTextStyleType.Document ? "0_" : "1_");
          if (!rtbContent.Styles.ContainsKey(key)) {
            rtbContent.Styles.Add(key, ((WebEditorCore)Core).RichTextStyles[key]);
          }
        }
      }

      // A known colour name uses its swatch; an empty, "None" or unknown name gives transparent.
      // The next check then replaces the unknown-name case with a CMYK conversion that falls back
      // to dark grey.
      rtbContent.Background = tframe.Background == string.Empty || tframe.Background == "None" || !Core.DocumentColors.ContainsKey(tframe.Background) ? new SolidColorBrush(Colors.Transparent) : new SolidColorBrush(Core.DocumentColors[tframe.Background].RealColor);
      if (!string.IsNullOrEmpty(tframe.Background) && tframe.Background != "None" && !Core.DocumentColors.ContainsKey(tframe.Background)) {
        rtbContent.Background = new SolidColorBrush(CmykHelper.Convert(tframe.Background, Colors.DarkGray));
      }
    }

    /// <summary>
    /// Finds paragraph child indices around the selection start and end through
    /// GetIndexOfNextParagraph, with the flag differing between the two calls. If either lookup
    /// returns -1 the selection is left unchanged. Otherwise both element indices are converted to
    /// global text positions and the span between them is selected.
    /// </summary>
    private void SelectContainingParagraph() {
      var from = rtbContent.GetIndexOfNextParagraph(rtbContent.ElementSelectionStart.Element, false);
      var to = rtbContent.GetIndexOfNextParagraph(rtbContent.ElementSelectionEnd.Element, true);
      if (from == -1 || to == -1) {
        return;
      }

      var start = new RichTextBoxPosition { Element = rtbContent.Children[from] };
      start.CalculateGlobalIndex(rtbContent.Children);
      var end = new RichTextBoxPosition { Element = rtbContent.Children[to] };
      end.CalculateGlobalIndex(rtbContent.Children);
      rtbContent.Select(start.GlobalIndex, end.GlobalIndex - start.GlobalIndex);
    }

    private void SetTextFrameContent() {
      // Clearing the flag here also re-subscribes ContentChanged when content is loaded.
      TextChanged = false;
      if (!fullContentLoaded) {
        rtbContent.Background = new SolidColorBrush(Colors.Transparent);
        // Must run before SetBackgroundColor, which writes to fakeLinesPanel on this path.
        SetFakeLines();
        // With no swatch and useOnRtbContent false, the colour comes from OriginalItem.Background
        // and goes to the placeholder panel.
        SetBackgroundColor(null, false, false);
        AddHostedItem(fakeLinesPanel);
        Canvas.SetLeft(fakeLinesPanel, BorderWrapper.BorderThickness.Left);
        Canvas.SetTop(fakeLinesPanel, BorderWrapper.BorderThickness.Left);
        return;
      }

      AddHostedItem(rtbContent);
      Canvas.SetLeft(rtbContent, BorderWrapper.BorderThickness.Left);
      Canvas.SetTop(rtbContent, BorderWrapper.BorderThickness.Left);
    }

    /// <summary>
    /// The colour name is the swatch's name if useSwatchColor is set and a swatch is given, else
    /// the frame's stored background. Empty, "None" or unknown names give transparent at 0.6
    /// opacity. On the panel path, a frame with no border also gets a 1-unit, semi-transparent dark
    /// grey outline.
    /// </summary>
    private void SetBackgroundColor(WebEditorSwatch swatchColor, bool useSwatchColor, bool useOnRtbContent) {
      var colorName = useSwatchColor && swatchColor != null ? swatchColor.Name : OriginalItem.Background;
      var rectColor = colorName == string.Empty || colorName == "None" || !Core.DocumentColors.ContainsKey(colorName) ? new SolidColorBrush { Color = Colors.Transparent, Opacity = 0.6 } : useSwatchColor && swatchColor != null ? new SolidColorBrush(swatchColor.RealColor) : new SolidColorBrush(Core.DocumentColors[colorName].RealColor);
      if (useOnRtbContent) {
        rtbContent.Background = rectColor;
      }
      else {
        fakeLinesPanel.Background = rectColor;
        if (Math.Abs(BorderWrapper.BorderThickness.Left - 0) < double.Epsilon) {
          BorderWrapper.BorderBrush = new SolidColorBrush { Color = Colors.DarkGray, Opacity = 0.6 };
          BorderWrapper.BorderThickness = new Thickness(1);  
        }        
      }
    }

    /// <summary>
    /// An 8-unit bar with a 4-unit margin on every side takes 16 units of height, matching the
    /// divisor in SetFakeLines.
    /// </summary>
    private Rectangle GetFakeLine(SolidColorBrush fillBrush) {
      Rectangle rect = new Rectangle() {
                                         HorizontalAlignment = HorizontalAlignment.Stretch,
                                         Fill = fillBrush,
                                         Opacity = 0.5d,
                                         Height = 8d,
                                         Margin = new Thickness(4d)
                                       };
      return rect;
    }

    private void SetFakeLines() {
      // The panel is built once, behind other hosted content and ignoring hit tests.
      if (fakeLinesPanel == null) {
        fakeLinesPanel = new StackPanel {
                                          Orientation = Orientation.Vertical,
                                          VerticalAlignment = VerticalAlignment.Stretch,
                                          HorizontalAlignment = HorizontalAlignment.Stretch,
                                          IsHitTestVisible = false
                                        };
        Canvas.SetZIndex(fakeLinesPanel, -1);
      }

      // One bar per 16 units of panel height, rounded up, e.g. height 50 gives ceil(3.125) = 4
      // bars. Bars are only ever added, never removed here.
      var linesCount = (int)Math.Ceiling(fakeLinesPanel.Height / 16);
      var currentCount = fakeLinesPanel.Children.Count;
      if (linesCount > currentCount) {
        var colorBrush = new SolidColorBrush(Colors.DarkGray);
        for (int i = currentCount; i < linesCount; i++) {
          fakeLinesPanel.Children.Add(GetFakeLine(colorBrush));  
        }
      }
    }

    private void WebEditorTextBoxSizeChanged(object sender, SizeChangedEventArgs e) {
      if (!fullContentLoaded) {
        // The panel is resized only in placeholder mode; the rich text box below is resized in
        // both modes.
        fakeLinesPanel.Height = Math.Max(Height - 2 * BorderWrapper.BorderThickness.Left, 0);
        fakeLinesPanel.Width = Math.Max(Width - 2 * BorderWrapper.BorderThickness.Left, 0);
        SetFakeLines();
      }
      rtbContent.Width = Math.Max(Width - 2 * BorderWrapper.BorderThickness.Left, 0);
      rtbContent.Height = Math.Max(Height - 2 * BorderWrapper.BorderThickness.Left, 0);
      BorderWrapper.Width = Width;
      BorderWrapper.Height = Height;

      // The clip depends on the size and on the corner radii, which NormalizeCornerRadius caps by
      // size, so both are rebuilt.
      InitClip();
    }

    private void RtbContentLinkClicked(object sender, Liquid.RichTextBoxEventArgs e) {
      // The link parameter's string form is used as the URI and opened in a new browser window.
      HtmlPage.Window.Navigate(new Uri((e.Parameter).ToString()), "_blank");
    }

    private void RtbContentLoadError(object sender, Liquid.RichTextBoxEventArgs e) {
      // Replaces the failed content with generated error text, which must not be saved or counted
      // as a change.
      errorWhenLoading = true;
      rtbContent.Clear();
      rtbContent.Load(Liquid.Format.XML, RichTextHelper.GenerateErrorTextContent());
    }

    private void RtbContentContentChanged(object sender, Liquid.RichTextBoxEventArgs e) {
      // IsReady ignores changes raised before the control is ready; once the flag is true, the
      // setter unsubscribes this handler.
      if (!TextChanged && rtbContent.IsReady && !errorWhenLoading) {
        TextChanged = true;
      }
    }

    private void RtbContentHistoryEventAdded(object sender, EventArgs e) {
      MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Formatting);
    }

    /// <summary>
    /// Only the selected item under the text tool keeps selection, and a read-only box still gets
    /// selection and a cursor. Any other focus disables selection.
    /// </summary>
    private void RtbContentGotFocus(object sender, RoutedEventArgs e) {
      if (Core.SelectedTool == WebEditorSelectedTool.TextTool && Core.SelectedItem == this) {
        if (rtbContent.IsReadOnly) {
          rtbContent.SelectMode = SelectMode.Normal;
          rtbContent.ShowCursor();
        }

        return;
      }

      rtbContent.SelectMode = SelectMode.Disabled;
    }

    private void RtbContentMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
      // A click selects this item in Core first, so the tool check below acts on the item just
      // clicked.
      if (Core.SelectedItem != this) {
        Core.SelectItem(this, false);
      }

      if (Core.SelectedTool == WebEditorSelectedTool.TextTool) {
        rtbContent.SelectMode = SelectMode.Normal;
        rtbContent.ShowCursor();
        return;
      }

      rtbContent.SelectMode = SelectMode.Disabled;
    }

    private void RtbContentStyleDeleted(object sender, Liquid.RichTextBoxEventArgs e) {
      // Every style deletion requested through the control is cancelled.
      e.Cancel = true;
    }

    /// <summary>
    /// Inner corner radii are the outer radii minus the border thickness. The path runs clockwise
    /// from the end of the top-left arc through four edges and four arcs. E.g. width 100, radius 10
    /// and border 1 give an inner radius of 9, a top edge from (9,0) to (91,0), and an arc to
    /// (100,9). Math.Abs keeps arc sizes non-negative when the border exceeds the radius.
    /// </summary>
    private void InitClip() {
      NormalizeCornerRadius();

      var topLeft = BorderWrapper.CornerRadius.TopLeft - BorderWrapper.BorderThickness.Left;
      var topRight = BorderWrapper.CornerRadius.TopRight - BorderWrapper.BorderThickness.Left;
      var bottomRight = BorderWrapper.CornerRadius.BottomRight - BorderWrapper.BorderThickness.Left;
      var bottomLeft = BorderWrapper.CornerRadius.BottomLeft - BorderWrapper.BorderThickness.Left;

      var figure = new PathFigure {
                                    IsClosed = true,
                                    StartPoint = new Point(topLeft, 0)
                                  };
      figure.Segments.Add(new LineSegment { Point = new Point(rtbContent.Width - topRight, 0) });
      figure.Segments.Add(new ArcSegment { Point = new Point(rtbContent.Width, topRight), Size = new Size(Math.Abs(topRight), Math.Abs(topRight)), SweepDirection = SweepDirection.Clockwise });
      figure.Segments.Add(new LineSegment { Point = new Point(rtbContent.Width, rtbContent.Height - bottomRight) });
      figure.Segments.Add(new ArcSegment { Point = new Point(rtbContent.Width - bottomRight, rtbContent.Height), Size = new Size(Math.Abs(bottomRight), Math.Abs(bottomRight)), SweepDirection = SweepDirection.Clockwise });
      figure.Segments.Add(new LineSegment { Point = new Point(bottomLeft, rtbContent.Height) });
      figure.Segments.Add(new ArcSegment { Point = new Point(0, rtbContent.Height - bottomLeft), Size = new Size(Math.Abs(bottomLeft), Math.Abs(bottomLeft)), SweepDirection = SweepDirection.Clockwise });
      figure.Segments.Add(new LineSegment { Point = new Point(0, topLeft) });
      figure.Segments.Add(new ArcSegment { Point = new Point(topLeft, 0), Size = new Size(Math.Abs(topLeft), Math.Abs(topLeft)), SweepDirection = SweepDirection.Clockwise });

      var rectGeo = new PathGeometry();
      rectGeo.Figures.Add(figure);

      if (fullContentLoaded) {
        rtbContent.Clip = rectGeo;
      }
      else {
        if (fakeLinesPanel != null) {
          fakeLinesPanel.Clip = rectGeo;
        }        
      }
    }

    private void NormalizeCornerRadius() {
      // Normalize side border radius  
      var cornerTopLeft = Math.Min(Math.Min(((PrintWebEditorFramedItem)OriginalItem).CornerTopLeft * 3, Width / 2), Math.Min(((PrintWebEditorFramedItem)OriginalItem).CornerTopLeft * 3, Height / 2));
      var cornerTopRight = Math.Min(Math.Min(((PrintWebEditorFramedItem)OriginalItem).CornerTopRight * 3, Width / 2), Math.Min(((PrintWebEditorFramedItem)OriginalItem).CornerTopRight * 3, Height / 2));
      var cornerBottomRight = Math.Min(Math.Min(((PrintWebEditorFramedItem)OriginalItem).CornerBottomRight * 3, Width / 2), Math.Min(((PrintWebEditorFramedItem)OriginalItem).CornerBottomRight * 3, Height / 2));
      var cornerBottomLeft = Math.Min(Math.Min(((PrintWebEditorFramedItem)OriginalItem).CornerBottomLeft * 3, Width / 2), Math.Min(((PrintWebEditorFramedItem)OriginalItem).CornerBottomLeft * 3, Height / 2));

      BorderWrapper.CornerRadius = new CornerRadius(cornerTopLeft, cornerTopRight, cornerBottomRight, cornerBottomLeft);
    }
  }
}
