// Stands in for the Silverlight Toolkit's LayoutTransformer (System.Windows.Controls.Layout.Toolkit.dll) and
// NumericUpDown (System.Windows.Controls.Input.Toolkit.dll). Compile-only. LayoutTransformer.LayoutTransform is
// WPF's FrameworkElement.LayoutTransform.
namespace System.Windows.Controls
{
  public class LayoutTransformer : ContentControl
  {
    public void ApplyLayoutTransform()
    {
    }
  }

  public class NumericUpDown : Control
  {
    public double Value { get; set; }

    public double Minimum { get; set; }

    public double Maximum { get; set; }

    public double Increment { get; set; }

    public int DecimalPlaces { get; set; }

    public event RoutedPropertyChangedEventHandler<double> ValueChanged;
  }
}
