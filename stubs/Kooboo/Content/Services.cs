// Stand-in for Kooboo CMS 4 (Kooboo.CMS.Content.Services): repositories, schema definitions read
// from the modules' embedded resources, and the per-repository performance hook.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;

namespace Kooboo.CMS.Content.Services
{
    public static class ServiceFactory
    {
        static readonly RepositoryManager repositoryManager = new RepositoryManager();
        public static RepositoryManager RepositoryManager { get { return repositoryManager; } }
    }

    public class RepositoryManager
    {
        public IEnumerable<Repository> All()
        {
            return ContentDatabase.AllRepositories().Select(name => new Repository(name)).ToList();
        }

        public Repository Create(string name)
        {
            ContentDatabase.Create(name);
            return new Repository(name);
        }
    }

    public class SchemaManager
    {
        static readonly Dictionary<Assembly, string> schemaAssemblies = new Dictionary<Assembly, string>();

        /// <summary>Assemblies that embed schema definitions, with their resource name prefix.</summary>
        public static IDictionary<Assembly, string> SchemaAssemblies { get { return schemaAssemblies; } }

        /// <summary>
        /// The columns of a schema from the embedded resource "{prefix}{schemaName}.config":
        /// &lt;Schema&gt;&lt;Column Name="" DataType="String|Int|Decimal|DateTime|Bool" ControlType="TextBox|TextArea"&gt;&lt;Item Value="" Text=""/&gt;...
        /// </summary>
        public static IEnumerable<Column> GetDefinition(string schemaName)
        {
            foreach (var item in schemaAssemblies.ToList())
            {
                using (var stream = item.Key.GetManifestResourceStream(item.Value + schemaName + ".config"))
                {
                    if (stream == null) continue;
                    return XDocument.Load(stream).Root.Elements("Column").Select(e => new Column
                    {
                        Name = (string)e.Attribute("Name"),
                        DataType = (string)e.Attribute("DataType") ?? "String",
                        ControlType = (string)e.Attribute("ControlType") ?? "TextBox",
                        SelectionItems = e.Elements("Item").Select(i => new Kooboo.CMS.Form.SelectListItem { Value = (string)i.Attribute("Value"), Text = (string)i.Attribute("Text") ?? (string)i.Attribute("Value") }).ToArray()
                    }).ToList();
                }
            }
            return new Column[0];
        }

        public static string SqlType(string dataType)
        {
            switch (dataType)
            {
                case "Int": case "Bool": return "INTEGER";
                case "Decimal": return "REAL";
                default: return "TEXT";
            }
        }

        /// <summary>Creates the schema's table with its defined columns and the given other fields.</summary>
        public static Schema EnsureSchema(Repository repository, string schemaName, IEnumerable<string> fields = null)
        {
            var definition = GetDefinition(schemaName).ToList();
            var columns = definition.Select(c => new KeyValuePair<string, string>(c.Name, SqlType(c.DataType))).ToList();
            if (fields != null)
                columns.AddRange(fields.Where(f => !definition.Any(c => string.Equals(c.Name, f, StringComparison.OrdinalIgnoreCase))).Select(f => new KeyValuePair<string, string>(f, "")));
            ContentDatabase.EnsureColumns(repository.Name, schemaName, columns);
            return new Schema(repository, schemaName);
        }
    }

    /// <summary>Prepares a repository's database the first time it is used.</summary>
    public class PerformanceService
    {
        public PerformanceService(ITextContentProvider textContentProvider)
        {
        }

        public virtual void InitRepository(Repository repository)
        {
        }

        protected void createIndex(Repository repository, string indexName, string schemaName, string[] columns)
        {
            SchemaManager.EnsureSchema(repository, schemaName);
            ContentDatabase.Execute(repository.Name, "CREATE INDEX IF NOT EXISTS [" + indexName + "] ON [" + repository.Name + "." + schemaName + "] (" + string.Join(", ", columns) + ")");
        }
    }
}
