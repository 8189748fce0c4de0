using System.Windows.Controls;
using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  /// <summary>
  /// Enum types of Message Box.
  /// </summary>
  public enum MessageBoxType : byte
  {
    /// <summary>
    /// Warning message.
    /// </summary>
    Warning,

    /// <summary>
    /// Error message.
    /// </summary>
    Error,

    /// <summary>
    /// Info message.
    /// </summary>
    Info,

    /// <summary>
    /// Question message.
    /// </summary>
    Question,

    /// <summary>
    /// No rights message.
    /// </summary>
    NoRights,

    /// <summary>
    /// No image message.
    /// </summary>
    NoImage,
  }

  /// <summary>
  /// Enum types of confirmation.
  /// </summary>
  public enum ConfirmationType
  {
    /// <summary>
    /// Confirmation with Ok and Cancel buttons.
    /// </summary>
    YesCancel,

    /// <summary>
    /// Confirmation with Ok, No and Cancel buttons.
    /// </summary>
    YesNoCancel,

    /// <summary>
    /// Confirmation with Ok and No buttons.
    /// </summary>
    YesNo,
  }
}
