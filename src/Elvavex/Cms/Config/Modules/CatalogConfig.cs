namespace Elvavex.Cms.Config.Modules
{
    /// <summary>
    /// The settings of a product catalogue list module.
    /// </summary>
    public class CatalogConfig : ListWithDetailConfigBase
    {
        public CatalogConfig()
        {
            IndexModulo = 3;
            DetailUrlFormat = "/produkt/{UserKey}";
            PageParamName = "page";
            DataSort = "Sequence";
        }
    }
}
