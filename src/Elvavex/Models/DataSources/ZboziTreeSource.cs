namespace Elvavex.Models.DataSources
{
    /// <summary>
    /// The Zboží.cz category tree, kept as content of the schema ZboziTree (Title, ParentUUID).
    /// </summary>
    public class ZboziTreeSource : ElvavexContentDatasource
    {
        public ZboziTreeSource(string parameters)
            : base("TypeName=ZboziTree;AutocompleteField=Title;ParentTreeProperty=ParentUUID")
        {
        }
    }
}
