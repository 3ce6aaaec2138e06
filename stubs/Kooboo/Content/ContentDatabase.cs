// Stand-in for Kooboo CMS 4's SQL content provider, on SQLite (Mono.Data.Sqlite).
// One database file per repository; in it one table per schema, [{repository}.{schema}], plus
// [{repository}.__ContentCategory], and the host's own folder list and schema versions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Kooboo.CMS.Content.Persistence
{
    public static class ContentDatabase
    {
        /// <summary>Columns every content table has.</summary>
        public static readonly string[] SystemColumns = { "Id", "UUID", "UserKey", "FolderName", "ParentFolder", "ParentUUID", "Published", "Sequence", "UserId", "UtcCreationDate", "UtcLastModificationDate" };

        /// <summary>Raised once per repository and process, the first time its database is opened.</summary>
        public static event Action<string> RepositoryOpened;

        static readonly HashSet<string> opened = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, HashSet<string>> columnCache = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

        [ThreadStatic]
        static Dictionary<string, SqliteTransaction> transactions;

        public static string GetFile(string repository)
        {
            return Path.Combine(Settings.DataDirectory, "Contents", repository + ".sqlite");
        }

        public static bool Exists(string repository)
        {
            return !string.IsNullOrEmpty(repository) && File.Exists(GetFile(repository));
        }

        public static IEnumerable<string> AllRepositories()
        {
            var dir = Path.Combine(Settings.DataDirectory, "Contents");
            if (!Directory.Exists(dir)) return new string[0];
            return Directory.GetFiles(dir, "*.sqlite").Select(Path.GetFileNameWithoutExtension).OrderBy(it => it).ToList();
        }

        public static void Create(string repository)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(GetFile(repository)));
            using (var c = open(repository)) { }
        }

        static ContentDatabase()
        {
            SqliteFunction.RegisterFunction(typeof(TryNumber));
            SqliteFunction.RegisterFunction(typeof(Concat));
        }

        static SqliteConnection open(string repository)
        {
            var file = GetFile(repository);
            var connection = new SqliteConnection("Data Source=" + file + ";Version=3;Default Timeout=30;Journal Mode=WAL");
            connection.Open();
            bool first;
            lock (opened) { first = opened.Add(repository); }
            if (first)
            {
                using (var cmd = new SqliteCommand("CREATE TABLE IF NOT EXISTS [" + repository + ".__ContentCategory] (UUID TEXT, CategoryFolder TEXT, CategoryUUID TEXT);" +
                    "CREATE TABLE IF NOT EXISTS [" + repository + ".__Folder] (FullName TEXT PRIMARY KEY, SchemaName TEXT, DisplayName TEXT, EnablePaging INTEGER);" +
                    "CREATE TABLE IF NOT EXISTS [" + repository + ".__SchemaVersion] (SchemaName TEXT PRIMARY KEY, Version INTEGER);", connection)) cmd.ExecuteNonQuery();
                RepositoryOpened?.Invoke(repository);
            }
            return connection;
        }

        static T run<T>(string repository, Func<SqliteConnection, SqliteTransaction, T> action)
        {
            SqliteTransaction tx;
            if (transactions != null && transactions.TryGetValue(repository, out tx))
                return action(tx.Connection, tx);
            using (var connection = open(repository))
                return action(connection, null);
        }

        static SqliteCommand command(SqliteConnection connection, SqliteTransaction tx, string sql, object[] args)
        {
            var cmd = new SqliteCommand(sql, connection, tx);
            for (int i = 0; args != null && i < args.Length; i++)
                cmd.Parameters.Add(new SqliteParameter("@p" + i, ToDbValue(args[i])));
            return cmd;
        }

        /// <summary>Runs a statement; values are bound to @p0, @p1 ...</summary>
        public static int Execute(string repository, string sql, params object[] args)
        {
            return run(repository, (c, tx) => { using (var cmd = command(c, tx, sql, args)) return cmd.ExecuteNonQuery(); });
        }

        public static object Scalar(string repository, string sql, params object[] args)
        {
            return run(repository, (c, tx) => { using (var cmd = command(c, tx, sql, args)) { var v = cmd.ExecuteScalar(); return v is DBNull ? null : v; } });
        }

        public static List<Dictionary<string, object>> Query(string repository, string sql, params object[] args)
        {
            return run(repository, (c, tx) =>
            {
                var rows = new List<Dictionary<string, object>>();
                using (var cmd = command(c, tx, sql, args))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            var v = reader.GetFieldType(i) == typeof(float) && !reader.IsDBNull(i) ? reader.GetDouble(i) : reader.GetValue(i);
                            row[reader.GetName(i)] = v is DBNull ? null : v;
                        }
                        rows.Add(row);
                    }
                }
                return rows;
            });
        }

        /// <summary>
        /// A value of the module's SQL: a text that is a number (written as SQL Server reads one)
        /// is bound as that number, so that it compares with numbers as a number.
        /// </summary>
        public static object ToQueryValue(object value)
        {
            var text = value as string;
            long whole;
            double number;
            if (text != null && long.TryParse(text, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out whole) && whole.ToString(System.Globalization.CultureInfo.InvariantCulture) == text) return whole;
            if (text != null && double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number) && number.ToString(System.Globalization.CultureInfo.InvariantCulture) == text) return number;
            return value;
        }

        /// <summary>SQLite takes the module's T-SQL as written, but for ISNULL and TRY_CONVERT.</summary>
        public static string ToSqliteDialect(string sql)
        {
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            // The target type and any length or precision are dropped, and TRY_NUMBER parses every
            // number as a double, so TRY_CONVERT(int, '1.5') gives 1.5 here, where SQL Server
            // gives NULL because '1.5' is not an int.
            return Regex.Replace(sql, @"\bTRY_CONVERT\s*\(\s*(numeric|decimal|float|int|money)(\s*\([^)]*\))?\s*,", "TRY_NUMBER(", RegexOptions.IgnoreCase);
        }

        /// <summary>CONCAT(a, b, ...): the texts joined, NULL counting as empty (SQLite before 3.44 has no CONCAT).</summary>
        [SqliteFunction(Name = "CONCAT", Arguments = -1, FuncType = FunctionType.Scalar)]
        class Concat : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return string.Concat(args.Select(a => a is DBNull ? "" : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>TRY_CONVERT(numeric, x): the number in x, or NULL when x is not one.</summary>
        [SqliteFunction(Name = "TRY_NUMBER", Arguments = 1, FuncType = FunctionType.Scalar)]
        class TryNumber : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                double d;
                var v = args[0];
                if (v == null || v is DBNull) return null;
                if (v is long || v is double) return v;
                return double.TryParse(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? (object)d : null;
            }
        }

        public static object ToDbValue(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is bool) return (bool)value ? 1L : 0L;
            if (value is decimal) return (double)(decimal)value;
            if (value is float) return (double)(float)value;
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff");
            if (value is Enum) return Convert.ToInt64(value);
            if (value is Guid) return value.ToString();
            if (value is int || value is long || value is short || value is byte || value is double || value is string || value is byte[]) return value;
            return value.ToString();
        }

        public static HashSet<string> GetColumns(string repository, string schema)
        {
            var table = repository + "." + schema;
            lock (columnCache)
            {
                HashSet<string> cols;
                if (columnCache.TryGetValue(table, out cols)) return cols;
            }
            var found = new HashSet<string>(Query(repository, "PRAGMA table_info([" + table + "])").Select(r => (string)r["name"]), StringComparer.OrdinalIgnoreCase);
            if (found.Count > 0) lock (columnCache) { columnCache[table] = found; }
            return found;
        }

        /// <summary>Creates the schema's table and adds the missing columns (name, SQLite type).</summary>
        public static void EnsureColumns(string repository, string schema, IEnumerable<KeyValuePair<string, string>> columns)
        {
            var table = repository + "." + schema;
            var existing = GetColumns(repository, schema);
            if (existing.Count == 0)
            {
                Execute(repository, "CREATE TABLE IF NOT EXISTS [" + table + "] (Id INTEGER PRIMARY KEY AUTOINCREMENT, UUID TEXT UNIQUE, UserKey TEXT, FolderName TEXT, ParentFolder TEXT, ParentUUID TEXT, Published INTEGER, Sequence INTEGER, UserId TEXT, UtcCreationDate TEXT, UtcLastModificationDate TEXT)");
                lock (columnCache) columnCache.Remove(table);
                existing = GetColumns(repository, schema);
            }
            foreach (var column in columns.Where(c => !existing.Contains(c.Key)).ToList())
            {
                Execute(repository, "ALTER TABLE [" + table + "] ADD COLUMN [" + column.Key + "] " + (column.Value ?? ""));
                lock (columnCache) existing.Add(column.Key);
            }
        }

        public static void BeginTransaction(string repository)
        {
            if (transactions == null) transactions = new Dictionary<string, SqliteTransaction>(StringComparer.OrdinalIgnoreCase);
            if (transactions.ContainsKey(repository)) return;
            var connection = open(repository);
            transactions[repository] = connection.BeginTransaction();
        }

        /// <summary>Ends the repository's transaction on this thread, committing or rolling back.</summary>
        public static void EndTransaction(string repository, bool commit)
        {
            SqliteTransaction tx;
            if (transactions == null || !transactions.TryGetValue(repository, out tx)) return;
            transactions.Remove(repository);
            var connection = tx.Connection;
            try
            {
                if (commit) tx.Commit(); else tx.Rollback();
            }
            finally
            {
                lock (columnCache) columnCache.Clear();
                connection.Dispose();
            }
        }
    }
}
