/*
 * Turns a date/time string into UTC by trying DateTime.Parse under a fixed sequence of cultures
 * and converting the first successful result; Scheduled uses it for the Start and End texts of
 * schedule messages.
 */
using System;
using System.Globalization;

namespace Sitecore.PriveVo.DashBoardServer
{
  internal class Converter
  {
    public DateTime ConvertToUniversalTime(string dateTimeString)
    {
      // Returned, after UTC conversion, when no culture can read the string; it is a time in year
      // 3000, so callers comparing it with now find it later.
      DateTime newTime = new DateTime(3000, 1, 1, 0, 0, 0);
   
      //Try to use simple parse.
      try
      {
        newTime = DateTime.Parse(dateTimeString);
        return newTime.ToUniversalTime();
      }
      catch { }

      //Test different cultures; the first that reads the date counts, so day and month keep their places.
      //CurrentCulture:
      try
      {
        newTime = DateTime.Parse(dateTimeString, CultureInfo.CurrentCulture);
        return newTime.ToUniversalTime();
      }
      catch { }

      //CurrentUICulture
      try
      {
        newTime = DateTime.Parse(dateTimeString, CultureInfo.CurrentUICulture);
        return newTime.ToUniversalTime();
      }
      catch { }

      //InstalledUICulture
      try
      {
        newTime = DateTime.Parse(dateTimeString, CultureInfo.InstalledUICulture);
        return newTime.ToUniversalTime();
      }
      catch { }

      //InvariantCulture
      try
      {
        newTime = DateTime.Parse(dateTimeString, CultureInfo.InvariantCulture);
        return newTime.ToUniversalTime();
      }
      catch { }

      //AllCultures
      foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.AllCultures))
      {
        try
        {
          newTime = DateTime.Parse(dateTimeString, culture);
          return newTime.ToUniversalTime();
        }
        catch { }
      }

      try
      {
          DateTime utctime = newTime.ToUniversalTime();
          newTime = utctime;
      }
      catch { }

      return newTime;
    }
  }
}
