// Stand-in for Kooboo CMS 4 (Kooboo.CMS.Content.Query): content queries, translated to SQL over the
// schema's table when enumerated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Content.Query.Expressions;

namespace Kooboo.CMS.Content.Query.Expressions
{
    public interface IExpression
    {
    }

    public interface IWhereExpression : IExpression
    {
        /// <summary>The SQL condition; values are added to parameters and named @p{index}.</summary>
        string ToSql(IList<object> parameters);
    }

    public class WhereClauseExpression : IWhereExpression
    {
        readonly string whereClause;
        public WhereClauseExpression(string whereClause) { this.whereClause = whereClause; }
        public string ToSql(IList<object> parameters) { return "(" + ContentDatabase.ToSqliteDialect(whereClause) + ")"; }
    }

    public class WhereEqualsExpression : IWhereExpression
    {
        readonly string fieldName; readonly object value;
        public WhereEqualsExpression(string fieldName, object value) { this.fieldName = fieldName; this.value = value; }
        public string ToSql(IList<object> parameters)
        {
            if (value == null) return "[" + fieldName + "] IS NULL";
            parameters.Add(value);
            return "[" + fieldName + "] = @p" + (parameters.Count - 1);
        }
    }

    public class WhereContainsExpression : IWhereExpression
    {
        readonly string fieldName; readonly object value;
        public WhereContainsExpression(string fieldName, object value) { this.fieldName = fieldName; this.value = value; }
        /// <summary>LIKE '%value%'; a value with a [..] character class (T-SQL LIKE) becomes a GLOB.</summary>
        public string ToSql(IList<object> parameters)
        {
            var text = Convert.ToString(value);
            var glob = text.Contains("[");
            parameters.Add(glob ? "*" + text + "*" : "%" + text + "%");
            return "[" + fieldName + "] " + (glob ? "GLOB" : "LIKE") + " @p" + (parameters.Count - 1);
        }
    }

    public class WhereInExpression : IWhereExpression
    {
        readonly string fieldName; readonly object[] values;
        public WhereInExpression(string fieldName, object[] values) { this.fieldName = fieldName; this.values = values ?? new object[0]; }
        public string ToSql(IList<object> parameters)
        {
            if (values.Length == 0) return "0=1";
            var names = values.Select(v => { parameters.Add(v); return "@p" + (parameters.Count - 1); });
            return "[" + fieldName + "] IN (" + string.Join(",", names) + ")";
        }
    }

    public class WhereCompareExpression : IWhereExpression
    {
        readonly string fieldName; readonly string op; readonly object value;
        public WhereCompareExpression(string fieldName, string op, object value) { this.fieldName = fieldName; this.op = op; this.value = value; }
        public string ToSql(IList<object> parameters)
        {
            parameters.Add(value);
            return "[" + fieldName + "] " + op + " @p" + (parameters.Count - 1);
        }
    }

    public class WhereIsNullOrEmptyExpression : IWhereExpression
    {
        readonly string fieldName;
        public WhereIsNullOrEmptyExpression(string fieldName) { this.fieldName = fieldName; }
        public string ToSql(IList<object> parameters) { return "([" + fieldName + "] IS NULL OR [" + fieldName + "] = '')"; }
    }

    public class OrElseExpression : IWhereExpression
    {
        readonly IWhereExpression left, right;
        public OrElseExpression(IWhereExpression left, IWhereExpression right) { this.left = left; this.right = right; }
        public string ToSql(IList<object> parameters)
        {
            if (left == null) return right.ToSql(parameters);
            if (right == null) return left.ToSql(parameters);
            return "(" + left.ToSql(parameters) + " OR " + right.ToSql(parameters) + ")";
        }
    }
}

namespace Kooboo.CMS.Content.Query
{
    public interface IContentQuery<T> : IEnumerable<T>
    {
        Repository Repository { get; }
        string SchemaName { get; }
        IContentQuery<T> Where(IWhereExpression expression);
        IContentQuery<T> Where(string whereClause);
        IContentQuery<T> WhereEquals(string fieldName, object value);
        IContentQuery<T> WhereContains(string fieldName, object value);
        IContentQuery<T> WhereGreaterThanOrEqual(string fieldName, object value);
        IContentQuery<T> WhereLessThanOrEqual(string fieldName, object value);
        IContentQuery<T> WhereIsNullOrEmpty(string fieldName);
        IContentQuery<T> OrderBy(string fieldName);
        IContentQuery<T> OrderByDescending(string fieldName);
        IContentQuery<T> Skip(int count);
        IContentQuery<T> Take(int count);
        int Count();
        T First();
        T FirstOrDefault();
    }

