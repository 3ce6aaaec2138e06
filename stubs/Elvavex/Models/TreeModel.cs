// Stand-in for the Elvavex platform: the admin grid and settings of a category tree (schema Tree).
using Elvavex.Cms.Config.Modules;
using Kooboo.CMS.Web.Areas.Contents.Models;

namespace Elvavex.Models.Contents.Module
{
    public class TreeModel : TextContentGrid
    {
    }
}

namespace Elvavex.Cms.Config.Modules
{
    public class TreeConfig : ListWithDetailConfigBase
    {
        protected override void initDefaultValues()
        {
            base.initDefaultValues();
            if (string.IsNullOrEmpty(FolderName)) FolderName = "Categories";
        }
    }
}
