// Stand-in for the Elvavex platform (Elvavex.Schemas): versioned schema upgrades. Each repository's
// schemas are brought up to the highest registered version once, when the repository is first
// opened; the reached version is kept in the repository's __SchemaVersion table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Content.Services;

namespace Elvavex.Schemas
{
    /// <summary>Adds the named fields, as the schema definition resource declares them.</summary>
    public class ResourceVersionUpgrade
    {
        readonly string[] newFieldNames;

        public ResourceVersionUpgrade(int version, Assembly assembly, params string[] newFieldNames)
        {
            Version = version;
            Assembly = assembly;
            this.newFieldNames = newFieldNames ?? new string[0];
        }

        public int Version { get; private set; }
        public Assembly Assembly { get; private set; }

        public virtual Schema Upgrade(Schema schema, bool updateKoobooManager)
        {
            var definition = SchemaManager.GetDefinition(schema.Name).ToList();
            SchemaManager.EnsureSchema(schema.Repository, schema.Name);
            ContentDatabase.EnsureColumns(schema.Repository.Name, schema.Name, newFieldNames.Select(f =>
            {
                var column = definition.FirstOrDefault(c => string.Equals(c.Name, f, StringComparison.OrdinalIgnoreCase));
                return new KeyValuePair<string, string>(f, SchemaManager.SqlType(column == null ? "String" : column.DataType));
            }));
            return schema;
        }

        /// <summary>Runs SQL in which {Repository} stands for the repository name.</summary>
        protected void executeSqlScripts(Repository repo, string sql)
        {
            ContentDatabase.Execute(repo.Name, ContentDatabase.ToSqliteDialect(sql.Replace("{Repository}", repo.Name)));
        }
    }

    public class SchemaVersionManager
    {
        readonly Dictionary<string, List<ResourceVersionUpgrade>> versions = new Dictionary<string, List<ResourceVersionUpgrade>>(StringComparer.OrdinalIgnoreCase);

        public SchemaVersionManager()
        {
            ContentDatabase.RepositoryOpened += Upgrade;
        }

        public void AddVersion(string schemaName, ResourceVersionUpgrade upgrade)
        {
            lock (versions)
            {
                List<ResourceVersionUpgrade> list;
                if (!versions.TryGetValue(schemaName, out list)) versions[schemaName] = list = new List<ResourceVersionUpgrade>();
                list.RemoveAll(it => it.Version == upgrade.Version);
                list.Add(upgrade);
            }
        }

        /// <summary>Runs the upgrades above the stored version of each schema of the repository.</summary>
        public void Upgrade(string repositoryName)
        {
            List<KeyValuePair<string, List<ResourceVersionUpgrade>>> all;
            lock (versions) { all = versions.Select(it => new KeyValuePair<string, List<ResourceVersionUpgrade>>(it.Key, it.Value.OrderBy(u => u.Version).ToList())).ToList(); }
            var repository = new Repository(repositoryName);
            foreach (var schemaVersions in all)
            {
                var stored = Convert.ToInt32(ContentDatabase.Scalar(repositoryName, "SELECT Version FROM [" + repositoryName + ".__SchemaVersion] WHERE SchemaName=@p0", schemaVersions.Key) ?? 0L);
                foreach (var upgrade in schemaVersions.Value.Where(u => u.Version > stored))
                {
                    upgrade.Upgrade(new Schema(repository, schemaVersions.Key), true);
                    ContentDatabase.Execute(repositoryName, "INSERT OR REPLACE INTO [" + repositoryName + ".__SchemaVersion] (SchemaName, Version) VALUES (@p0,@p1)", schemaVersions.Key, upgrade.Version);
                }
            }
        }
    }
}
