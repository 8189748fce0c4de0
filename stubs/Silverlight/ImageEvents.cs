// Stands in for Silverlight's Image.ImageOpened event (System.Windows.dll), which WPF's Image lacks. C# has no
// extension events: it is an extension property of the event's delegate type, so `image.ImageOpened += Handler`
// compiles as in Silverlight (BitmapImageEvents.cs does the same for BitmapImage). Compile-only.
using System.Windows.Controls;

namespace System.Windows
{
  public static class ImageEvents
  {
    extension(Image image)
    {
      public EventHandler<RoutedEventArgs> ImageOpened
      {
        get { return null; }
        set { }
      }
    }
  }
}
