// Stand-in for the Elvavex platform (Elvavex.Models.Contents): a typed wrapper around one Kooboo
// content item of a schema. Fields are read and written by name; Save and Delete go to the
// repository's content store.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Web;
using System.Web.Script.Serialization;
using Elvavex.Helpers;
using Elvavex.Utils;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;

namespace Elvavex.Models.Contents
{
    [DataContract]
    public abstract class ElvavexContentWrapper
    {
        TextContent content;
        bool stored;

        protected Repository repository;

        protected ElvavexContentWrapper(string schemaName, Repository repository = null)
        {
            SchemaName = schemaName;
            this.repository = repository;
            SetUserOnSave = true;
            initDefaultValues();
        }

        [ScriptIgnore]
        public string SchemaName { get; private set; }

        /// <summary>The wrapped content item.</summary>
        [ScriptIgnore]
        public TextContent Content
        {
            get { return content ?? (content = new TextContent()); }
        }

        /// <summary>Wraps a stored content item.</summary>
        public void Attach(TextContent stored)
        {
            content = stored;
            this.stored = true;
            if (!string.IsNullOrEmpty(stored.SchemaName)) SchemaName = stored.SchemaName;
            if (!string.IsNullOrEmpty(stored.Repository)) repository = new Repository(stored.Repository);
        }

        public string FolderName { get { return Content.FolderName; } set { Content.FolderName = value; } }
        public string UUID { get { return Content.UUID; } }
        public string UserKey { get { return Content.UserKey; } set { Content.UserKey = value; } }
        public bool Published { get { return Content.Published; } set { Content.Published = value; } }
        public string ParentUUID { get { return Content.ParentUUID; } set { Content.ParentUUID = value; } }
        public string UserId { get { return Content.UserId; } set { Content.UserId = value; } }
        public DateTime UtcCreationDate { get { return GetValue("UtcCreationDate", DateTime.MinValue); } }
        [ScriptIgnore]
        public string RepositoryName { get { var r = GetRepository(); return r == null ? null : r.Name; } }
        [ScriptIgnore]
        public IDictionary<string, object> Values { get { return Content; } }
        /// <summary>True for an item that was neither loaded from nor saved to the store.</summary>
        [ScriptIgnore]
        public bool IsDummy { get { return !stored; } }
        /// <summary>When true, Save writes the signed-in user into UserId.</summary>
        [ScriptIgnore]
        public bool SetUserOnSave { get; set; }

        public T GetValue<T>(string field)
        {
            return GetValue(field, default(T));
        }

        public T GetValue<T>(string field, T defaultValue)
        {
            object value;
            if (!Content.TryGetValue(field, out value)) return defaultValue;
            return value.ChangeTypeWithoutError(defaultValue);
        }

        public void SetValue(string field, object value)
        {
            Content[field] = value;
        }

        public Repository GetRepository()
        {
            if (repository != null) return repository;
            if (content != null && !string.IsNullOrEmpty(content.Repository)) return new Repository(content.Repository);
            return Elvavex.Services.ServiceFactory.DataRepository.GetRepository(null, false);
        }

        public virtual void Save()
        {
            Save(null);
        }

        public virtual void Save(Repository saveToRepository)
        {
            var target = saveToRepository ?? GetRepository();
            if (saveToRepository != null) repository = saveToRepository;
            Content.Repository = target.Name;
            Content.SchemaName = SchemaName;
            if (SetUserOnSave && string.IsNullOrEmpty(UserId) && HttpContext.Current != null && HttpContext.Current.User != null)
                UserId = HttpContext.Current.User.Identity.Name;
            SqlTextContentProvider.Save(Content);
            stored = true;
        }

        public void Delete()
        {
            if (!stored) return;
            Content.Repository = GetRepository().Name;
            Content.SchemaName = SchemaName;
            SqlTextContentProvider.Delete(Content);
            stored = false;
        }

        /// <summary>The fields of an item into another, but for the ones that make it itself (its keys and dates).</summary>
        public static void CopyFields(TextContent source, TextContent target)
        {
            foreach (var item in source.Where(it => !new[] { "UUID", "Id", "UserKey", "UtcCreationDate", "UtcLastModificationDate" }.Contains(it.Key, StringComparer.OrdinalIgnoreCase)))
                target[item.Key] = item.Value;
        }

