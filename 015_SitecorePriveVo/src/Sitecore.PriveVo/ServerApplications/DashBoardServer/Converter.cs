using System;
using System.Globalization;

namespace Sitecore.PriveVo.DashBoardServer
{
  internal class Converter
  {
    public DateTime ConvertToUniversalTime(string dateTimeString)
    {
      DateTime newTime = new DateTime(3000, 1, 1, 0, 0, 0);
   
      //Try to use simple parse.
      try
      {
        newTime = DateTime.Parse(dateTimeString);
      }
      catch { }

      //Test different cultures.
      //CurrentCulture:
      try
      {
        newTime = DateTime.Parse(dateTimeString, CultureInfo.CurrentCulture);
      }
      catch { }

      //CurrentUICulture
      try
      {
        newTime = DateTime.Parse(dateTimeString, CultureInfo.CurrentUICulture);
      }
      catch { }

      //InstalledUICulture
      try
      {
        newTime = DateTime.Parse(dateTimeString, CultureInfo.InstalledUICulture);
      }
      catch { }

      //InvariantCulture
      try
      {
        newTime = DateTime.Parse(dateTimeString, CultureInfo.InvariantCulture);
      }
      catch { }

      //AllCultures
      foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.AllCultures))
      {
        try
        {
          newTime = DateTime.Parse(dateTimeString, culture);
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
