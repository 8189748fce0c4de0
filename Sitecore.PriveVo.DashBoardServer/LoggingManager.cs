/*
 * Hands out one shared logger for the dashboard web service, created on first use under a lock and
 * reused for every later call.
 */
using System.Diagnostics.CodeAnalysis;

namespace Sitecore.PriveVo.DashBoardServer
{
    using Sitecore.PriveVo.Logger;

    public class LoggingManager
    {
        private static LoggingManager instance;

        private static readonly object Padlock = new object();

        private LoggingManager()
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Reviewed. Suppression is OK here.")]
        public static IPrintLoggingHelper DashBoardWebServiceLogger
        {
            get
            {
                // Every access takes the lock, so the instance and its logger are each created at
                // most once, even with concurrent callers.
                lock (Padlock)
                {
                    if (instance == null)
                    {
                        instance = new LoggingManager();
                    }

                    // Checked separately from instance, so the logger is built on the first call
                    // and the same object is returned on every later call.
                    if (instance.dashBoardWebServiceLogger == null)
                    {
                        instance.dashBoardWebServiceLogger = new FileLoggingHelper("DashBoardWebServiceLogger");
                    }

                    return instance.dashBoardWebServiceLogger;
                }
            }
        }

        private IPrintLoggingHelper dashBoardWebServiceLogger;
    }
}
