/*
 * Holds process-wide settings for the Silverlight controls as static properties, shared by every
 * caller without an instance; only the content language notifies listeners when it changes.
 */
namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  using System;
  using System.Collections.Generic;
  using Sitecore.PriveVo.Models.Common;
  using Sitecore.PriveVo.Models.UI;

  public static class GlobalVariables
  {
    private static string contentLanguage;

    public delegate void OnContentLanguageChanged(string contentLanguage);

    /// <summary>
    /// Raised from the ContentLanguage setter after the new value is stored, so handlers that read
    /// ContentLanguage already see the new language.
    /// </summary>
    public static event OnContentLanguageChanged ContentLanguageChanged;

    public static string ContentLanguage
    {
      get
      {
        return contentLanguage;
      }

      set
      {
        // The comparison ignores case, so changing "en" to "EN" neither stores the new casing nor
        // raises the event.
        if (!string.Equals(contentLanguage, value, StringComparison.InvariantCultureIgnoreCase))
        {
          contentLanguage = value;

          if (ContentLanguageChanged != null)
          {
            ContentLanguageChanged(value);
          }
        }
      }
    }

    public static string ClientLanguage { get; set; }

    public static List<PrintGridColumn> SavedDocumentsGridColumns { get; set; }

    public static List<LanguageItem> Languages { get; set; }

    public static string QrCodeHandler { get; set; }

    public static string ItemNameValidationRegularExpression { get; set; }
  }
}
