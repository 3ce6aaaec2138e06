// Stand-in for Kooboo CMS 4 (Kooboo.CMS.Content.Persistence): the text content provider that adds,
// updates and deletes content items in the SQLite store and raises the content events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Services;

namespace Kooboo.CMS.Content.Persistence
{
    /// <summary>
    /// Declares no members in this stub, whereas Kooboo's ITextContentProvider carries the
    /// provider's operations for adding, updating, deleting and querying text content; here that
    /// work is done by the static methods of SqlTextContentProvider, called directly rather than
    /// through this interface.
    /// </summary>
    public interface ITextContentProvider
    {
    }

    [Dependency(typeof(ITextContentProvider), ComponentLifeStyle.Singleton)]
    public class SqlTextContentProvider : ITextContentProvider
    {
        /// <summary>Raised before and after a content item is added, updated or deleted.</summary>
        public static event Action<ContentAction, TextContent> ContentEvent;

        static readonly string[] notStored = { "Repository", "SchemaName", "Id" };

        public static TextContent ToContent(string repository, string schemaName, IDictionary<string, object> row)
        {
            var content = new TextContent { Repository = repository, SchemaName = schemaName };
            foreach (var item in row) content[item.Key] = item.Value;
            return content;
        }

        public static TextContent Get(Repository repository, string schemaName, string uuid)
        {
            if (string.IsNullOrEmpty(uuid) || string.IsNullOrEmpty(schemaName) || !ContentDatabase.Exists(repository.Name)
                || ContentDatabase.GetColumns(repository.Name, schemaName).Count == 0) return null;
            var row = ContentDatabase.Query(repository.Name, "SELECT * FROM [" + repository.Name + "." + schemaName + "] WHERE UUID=@p0", uuid).FirstOrDefault();
            return row == null ? null : ToContent(repository.Name, schemaName, row);
        }

        static void raise(ContentAction action, TextContent content)
        {
            var handler = ContentEvent;
            if (handler != null) handler(action, content);
        }

        /// <summary>Adds the item, or updates it when an item with its UUID is stored.</summary>
        public static void Save(TextContent content)
        {
            var repository = content.Repository;
            var table = "[" + repository + "." + content.SchemaName + "]";
            SchemaManager.EnsureSchema(new Repository(repository), content.SchemaName,
                content.Keys.Where(k => !notStored.Contains(k, StringComparer.OrdinalIgnoreCase)));
            var isNew = string.IsNullOrEmpty(content.UUID)
                || ContentDatabase.Scalar(repository, "SELECT COUNT(*) FROM " + table + " WHERE UUID=@p0", content.UUID).Equals(0L);
            raise(isNew ? ContentAction.PreAdd : ContentAction.PreUpdate, content);
            var now = DateTime.UtcNow;
            content["UtcLastModificationDate"] = now;
            if (isNew)
            {
                if (string.IsNullOrEmpty(content.UUID)) content.UUID = NewUUID();
                if (!content.ContainsKey("UtcCreationDate") || content["UtcCreationDate"] == null) content["UtcCreationDate"] = now;
                if (string.IsNullOrEmpty(content.UserKey)) content.UserKey = uniqueUserKey(repository, table, content);
                var fields = content.Keys.Where(k => !notStored.Contains(k, StringComparer.OrdinalIgnoreCase)).ToList();
                ContentDatabase.Execute(repository, "INSERT INTO " + table + " (" + string.Join(",", fields.Select(f => "[" + f + "]")) + ") VALUES ("
                    + string.Join(",", fields.Select((f, i) => "@p" + i)) + ")", fields.Select(f => content[f]).ToArray());
                content["Id"] = ContentDatabase.Scalar(repository, "SELECT Id FROM " + table + " WHERE UUID=@p0", content.UUID);
            }
            else
            {
                var fields = content.Keys.Where(k => !notStored.Contains(k, StringComparer.OrdinalIgnoreCase) && k != "UUID").ToList();
                var args = fields.Select(f => content[f]).Concat(new[] { content.UUID }).ToArray();
                ContentDatabase.Execute(repository, "UPDATE " + table + " SET " + string.Join(",", fields.Select((f, i) => "[" + f + "]=@p" + i))
                    + " WHERE UUID=@p" + fields.Count, args);
            }
            raise(isNew ? ContentAction.Add : ContentAction.Update, content);
        }

        public static void Delete(TextContent content)
        {
            raise(ContentAction.PreDelete, content);
            ContentDatabase.Execute(content.Repository, "DELETE FROM [" + content.Repository + "." + content.SchemaName + "] WHERE UUID=@p0", content.UUID);
            ContentDatabase.Execute(content.Repository, "DELETE FROM [" + content.Repository + ".__ContentCategory] WHERE UUID=@p0 OR CategoryUUID=@p0", content.UUID);
            raise(ContentAction.Delete, content);
        }

        /// <summary>UUIDs of the category items of a content item within a category folder.</summary>
        public static IEnumerable<string> GetCategories(string repository, string uuid, string categoryFolder)
        {
            return ContentDatabase.Query(repository, "SELECT CategoryUUID FROM [" + repository + ".__ContentCategory] WHERE UUID=@p0 AND CategoryFolder=@p1", uuid, categoryFolder)
                .Select(r => (string)r["CategoryUUID"]).ToList();
        }

        public static void AddCategory(string repository, string uuid, string categoryFolder, string categoryUUID)
        {
            ContentDatabase.Execute(repository, "INSERT INTO [" + repository + ".__ContentCategory] (UUID, CategoryFolder, CategoryUUID) VALUES (@p0,@p1,@p2)", uuid, categoryFolder, categoryUUID);
        }

        public static string NewUUID()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 16);
        }

        static string uniqueUserKey(string repository, string table, TextContent content)
        {
            var source = new[] { "Title", "Name", "Number" }.Select(f => content.ContainsKey(f) ? content[f] as string : null).FirstOrDefault(v => !string.IsNullOrWhiteSpace(v));
            var key = source == null ? content.UUID : Slug(source);
            if (key == "") key = content.UUID;
            var candidate = key;
            for (int i = 2; !ContentDatabase.Scalar(repository, "SELECT COUNT(*) FROM " + table + " WHERE UserKey=@p0", candidate).Equals(0L); i++)
                candidate = key + "-" + i;
            return candidate;
        }

        /// <summary>Lower-case ASCII words joined by '-' ("Tričko Červené" gives "tricko-cervene").</summary>
        public static string Slug(string text)
        {
            var normalized = text.Normalize(System.Text.NormalizationForm.FormD);
            var ascii = new string(normalized.Where(c => System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark).ToArray());
            return Regex.Replace(ascii.ToLowerInvariant(), "[^a-z0-9]+", "-").Trim('-');
        }
    }
}

namespace Kooboo.CMS.Content.Persistence.Default
{
    /// <summary>Kooboo's file-based provider; this host stores content in SQLite instead.</summary>
    public class TextContentProvider : ITextContentProvider
    {
    }
}
