/*
 * Installer found through RunInstaller(true) that registers the service to run as LocalSystem and
 * start automatically.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Sitecore.PriveVo.DashBoardServer
{
  [RunInstaller(true)]
  public class ProjectInstaller : Installer
  {
    private ServiceProcessInstaller DbServerProcessInstaller;
    private ServiceInstaller DbServerInstaller;
    private System.ComponentModel.IContainer components = null;

    public ProjectInstaller()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null) 
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// The service name set here must equal the one DashBoardServer sets in its own
    /// InitializeComponent, or the installed entry won't match the running service.
    /// </summary>
    private void InitializeComponent()
    {
      this.DbServerProcessInstaller = new ServiceProcessInstaller();
      this.DbServerInstaller = new ServiceInstaller();
      // 
      // DbServerProcessInstaller
      // 
      this.DbServerProcessInstaller.Account = ServiceAccount.LocalSystem;
      this.DbServerProcessInstaller.Password = null;
      this.DbServerProcessInstaller.Username = null;
      // 
      // DbServerInstaller
      //
      this.DbServerInstaller.ServiceName = "PriveVo Dashboard Server";
      this.DbServerInstaller.StartType = ServiceStartMode.Automatic;
      // 
      // ProjectInstaller
      //
      this.Installers.AddRange(new Installer[] { this.DbServerProcessInstaller, this.DbServerInstaller });
    }
  }
}
