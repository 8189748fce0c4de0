// Stand-in for Sitecore's typed field views (Sitecore.Data.Fields): the same field value read as an image,
// a list of item IDs, a date, or a link to one item.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Sitecore.Data.Items;

namespace Sitecore.Data.Fields
{
  public class CustomField
  {
    protected CustomField(Field innerField)
    {
      InnerField = innerField;
    }

    public Field InnerField { get; private set; }

    public string Value
    {
      get { return InnerField.Value; }
      set { InnerField.Value = value; }
    }

    protected Item ItemOf(string id)
    {
      var itemId = ID.TryParse(id);
      return itemId != null ? InnerField.Item.Database.GetItem(itemId, InnerField.Item.Language) : null;
    }
  }

  // An image field: <image mediaid="{...}" />.
  public class ImageField : CustomField
  {
    private ImageField(Field innerField) : base(innerField)
    {
    }

    public ID MediaID
    {
      get
      {
        var match = Regex.Match(Value, "mediaid=\"([^\"]*)\"", RegexOptions.IgnoreCase);
        return match.Success && ID.TryParse(match.Groups[1].Value) != null ? ID.Parse(match.Groups[1].Value) : ID.Null;
      }
      // Setting rewrites the whole value to one mediaid attribute, so other attributes such as alt
      // are lost; Sitecore's ImageField changes only that attribute.
      set { Value = ID.IsNullOrEmpty(value) ? string.Empty : "<image mediaid=\"" + value + "\" />"; }
    }

    public MediaItem MediaItem
    {
      get { return MediaID.IsNull ? null : ItemOf(MediaID.ToString()); }
    }

    public static implicit operator ImageField(Field field)
    {
      return field != null ? new ImageField(field) : null;
    }
  }

  // A list of item IDs separated by "|".
  public class MultilistField : CustomField
  {
    private MultilistField(Field innerField) : base(innerField)
    {
    }

    public string[] Items
    {
      get { return Value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries); }
    }

    public bool Contains(string value)
    {
      return Items.Contains(value, StringComparer.OrdinalIgnoreCase);
    }

    public void Add(string value)
    {
      Value = string.Join("|", Items.Concat(new[] { value }));
    }

    public static implicit operator MultilistField(Field field)
    {
      return field != null ? new MultilistField(field) : null;
    }
  }

  // An ISO date (yyyyMMddTHHmmss).
  public class DateField : CustomField
  {
    private DateField(Field innerField) : base(innerField)
    {
    }

    public DateTime DateTime
    {
      get { return DateUtil.IsoDateToDateTime(Value); }
    }

    public static implicit operator DateField(Field field)
    {
      return field != null ? new DateField(field) : null;
    }
  }

  // The ID of one item.
  public class ReferenceField : CustomField
  {
    private ReferenceField(Field innerField) : base(innerField)
    {
    }

    public Item TargetItem
    {
      get { return ItemOf(Value); }
    }

    public static implicit operator ReferenceField(Field field)
    {
      return field != null ? new ReferenceField(field) : null;
    }
  }

  /// <summary>
  /// Unlike Sitecore's LookupField, this stub has no TargetItem; only Value and InnerField are
  /// available.
  /// </summary>
  public class LookupField : CustomField
  {
    private LookupField(Field innerField) : base(innerField)
    {
    }

    public static implicit operator LookupField(Field field)
    {
      return field != null ? new LookupField(field) : null;
    }
  }
}
