// Stands in for Silverlight's System.Windows.Documents.FontSource (System.Windows.dll), which WPF lacks: a font
// read from a stream (the page editor's embedded document fonts). Compile-only: the client is not run here.
using System.IO;

namespace System.Windows.Documents
{
  public class FontSource
  {
    public FontSource(Stream stream)
    {
    }
  }
}
