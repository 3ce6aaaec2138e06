// Stand-in for Kooboo CMS 4 (Kooboo.Web.Mvc and its parts): data-source attributes, route-value
// helpers, paging, grid column types, validation output, JSON and URL helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Script.Serialization;

namespace Kooboo.Web.Mvc
{
    public interface ISelectListDataSource
    {
        IEnumerable<SelectListItem> GetSelectListItems(RequestContext requestContext, string filter = null);
    }

    /// <summary>The select-list source of an editor field.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataSourceAttribute : Attribute
    {
        public DataSourceAttribute(Type dataSourceType)
        {
            DataSourceType = dataSourceType;
        }
        public Type DataSourceType { get; private set; }
    }

    public static class RequestContextExtensions
    {
        /// <summary>The route values with the query string and form values.</summary>
        public static RouteValueDictionary AllRouteValues(this RequestContext requestContext)
        {
            var values = new RouteValueDictionary(requestContext.RouteData.Values);
            var request = requestContext.HttpContext.Request;
            foreach (var source in new[] { request.QueryString, request.HttpMethod == "POST" ? request.Form : null }.Where(s => s != null))
                foreach (string key in source.AllKeys.Where(k => k != null))
                    values[key] = source[key];
            return values;
        }

        public static string GetRequestValue(this RequestContext requestContext, string name)
        {
            var value = requestContext.HttpContext.Request[name];
            if (value == null && requestContext.RouteData.Values.ContainsKey(name)) value = Convert.ToString(requestContext.RouteData.Values[name]);
            return value;
        }
    }

    public static class RouteValuesHelpers
    {
        public static RouteValueDictionary Merge(this RouteValueDictionary routeValues, string key, object value)
        {
            routeValues[key] = value;
            return routeValues;
        }

        public static RouteValueDictionary Merge(this RouteValueDictionary routeValues, object newRouteValues)
        {
            foreach (var item in new RouteValueDictionary(newRouteValues)) routeValues[item.Key] = item.Value;
            return routeValues;
        }
    }
}

namespace Kooboo.Web.Mvc.Paging
{
    public interface IPagedList
    {
        int CurrentPageIndex { get; }
        int PageSize { get; }
        int TotalItemCount { get; }
        int TotalPageCount { get; }
    }

    public class PagedList<T> : List<T>, IPagedList
    {
        public PagedList(IEnumerable<T> items, int pageIndex, int pageSize, int totalItemCount)
            : base(items)
        {
            CurrentPageIndex = pageIndex;
            PageSize = pageSize;
            TotalItemCount = totalItemCount;
        }

        public int CurrentPageIndex { get; private set; }
        public int PageSize { get; private set; }
        public int TotalItemCount { get; private set; }
        public int TotalPageCount { get { return PageSize <= 0 ? 1 : Math.Max(1, (TotalItemCount + PageSize - 1) / PageSize); } }
    }
}

namespace Kooboo.Web.Mvc.Grid2
{
    public interface IGridColumn
    {
        string PropertyName { get; }
    }

    /// <summary>One cell of a grid: the data item and its property value.</summary>
    public class GridItemColumn
    {
        public GridItemColumn(IGridColumn gridColumn, object dataItem, object propertyValue)
        {
            GridColumn = gridColumn;
            DataItem = dataItem;
            PropertyValue = propertyValue;
        }

        public IGridColumn GridColumn { get; private set; }
        public virtual object DataItem { get; private set; }
        public object PropertyValue { get; private set; }

        public virtual IHtmlString RenderItemColumn(ViewContext viewContext)
        {
            return new HtmlString(HttpUtility.HtmlEncode(PropertyValue));
        }
    }
}

namespace Kooboo.Web.Mvc.Grid2.Design
{
    [AttributeUsage(AttributeTargets.Class)]
    public class GridAttribute : Attribute
    {
        public bool Checkable { get; set; }
        public string IdProperty { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class GridColumnAttribute : Attribute
    {
        public Type GridColumnType { get; set; }
        public Type GridItemColumnType { get; set; }
    }
}

namespace Kooboo.Web.Script.Serialization
{
    public static class JsonHelper
    {
        public static string ToJSON(this object obj)
        {
            return new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Serialize(obj);
        }
    }
}

namespace Kooboo.Web.Url
{
    public static class UrlUtility
    {
        /// <summary>The absolute URL of an application path, on the current request's host.</summary>
        public static string ToHttpAbsolute(string relativeUrl)
        {
            var context = HttpContext.Current;
            var path = VirtualPathUtility.IsAppRelative(relativeUrl) ? VirtualPathUtility.ToAbsolute(relativeUrl) : relativeUrl;
            return context == null ? path : context.Request.Url.GetLeftPart(UriPartial.Authority) + path;
        }
    }
}

namespace Kooboo.Extensions
{
    public static class DictionaryExtensions
    {
        public static IDictionary<TKey, TValue> Merge<TKey, TValue>(this IDictionary<TKey, TValue> dic, TKey key, TValue value)
        {
            dic[key] = value;
            return dic;
        }

        public static IDictionary<TKey, TValue> Merge<TKey, TValue>(this IDictionary<TKey, TValue> source, IDictionary<TKey, TValue> dic1, bool ignoreNull = false)
        {
            if (dic1 == null) return source;
            foreach (var item in dic1)
                if (!ignoreNull || item.Value != null) source[item.Key] = item.Value;
            return source;
        }
    }
}

namespace Kooboo.Globalization
{
    /// <summary>Labels are shown as written.</summary>
    public static class LocalizeExtension
    {
        public static string Localize(this string source, string category = "")
        {
            // This stub ignores the category and gives back the text unchanged, unlike Kooboo,
            // which looks the text up by category among its localized labels.
            return source;
        }
    }
}

namespace Kooboo.HealthMonitoring
{
    /// <summary>Exceptions are appended to Cms_Data/Logs/{date}.log.</summary>
    public static class Log
    {
        public static void LogException(Exception e)
        {
            var dir = System.IO.Path.Combine(Kooboo.Settings.DataDirectory, "Logs");
            System.IO.Directory.CreateDirectory(dir);
            lock (typeof(Log))
                System.IO.File.AppendAllText(System.IO.Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".log"), DateTime.Now.ToString("s") + " " + e + Environment.NewLine);
        }
    }
}

namespace Kooboo.Web.Mvc.Html
{
    public static class ValidationExtensions
    {
        /// <summary>The unobtrusive validation attributes (data-val-*) of the rules.</summary>
        public static HtmlString GenerateHtmlAttributes(this IEnumerable<ModelClientValidationRule> clientRules)
        {
            var attributes = new Dictionary<string, object>();
            UnobtrusiveValidationAttributesGenerator.GetValidationAttributes(clientRules, attributes);
            return new HtmlString(string.Join(" ", attributes.Select(a => a.Key + "=\"" + HttpUtility.HtmlAttributeEncode(System.Convert.ToString(a.Value)) + "\"")));
        }

        public static IHtmlString ValidationMessageForInput(this HtmlHelper htmlHelper, string inputName)
        {
            return System.Web.Mvc.Html.ValidationExtensions.ValidationMessage(htmlHelper, inputName) ?? new HtmlString("");
        }
    }
}
