using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  /// <summary>
  /// LoadingCircle control
  /// </summary>
  public partial class LoadingCircle : UserControl
  {
    public LoadingCircle()
    {
      this.InitializeComponent();
    }

    #region Public methods

    /// <summary>
    /// Starts this instance.
    /// </summary>
    public void Start()
    {
      // Start and Stop switch visibility together with the storyboard, so the circle is shown only
      // while it animates.
      Visibility = Visibility.Visible;
      this.storyBoard.Begin();
    }

    /// <summary>
    /// Stops this instance.
    /// </summary>
    public void Stop()
    {
      Visibility = Visibility.Collapsed;
      this.storyBoard.Stop();
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// Stops the animation when the control is unloaded.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
    private void LoadingCircleUnloaded(object sender, RoutedEventArgs e)
    {
      // Unloading stops the animation but leaves Visibility unchanged, so Start must be called
      // again to resume.
      this.storyBoard.Stop();
    }

    #endregion
  }
}
