/*
 * Shows a sticky note as a text-box item on the web editor canvas, typed StickyNote, with a close
 * button, a one-pixel black border and a tooltip giving creation date, time and creator. The
 * background comes from the note's Background value unless that key is in the core's document
 * colors, and a transparent result becomes dark gray; this runs both at construction and in
 * Update. Closing asks the core to delete the linked snippet. Resizing keeps the border and rich
 * text box the same size as the item. Hit testing follows whether the select tool is active when
 * the text box loads.
 */
namespace Sitecore.PriveVo.Editor.DrawingItems
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;

  using Sitecore.PriveVo.Models.WebEditor;
  using Sitecore.PriveVo.Models.WebEditor.Enums;
  using Sitecore.PriveVo.Silverlight.Controls.Common;
  using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

  public class WebEditorStickyNote : WebEditorTextBox
  {
    public WebEditorStickyNote(PrintWebEditorStickyNote tframe, WebEditorItem parentContainer, ICore core)
      : base(0, 0, tframe, parentContainer, core)
    {
      this.Type = PrintWebEditorItemType.StickyNote;
      this.RichTextBoxControl.Loaded += RtbContentLoaded;
      this.ShowCloseButton = true;
        // The opacity is set on the source note before LinkItem runs.
        tframe.Opacity = 100;

        this.LinkItem();

      this.SizeChanged += this.WebEditorStickyNoteSizeChanged;
      this.BorderWrapper.BorderThickness = new Thickness(1);
      this.BorderWrapper.BorderBrush = new SolidColorBrush(Colors.Black);

      // Both offsets use the border's left thickness, so with Thickness(1) the text box sits one
      // unit in from the left and top.
      Canvas.SetLeft(this.RichTextBoxControl, this.BorderWrapper.BorderThickness.Left);
      Canvas.SetTop(this.RichTextBoxControl, this.BorderWrapper.BorderThickness.Left);

      if (string.IsNullOrEmpty(tframe.Background) == false && this.Core.DocumentColors.ContainsKey(tframe.Background) == false)
      {
        var color = ColorReflector.GetThisColor(tframe.Background);
          this.RichTextBoxControl.Background = new SolidColorBrush(color == Colors.Transparent ? Colors.DarkGray : color);
      }

      ToolTipService.SetToolTip(
        this, string.Format("{0} {1} {2}", tframe.CreatedDate.ToShortDateString(), tframe.CreatedDate.ToLongTimeString(), tframe.Creator));
    }

    public override void Close()
    {
      this.Core.DeleteSnippet(this.OriginalItem);
    }

    public override void Update(PrintWebEditorItem item)
    {
      base.Update(item);

      if (string.IsNullOrEmpty(item.Background) == false && this.Core.DocumentColors.ContainsKey(item.Background) == false)
      {
        var color = ColorReflector.GetThisColor(item.Background);
          this.RichTextBoxControl.Background = new SolidColorBrush(color == Colors.Transparent ? Colors.DarkGray : color);
      }
    }

    public override void ExecuteSavePreparations()
    {
      base.ExecuteSavePreparations();

      ((PrintWebEditorStickyNote)this.OriginalItem).Text.Content = ((PrintWebEditorStickyNote)this.OriginalItem).Text.Content;
    }

    #region Methods

    /// <summary>
    /// This reads the item's Width and Height properties, not e.NewSize.
    /// </summary>
    private void WebEditorStickyNoteSizeChanged(object sender, SizeChangedEventArgs e)
    {
      this.BorderWrapper.Width = this.Width;
      this.BorderWrapper.Height = this.Height;
      this.RichTextBoxControl.Width = this.Width;
      this.RichTextBoxControl.Height = this.Height;
    }

    private void RtbContentLoaded(object sender, RoutedEventArgs e)
    {
      // This check runs once, when the text box has loaded.
      if (Core.SelectedTool == WebEditorSelectedTool.SelectTool)
      {
        this.HitTestibilityEnable();
      }
      else
      {
        this.HitTestibilityDisable();
      }
    }

    #endregion
  }
}
