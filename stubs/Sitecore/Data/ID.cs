// Stand-in for Sitecore's item and field identifiers (Sitecore.Data.ID).
using System;
using System.Security.Cryptography;
using System.Text;

namespace Sitecore.Data
{
  public class ID
  {
    public static readonly ID Null = new ID(Guid.Empty);

    public ID(Guid guid)
    {
      Guid = guid;
    }

    public ID(string id) : this(System.Guid.Parse(id))
    {
    }

    public Guid Guid { get; private set; }

    public bool IsNull
    {
      get { return Guid == Guid.Empty; }
    }

    public Guid ToGuid()
    {
      return Guid;
    }

    public override string ToString()
    {
      return Guid.ToString("B").ToUpperInvariant();
    }

    public override bool Equals(object obj)
    {
      var other = obj as ID;
      return other != null && other.Guid == Guid;
    }

    public override int GetHashCode()
    {
      return Guid.GetHashCode();
    }

    public static bool operator ==(ID a, ID b)
    {
      return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
    }

    public static bool operator !=(ID a, ID b)
    {
      return !(a == b);
    }

    public static ID Parse(string value)
    {
      return new ID(value);
    }

    public static ID Parse(Guid guid)
    {
      return new ID(guid);
    }

    public static bool TryParse(string value, out ID result)
    {
      result = TryParse(value);
      return result != null;
    }

    public static bool IsID(string value)
    {
      return TryParse(value) != null;
    }

    public static bool IsNullOrEmpty(ID id)
    {
      return ReferenceEquals(id, null) || id.IsNull;
    }

    // "{...}" or a bare GUID.
    internal static ID TryParse(string value)
    {
      Guid guid;
      return !string.IsNullOrEmpty(value) && !value.StartsWith("/") && System.Guid.TryParse(value, out guid) ? new ID(guid) : null;
    }

    // The stable ID the stand-in gives what the content names but does not number: items without an
    // id attribute (by database and path) and fields that no template defines (by name).
    internal static ID FromName(string name)
    {
      using (var md5 = MD5.Create())
        return new ID(new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name.ToLowerInvariant()))));
    }
  }

  // A branch template's ID, to create an item from (Item.Add).
  public class BranchId
  {
    public BranchId(ID id)
    {
      ID = id;
    }

    public ID ID { get; private set; }
  }

  // Makes a database the context database until disposed.
  public class DatabaseSwitcher : Sitecore.Common.Switcher<Database>
  {
    public DatabaseSwitcher(Database database) : base(database)
    {
    }
  }
}
