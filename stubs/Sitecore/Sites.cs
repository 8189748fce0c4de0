// Stand-in for Sitecore's sites (Sitecore.Sites): the sites listed in <sitecore><sites><site name database/>.
using System;
using System.Xml;
using Sitecore.Configuration;

namespace Sitecore.Sites
{
  public class SiteContext
  {
    private SiteContext(string name, string database)
    {
      Name = name;
      Database = database;
    }

    public string Name { get; private set; }

    // The name of the site's database.
    public string Database { get; private set; }

    public override string ToString()
    {
      return Name;
    }

    // The site of that name; the first site when the name is null; null when there is none.
    internal static SiteContext GetSite(string name)
    {
      foreach (XmlElement node in ConfigReader.Section.SelectNodes("sites/site"))
      {
        if (name == null || string.Equals(node.GetAttribute("name"), name, StringComparison.OrdinalIgnoreCase))
          return new SiteContext(node.GetAttribute("name"), node.GetAttribute("database"));
      }
      return null;
    }
  }
}
