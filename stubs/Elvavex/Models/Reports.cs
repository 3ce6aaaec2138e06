// Stand-in for the Elvavex platform (Elvavex.Models.Reports): the data source of a printed report,
// the items of a schema picked by their UUIDs.
using System;
using System.Collections.Generic;
using System.Linq;
using Elvavex.Helpers;
using Elvavex.Models.Contents;
using Kooboo.CMS.Content.Models;

namespace Elvavex.Models.Reports
{
    public interface IReportDataSource
    {
        Type ItemType { get; }
        IEnumerable<object> GetItems(Repository repository, IEnumerable<string> uuids);
    }

    public abstract class ReportDataSourceBase<T> : IReportDataSource where T : ElvavexContentWrapper, new()
    {
        public Type ItemType
        {
            get { return typeof(T); }
        }

        public virtual IEnumerable<object> GetItems(Repository repository, IEnumerable<string> uuids)
        {
            return uuids.Select(uuid => repository.GetObject<T>(uuid)).Where(item => item != null).ToList();
        }
    }
}
