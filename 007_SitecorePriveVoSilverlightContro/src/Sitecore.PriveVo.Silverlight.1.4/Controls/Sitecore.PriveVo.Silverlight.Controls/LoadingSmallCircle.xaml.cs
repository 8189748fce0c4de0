using System;
using System.Windows;
using System.Windows.Controls;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public class LoadingSmallCircle : UserControl
  {
    #region Instantiation

    #region Fields (3) 

    internal Canvas LoadingCanvas;
    internal System.Windows.Media.RotateTransform SpinnerRotateSmall;
    private bool _contentLoaded;

    #endregion Fields 

    #region Methods (1) 

    // Public Methods (1) 

    [System.Diagnostics.DebuggerNonUserCode]
    public void InitializeComponent()
    {
      if (_contentLoaded)
      {
        return;
      }

      _contentLoaded = true;

      // Load the XAML to the current instance.
      Application.LoadComponent(this, new Uri("/Sitecore.PriveVo.Silverlight.Controls;component/LoadingSmallCircle.xaml", UriKind.Relative));

      // Connect each named element with its corresponding field.  
      LoadingCanvas = (Canvas)FindName("LoadingCanvas");
      SpinnerRotateSmall = (System.Windows.Media.RotateTransform)FindName("SpinnerRotateSmall");
    }

    #endregion Methods 

    #endregion Instantiation
  }
}
