/*
 * Appends timestamped, levelled lines to a .log file in the application's base directory. A shared
 * instance is named after the entry assembly. Every instance writes under one static lock, so
 * lines from different threads never interleave.
 */
namespace Sitecore.PriveVo.Logger
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Writes log lines to the file &lt;name&gt;.log beside the program.
    /// </summary>
    public class FileLogger
    {
        private static readonly object Padlock = new object();

        private static FileLogger logger;

        private readonly string path;

        public FileLogger(string name)
        {
            this.path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".log");
        }

        /// <summary>
        /// Gets the program's logger, writing to the file named after the program.
        /// </summary>
        public static FileLogger Logger
        {
            get
            {
                lock (Padlock)
                {
                    // GetEntryAssembly can be null, for example when unmanaged code hosts the
                    // runtime, hence the fallback name.
                    var program = Assembly.GetEntryAssembly();
                    // The shared instance is created on first access only; the lock keeps
                    // concurrent first calls from making two of them.
                    return logger ?? (logger = new FileLogger(program != null ? program.GetName().Name : "Sitecore.PriveVo"));
                }
            }
        }

        public void Info(string message)
        {
            this.Write("INFO", message, null);
        }

        public void InfoFormat(string format, params object[] args)
        {
            this.Write("INFO", string.Format(format, args), null);
        }

        public void Error(object message)
        {
            this.Write("ERROR", Convert.ToString(message), null);
        }

        public void Error(string message, Exception exception)
        {
            this.Write("ERROR", message, exception);
        }

        private void Write(string level, string message, Exception exception)
        {
            // Each entry ends with a newline; an exception follows on the next lines as its
            // ToString text, stack trace included.
            var line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, level, message, Environment.NewLine);
            if (exception != null)
            {
                line += exception + Environment.NewLine;
            }

            lock (Padlock)
            {
                File.AppendAllText(this.path, line);
            }
        }
    }
}
