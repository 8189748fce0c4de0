// Stand-in for Sitecore's package installer framework (Sitecore.Install.Framework): the step a package
// names in its metadata runs after the package is installed, with the installer's output and the
// package's metadata.
using System.Collections.Specialized;

namespace Sitecore.Install.Framework
{
  public interface IPostStep
  {
    void Run(ITaskOutput output, NameValueCollection metaData);
  }

  // The installer's output to the user; the product's steps write to it nothing.
  public interface ITaskOutput
  {
  }
}
