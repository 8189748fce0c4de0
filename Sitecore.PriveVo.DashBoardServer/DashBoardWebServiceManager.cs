/*
 * Opens and closes a WCF ServiceHost for DashBoardWebService, logging each outcome through
 * LoggingManager; DashBoardServer calls Start in OnStart and Stop in OnStop.
 */
using System;
using System.ServiceModel;
using Sitecore.PriveVo.DashBoardClient;

namespace Sitecore.PriveVo.DashBoardServer
{
  public class DashBoardWebServiceManager
  {
    private ServiceHost dashBoardServiceHost;
      
    public void Start()
    {
      try
      {
        dashBoardServiceHost = new ServiceHost(typeof(DashBoardWebService));
        // The field is set before Open, so if Open throws it still holds the host and Stop will
        // call Close on it.
        dashBoardServiceHost.Open();

        LoggingManager.DashBoardWebServiceLogger.LogMessage("DashBoardWebService started.");
      }
      catch (Exception ex)
      {
          LoggingManager.DashBoardWebServiceLogger.LogMessage(ex.Message);
      }
    }

    public void Stop()
    {
      // Null before any Start and after a Stop, so extra Stop calls do nothing.
      if (dashBoardServiceHost != null)
      {
        dashBoardServiceHost.Close();
        dashBoardServiceHost = null;
        LoggingManager.DashBoardWebServiceLogger.LogMessage("DashBoardWebService closed.");
      }
    }
  }
}
