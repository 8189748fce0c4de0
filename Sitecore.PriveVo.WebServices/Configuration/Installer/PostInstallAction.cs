/*
 * Runs as a post-install step of a Sitecore package. It logs begin and end markers and, between
 * them, installs translations and then an extra package, both taken from folders under the site's
 * temp directory.
 */
using System.Collections.Specialized;
using Sitecore.Diagnostics;
using Sitecore.Install.Framework;
using Sitecore.IO;
using Sitecore.PriveVo.Configuration.Installer;

namespace Sitecore.PriveVo.WebServices.Configuration.Installer
{
  public class PostInstallAction : IPostStep
  {
    public void Run(ITaskOutput output, NameValueCollection metaData)
    {
      Log.Info("BEGIN :: Adaptive PriveVo Silverlight Package (APS)", this);
      
      #region Install Packages

      Log.Info("BEGIN :: Install Packages", this);
      var MediaManagerPaths = FileUtil.MapPath("temp");
      // The base folder is the mapped temp path joined with "APS/Silverlight" using "/" as the
      // separator. The Translations and Packages folders sit beneath it.
      MediaManagerPaths = StringUtil.Combine(MediaManagerPaths, "APS/Silverlight", "/");

      var translationsPath = StringUtil.Combine(MediaManagerPaths, "Translations", "/");

      var packagesPath = StringUtil.Combine(MediaManagerPaths, "Packages", "/");
      // IntPtr.Size is 8 in a 64-bit process, which picks the x64 archive; any other size picks
      // the other one.
      var packageFileName = System.IntPtr.Size == 8 ? "Leadtools-16.0.0.6_x64.zip" : "Leadtools-16.0.0.6.zip";
      var leadtoolsPackagePath = StringUtil.Combine(packagesPath, packageFileName, "/");

      InstallUtils.InstallTranslations(translationsPath);
      InstallUtils.InstallAdditionalPackage(leadtoolsPackagePath);
      
      #endregion //Install Packages

      Log.Info("END :: Adaptive PriveVo Silverlight Package (APS)", this);
    }
  }
}
