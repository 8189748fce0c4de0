/*
 * A zoom widget made of a slider, zoom-in and zoom-out buttons and a percentage label. ZoomFactor
 * is an integer dependency property clamped by its setter to MinValue..MaxValue. Its change
 * callback moves the slider. The slider handler rounds the value, shows a percentage and writes
 * ZoomFactor back. It then raises ZoomValueChanged with the scale and slider position.
 * BuildToolBar binds the two buttons to matching child items of a toolbar definition.
 */
using System.Windows;
using System.Windows.Controls;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public partial class ZoomControl : UserControl
  {
    public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(int), typeof(ZoomControl), null);
    public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(int), typeof(ZoomControl), null);
    /// <summary>
    /// Only ZoomFactor has a change callback; MinValue and MaxValue default to 0.
    /// </summary>
    public static readonly DependencyProperty ZoomFactorProperty = DependencyProperty.Register("ZoomFactor", typeof(int), typeof(ZoomControl), new PropertyMetadata(ZoomFactorChanged)); 

    public delegate void ZoomChange(double zoomFactor, int zoomSliderPosition);
    public event ZoomChange ZoomValueChanged;

    public int ZoomFactor
    {
      get { return (int)GetValue(ZoomFactorProperty); }
      set
      {
        // MaxValue is tested first, so with Min 1 and Max 10, setting 12 stores 10 and setting 0
        // stores 1.
        if (value >= MaxValue)
        {
          SetValue(ZoomFactorProperty, MaxValue);
        } 
        else if (value <= MinValue)
        {
          SetValue(ZoomFactorProperty, MinValue);
        } 
        else
        {
          SetValue(ZoomFactorProperty, value);
        }
      }
    }

    public int MinValue
    {
      get { return (int)GetValue(MinValueProperty); }
      set { SetValue(MinValueProperty, value); }
    }

    public int MaxValue
    {
      get { return (int)GetValue(MaxValueProperty); }
      set { SetValue(MaxValueProperty, value); }
    }

    public ZoomControl()
    {
      InitializeComponent();
      btnZoomOut.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      btnZoomIn.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
      txtZoomValue.Style = SkinManager.UserSkin["HeaderTextBlockStyle"] as Style;
      sldZoomSlider.Style = SkinManager.UserSkin["SliderStyle"] as Style;
    }

    public void BuildToolBar(PrintToolBarItem toolBars)
    {
      if (toolBars == null)
      {
        return;
      }
      
      // Children whose Command is neither button name are ignored; an empty ToolTip removes the
      // button's tooltip.
      foreach (var item in toolBars.ChildItems)
      {
        switch (item.Command)
        {
          case "ZoomInButton":
            btnZoomIn.DataContext = item;
            if (string.IsNullOrEmpty(item.ToolTip))
            {
              ToolTipService.SetToolTip(btnZoomIn, null);
            }
            break;

          case "ZoomOutButton":
            btnZoomOut.DataContext = item;
            if (string.IsNullOrEmpty(item.ToolTip))
            {
              ToolTipService.SetToolTip(btnZoomOut, null);
            }
            break;
          }
      }
    }

    /// <summary>
    /// Runs only when the stored value actually changes, which stops the loop with the slider
    /// handler when its write-back matches.
    /// </summary>
    static void ZoomFactorChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
    {
      ((ZoomControl)d).sldZoomSlider.Value = (int)args.NewValue;
    }


    /// <summary>
    /// Steps of one from the buttons still pass through the clamping setter.
    /// </summary>
    private void BtnZoomMinusClick(object sender, RoutedEventArgs e)
    {
      ZoomFactor -= 1;
    }

    private void BtnZoomPlusClick(object sender, RoutedEventArgs e)
    {
      ZoomFactor += 1;
    }

    private void SldZoomSliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
      // Writing a rounded value back raises this handler again, and the second pass finds nothing
      // left to round.
      sldZoomSlider.Value = System.Math.Round(e.NewValue);
      // The scale equals twice the position divided by the range size, so with Min 1 and Max 20,
      // position 10 gives 1.0 ("100%") and position 5 gives 0.5 ("50%").
      double zoomValue = System.Math.Round(sldZoomSlider.Value * 2 / (MaxValue - MinValue + 1), 2);
      txtZoomValue.Text = zoomValue * 100 + "%";
      ZoomFactor = (int) sldZoomSlider.Value;
      if (ZoomValueChanged != null)
      {
        ZoomValueChanged(zoomValue, (int) sldZoomSlider.Value);
      }
    }
  }
}
