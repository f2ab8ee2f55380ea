/*
 * Describes a server query as selected columns, a list of where conditions, related entities to
 * include and a single sort order. Fluent extension methods create each collection on first use
 * and return the same Query for chaining. Endpoints.GetUrl serializes the whole object to JSON as
 * the filters parameter.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calvavik.Tiltak.Mobile.Helpers
{
    public class Query
    {
        public List<string> Columns { get; set; }
        public List<Dictionary<string, object>> Where { get; set; }
        public List<string> Include { get; set; }
        public Dictionary<string, string> Order { get; set; }
        public Query() { }
    }

    public static class QueryExtensions
    {
        /// <summary>
        /// Creates the list on first use, so a fresh Query can be chained directly.
        /// </summary>
        public static Query AddInclude(this Query query, string columnName)
        {
            if(query.Include == null)
            {
                query.Include = new List<string>();
            }
            // Duplicate names are ignored, so adding "Actor" twice keeps one entry.
            if (!query.Include.Contains(columnName))
            {
                query.Include.Add(columnName);
            }
            return query;
        }

        public static Query AddInclude(this Query query, List<string> columnNames)
        {
            // Null and empty names are skipped here, although the single-name overload would add
            // them. A null list throws.
            foreach (var columnName in columnNames.Where(e => !string.IsNullOrEmpty(e)))
            {
                query.AddInclude(columnName);
            }
            return query;
        }

        public static Query AddWhere(this Query query, string key, object value)
        {
            if (query.Where == null)
            {
                query.Where = new List<Dictionary<string, object>>();
            }
            // Each call adds its own one-pair dictionary, so the same key twice yields two
            // separate conditions.
            query.Where.Add(new Dictionary<string, object>()
            {
                {key,value }
            });
            return query;
        }

        public static Query SetOrder(this Query query, string key, bool isAsc = true)
        {
            // Replaces any earlier order, so only the last SetOrder call counts.
            query.Order = new Dictionary<string, string>()
            {
                {"prop", key },
                {"dir", isAsc ? "asc" : "desc" }
            };
            return query;
        }
    }
}
