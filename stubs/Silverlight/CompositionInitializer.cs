// Stands in for Silverlight MEF's CompositionInitializer (System.ComponentModel.Composition.Initialization.dll),
// which the .NET Framework lacks: it satisfies a part's imports from the parts of the application's assemblies.
using System.ComponentModel.Composition.Hosting;
using System.Reflection;

namespace System.ComponentModel.Composition
{
  public static class CompositionInitializer
  {
    public static void SatisfyImports(object attributedPart)
    {
      var catalog = new AssemblyCatalog(Assembly.GetCallingAssembly());
      using (var container = new CompositionContainer(catalog))
      {
        container.SatisfyImportsOnce(attributedPart);
      }
    }
  }
}