        /// <summary>
        /// A new, unsaved item with this item's fields. With deep, the linked lists named in
        /// exceptions (such as "Images") are cloned item by item too.
        /// </summary>
        public T Clone<T>(bool deep = false, params string[] exceptions) where T : ElvavexContentWrapper
        {
            var clone = (T)Activator.CreateInstance(typeof(T));
            clone.repository = repository;
            CopyFields(Content, clone.Content);
            if (deep)
            {
                foreach (var name in exceptions ?? new string[0])
                {
                    var property = typeof(T).GetProperty(name);
                    var list = property == null ? null : property.GetValue(this) as IEnumerable;
                    if (list == null || !property.CanWrite) continue;
                    var copies = (IList)Activator.CreateInstance(property.PropertyType.IsInterface ? typeof(List<>).MakeGenericType(property.PropertyType.GetGenericArguments()) : property.PropertyType);
                    foreach (ElvavexContentWrapper item in list)
                        copies.Add(typeof(ElvavexContentWrapper).GetMethod("Clone").MakeGenericMethod(item.GetType()).Invoke(item, new object[] { false, new string[0] }));
                    property.SetValue(clone, copies);
                }
            }
            return clone;
        }

        /// <summary>The items of folderName linked to this item as its categories in categoryFolderName.</summary>
        public IEnumerable<T> GetCategories<T>(string folderName, string categoryFolderName) where T : ElvavexContentWrapper, new()
        {
            if (!stored) return new List<T>();
            var repo = GetRepository();
            return SqlTextContentProvider.GetCategories(repo.Name, UUID, categoryFolderName)
                .Select(uuid => repo.GetObject<T>(uuid)).Where(it => it != null && (string.IsNullOrEmpty(folderName) || it.FolderName == folderName)).ToList();
        }

        /// <summary>Stores an uploaded file under the site's files and writes its URL into the field.</summary>
        public void SetFile(string field, Stream stream, string fileName)
        {
            var folder = "/Cms_Data/Contents/" + GetRepository().Name + "/Files/" + SchemaName + "/" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var physical = Path.Combine(Kooboo.Settings.DataDirectory, "Contents", GetRepository().Name, "Files", SchemaName, Path.GetFileName(folder));
            Directory.CreateDirectory(physical);
            using (var file = File.Create(Path.Combine(physical, Path.GetFileName(fileName))))
                stream.CopyTo(file);
            SetFile(field, folder + "/" + Path.GetFileName(fileName), fileName);
        }

        /// <summary>Adds a file URL to the field's files ("|"-separated); an empty URL clears them.</summary>
        public void SetFile(string field, string url, string fileName)
        {
            var files = GetValue<string>(field, null);
            SetValue(field, string.IsNullOrEmpty(url) ? null : string.IsNullOrEmpty(files) ? url : files + "|" + url);
        }

        protected virtual void initDefaultValues()
        {
        }

        /// <summary>
        /// Saves the loaded items of a lazy list into folderName, linked to this item by
        /// foreignKeyField (ParentUUID when null); with deleteRemoved, linked items no longer in
        /// the list are deleted.
        /// </summary>
        protected void saveLazy<TList, TOwner>(LazyGet<TList, TOwner> lazy, string folderName, bool deleteRemoved, string foreignKeyField = null)
        {
            if (!lazy.Acquired) return;
            var items = ((IEnumerable)lazy.GetValue(default(TOwner)) ?? new object[0]).Cast<ElvavexContentWrapper>().ToList();
            var repo = GetRepository();
            foreach (var item in items)
            {
                if (string.IsNullOrEmpty(item.FolderName)) item.FolderName = folderName;
                if (foreignKeyField == null) { item.ParentUUID = UUID; item.Content.ParentFolder = FolderName; }
                else item.SetValue(foreignKeyField, UUID);
                item.Save(repo);
            }
            if (deleteRemoved)
            {
                var itemType = typeof(TList).IsArray ? typeof(TList).GetElementType() : typeof(TList).GetGenericArguments().FirstOrDefault();
                if (itemType == null) return;
                var schema = ((ElvavexContentWrapper)Activator.CreateInstance(itemType)).SchemaName;
                var kept = new HashSet<string>(items.Select(it => it.UUID));
                foreach (var stale in RepositoryHelper.GetQuery(repo, folderName, schema).WhereEquals(foreignKeyField ?? "ParentUUID", UUID).ToList().Where(it => !kept.Contains(it.UUID)))
                    SqlTextContentProvider.Delete(stale);
            }
        }

        public static T Create<T>() where T : ElvavexContentWrapper
        {
            return Activator.CreateInstance<T>();
        }
    }
}
