/*
 * A serializable metadata bundle for one data item: whether a current-language version exists, the
 * current and default languages, and its MetaItem fields.
 */
namespace Sitecore.PriveVo.Models.Meta
{
  using System.Collections.Generic;
  using System.Runtime.Serialization;

  [DataContract]
  public class DataItemMeta
  {
    [DataMember]
    public bool LanguageVersionExists { get; set; }

    [DataMember]
    public string CurrentLanguage { get; set; }

    [DataMember]
    public string DefaultLanguage { get; set; }

    [DataMember]
    public List<MetaItem> MetaList { get; set; }
  }
}
