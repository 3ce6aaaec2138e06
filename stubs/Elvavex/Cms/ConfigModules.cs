// Stand-in for the Elvavex platform (Elvavex.Cms.Config.Modules): the settings of a list-with-detail
// module: which folder it lists, how it sorts and pages, and its detail URL.
using Elvavex.Cms.Config;

namespace Elvavex.Cms.Config.Modules
{
    public class ListWithDetailConfigBase : ModuleConfigBase
    {
        public ListWithDetailConfigBase()
        {
            PageSize = 12;
            IndexModulo = 1;
            HasDetail = true;
            PageParamName = "page";
            DetailUrlFormat = "{UserKey}";
            initDefaultValues();
        }

        public string FolderName { get; set; }
        /// <summary>"Field" or "Field DESC", comma separated.</summary>
        public string DataSort { get; set; }
        /// <summary>The detail URL; {UserKey} and {UUID} stand for the item's.</summary>
        public string DetailUrlFormat { get; set; }
        public string PageParamName { get; set; }
        public int IndexModulo { get; set; }
        public int PageSize { get; set; }
        public string ViewName { get; set; }
        public bool HasDetail { get; set; }
        public int LightboxWidth { get; set; }
        public int LightboxHeight { get; set; }
        public int PreviewWidth { get; set; }
        public int PreviewHeight { get; set; }

        protected virtual void initDefaultValues()
        {
        }
    }
}
