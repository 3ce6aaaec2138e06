/*
 * Lists Product items through the shared list-with-detail model, with Products exposing its paged
 * Items.
 */
using System;
using EvvoLio.Models.Contents;
using Elvavex.Services;
using Elvavex.Models;



using Elvavex.Cms.Config.Modules;
using Elvavex.Cms.Config;
using Kooboo.Web.Mvc.Paging;

namespace EvvoLio.Models
{
    [Serializable]
    public class CatalogListModel : ListWithDetailModel<CatalogConfig, Product>
    {
        public PagedList<Product> Products
        {
            get
            {
                return this.Items;
            }
        }

        /// <summary>
        /// When a folder name is configured, that folder in the config's repository is checked with
        /// the name Product before the base setup runs.
        /// </summary>
        public override void InitConfig()
        {
            if (!string.IsNullOrEmpty(Config.FolderName))
            {
                var rep = Elvavex.Helpers.ConfigHelper.GetRepository(Config);
                Elvavex.Helpers.RepositoryHelper.CheckFolder(rep, Config.FolderName, "Product");
            }
            base.InitConfig();
        }
    }
}
