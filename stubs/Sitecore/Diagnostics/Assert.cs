// Stand-in for Sitecore's diagnostics (Sitecore.Diagnostics): argument checks and audit texts.
using System;
using Sitecore.Data.Items;

namespace Sitecore.Diagnostics
{
  public static class Assert
  {
    public static void ArgumentNotNull(object argument, string argumentName)
    {
      if (argument == null)
        throw new ArgumentNullException(argumentName);
    }

    public static void IsNotNull(object value, string message)
    {
      if (value == null)
        throw new InvalidOperationException(message + " is null");
    }

    public static void IsNotNull(object value, Type type)
    {
      if (value == null)
        throw new InvalidOperationException("Value of type " + type.FullName + " is null");
    }
  }

  public static class AuditFormatter
  {
    public static string FormatItem(Item item)
    {
      return string.Format("{0}:{1}, language: {2}, version: {3}, id: {4}", item.Database.Name, item.Paths.FullPath, item.Language, item.Version, item.ID);
    }
  }
}
