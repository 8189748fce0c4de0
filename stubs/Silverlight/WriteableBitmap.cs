// Stands in for Silverlight's System.Windows.Media.Imaging.WriteableBitmap (System.Windows.dll), whose
// constructors and members differ from WPF's class of that name. Silverlight.targets makes the name
// WriteableBitmap mean this class in every Silverlight project. Compile-only.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Silverlight.Media.Imaging
{
  public sealed class WriteableBitmap : BitmapSource
  {
    public WriteableBitmap(int pixelWidth, int pixelHeight)
    {
      this.Pixels = new int[pixelWidth * pixelHeight];
    }

    public WriteableBitmap(UIElement element, Transform transform)
    {
      throw new System.NotSupportedException();
    }

    public int[] Pixels { get; private set; }

    public void Render(UIElement element, Transform transform)
    {
      throw new System.NotSupportedException();
    }

    public void Invalidate()
    {
    }

    protected override Freezable CreateInstanceCore()
    {
      throw new System.NotSupportedException();
    }
  }
}
