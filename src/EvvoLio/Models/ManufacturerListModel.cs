/*
 * Lists Manufacturer items through the shared list-with-detail model, with Manufacturers exposing
 * its paged Items.
 */
using EvvoLio.Models.Contents;
using Elvavex.Services;
using Elvavex.Models;
using Kooboo.Web.Mvc.Paging;
using Elvavex.Cms.Config.Modules;
using Elvavex.Cms.Config;
using EvvoLio.Cms.Config;

namespace EvvoLio.Models
{
    public class ManufacturerListModel : ListWithDetailModel<ManufacturerConfig, Manufacturer>
    {
        public PagedList<Manufacturer> Manufacturers
        {
            get
            {
                return this.Items;
            }
        }

        /// <summary>
        /// When a folder name is configured, that folder in the config's repository is checked with
        /// the name Manufacturer before the base setup runs.
        /// </summary>
        public override void InitConfig()
        {
            if (!string.IsNullOrEmpty(Config.FolderName))
            {
                var rep = Elvavex.Helpers.ConfigHelper.GetRepository(Config);
                Elvavex.Helpers.RepositoryHelper.CheckFolder(rep, Config.FolderName, "Manufacturer");
            }
            base.InitConfig();
        }
    }
}
