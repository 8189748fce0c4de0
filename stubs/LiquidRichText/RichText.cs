// Stands in for Liquid RichText (Liquid.RichText.dll, namespace Liquid): the rich-text box and block the client
// edits and shows formatted text with. No registry serves it; only the members the client calls are declared.
// Compile-only: the Silverlight client is not run here.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Liquid
{
  public enum Format
  {
    Text,
    Html,
    Xaml,
    RtfXml,
    XML
  }

  public enum Formatting
  {
    BoldOn,
    BoldOff,
    ItalicOn,
    ItalicOff,
    UnderlineOn,
    UnderlineOff,
    FontSize,
    Style
  }

  public enum RichTextSaveOptions
  {
    None,
    InnerText
  }

  public enum SelectMode
  {
    Edit,
    ReadOnly,
    Management,
    Normal,
    Disabled
  }

  public partial class RichTextBoxStyle
  {
    public FontWeight Weight { get; set; }

    public FontStyle Style { get; set; }

    public TextDecorationCollection Decorations { get; set; }

    public double? Size { get; set; }
  }

  public class RichTextBoxEventArgs : EventArgs
  {
    public string Content { get; set; }

    public object Parameter { get; set; }

    public bool Cancel { get; set; }
  }

  public delegate void RichTextBoxEventHandler(object sender, RichTextBoxEventArgs e);

  public class RichTextBlock : Control
  {
    public const string FormatElement = "format";

    public const string TextElement = "text";

    public event RichTextBoxEventHandler LoadError;

    public event RichTextBoxEventHandler TextChanged;

    public TextWrapping TextWrapping { get; set; }

    public string RichText { get; set; }

    public void Load(Format format, string content)
    {
      throw new NotSupportedException();
    }

    public string Save(Format format, RichTextSaveOptions options)
    {
      throw new NotSupportedException();
    }
  }

  public partial class RichTextBox : Control
  {
    public void Load(Format format, string content)
    {
      throw new NotSupportedException();
    }

    public string Save(Format format, RichTextSaveOptions options)
    {
      throw new NotSupportedException();
    }

    public event RichTextBoxEventHandler SelectionChanged;

    public bool IsReadOnly { get; set; }

    public SelectMode SelectMode { get; set; }

    public RichTextBoxStyle SelectionStyle { get; }

    public string Save(Format format)
    {
      throw new NotSupportedException();
    }

    public void SelectAll()
    {
    }

    public void ApplyFormatting(Formatting formatting, object parameter)
    {
    }

    public void ReturnFocus()
    {
    }
  }
}
