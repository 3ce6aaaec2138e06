// Stand-in for Kooboo CMS 4 (Kooboo.CMS.Content.Models): repositories, schemas, folders and content
// items, stored by the SQLite provider in Kooboo.CMS.Content.Persistence.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Content.Services;

namespace Kooboo.CMS.Content.Models
{
    public class Repository : IPersistable
    {
        const string CurrentKey = "Kooboo.Repository.Current";
        [ThreadStatic] static Repository threadCurrent;

        public Repository(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>The repository of the current request (or thread, outside a request).</summary>
        public static Repository Current
        {
            get { return HttpContext.Current != null ? HttpContext.Current.Items[CurrentKey] as Repository : threadCurrent; }
            set
            {
                if (HttpContext.Current != null) HttpContext.Current.Items[CurrentKey] = value;
                else threadCurrent = value;
            }
        }

        public Repository AsActual()
        {
            return ContentDatabase.Exists(Name) ? this : null;
        }

        public override bool Equals(object obj)
        {
            var other = obj as Repository;
            return other != null && string.Equals(other.Name, Name, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return (Name ?? "").ToLowerInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class Column : Kooboo.CMS.Form.IColumn
    {
        public string Name { get; set; }
        /// <summary>String, Int, Decimal, DateTime or Bool.</summary>
        public string DataType { get; set; }
        /// <summary>The editor's control: TextBox, or TextArea for a text of several lines.</summary>
        public string ControlType { get; set; }
        public Kooboo.CMS.Form.SelectListItem[] SelectionItems { get; set; }
    }

    public class Schema : IPersistable
    {
        public Schema(Repository repository, string name)
        {
            Repository = repository;
            Name = name;
        }

        public Repository Repository { get; private set; }
        public string Name { get; private set; }

        /// <summary>The columns of the schema definition, then the other stored fields.</summary>
        public IEnumerable<Column> Columns
        {
            get
            {
                var defined = SchemaManager.GetDefinition(Name);
                var columns = defined.ToList();
                if (Repository != null && ContentDatabase.Exists(Repository.Name))
                    columns.AddRange(ContentDatabase.GetColumns(Repository.Name, Name)
                        .Where(c => !ContentDatabase.SystemColumns.Contains(c, StringComparer.OrdinalIgnoreCase) && !columns.Any(it => string.Equals(it.Name, c, StringComparison.OrdinalIgnoreCase)))
                        .Select(c => new Column { Name = c, DataType = "String" }));
                return columns;
            }
        }

        public Schema AsActual()
        {
            if (Repository == null || !ContentDatabase.Exists(Repository.Name)) return null;
            return ContentDatabase.GetColumns(Repository.Name, Name).Count > 0 || SchemaManager.GetDefinition(Name).Any() ? this : null;
        }
    }

    public class TextFolder : IPersistable
    {
        public TextFolder(Repository repository, string fullName)
        {
            Repository = repository;
            FullName = fullName;
            DisplayName = fullName;
        }

        public Repository Repository { get; private set; }
        public string FullName { get; private set; }
        public string DisplayName { get; set; }
        public string SchemaName { get; set; }
        public bool? EnablePaging { get; set; }

        public TextFolder AsActual()
        {
            if (Repository == null || !ContentDatabase.Exists(Repository.Name)) return null;
            var row = ContentDatabase.Query(Repository.Name, "SELECT * FROM [" + Repository.Name + ".__Folder] WHERE FullName=@p0", FullName).FirstOrDefault();
            if (row == null) return null;
            return new TextFolder(Repository, FullName)
            {
                SchemaName = (string)row["SchemaName"],
                DisplayName = (string)row["DisplayName"] ?? FullName,
                EnablePaging = row["EnablePaging"] == null ? (bool?)null : Convert.ToInt64(row["EnablePaging"]) != 0
            };
        }

        /// <summary>Stores the folder with its schema, creating the schema's table.</summary>
        public void Save()
        {
            SchemaManager.EnsureSchema(Repository, SchemaName);
            ContentDatabase.Execute(Repository.Name, "INSERT OR REPLACE INTO [" + Repository.Name + ".__Folder] (FullName, SchemaName, DisplayName, EnablePaging) VALUES (@p0,@p1,@p2,@p3)",
                FullName, SchemaName, DisplayName, EnablePaging);
        }

        public IContentQuery<TextContent> CreateQuery()
        {
            var actual = AsActual() ?? this;
            return new ContentQuery(Repository, actual.SchemaName).WhereEquals("FolderName", FullName);
        }
    }

    /// <summary>A content item: its fields by name, system fields included.</summary>
    public class ContentBase : Dictionary<string, object>
    {
        public ContentBase() : base(StringComparer.OrdinalIgnoreCase) { }

        protected T get<T>(string key)
        {
            object v;
            if (!TryGetValue(key, out v) || v == null) return default(T);
            if (v is T) return (T)v;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target == typeof(bool)) return (T)(object)(v is string ? bool.Parse((string)v) : Convert.ToInt64(v) != 0);
            return (T)Convert.ChangeType(v, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        public string Repository { get { return get<string>("Repository"); } set { this["Repository"] = value; } }
        public string SchemaName { get { return get<string>("SchemaName"); } set { this["SchemaName"] = value; } }
        public string UUID { get { return get<string>("UUID"); } set { this["UUID"] = value; } }
        public string UserKey { get { return get<string>("UserKey"); } set { this["UserKey"] = value; } }
        public string FolderName { get { return get<string>("FolderName"); } set { this["FolderName"] = value; } }
        public string ParentFolder { get { return get<string>("ParentFolder"); } set { this["ParentFolder"] = value; } }
        public string ParentUUID { get { return get<string>("ParentUUID"); } set { this["ParentUUID"] = value; } }
        public string UserId { get { return get<string>("UserId"); } set { this["UserId"] = value; } }
        public bool Published { get { return get<bool>("Published"); } set { this["Published"] = value; } }
    }

    public class TextContent : ContentBase
    {
        public TextContent() { }

        public TextContent(string repository, string schemaName, string folderName)
        {
            Repository = repository;
            SchemaName = schemaName;
            FolderName = folderName;
        }
    }

    [Flags]
    public enum ContentAction
    {
        Add = 1,
        Update = 2,
        Delete = 4,
        PreAdd = 8,
        PreUpdate = 16,
        PreDelete = 32
    }
}

namespace Kooboo.CMS.Content.Models.Binder
{
    public class RuleViolation
    {
        public RuleViolation(string propertyName, string errorMessage)
        {
            PropertyName = propertyName;
            ErrorMessage = errorMessage;
        }
        public string PropertyName { get; private set; }
        public string ErrorMessage { get; private set; }
    }

    public class RuleViolationException : Exception
    {
        public RuleViolationException(IEnumerable<RuleViolation> issues)
            : base(string.Join("; ", issues.Select(it => it.PropertyName + ": " + it.ErrorMessage)))
        {
            Issues = issues.ToList();
        }
        public IEnumerable<RuleViolation> Issues { get; private set; }
    }
}

namespace Kooboo.CMS.Form
{
    public interface IColumn
    {
        string Name { get; }
    }

    public class SelectListItem
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
