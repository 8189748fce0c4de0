namespace Sitecore.PriveVo.ImageProcessing
{
  internal static class Program
  {
    /// <summary>
    /// Starts the worker; its polling thread keeps the program running.
    /// </summary>
    private static void Main()
    {
      // Returns at once; the service keeps running on the thread that StartService starts.
      Utilities.GetInstance().StartService();
    }
  }
}
