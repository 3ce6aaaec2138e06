// Stand-in for the Elvavex platform (Elvavex.Utils): lazily loaded links between content items.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Elvavex.Helpers;
using Elvavex.Models.Contents;
using Kooboo.CMS.Content.Query.Expressions;

namespace Elvavex.Utils
{
    /// <summary>A value loaded by the loader on first use and kept until reset.</summary>
    public class LazyGet<TValue, TOwner>
    {
        readonly Func<TOwner, TValue> loader;
        TValue value;

        public LazyGet(Func<TOwner, TValue> loader)
        {
            this.loader = loader;
        }

        public bool Acquired { get; private set; }

        public TValue GetValue(TOwner owner)
        {
            if (!Acquired)
            {
                value = loader(owner);
                Acquired = true;
            }
            return value;
        }

        public void SetValue(TValue value)
        {
            this.value = value;
            Acquired = true;
        }

        public void ResetValue()
        {
            value = default(TValue);
            Acquired = false;
        }
    }

    /// <summary>A one-to-one link: the target item whose UUID the owner holds.</summary>
    public class LazyLink<TTarget, TOwner>
        where TTarget : ElvavexContentWrapper, new()
        where TOwner : ElvavexContentWrapper
    {
        readonly Func<TOwner, string> uuidSelector;
        readonly string uuidFieldName;
        readonly bool throwIfNotFound;
        TTarget value;
        bool acquired;

        public LazyLink(Func<TOwner, string> uuidSelector) : this(uuidSelector, false) { }

        public LazyLink(Func<TOwner, string> uuidSelector, bool throwIfNotFound)
        {
            this.uuidSelector = uuidSelector;
            this.throwIfNotFound = throwIfNotFound;
        }

        public LazyLink(string uuidFieldName, bool throwIfNotFound)
            : this(owner => owner.GetValue<string>(uuidFieldName), throwIfNotFound)
        {
            this.uuidFieldName = uuidFieldName;
        }

        /// <summary>When the owner links nothing (or nothing found), GetValue gives a new blank item.</summary>
        public bool CreateBlankOnEmpty { get; set; }

        public TTarget GetValue(TOwner owner)
        {
            if (!acquired)
            {
                var uuid = uuidSelector(owner);
                value = string.IsNullOrEmpty(uuid) ? null : owner.GetRepository().GetObject<TTarget>(uuid);
                if (value == null && !string.IsNullOrEmpty(uuid) && throwIfNotFound)
                    throw new Exception(typeof(TTarget).Name + " '" + uuid + "' was not found.");
                if (value == null && CreateBlankOnEmpty) value = new TTarget();
                acquired = true;
            }
            return value;
        }

        public void SetValue(TTarget value)
        {
            this.value = value;
            acquired = true;
        }

        /// <summary>Saves the target next to the owner and writes its UUID into the owner's field.</summary>
        public void Save(TOwner owner)
        {
            if (!acquired || value == null) return;
            if (string.IsNullOrEmpty(value.FolderName)) value.FolderName = owner.FolderName + "~" + value.SchemaName;
            value.Save(owner.GetRepository());
            if (uuidFieldName != null) owner.SetValue(uuidFieldName, value.UUID);
        }

        public void Save()
        {
            if (acquired && value != null) value.Save();
        }
    }

    /// <summary>A one-to-many link: the items whose foreign key holds the master's UUID.</summary>
    public class LazySlaves<TSlave, TMaster>
        where TSlave : ElvavexContentWrapper, new()
        where TMaster : ElvavexContentWrapper
    {
        readonly string foreignKeyField;
        IEnumerable<TSlave> value;
        bool acquired;

        public LazySlaves(Expression<Func<TSlave, string>> foreignKeySelector)
        {
            foreignKeyField = ((MemberExpression)foreignKeySelector.Body).Member.Name;
        }

        /// <summary>A further condition on the slaves.</summary>
        public IWhereExpression FilterExpression { get; set; }

        public IEnumerable<TSlave> GetValue(TMaster master)
        {
            if (!acquired)
            {
                var query = RepositoryHelper.GetQueryForSchema(master.GetRepository(), new TSlave().SchemaName).WhereEquals(foreignKeyField, master.UUID);
                if (FilterExpression != null) query = query.Where(FilterExpression);
                value = string.IsNullOrEmpty(master.UUID) ? new List<TSlave>() : query.CastTo<TSlave>().ToList();
                acquired = true;
            }
            return value;
        }

        public void SetValue(IEnumerable<TSlave> value)
        {
            this.value = value;
            acquired = true;
        }

        public void ResetValue()
        {
            value = null;
            acquired = false;
        }
    }
}
