using Elvavex.Cms.Config.Modules;
using Kooboo.CMS.Web.Areas.Contents.Models;

namespace Elvavex.Models.Contents.Module
{
    /// <summary>
    /// The admin grid of the product parameter definitions.
    /// </summary>
    public class ParameterModel : TextContentGrid
    {
    }
}

namespace Elvavex.Cms.Config.Modules
{
    /// <summary>
    /// The settings of the product parameters' admin grid (folder "_Parameters").
    /// </summary>
    public class ParameterConfig : ListWithDetailConfigBase
    {
        protected override void initDefaultValues()
        {
            base.initDefaultValues();
            if (string.IsNullOrEmpty(FolderName)) FolderName = "_Parameters";
        }
    }
}
