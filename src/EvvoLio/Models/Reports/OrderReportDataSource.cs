/*
 * Report data source for orders: everything comes from ReportDataSourceBase closed over Order, and
 * this class only names that closed type.
 */
#region

using Elvavex;
using Elvavex.Helpers;
using Elvavex.Models;
using Elvavex.Models.Contents;
using Elvavex.Models.Metadata;
using Elvavex.Models.Reports;
using Elvavex.Services;
using Elvavex.Utils;
using EvvoLio.Models.Contents;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Script.Serialization;

#endregion

namespace EvvoLio.Models.Reports
{
    public class OrderReportDataSource : ReportDataSourceBase<Order>
    {

    }
}
