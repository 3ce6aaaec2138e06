/*
 * Manufacturer list defaults: IndexModulo 3, detail URL built from {UserKey}, "page" as the paging
 * parameter, and sorting by Name.
 */
using Elvavex.Cms.Config.Modules;

namespace EvvoLio.Cms.Config
{
    public class ManufacturerConfig : ListWithDetailConfigBase
    {

        public ManufacturerConfig()
        {
            IndexModulo = 3;
            DetailUrlFormat = "/manufacturer/{UserKey}";
            PageParamName = "page";
            DataSort = "Name";
        }
    }
}
