/*
 * Wraps a log4net logger so that callers pass a level object instead of choosing a method.
 * LogMessage maps the level name WARN, FATAL or ERROR to the matching call and sends any other
 * name, DEBUG included, to Info. LoggingManager hands out one shared helper, created lazily under
 * a lock from the configured logger name.
 */
namespace Sitecore.PriveVo.WebServices.Logging
{
	using System;
	using log4net;
	using log4net.spi;

	public class Log4NetLoggingHelper
	{
		private readonly ILog logger;

		public Log4NetLoggingHelper(string providerName)
		{
			logger = LogManager.GetLogger(providerName);
		}

		public void LogMessage(string message, Level messageType)
		{
			// Matching uses the exact level name, so a custom level with any other name is logged
			// as Info.
			switch (messageType.Name)
			{
				case "WARN":
					logger.Warn(message);
					break;
				case "FATAL":
					logger.Fatal(message);
					break;
				case "ERROR":
					logger.Error(message);
					break;
				default:
					logger.Info(message);
					break;
			}
		}

		public void LogMessage(string message, Exception exc, Level messageType)
		{
			switch (messageType.Name)
			{
				case "WARN":
					logger.Warn(message, exc);
					break;
				case "FATAL":
					logger.Fatal(message, exc);
					break;
				case "ERROR":
					logger.Error(message, exc);
					break;
				default:
					logger.Info(message, exc);
					break;
			}
		}

		public void LogMessage(string message)
		{
			LogMessage(message, Level.INFO);
		}
	}

	public class LoggingManager
	{
		private static readonly object Padlock = new object();

		private static Log4NetLoggingHelper instance;

		private LoggingManager()
		{
		}

		/// <summary>
		/// All five named properties return the same instance, so choosing one over another does
		/// not change the log target.
		/// </summary>
		public static Log4NetLoggingHelper MediaLogger
		{
			get
			{
				return ActiveLogger;
			}
		}

		public static Log4NetLoggingHelper PrintLogger
		{
			get
			{
				return ActiveLogger;
			}
		}

		public static Log4NetLoggingHelper DesktopLogger
		{
			get
			{
				return ActiveLogger;
			}
		}

		public static Log4NetLoggingHelper FileServiceLogger
		{
			get
			{
				return ActiveLogger;
			}
		}

		public static Log4NetLoggingHelper EngineLogger
		{
			get
			{
				return ActiveLogger;
			}
		}

		private static Log4NetLoggingHelper ActiveLogger
		{
			get
			{
				lock (Padlock)
				{
					// The lock makes concurrent first calls build only one helper, and the logger
					// name is read from configuration only on that first access.
					return instance ?? (instance = new Log4NetLoggingHelper(Sitecore.PriveVo.Configuration.WebConfigHandler.CommonSettings.LoggerName));
				}
			}
		}
	}
}
