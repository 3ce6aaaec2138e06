/*
 * Holds product lists and filter state. ProductListModel keeps items of a BasketItem subtype keyed
 * by product and variant UUID, rebuilds them from a comma-separated text, and after
 * deserialization reattaches its repository to each item so their product loads work. Its
 * Parameters view merges the parameters of all listed products into one row per parameter, with
 * each item's value. FilterGroupBase collects FilterItem entries that point back to their group,
 * and FilterModel keeps posted filter values in dictionaries, reading the price range from two
 * fixed keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Content.Models;
using EvvoLio.Models.Contents;
using Elvavex.Helpers;

namespace EvvoLio.Models
{
    [DataContract]
    public class ProductListModel<P> : IProductListModel
        where P : ProductListItem, new()
    {
        [DataMember(Order = 1)]
        public List<P> Items { get; set; }

        [DataMember(Order=2)]
        public string RepositoryName { get; set; }

        [ScriptIgnore]
        public Repository DataRepository { get; set; }

        public ProductListModel()
        {
            Items = new List<P>();
        }

        /// <summary>
        /// Stores the name for serialization and resolves the repository now, so items created by
        /// Add receive it.
        /// </summary>
        public ProductListModel(string repositoryName)
            : this()
        {
            RepositoryName = repositoryName;
            DataRepository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(repositoryName);
        }

        public IEnumerable<object> Parameters
        {
            get
            {
                // Keeps one title per ParameterUUID, the alphabetically first after OrderBy, when
                // products give the same parameter different titles.
                var parameters = Items.SelectMany(it => it.Product.Parameters)
                    .OrderBy(it => it.Title)
                    .GroupBy(it => it.ParameterUUID)
                    .Select(g => g.First())
                    .ToDictionary(it => it.ParameterUUID, it => it.Title);
                // Each parameter gets one AvailableValues entry per item in Items order, an empty
                // string where that item's product lacks it: products A with Color=Red and B
                // without Color give Red and "". The values are computed again each time they are
                // enumerated.
                return parameters
                    .Select(it => new
                        {
                            ParameterUUID = it.Key,
                            Title = it.Value,
                            AvailableValues = Items
                                .Select(item => item.Product.Parameters.FirstOrDefault(par => par.ParameterUUID == it.Key))
                                .Select(par => par == null ? "" : par.Value)
                        });
            }
        }

        [ScriptIgnore]
        public IEnumerable<Product> Products
        {
            get
            {
                return Items.Select(it => it.Product);
            }
        }

        /// <summary>
        /// Returns null for an empty productUUID and the existing item when one matches, so
        /// repeated adds do not duplicate lines; the variant is compared only when variantUUID is
        /// non-empty, so an empty one returns the first item of that product.
        /// </summary>
        public ProductListItem Add(string productUUID, string variantUUID)
        {
            if (string.IsNullOrEmpty(productUUID))
                return null;
            var itemsql = from it in Items where it.ProductUUID == productUUID select it;
            if (!string.IsNullOrEmpty(variantUUID))
                itemsql = from it in itemsql where it.VariantUUID == variantUUID select it;
            var item = itemsql.FirstOrDefault();
            if (item == null)
            {
                item = new P() { ProductUUID = productUUID, VariantUUID = variantUUID, DataRepository = DataRepository };
                Items.Add(item);
            }
            return item;
        }

        public IEnumerable<ProductListItem> GetItems()
        {
            return Items;
        }

        /// <summary>
        /// Text of product=variant pairs joined by commas, e.g. "a=x,b=" for item a with variant x
        /// and item b without; the setter clears Items and replays each pair through Add, skipping
        /// empty entries between commas.
        /// </summary>
        public virtual string CookieString
        {
            get
            {
                return Items.Select(it => string.Format("{0}={1}", it.ProductUUID, it.VariantUUID)).Join(",");
            }
            set
            {
                Items.Clear();
                foreach (var item in value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Add(item.Split('=')[0], item.Split('=')[1]);
                }
            }
        }

        /// <summary>
        /// DataRepository is not a data member, so it is looked up by RepositoryName and assigned
        /// to each item; Items is recreated when the data had none.
        /// </summary>
        [OnDeserialized()]
        public void OnDeserialize(StreamingContext context)
        {
            DataRepository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(RepositoryName);
            if (Items == null)
                Items = new List<P>();
            foreach (var item in Items)
                item.DataRepository = DataRepository;
        }
    }

    /// <summary>
    /// Basket line reused as a list entry; its public parameterless constructor satisfies the new()
    /// constraint of ProductListModel.
    /// </summary>
    public class ProductListItem : BasketItem
    {
        public ProductListItem()
            : base()
        {
        }
    }

    /// <summary>
    /// Concrete group registered for IFilterGroup under the key FilterGroup, holding plain
    /// FilterItem entries.
    /// </summary>
    [Dependency(typeof(IFilterGroup), Key = "FilterGroup", Order = 1)]
    public class FilterGroup : FilterGroupBase<FilterItem>
    {
        public FilterGroup()
            : base()
        {

        }
    }

    public abstract class FilterGroupBase<T> : IFilterGroup
        where T : FilterItem, new()
    {
        protected List<T> items { get; set; }

        public string Key { get; set; }
        public string Title { get; set; }
        public int Type { get; set; }
        public decimal Min { get; set; }
        public decimal Max { get; set; }
        public string ParameterUUID { get; set; }

        /// <summary>
        /// Returns the items in the order AddItem appended them, typed as the base FilterItem.
        /// </summary>
        public virtual IEnumerable<FilterItem> GetItems()
        {
            return items.Cast<FilterItem>();
        }

        /// <summary>
        /// Creates a T linked back to this group, appends it and returns it so the caller can set
        /// Count or other fields.
        /// </summary>
        public FilterItem AddItem(string key, string title, bool selected)
        {
            var item = new T()
            {
                Key = key,
                Title = title,
                Selected = selected,
                Group = this
            };
            items.Add(item);

            return item;
        }

        protected FilterGroupBase()
        {
            items = new List<T>();
        }
    }

    public class FilterItem
    {
        public string Key { get; set; }
        public string Title { get; set; }
        public bool Selected { get; set; }
        public int Count { get; set; }
        public IFilterGroup Group { get; set; }

        public FilterItem(IFilterGroup group)
        {
            Group = group;
        }

        /// <summary>
        /// Parameterless constructor needed by the new() constraint of FilterGroupBase, which sets
        /// Group afterwards.
        /// </summary>
        public FilterItem()
        {
        }

    }

    [Dependency(typeof(FilterModel), Key = "FilterModel", Order = 1)]
    public class FilterModel
    {
        public string t { get; set; }

        public Dictionary<string, decimal> c { get; set; }

        public Dictionary<string, string[]> p { get; set; }

        /// <summary>
        /// Read from and written to c under the key o; assigning null removes the key, so
        /// AnyPostedItems no longer counts it.
        /// </summary>
        public decimal? PriceFrom
        {
            get
            {
                if (c.ContainsKey("o"))
                    return c["o"];
                else
                    return null;
            }
            set
            {
                if (value == null)
                {
                    if (c.ContainsKey("o"))
                        c.Remove("o");
                }
                else
                    c.SetValue("o", value.Value);
            }
        }

        /// <summary>
        /// Same scheme as PriceFrom, under the key d.
        /// </summary>
        public decimal? PriceTo
        {
            get
            {
                if (c.ContainsKey("d"))
                    return c["d"];
                else
                    return null;
            }
            set
            {
                if (value == null)
                {
                    if (c.ContainsKey("d"))
                        c.Remove("d");
                }
                else
                    c.SetValue("d", value.Value);
            }
        }

        /// <summary>
        /// Looks up name in p with an empty string as the fallback and splits the result on ';'.
        /// </summary>
        public string[] GetParamValues(string name)
        {
            var s = p.GetValue(name, "");
            return s.Split(';');
        }

        /// <summary>
        /// True when t is non-empty, either price bound is set, or any entry in p has a non-null,
        /// non-empty array; entries with null arrays are ignored.
        /// </summary>
        public bool AnyPostedItems
        {
            get
            {
                if (!string.IsNullOrEmpty(t) || PriceFrom != null || PriceTo != null)
                {
                    return true;
                }
                else if (p.Any(it => it.Value != null && it.Value.Any()))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Both dictionaries start empty, which the price properties and AnyPostedItems rely on,
        /// since they read c and p without null checks.
        /// </summary>
        public FilterModel()
        {
            c = new Dictionary<string, decimal>();
            p = new Dictionary<string, string[]>();
        }
    }
}
