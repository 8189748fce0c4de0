// Stands in for Silverlight's System.Windows.AssemblyPart (System.Windows.dll), which WPF lacks.
using System.IO;
using System.Reflection;

namespace System.Windows
{
  public class AssemblyPart : DependencyObject
  {
    public Assembly Load(Stream assemblyStream)
    {
      var buffer = new MemoryStream();
      assemblyStream.CopyTo(buffer);
      return Assembly.Load(buffer.ToArray());
    }
  }
}
