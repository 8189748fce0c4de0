/*
 * Runs item searches below a root item against the system search index, turning search terms and
 * template include or exclude flags into one combined index query. Search builds that query with
 * the private BuildSearchQuery overload, runs it and resolves the hits to items, while
 * GetDateRangeCaluse turns optional date bounds into an inclusive range string for the query. The
 * three obsolete public BuildSearchQuery overloads instead produce fast query strings rooted at a
 * path, using ToQueryValue to keep quotes out of quoted values. Every method is static and there
 * are no fields, so calls share no state.
 */
using Sitecore.Configuration;
using Sitecore.Data.Items;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.Reflection;
using Sitecore.Search;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Sitecore.PriveVo.WebServices.Helpers
{
	/// <summary>
	/// Class containing helper methods for quering and building queries
	/// </summary>
	public class SearchHelper
	{
		/// <summary>
		/// Performs a search built from the search terms and templates
		/// </summary>
		/// <param name="rootContext">Item to search below</param>
		/// <param name="searchTerms">Search terms</param>
		/// <param name="templates">Templates to include (true) or exclude (false)</param>
		/// <returns>List of matching search result items</returns>
		public static List<Item> Search(Item rootContext, List<SearchTerm> searchTerms, Dictionary<string, bool> templates)
		{
			// The same list is returned on success and on any exception inside the try block, so
			// callers cannot tell a failed search from one with no matches.
			List<Item> results = new List<Item>();

			//Perform Query using new Sitecore.Search Utilities
			using (IndexSearchContext indexSearchContext = SearchManager.SystemIndex.CreateSearchContext())
			{
				SearchContext searchContext = new SearchContext(rootContext) { IgnoreContentEditorOptions = true };
				// The query is built outside the try block, so an exception here, such as a null
				// searchTerms list, reaches the caller instead of being swallowed.
				CombinedQuery query = BuildSearchQuery(searchTerms, templates);
				try
				{
					//Limit search results to the Search.MaxResults setting when the search API supports it
					SearchHits searchHits;
					// Looks up an overload taking a result count, so the code works with search
					// APIs that have it and with those that lack it.
					var seachMethodInfo = ReflectionUtil.GetMethod(typeof(IndexSearchContext), "Search", false, true, false, new System.Type[3]
					{
						typeof (QueryBase),
						typeof (int),
						typeof (ISearchContext)
					});
					// A null method info means the overload was not found, so the search runs
					// without any cap on the number of results.
					if (seachMethodInfo == null)
						searchHits = indexSearchContext.Search(query, searchContext);
					else
					{
						// When the setting is absent the cap is int.MaxValue, which in practice
						// means no limit.
						var maxResults = Settings.GetIntSetting("Search.MaxResults", int.MaxValue);
						// The cast uses as, so a result of any other type becomes null and is
						// skipped by the check below.
						searchHits = seachMethodInfo.Invoke(indexSearchContext, new object[3]
						{
						query,
						maxResults,
						searchContext
						}) as SearchHits;
					}
					if (searchHits != null && searchHits.Length > 0)
					{
						// Fetches every hit in one call, from position 0 up to the total hit
						// count.
						SearchResultCollection searchResultCollection = searchHits.FetchResults(0, searchHits.Length);
						// Hits that do not resolve to an Item come back as null and are dropped,
						// so the list can hold fewer items than there were hits.
						results.AddRange(searchResultCollection.Select(searchResult => searchResult.GetObject<Item>())
							.Where(tempItem => tempItem != null));
					}
				}
				catch
				{
					return results;
				}
			}
			return results;
		}
		
		[System.Obsolete]
		public static string BuildSearchQuery(string rootItemFullPath, List<SearchTerm> searchTerms)
		{
			//  Example Query: fast://sitecore/Content/premodule//*[@@name = 'Page' and @__Created >= '00000101' and @__Created <= '99990101' and @__Updated >= '00000101' and @__Updated <= '99990101']

			//Construct Query
			StringBuilder queryBuilder = new StringBuilder();
			queryBuilder.Append("fast:" + rootItemFullPath + "//*");
			// Include search terms if any
			if (searchTerms != null && searchTerms.Count > 0)
			{
				queryBuilder.Append("[");
				int termIndex = 0;
				foreach (SearchTerm term in searchTerms)
				{
					// IDNumber terms are never written on their own; they are folded into the Name
					// filter below. Skipping them before termIndex is incremented keeps a stray "
					// and " out of the output.
					if (term.Field == SearchField.IDNumber)
						continue;
					if (termIndex > 0)
					{
						queryBuilder.Append(" and ");
					}
					switch (term.Field)
					{
						case SearchField.Name:
							StringBuilder nameFilter = new StringBuilder();
							// The value is wrapped in % on both sides, so it matches anywhere in
							// the name rather than only the whole name.
							nameFilter.AppendFormat("@@name = '%{0}%'", ToQueryValue(term.Value));
							nameFilter.Append(" or ");
							nameFilter.AppendFormat("@__Display name = '%{0}%'", ToQueryValue(term.Value));
							// Only the first IDNumber term is used, and only when a Name term is
							// present; without a Name term the ID number is never searched.
							SearchTerm idTerm = searchTerms.Find(f => f.Field == SearchField.IDNumber);
							if (idTerm != null)
							{
								nameFilter.Append(" or ");
								// Allow for an empty ID Number value to not cause a nasty query error
								nameFilter.AppendFormat("@ID Number = '%{0}%'", ToQueryValue(idTerm.Value));								
							}
							queryBuilder.AppendFormat("({0})", nameFilter);
							break;

						case SearchField.CreatedDate:
							// A missing bound falls back to the fixed value used in the sample
							// query above, so a term with only one bound still yields a closed
							// range. For example, both bounds null gives @__Created >= '00000101'
							// and @__Created <= '99990101'.
							queryBuilder.AppendFormat("@__Created >= '{0}' and @__Created <= '{1}'", (term.MinValue ?? "00000101"), (term.MaxValue ?? "99990101"));
							break;

						case SearchField.UpdatedDate:
							queryBuilder.AppendFormat("@__Updated >= '{0}' and @__Updated <= '{1}'", (term.MinValue ?? "00000101"), (term.MaxValue ?? "99990101"));
							break;

					}
					termIndex++;
				}
				queryBuilder.Append("]");
			}
			return queryBuilder.ToString();
		}

		[System.Obsolete]
		public static string BuildSearchQuery(string rootItemFullPath, List<SearchTerm> searchTerms, List<string> allowedTemplates)
		{
			//  Example Query: fast://sitecore/Content/premodule//*[@@name = 'Page' and @__Created >= '00000101' and @__Created <= '99990101' and @__Updated >= '00000101' and @__Updated <= '99990101']
			
			//Construct Query
			StringBuilder queryBuilder = new StringBuilder();
			queryBuilder.Append("fast:" + rootItemFullPath + "//*");
			// Include search terms and or template relationship terms if any input is received
			if ((searchTerms != null && searchTerms.Count > 0) ||
				(allowedTemplates != null && allowedTemplates.Count > 0))
			{
				queryBuilder.Append("[");
				// A null term list is allowed here because only the template list may have made
				// the filter necessary.
				if (searchTerms != null)
				{
					int termIndex = 0;
					foreach (SearchTerm term in searchTerms)
					{
						if (term.Field == SearchField.IDNumber)
							continue;
						if (termIndex > 0)
						{
							queryBuilder.Append(" and ");
						}
						switch (term.Field)
						{
							case SearchField.Name:
								StringBuilder nameFilter = new StringBuilder();
								nameFilter.AppendFormat("@@name = '%{0}%'", ToQueryValue(term.Value));
								nameFilter.Append(" or ");
								nameFilter.AppendFormat("@__Display name = '%{0}%'", ToQueryValue(term.Value));
								SearchTerm idTerm = searchTerms.Find(f => f.Field == SearchField.IDNumber);
								if (idTerm != null)
								{
									nameFilter.Append(" or ");
									// Allow for an empty ID Number value to not cause a nasty query error
									nameFilter.AppendFormat("@ID Number = '%{0}%'", ToQueryValue(idTerm.Value));
								}
								queryBuilder.AppendFormat("({0})", nameFilter);

								break;
							case SearchField.CreatedDate:
								queryBuilder.AppendFormat("@__Created >= '{0}' and @__Created <= '{1}'", (term.MinValue ?? "00000101"), (term.MaxValue ?? "99990101"));
								break;
							case SearchField.UpdatedDate:
								queryBuilder.AppendFormat("@__Updated >= '{0}' and @__Updated <= '{1}'", (term.MinValue ?? "00000101"), (term.MaxValue ?? "99990101"));
								break;
						}
						termIndex++;
					}
				}
				// The template group is written only when both lists are non-empty, and it is
				// always joined to the terms with a leading and.
				if (searchTerms != null && searchTerms.Count > 0 && (allowedTemplates != null && allowedTemplates.Count > 0))
				{
					queryBuilder.Append(" and ");
					queryBuilder.Append("(");
					foreach (string template in allowedTemplates)
					{
						// IndexOf returns the first position of the name, so an entry gets a
						// leading or unless its first occurrence is at position 0.
						if (allowedTemplates.IndexOf(template) > 0)
						{
							queryBuilder.Append(" or ");
						}
						queryBuilder.AppendFormat("@@templatename = '{0}'", template);
					}
					queryBuilder.Append(")");
				}
				queryBuilder.Append("]");
			}
			return queryBuilder.ToString();
		}

		[System.Obsolete]
		public static string BuildSearchQuery(string rootItemFullPath, List<SearchTerm> searchTerms, Dictionary<string, bool> templates)
		{
			//  Example Query: fast://sitecore/Content/premodule//*[@@name = 'Page' and @__Created >= '00000101' and @__Created <= '99990101' and @__Updated >= '00000101' and @__Updated <= '99990101']

			//Construct Query
			StringBuilder queryBuilder = new StringBuilder();
			queryBuilder.Append("fast:" + rootItemFullPath + "//*");
			// Include search terms and or template relationship terms if any input is received
			if ((searchTerms != null && searchTerms.Count > 0) ||
				(templates != null && templates.Count > 0))
			{
				queryBuilder.Append("[");
				// Declared outside the term loop so that the template section can tell whether any
				// term was written before it.
				int termIndex = 0;
				if (searchTerms != null && searchTerms.Count > 0)
				{
					foreach (SearchTerm term in searchTerms)
					{
						if (term.Field == SearchField.IDNumber)
							continue;
						if (termIndex > 0)
						{
							queryBuilder.Append(" and ");
						}
						switch (term.Field)
						{
							case SearchField.Name:
								StringBuilder nameFilter = new StringBuilder();
								nameFilter.AppendFormat("@@name = '%{0}%'", ToQueryValue(term.Value));
								nameFilter.Append(" or ");
								nameFilter.AppendFormat("@__Display name = '%{0}%'", ToQueryValue(term.Value));
								SearchTerm idTerm = searchTerms.Find(f => f.Field == SearchField.IDNumber);
								if (idTerm != null)
								{
									nameFilter.Append(" or ");
									// Allow for an empty ID Number value to not cause a nasty query error
									nameFilter.AppendFormat("@ID Number = '%{0}%'", ToQueryValue(idTerm.Value));
								}
								queryBuilder.AppendFormat("({0})", nameFilter);

								break;
							case SearchField.CreatedDate:
								queryBuilder.AppendFormat("@__Created >= '{0}' and @__Created <= '{1}'", (term.MinValue ?? "00000101"), (term.MaxValue ?? "99990101"));
								break;
							case SearchField.UpdatedDate:
								queryBuilder.AppendFormat("@__Updated >= '{0}' and @__Updated <= '{1}'", (term.MinValue ?? "00000101"), (term.MaxValue ?? "99990101"));
								break;
						}
						termIndex++;
					}
				}

				if ((searchTerms != null && searchTerms.Count > 0) && (templates != null && templates.Count > 0))
				{
					var enumerator = templates.GetEnumerator();
					var queryBuilderPositive = new StringBuilder();
					var queryBuilderNegative = new StringBuilder();
					var positiveInclusionTemplateCount = 0;
					var negativeInclusionTemplateCount = 0;
					while (enumerator.MoveNext())
					{
						if (enumerator.Current.Value == true)
						{
							//Positive inclusion e.g. make sure that retrieved items have one of the provided templates
							if (positiveInclusionTemplateCount > 0)
							{
								queryBuilderPositive.Append(" or ");
							}
							queryBuilderPositive.AppendFormat("@@templatename = '{0}'", enumerator.Current.Key);
							positiveInclusionTemplateCount++;
						}
						else
						{
							//Negative inclusion e.g. exclude this template from the search
							if (negativeInclusionTemplateCount > 0)
							{
								queryBuilderNegative.Append(" and ");
							}
							queryBuilderNegative.AppendFormat("@@templatename != '{0}'", enumerator.Current.Key);
							negativeInclusionTemplateCount++;
						}
					}

					//Only if templates are specified for inclusion should the inclusion be added to the search
					if (queryBuilderPositive.Length > 0)
					{
						// The and is needed only if a term precedes the group; otherwise an empty
						// string keeps the filter from starting with a dangling operator.
						queryBuilder.AppendFormat(" {0} ({1}) ", termIndex > 0 ? "and" : string.Empty, queryBuilderPositive.ToString());
					}

					//Only if templates are specified for exclusion should the exclusion be added to the search
					if (queryBuilderNegative.Length > 0)
					{
						// The exclusion group needs a joining and whenever a term or the inclusion
						// group precedes it.
						queryBuilder.AppendFormat(" {0} ({1}) ", (termIndex > 0 || queryBuilderPositive.Length > 0) ? "and" : string.Empty, queryBuilderNegative.ToString());
					}
				}

				queryBuilder.Append("]");
			}
			return queryBuilder.ToString();
		}

		/// <summary>
		/// Every Name and date term becomes a Must clause of the combined query, and terms with any
		/// other field are ignored. searchTerms must not be null because the foreach enumerates it,
		/// while a null templates dictionary just means no template filter.
		/// </summary>
		private static CombinedQuery BuildSearchQuery(IEnumerable<SearchTerm> searchTerms, Dictionary<string, bool> templates)
		{
			var combinedQuery = new CombinedQuery();

			foreach (var searchTerm in searchTerms)
			{
				switch (searchTerm.Field)
				{
					case SearchField.Name:
						if (searchTerm.Value == null)
							break;
						var val = searchTerm.Value.ToString();
						if (!string.IsNullOrEmpty(val))
						{
							// The text is lowercased before the full-text query is built, and a
							// null or empty value adds no clause at all.
							combinedQuery.Add(new FullTextQuery(val.ToLower()), QueryOccurance.Must);
						}
						break;
					case SearchField.CreatedDate:
					case SearchField.UpdatedDate:
						// Both date fields share one path; only the index field name depends on
						// the case.
						var fieldName = searchTerm.Field == SearchField.CreatedDate ? "_created" : "_updated";
						var startDate = searchTerm.MinValue != null ? searchTerm.MinValue.ToString() : string.Empty;
						var endDate = searchTerm.MaxValue != null ? searchTerm.MaxValue.ToString() : string.Empty;
						// An empty clause means neither bound was given, so no date restriction is
						// added for this term.
						string dateClaus = GetDateRangeCaluse(startDate, endDate);
						if(!string.IsNullOrEmpty(dateClaus))
							combinedQuery.Add(new FieldQuery(fieldName, dateClaus), QueryOccurance.Must);

						break;
					default:
						break;
				}
			}

			if (templates == null) 
				return combinedQuery;
			CombinedQuery includeQuerry = new CombinedQuery();
			CombinedQuery excludeQuerry = new CombinedQuery();
			foreach (KeyValuePair<string, bool> template in templates)
			{
				// Every template key is matched against the built-in template name field; the bool
				// decides only which group the clause joins.
				FieldQuery fieldQuery = new FieldQuery(BuiltinFields.TemplateName, template.Key);
				if (template.Value)
					includeQuerry.Add(fieldQuery, QueryOccurance.Should);
				else
					excludeQuerry.Add(fieldQuery, QueryOccurance.Should);
			}
			// The include group holds only Should clauses and is added as Must, so a result has to
			// match at least one included template. Each group is added only when it is non-empty.
			if (includeQuerry.Clauses.Count > 0)
				combinedQuery.Add(includeQuerry, QueryOccurance.Must);
			// Added as MustNot, so an item matching any excluded template is removed from the
			// results.
			if (excludeQuerry.Clauses.Count > 0)
				combinedQuery.Add(excludeQuerry, QueryOccurance.MustNot);

			return combinedQuery;
		}

		/// <summary>
		/// Returns "[from TO to]" for an index range query, or an empty string when both bounds are
		/// empty. A missing start becomes DateTime.MinValue and a missing end becomes
		/// DateTime.MaxValue, so a single bound gives an open-ended range.
		/// </summary>
		private static string GetDateRangeCaluse(string startDate, string endDate)
		{

			if (startDate.Length > 0 || endDate.Length > 0)
			{
				DateTime startDateFrom = startDate.Length > 0 ? DateUtil.IsoDateToDateTime(startDate) : DateTime.MinValue;
				// Rebuilding the value drops any time of day, so the range starts at midnight of
				// the start day.
				startDateFrom = new System.DateTime(startDateFrom.Year, startDateFrom.Month, startDateFrom.Day, 0, 0, 0);

				DateTime startDateTo = endDate.Length > 0 ? DateUtil.IsoDateToDateTime(endDate) : DateTime.MaxValue;
				// Setting the time to 23:59:59 makes the end day itself fall inside the range.
				startDateTo = new System.DateTime(startDateTo.Year, startDateTo.Month, startDateTo.Day, 23, 59, 59);

				var strbldr = new StringBuilder();
				strbldr.Append("[");
				strbldr.Append(DateUtil.GetShortIsoDateTime(startDateFrom));
				strbldr.Append(" TO ");
				strbldr.Append(DateUtil.GetShortIsoDateTime(startDateTo));
				strbldr.Append("]");

				return strbldr.ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// A null value becomes an empty string, which turns the pattern '%%' into one that matches
		/// anything. For example, the input it's becomes it%s.
		/// </summary>
		private static string ToQueryValue(object value)
		{
			// A quote would end the query's value: let any character match in its place
			return value == null ? string.Empty : value.ToString().Replace("'", "%");
		}
	}
}
