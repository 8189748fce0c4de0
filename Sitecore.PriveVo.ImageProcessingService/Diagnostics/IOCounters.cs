/*
 * Holds two static performance counters, one for physical writes and one for downloaded files,
 * built once and exposed through getter-only properties so every caller updates the same shared
 * instances.
 */
using Sitecore.PriveVo.Logger.Diagnostics;

namespace Sitecore.PriveVo.ImageProcessing.Diagnostics
{
  public class IOCounters
  {
    private static PerformanceCounter physicalWrites;
    private static PerformanceCounter filesDownloaded;

    /// <summary>
    /// Runs once, before the first property read.
    /// </summary>
    static IOCounters()
    {
      physicalWrites = new PerformanceCounter("ImageProcessing.PhysicalWrites", "Sitecore.PriveVo");
      filesDownloaded = new PerformanceCounter("ImageProcessing.FilesDownloaded", "Sitecore.PriveVo");
    }

    public static PerformanceCounter PhysicalWrites
    {
      get { return physicalWrites; }
    }

    public static PerformanceCounter FilesDownloaded
    {
      get { return filesDownloaded; }
    }
  }
}
