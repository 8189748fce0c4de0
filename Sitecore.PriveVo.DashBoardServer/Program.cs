/*
 * Entry point that hands a single DashBoardServer to the service control manager; ServiceBase.Run
 * blocks until the service ends.
 */
using System.ServiceProcess;

namespace Sitecore.PriveVo.DashBoardServer
{
  static class Program
  {
    static internal void Main()
    {
      ServiceBase[] basesToRun;
      basesToRun = new ServiceBase[] { new DashBoardServer() };

      ServiceBase.Run(basesToRun);
    }
  }
}
