// Stands in for the events of Silverlight's Image and BitmapImage (System.Windows.dll) that WPF's types lack:
// Image.ImageOpened, BitmapImage.ImageOpened and BitmapImage.ImageFailed. A handler added with += is kept
// per object; nothing raises it, as no image is loaded here. Compile-only: the client is not run here.
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace System.Windows
{
  public static class ImageEventExtensions
  {
    private static readonly ConditionalWeakTable<object, EventHandler<RoutedEventArgs>> Opened = new ConditionalWeakTable<object, EventHandler<RoutedEventArgs>>();

    private static readonly ConditionalWeakTable<object, EventHandler<ExceptionRoutedEventArgs>> Failed = new ConditionalWeakTable<object, EventHandler<ExceptionRoutedEventArgs>>();

    extension(Image image)
    {
      public EventHandler<RoutedEventArgs> ImageOpened
      {
        get { return Get(Opened, image); }
        set { Set(Opened, image, value); }
      }
    }

    extension(BitmapImage bitmap)
    {
      public EventHandler<RoutedEventArgs> ImageOpened
      {
        get { return Get(Opened, bitmap); }
        set { Set(Opened, bitmap, value); }
      }

      public EventHandler<ExceptionRoutedEventArgs> ImageFailed
      {
        get { return Get(Failed, bitmap); }
        set { Set(Failed, bitmap, value); }
      }
    }

    private static T Get<T>(ConditionalWeakTable<object, T> table, object owner) where T : class
    {
      T handler;
      return table.TryGetValue(owner, out handler) ? handler : null;
    }

    private static void Set<T>(ConditionalWeakTable<object, T> table, object owner, T handler) where T : class
    {
      table.Remove(owner);
      if (handler != null)
      {
        table.Add(owner, handler);
      }
    }
  }
}
