namespace Sitecore.PriveVo.Logger.Diagnostics
{
    using System.Threading;

    /// <summary>
    /// A named counter of a category. Windows performance counters are not to be had under Mono,
    /// so the count is kept in memory, for the life of the program.
    /// The names say what is counted where the counter is created.
    /// </summary>
    public class PerformanceCounter
    {
        private long value;

        public PerformanceCounter(string counterName, string categoryName)
        {
        }

        public long RawValue
        {
            get { return Interlocked.Read(ref this.value); }
            set { Interlocked.Exchange(ref this.value, value); }
        }

        public long Increment()
        {
            return Interlocked.Increment(ref this.value);
        }
    }
}
