// Stand-in for Sitecore's log (Sitecore.Diagnostics.Log): lines of the "Sitecore" logger, to the
// process's standard error like the other loggers (log4net stand-in).
using System;

namespace Sitecore.Diagnostics
{
  public static class Log
  {
    private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger("Sitecore");

    public static void Info(string message, object owner)
    {
      Logger.Info(message);
    }

    public static void Warn(string message, object owner)
    {
      Logger.Warn(message);
    }

    public static void Error(string message, object owner)
    {
      Logger.Error(message);
    }
  }
}
