/*
 * Logs plain messages, or messages with their exception.
 */
namespace Sitecore.PriveVo.Logger
{
    using System;

    public interface IPrintLoggingHelper
    {
        void LogMessage(string message);

        void LogMessage(string message, Exception exception);
    }
}
