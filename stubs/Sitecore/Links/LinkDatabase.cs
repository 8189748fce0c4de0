// Stand-in for Sitecore's link database (Sitecore.Links, Sitecore.Globals.LinkDatabase): the links are
// found when asked, by looking for an item's ID in the field values of the items of its database
// (references, lookups, multilists and image fields all hold the target's ID).
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Sitecore.Links
{
  public class LinkDatabase
  {
    // The links from other items' fields to the item.
    public ItemLink[] GetReferrers(Item item)
    {
      var target = item.ID.ToString();
      var links = new List<ItemLink>();
      foreach (var data in item.Database.AllItems().Where(d => d.ID != item.ID))
      {
        var values = data.Shared.Concat(data.Versions.Values.SelectMany(l => l.Values).SelectMany(f => f));
        foreach (var field in values.Where(v => v.Value != null && v.Value.IndexOf(target, StringComparison.OrdinalIgnoreCase) >= 0).Select(v => v.Key).Distinct(StringComparer.OrdinalIgnoreCase))
          links.Add(new ItemLink(item.Database.Name, data.ID, ID.FromName(field), item.Database.Name, item.ID));
      }
      return links.ToArray();
    }
  }

  public class ItemLink
  {
    internal ItemLink(string sourceDatabaseName, ID sourceItemID, ID sourceFieldID, string targetDatabaseName, ID targetItemID)
    {
      SourceDatabaseName = sourceDatabaseName;
      SourceItemID = sourceItemID;
      SourceFieldID = sourceFieldID;
      TargetDatabaseName = targetDatabaseName;
      TargetItemID = targetItemID;
    }

    public string SourceDatabaseName { get; private set; }

    public ID SourceItemID { get; private set; }

    public ID SourceFieldID { get; private set; }

    public string TargetDatabaseName { get; private set; }

    public ID TargetItemID { get; private set; }
  }
}

namespace Sitecore
{
  public static class Globals
  {
    private static readonly Links.LinkDatabase linkDatabase = new Links.LinkDatabase();

    public static Links.LinkDatabase LinkDatabase
    {
      get { return linkDatabase; }
    }
  }
}
