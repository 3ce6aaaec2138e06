/*
 * Contract for a filter group: a keyed, titled set of selectable filter items, plus a min and max
 * range, a numeric type and an associated parameter UUID.
 */
using Kooboo.CMS.Content.Persistence.Default;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Sites.Models;
using System;
using System.Collections.Generic;

namespace EvvoLio.Models
{
    public interface IFilterGroup
    {
        FilterItem AddItem(string key, string title, bool selected);
        IEnumerable<FilterItem> GetItems();
        decimal Min { get; set; }
        decimal Max { get; set; }
        string Key { get; set; }
        string Title { get; set; }
        int Type { get; set; }
        string ParameterUUID { get; set; }
    }
}
