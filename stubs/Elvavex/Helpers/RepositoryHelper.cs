// Stand-in for the Elvavex platform (Elvavex.Helpers): repository access for content wrappers:
// typed lookups and queries, raw SQL, schemas and folders, and transactions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Elvavex.Models.Contents;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Content.Services;

namespace Elvavex.Helpers
{
    public static class RepositoryHelper
    {
        static readonly Dictionary<Type, string> schemaNames = new Dictionary<Type, string>();

        /// <summary>The schema a wrapper type stores its items in.</summary>
        public static string GetSchemaName(Type wrapperType)
        {
            lock (schemaNames)
            {
                string name;
                if (!schemaNames.TryGetValue(wrapperType, out name))
                    schemaNames[wrapperType] = name = ((ElvavexContentWrapper)Activator.CreateInstance(wrapperType)).SchemaName;
                return name;
            }
        }

        /// <summary>The content wrapper class registered for a schema (its [Dependency] key), or null.</summary>
        public static Type GetWrapperType(string schemaName)
        {
            return Kooboo.CMS.Common.Runtime.EngineContext.Current.ContainerManager.GetImplementation(typeof(ElvavexContentWrapper), schemaName);
        }

        public static T GetObject<T>(this Repository repo, string uuid) where T : ElvavexContentWrapper, new()
        {
            if (repo == null || string.IsNullOrEmpty(uuid)) return null;
            var content = SqlTextContentProvider.Get(repo, GetSchemaName(typeof(T)), uuid);
            return content == null ? null : content.CastTo<T>();
        }

        public static IContentQuery<TextContent> GetQueryForSchema(this Repository repo, string schemaName)
        {
            return new ContentQuery(repo, schemaName);
        }

        public static IContentQuery<TextContent> GetQuery(this Repository repo, string folderName, string schemaName)
        {
            return new ContentQuery(repo, schemaName).WhereEquals("FolderName", folderName);
        }

        /// <summary>A query over a folder, in the schema the folder was created with.</summary>
        public static IContentQuery<TextContent> GetQuery(this Repository repo, string folderName)
        {
            var folder = new TextFolder(repo, folderName).AsActual();
            if (folder == null) throw new Exception("Folder '" + folderName + "' does not exist in repository '" + repo.Name + "'.");
            return folder.CreateQuery();
        }

        /// <summary>Runs the module's SQL; {0}, {1} ... take the args as parameters.</summary>
        public static IEnumerable<Dictionary<string, object>> ExecuteQuery(this Repository repo, string sql, params object[] args)
        {
            sql = Regex.Replace(ContentDatabase.ToSqliteDialect(sql), @"\{(\d+)\}", "@p$1");
            // numbers come back as decimal, as SQL Server gives the shop's decimal fields
            return ContentDatabase.Query(repo.Name, sql, args.Select(ContentDatabase.ToQueryValue).ToArray()).Select(row => row.ToDictionary(c => c.Key, c => c.Value != null && c.Value.GetType().IsPrimitive && !(c.Value is bool) ? (object)Convert.ToDecimal(c.Value) : c.Value, StringComparer.OrdinalIgnoreCase)).ToList();
        }

        public static Schema CheckSchema(Repository repo, string schemaName)
        {
            return SchemaManager.EnsureSchema(repo, schemaName);
        }

        public static void CheckFolder(Repository repo, string folderName, string schemaName)
        {
            if (new TextFolder(repo, folderName).AsActual() == null)
                new TextFolder(repo, folderName) { SchemaName = schemaName }.Save();
        }

        public static RepositoryTransaction BeginTransaction(this Repository repo)
        {
            return new RepositoryTransaction(repo);
        }
    }

    /// <summary>
    /// The repository's changes on this thread: Commit stores the work done so far and goes on
    /// with a new transaction; Rollback and Dispose discard the work not yet committed.
    /// </summary>
    public class RepositoryTransaction : IDisposable
    {
        readonly Repository repository;

        public RepositoryTransaction(Repository repository)
        {
            this.repository = repository;
            ContentDatabase.BeginTransaction(repository.Name);
        }

        public void Commit()
        {
            ContentDatabase.EndTransaction(repository.Name, true);
            ContentDatabase.BeginTransaction(repository.Name);
        }

        public void Rollback()
        {
            ContentDatabase.EndTransaction(repository.Name, false);
            ContentDatabase.BeginTransaction(repository.Name);
        }

        public void Dispose()
        {
            ContentDatabase.EndTransaction(repository.Name, false);
        }
    }

    public static class TextContentHelper
    {
        public static List<T> Select<T>(this IContentQuery<TextContent> query) where T : ElvavexContentWrapper, new()
        {
            return query.CastTo<T>().ToList();
        }

        public static Repository GetRepository(ElvavexContentWrapper item)
        {
            return item.GetRepository();
        }

        public static T CastObjectTo<T>(object dataItem) where T : ElvavexContentWrapper, new()
        {
            var wrapper = dataItem as T;
            if (wrapper != null) return wrapper;
            var content = dataItem as TextContent;
            return content == null ? null : content.CastTo<T>();
        }

        public static T CastTo<T>(this TextContent content) where T : ElvavexContentWrapper, new()
        {
            if (content == null) return null;
            var item = new T();
            item.Attach(content);
            return item;
        }

        public static IEnumerable<T> CastTo<T>(this IContentQuery<TextContent> query) where T : ElvavexContentWrapper, new()
        {
            return query.Select(it => it.CastTo<T>());
        }

        public static T GetValue<T>(this TextContent content, string field, T defaultValue)
        {
            object value;
            return content.TryGetValue(field, out value) ? value.ChangeTypeWithoutError(defaultValue) : defaultValue;
        }
    }
}

namespace Elvavex.Helpers
{
    public static class ConfigHelper
    {
        /// <summary>The repository of the config's site (the current one when the config has no site).</summary>
        public static Repository GetRepository(Elvavex.Cms.Config.ModuleConfigBase config)
        {
            var site = config.Site ?? Kooboo.CMS.Sites.Models.Site.Current;
            var name = site == null ? null : (site.Repository ?? (site.AsActual() ?? site).Repository);
            return Elvavex.Services.ServiceFactory.DataRepository.GetRepository(name, false);
        }
    }
}
