/*
 * Keeps preview bitmaps in one static dictionary shared by every caller, keyed by a PreviewID that
 * pairs an item Guid with a language. StorePreview creates the dictionary on first use and
 * overwrites any image already stored under an equal key. Until that first store, the lookups
 * return null or false instead of throwing. PreviewID supplies value equality, so separately built
 * keys with the same fields find the same entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Sitecore.PriveVo.Silverlight.Controls.ProjectManager
{
  public class PreviewCacheManager
  {
    public static Dictionary<PreviewID, BitmapImage> PreviewImages
    {
      get;
      set;
    }

    public static void StorePreview(BitmapImage img, Guid id, string previewLanguage)
    {
      PreviewID pid = new PreviewID(id, previewLanguage);
      if (PreviewImages == null)
      {
        PreviewImages = new Dictionary<PreviewID, BitmapImage>();
      }

      if (PreviewImages.ContainsKey(pid))
      {
        PreviewImages[pid] = img;
      }
      else
      {
        PreviewImages.Add(pid, img);        
      }
    }

    public static Dictionary<string, BitmapImage> GetAllPreviews(Guid id)
    {
      Dictionary<string, BitmapImage> result = null;
      // Returns null, not an empty dictionary, when nothing is cached yet or the id is Guid.Empty;
      // otherwise it scans every entry and returns all cached languages for that id, keyed by
      // language.
      if (PreviewImages != null && id != Guid.Empty)
      {
        result = new Dictionary<string, BitmapImage>();
        foreach (var item in PreviewImages)
        {
          if (item.Key.ID == id)
            result.Add(item.Key.Language, item.Value);                    
        }
      }

      return result;
    }

    public static BitmapImage GetPreview(PreviewID pid)
    {
      BitmapImage result = null;
      if(PreviewImages != null && PreviewImages.ContainsKey(pid))
      {
        result = PreviewImages[pid];
      }

      return result;
    }

    public static bool HasPreview(PreviewID pid)
    {
      return PreviewImages != null && PreviewImages.ContainsKey(pid);
    }
  }

  public class PreviewID
  {
    public PreviewID(Guid id, string language)
    {
      this.ID = id;
      this.Language = language;
    }

    public Guid ID { get; set; }
    public string Language { get; set; }

    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;

      if (obj is PreviewID)
      {
        var cp = (PreviewID)obj;
        return cp.ID == this.ID && cp.Language == this.Language;
      } 

      return false;
    }

    public override int GetHashCode()
    {
      // Keys that are equal have the same ID text and Language, so they hash alike; a null
      // Language joins as an empty string.
      return (this.ID.ToString() + this.Language).GetHashCode();
    }
  }
}
