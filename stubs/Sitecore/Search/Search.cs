// Stand-in for Sitecore's legacy search API (Sitecore.Search): the system index is the items themselves,
// searched when asked. A search context names the item below which to search; a full-text query matches an
// item whose name or field values hold each of its words; a field query matches "_templatename" to the
// item's template name, "_created"/"_updated" to a range "[from TO to]" of ISO dates, or any field to a
// value; combined queries follow Lucene's rules (every Must, no MustNot, and some Should when no Must).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Sitecore.Search
{
  public enum QueryOccurance
  {
    Must,
    Should,
    MustNot
  }

  public static class BuiltinFields
  {
    public const string TemplateName = "_templatename";
  }

  public static class SearchManager
  {
    private static readonly Index systemIndex = new Index();

    public static Index SystemIndex
    {
      get { return systemIndex; }
    }
  }

  public class Index
  {
    public IndexSearchContext CreateSearchContext()
    {
      return new IndexSearchContext();
    }
  }

  public interface ISearchContext
  {
    Item Item { get; }
  }

  public class SearchContext : ISearchContext
  {
    public SearchContext(Item item)
    {
      Item = item;
    }

    public Item Item { get; private set; }

    public bool IgnoreContentEditorOptions { get; set; }
  }

  public class IndexSearchContext : IDisposable
  {
    public SearchHits Search(QueryBase query, ISearchContext context)
    {
      return Search(query, int.MaxValue, context);
    }

    // The descendants of the context's item that match, at most maxResults of them.
    public SearchHits Search(QueryBase query, int maxResults, ISearchContext context)
    {
      var root = context.Item;
      // Scans every item of the database instead of reading an index, so hits come in the
      // database's order rather than ranked by Lucene score, and a saved change is found at once
      // rather than after the index is updated.
      var hits = root.Database.AllItems().Where(d => d.IsDescendantOf(root.ID))
        .Select(d => new Item(d, root.Language))
        .Where(query.Matches).Take(maxResults).Select(i => new SearchResult(i.Database, i.ID, i.Language)).ToList();
      return new SearchHits(hits);
    }

    public void Dispose()
    {
    }
  }

  public abstract class QueryBase
  {
    internal abstract bool Matches(Item item);
  }

  public class FullTextQuery : QueryBase
  {
    private readonly string query;

    public FullTextQuery(string query)
    {
      this.query = query;
    }

    internal override bool Matches(Item item)
    {
      var text = string.Join(" ", new[] { item.Name, item.DisplayName }.Concat(item.Fields.Select(f => f.Value))).ToLowerInvariant();
      // Each word of the query only has to occur as a substring of the joined name, display name
      // and field values, so "cat" matches an item holding "category"; Lucene full-text search
      // matches whole analysed terms instead.
      return query.ToLowerInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).All(text.Contains);
    }
  }

  public class FieldQuery : QueryBase
  {
    private readonly string fieldName;
    private readonly string fieldValue;

    public FieldQuery(string fieldName, string fieldValue)
    {
      this.fieldName = fieldName;
      this.fieldValue = fieldValue;
    }

    internal override bool Matches(Item item)
    {
      switch (fieldName)
      {
        case BuiltinFields.TemplateName:
          return string.Equals(item.TemplateName, fieldValue, StringComparison.OrdinalIgnoreCase);
        case "_created":
          return InRange(item["__Created"]);
        case "_updated":
          return InRange(item["__Updated"]);
        default:
          return string.Equals(item[fieldName], fieldValue, StringComparison.OrdinalIgnoreCase);
      }
    }

    private bool InRange(string value)
    {
      var bounds = fieldValue.Trim('[', ']').Split(new[] { " TO " }, StringSplitOptions.None);
      return bounds.Length == 2 && string.CompareOrdinal(value, bounds[0]) >= 0 && string.CompareOrdinal(value, bounds[1]) <= 0;
    }
  }

  public class QueryClause
  {
    internal QueryClause(QueryBase query, QueryOccurance occurance)
    {
      Query = query;
      Occurance = occurance;
    }

    public QueryBase Query { get; private set; }

    public QueryOccurance Occurance { get; private set; }
  }

  public class CombinedQuery : QueryBase
  {
    private readonly List<QueryClause> clauses = new List<QueryClause>();

    public List<QueryClause> Clauses
    {
      get { return clauses; }
    }

    public void Add(QueryBase query, QueryOccurance occurance)
    {
      clauses.Add(new QueryClause(query, occurance));
    }

    internal override bool Matches(Item item)
    {
      var must = clauses.Where(c => c.Occurance == QueryOccurance.Must).ToList();
      var should = clauses.Where(c => c.Occurance == QueryOccurance.Should).ToList();
      return must.All(c => c.Query.Matches(item))
        && clauses.Where(c => c.Occurance == QueryOccurance.MustNot).All(c => !c.Query.Matches(item))
        && (must.Count > 0 || should.Count == 0 || should.Any(c => c.Query.Matches(item)));
    }
  }

  public class SearchHits
  {
    private readonly List<SearchResult> hits;

    internal SearchHits(List<SearchResult> hits)
    {
      this.hits = hits;
    }

    public int Length
    {
      get { return hits.Count; }
    }

    public SearchResultCollection FetchResults(int start, int count)
    {
      return new SearchResultCollection(hits.Skip(start).Take(count));
    }
  }

  public class SearchResultCollection : IEnumerable<SearchResult>
  {
    private readonly List<SearchResult> results;

    internal SearchResultCollection(IEnumerable<SearchResult> results)
    {
      this.results = results.ToList();
    }

    public IEnumerator<SearchResult> GetEnumerator()
    {
      return results.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }

  public class SearchResult
  {
    private readonly Database database;
    private readonly ID id;
    private readonly Globalization.Language language;

    internal SearchResult(Database database, ID id, Globalization.Language language)
    {
      this.database = database;
      this.id = id;
      this.language = language;
    }

    // The item found, if the context user may read it.
    public T GetObject<T>() where T : class
    {
      return database.GetItem(id, language) as T;
    }
  }
}
