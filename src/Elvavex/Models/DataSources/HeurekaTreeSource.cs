namespace Elvavex.Models.DataSources
{
    /// <summary>
    /// The Heureka.cz category tree, kept as content of the schema HeurekaTree (Title, ParentUUID).
    /// </summary>
    public class HeurekaTreeSource : ElvavexContentDatasource
    {
        public HeurekaTreeSource(string parameters)
            : base("TypeName=HeurekaTree;AutocompleteField=Title;ParentTreeProperty=ParentUUID")
        {
        }
    }
}
