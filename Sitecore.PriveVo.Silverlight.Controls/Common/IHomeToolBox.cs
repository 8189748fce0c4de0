namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  using System.Windows.Controls;

  /// <summary>
  /// Declares interface for the home toolbox.
  /// </summary>
  public interface IHomeToolBox : IToolBox
  {
    /// <summary>
    /// Gets or sets the column.
    /// </summary>
    int Column { get; set; }

    /// <summary>
    /// Gets or sets the row.
    /// </summary>
    int Row { get; set; }

    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    /// <value>The title.</value>
    string Title { get; set; }
  }
}
