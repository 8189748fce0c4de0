namespace Sitecore.PriveVo.Logger.Diagnostics
{
    using System;

    /// <summary>
    /// The counters of the jobs a worker executes: how many, and how long the last one took.
    /// </summary>
    public static class JobCounters
    {
        private const string Category = "Sitecore.PriveVo";

        private static readonly PerformanceCounter jobsExecuted = new PerformanceCounter("Jobs.Executed", Category);

        // The milliseconds the last job took.
        private static readonly PerformanceCounter executionTime = new PerformanceCounter("Jobs.ExecutionTime", Category);

        public static PerformanceCounter JobsExecuted
        {
            get { return jobsExecuted; }
        }

        /// <summary>
        /// Sets the execution time of a job that started at the given time and ends now.
        /// </summary>
        public static void SetExecutionTime(DateTime started)
        {
            executionTime.RawValue = (long)(DateTime.Now - started).TotalMilliseconds;
        }
    }
}
