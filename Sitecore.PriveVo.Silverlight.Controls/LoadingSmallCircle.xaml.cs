/*
 * Code-behind for the loading indicator that ExtendedTreeView places at the front of item headers.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public partial class LoadingSmallCircle : UserControl
  {
    #region Instantiation

    public LoadingSmallCircle()
    {
      InitializeComponent();
    }

    #endregion Instantiation
  }
}
