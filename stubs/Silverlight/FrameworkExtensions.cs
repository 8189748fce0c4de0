// Stands in for members that Silverlight's own types have and WPF's lack (System.Windows.dll): parameterless
// FocusManager.GetFocusedElement, XamlReader.Load(string), BitmapImage.SetSource(Stream), InlineCollection.RemoveAt.
// They do what Silverlight's do, through the WPF members that do the same.
using System.IO;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media.Imaging;

namespace System.Windows.Input
{
  public static class FocusManagerExtensions
  {
    extension(FocusManager)
    {
      public static object GetFocusedElement()
      {
        return Keyboard.FocusedElement;
      }
    }
  }
}

namespace System.Windows.Markup
{
  public static class XamlReaderExtensions
  {
    extension(XamlReader)
    {
      public static object Load(string xaml)
      {
        return XamlReader.Parse(xaml);
      }
    }
  }
}

namespace System.Windows.Media.Imaging
{
  public static class BitmapImageExtensions
  {
    extension(BitmapImage image)
    {
      public void SetSource(Stream streamSource)
      {
        image.BeginInit();
        image.StreamSource = streamSource;
        image.EndInit();
      }
    }
  }
}

namespace System.Windows.Documents
{
  public static class InlineCollectionExtensions
  {
    extension(InlineCollection inlines)
    {
      public void RemoveAt(int index)
      {
        inlines.Remove(inlines.ElementAt(index));
      }
    }
  }
}
