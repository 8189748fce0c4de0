// Stand-in for Sitecore's bundled log4net fork (Sitecore.Logging): the loggers the product calls.
// Each logger writes its lines to the process's standard error, which the web host shows.
using System;
using log4net.spi;

namespace log4net
{
  public interface ILog
  {
    void Info(object message);
    void Info(object message, Exception exception);
    void Warn(object message);
    void Warn(object message, Exception exception);
    void Error(object message);
    void Error(object message, Exception exception);
    void Fatal(object message);
    void Fatal(object message, Exception exception);
  }

  public static class LogManager
  {
    public static ILog GetLogger(string name)
    {
      return new Logger(name);
    }

    private class Logger : ILog
    {
      private readonly string name;

      public Logger(string name)
      {
        this.name = name;
      }

      public void Info(object message) { Write(Level.INFO, message, null); }
      public void Info(object message, Exception exception) { Write(Level.INFO, message, exception); }
      public void Warn(object message) { Write(Level.WARN, message, null); }
      public void Warn(object message, Exception exception) { Write(Level.WARN, message, exception); }
      public void Error(object message) { Write(Level.ERROR, message, null); }
      public void Error(object message, Exception exception) { Write(Level.ERROR, message, exception); }
      public void Fatal(object message) { Write(Level.FATAL, message, null); }
      public void Fatal(object message, Exception exception) { Write(Level.FATAL, message, exception); }

      /// <summary>
      /// Every message goes to standard error whatever its level. log4net passes a message only to
      /// the appenders its configuration sets up, and drops levels below the configured threshold.
      /// </summary>
      private void Write(Level level, object message, Exception exception)
      {
        Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1} {2} {3}{4}", DateTime.Now, level.Name, name, message,
          exception == null ? string.Empty : Environment.NewLine + exception);
      }
    }
  }
}

namespace log4net.spi
{
  public sealed class Level
  {
    public static readonly Level FATAL = new Level("FATAL");
    public static readonly Level ERROR = new Level("ERROR");
    public static readonly Level WARN = new Level("WARN");
    public static readonly Level INFO = new Level("INFO");

    private Level(string name)
    {
      Name = name;
    }

    public string Name { get; private set; }
  }
}
