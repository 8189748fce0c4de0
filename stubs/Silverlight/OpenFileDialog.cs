// Stands in for Silverlight's System.Windows.Controls.OpenFileDialog (System.Windows.dll), which WPF lacks
// (WPF's is Microsoft.Win32.OpenFileDialog, with file names in place of FileInfo). Works through WPF's dialog.
using System.IO;

namespace System.Windows.Controls
{
  public sealed class OpenFileDialog
  {
    public bool Multiselect { get; set; }

    public FileInfo File { get; private set; }

    public bool? ShowDialog()
    {
      var dialog = new Microsoft.Win32.OpenFileDialog { Multiselect = Multiselect };
      bool? result = dialog.ShowDialog();
      File = result == true ? new FileInfo(dialog.FileName) : null;
      return result;
    }
  }
}