    /// <summary>A query over one schema's table of a repository.</summary>
    public class ContentQuery : IContentQuery<TextContent>
    {
        readonly List<IWhereExpression> conditions = new List<IWhereExpression>();
        readonly List<string> orders = new List<string>();
        int skip;
        int? take;

        public ContentQuery(Repository repository, string schemaName)
        {
            Repository = repository;
            SchemaName = schemaName;
        }

        public Repository Repository { get; private set; }
        public string SchemaName { get; private set; }

        ContentQuery with(Action<ContentQuery> change)
        {
            var copy = new ContentQuery(Repository, SchemaName) { skip = skip, take = take };
            copy.conditions.AddRange(conditions);
            copy.orders.AddRange(orders);
            change(copy);
            return copy;
        }

        public IContentQuery<TextContent> Where(IWhereExpression expression) { return with(q => q.conditions.Add(expression)); }
        public IContentQuery<TextContent> Where(string whereClause) { return Where(new WhereClauseExpression(whereClause)); }
        public IContentQuery<TextContent> WhereEquals(string fieldName, object value) { return Where(new WhereEqualsExpression(fieldName, value)); }
        public IContentQuery<TextContent> WhereContains(string fieldName, object value) { return Where(new WhereContainsExpression(fieldName, value)); }
        public IContentQuery<TextContent> WhereGreaterThanOrEqual(string fieldName, object value) { return Where(new WhereCompareExpression(fieldName, ">=", value)); }
        public IContentQuery<TextContent> WhereLessThanOrEqual(string fieldName, object value) { return Where(new WhereCompareExpression(fieldName, "<=", value)); }
        public IContentQuery<TextContent> WhereIsNullOrEmpty(string fieldName) { return Where(new WhereIsNullOrEmptyExpression(fieldName)); }
        public IContentQuery<TextContent> OrderBy(string fieldName) { return with(q => q.orders.Add("[" + fieldName + "] ASC")); }
        public IContentQuery<TextContent> OrderByDescending(string fieldName) { return with(q => q.orders.Add("[" + fieldName + "] DESC")); }
        public IContentQuery<TextContent> Skip(int count) { return with(q => q.skip += count); }
        public IContentQuery<TextContent> Take(int count) { return with(q => q.take = q.take.HasValue ? Math.Min(q.take.Value, count) : count); }

        string from(List<object> parameters)
        {
            var sql = " FROM [" + Repository.Name + "." + SchemaName + "]";
            if (conditions.Count > 0) sql += " WHERE " + string.Join(" AND ", conditions.Select(c => c.ToSql(parameters)));
            return sql;
        }

        bool exists()
        {
            return Repository != null && !string.IsNullOrEmpty(SchemaName) && ContentDatabase.Exists(Repository.Name)
                && ContentDatabase.GetColumns(Repository.Name, SchemaName).Count > 0;
        }

        public int Count()
        {
            if (!exists()) return 0;
            var parameters = new List<object>();
            var sql = "SELECT COUNT(*) FROM (SELECT Id" + from(parameters) + (take.HasValue || skip > 0 ? " LIMIT " + (take ?? -1) + " OFFSET " + skip : "") + ")";
            return Convert.ToInt32(ContentDatabase.Scalar(Repository.Name, sql, parameters.ToArray()));
        }

        public TextContent First()
        {
            var item = FirstOrDefault();
            if (item == null) throw new InvalidOperationException("The query has no content.");
            return item;
        }

        public TextContent FirstOrDefault()
        {
            return ((ContentQuery)Take(1)).ToList().FirstOrDefault();
        }

        public IEnumerator<TextContent> GetEnumerator()
        {
            if (!exists()) return Enumerable.Empty<TextContent>().GetEnumerator();
            var parameters = new List<object>();
            var sql = "SELECT *" + from(parameters) + " ORDER BY " + (orders.Count > 0 ? string.Join(", ", orders) + ", " : "") + "Id";
            if (take.HasValue || skip > 0) sql += " LIMIT " + (take ?? -1) + " OFFSET " + skip;
            return ContentDatabase.Query(Repository.Name, sql, parameters.ToArray())
                .Select(row => SqlTextContentProvider.ToContent(Repository.Name, SchemaName, row)).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
