// Stand-in for the Elvavex platform (Elvavex.SiteModules): filters that list modules apply to their
// models before the items are read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elvavex.SiteModules
{
    public abstract class ModelFilterBase<TModel>
    {
        public abstract void ApplyFilter(TModel model);
    }

    public static class SiteModuleManager
    {
        static readonly Dictionary<string, object> modelFilters = new Dictionary<string, object>();

        public static void RegisterModelFilter<TModel>(string key, ModelFilterBase<TModel> filter)
        {
            lock (modelFilters) modelFilters[key] = filter;
        }

        /// <summary>Applies every registered filter made for this model type.</summary>
        public static void ApplyModelFilters<TModel>(TModel model)
        {
            List<ModelFilterBase<TModel>> filters;
            lock (modelFilters) filters = modelFilters.Values.OfType<ModelFilterBase<TModel>>().ToList();
            foreach (var filter in filters) filter.ApplyFilter(model);
        }
    }
}
