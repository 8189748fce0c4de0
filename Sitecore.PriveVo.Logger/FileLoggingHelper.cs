namespace Sitecore.PriveVo.Logger
{
    using System;

    /// <summary>
    /// Logs messages to the file of the logger named by the provider name.
    /// </summary>
    public class FileLoggingHelper : IPrintLoggingHelper
    {
        private readonly FileLogger logger;

        public FileLoggingHelper(string providerName)
        {
            this.logger = new FileLogger(providerName);
        }

        public void LogMessage(string message)
        {
            this.logger.Info(message);
        }

        public void LogMessage(string message, Exception exception)
        {
            this.logger.Error(message, exception);
        }
    }
}
