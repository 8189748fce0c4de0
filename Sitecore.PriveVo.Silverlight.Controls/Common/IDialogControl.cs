using System.Windows.Controls;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  /// <summary>
  /// Dialog result.
  /// </summary>
  public enum DialogResult
  {
    /// <summary>
    /// The ok.
    /// </summary>
    Ok = 0,

    /// <summary>
    /// The cancel.
    /// </summary>
    Cancel = 1
  }

  /// <summary>
  /// Closing handler delegate.
  /// </summary>
  public delegate void CloseHandler();

  /// <summary>
  /// Declares Closing event, Close() and Parent().
  /// </summary>
  public interface IDialogControl
  {
    /// <summary>
    /// Occurs when [closing].
    /// </summary>
    event CloseHandler OnClosing;

    /// <summary>
    /// Gets or sets parent control
    /// </summary> 
    UserControl ParentControl { get; set; }    

    /// <summary>
    /// Closes this instance.
    /// </summary>
    void Close();

    /// <summary>
    /// Called when enter is pressed in a dialog.
    /// </summary>
    void OnEnter();
  }
}
