// Stands in for Silverlight's BitmapImage.ImageOpened and BitmapImage.ImageFailed events (System.Windows.dll), which
// WPF's BitmapImage lacks (it has DownloadCompleted/DownloadFailed). C# has no extension events: each is an extension
// property of the event's delegate type, so `image.ImageOpened += Handler` compiles as in Silverlight. Compile-only.
namespace System.Windows.Media.Imaging
{
  public static class BitmapImageEvents
  {
    extension(BitmapImage image)
    {
      public EventHandler<RoutedEventArgs> ImageOpened
      {
        get { return null; }
        set { }
      }

      public EventHandler<ExceptionRoutedEventArgs> ImageFailed
      {
        get { return null; }
        set { }
      }
    }
  }
}
