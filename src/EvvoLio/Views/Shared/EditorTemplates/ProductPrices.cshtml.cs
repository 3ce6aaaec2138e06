using EvvoLio.Models.Contents;
using EvvoLio.Services;
using Kooboo.CMS.Sites.Models;
using Kooboo.CMS.Web;
using Kooboo.Extensions;
using Kooboo.Globalization;
using Kooboo.Web.Script.Serialization;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;

namespace EvvoLio.Views.Shared.EditorTemplates
{
  [GeneratedCode("RazorGenerator", "2.0.0.0")]
  [PageVirtualPath("~/Views/Shared/EditorTemplates/ProductPrices.cshtml")]
  public class ProductPrices__view : WebViewPage<List<ProductPrice>>
  {
    public override void Execute()
    {
        Layout = (string)(ViewBag.Layout ?? "_TABLE_TR.cshtml");
        string htmlFieldPrefix = ViewData.TemplateInfo.HtmlFieldPrefix;
        if (ViewBag.FullPropertyName != null)
        {
            htmlFieldPrefix = ViewBag.FullPropertyName.ToString();
        }
        string id = htmlFieldPrefix.Replace(".", "_");
        string name = ViewData["name"] == null ? ViewData.ModelMetadata.PropertyName : ViewData["name"].ToString();
        IDictionary<string, object> htmlAttributes = Html.GetUnobtrusiveValidationAttributes(name, ViewData.ModelMetadata).Merge(ViewData.ModelMetadata.AdditionalValues, true);
        object extraHtmlAttributes = ViewBag.HtmlAttributes;
        if (extraHtmlAttributes != null)
        {
            if (extraHtmlAttributes is IDictionary<string, object>)
            {
                htmlAttributes.Merge((extraHtmlAttributes as IDictionary<string, object>), false);
            }
            else
            {
                htmlAttributes.Merge(new RouteValueDictionary(extraHtmlAttributes), false);
            }
        }
        IEnumerable<SelectListItem> categories = ServiceFactory.ShopService.GetSiteService(Site.Current.FullName).GetPriceCategories().Select<PriceCategory, SelectListItem>(it => new SelectListItem()
        {
            Text = it.Title,
            Value = it.UUID
        });
        WriteLiteral("\r\n");
        WriteLiteral("\r\n<input");
        WriteLiteral(" type=\"hidden\"");
        WriteAttribute("name", Tuple.Create(" name=\"", 1523), Tuple.Create("\"", 1560), Tuple.Create(Tuple.Create("", 1530), Tuple.Create((object)htmlFieldPrefix, 1530), false), Tuple.Create(Tuple.Create("", 1549), Tuple.Create("._BlankList", 1549), true));
        WriteAttribute("value", Tuple.Create(" value=\"", 1561), Tuple.Create("\"", 1607), Tuple.Create(Tuple.Create("", 1569), Tuple.Create((object)(Model == null ? typeof(List<ProductPrice>) : Model.GetType()).AssemblyQualifiedName, 1569), false));
        WriteLiteral(" />\r\n\r\n<div");
        WriteAttribute("id", Tuple.Create(" id=\"", 1619), Tuple.Create("\"", 1641), Tuple.Create(Tuple.Create("", 1624), Tuple.Create((object)id, 1624), false), Tuple.Create(Tuple.Create("", 1634), Tuple.Create("-Editor", 1634), true));
        WriteLiteral(" class=\"mutiple-list\"");
        WriteLiteral(">\r\n    <ul");
        WriteLiteral(" data-bind=\"foreach: data\"");
        WriteLiteral(">\r\n        <li");
        WriteLiteral(" class=\"clearfix\"");
        WriteLiteral(">\r\n");
        WriteLiteral("            ");
        Write(Html.Hidden("", "", htmlAttributes.Merge("data-bind", "value: $data.UUID, attr: {name: $parent.getName($index()) + '.UUID'}")));
        WriteLiteral("\r\n");
        WriteLiteral("        \t");
        Write(Html.DropDownList("", categories, htmlAttributes.Merge("data-bind", "value: $data.PriceCategoryUUID, attr: {name: $parent.getName($index()) +'.PriceCategoryUUID'}")));
        WriteLiteral("\r\n");
        WriteLiteral("            ");
        Write(Html.TextBox("", "", htmlAttributes.Merge("data-bind", "value: formatNum($data.Price), attr: {name: $parent.getName($index()) + '.Price'}")));
        WriteLiteral("\r\n            <a");
        WriteLiteral(" class=\"action left\"");
        WriteLiteral(" data-bind=\"click: $parent.removeItem\"");
        WriteLiteral(">");
        Write(Html.IconImage("minus", null));
        WriteLiteral("</a>\r\n        </li>\r\n    </ul>\r\n    <a");
        WriteLiteral(" class=\"action\"");
        WriteLiteral(" data-bind=\"click: $data.addItem\"");
        WriteLiteral(">");
        Write(Html.IconImage("plus", null));
        WriteLiteral("</a>\r\n</div>\r\n");
        if (!string.IsNullOrEmpty(ViewData.ModelMetadata.Description))
        {
            WriteLiteral("    <em");
            WriteLiteral(" class=\"tip\"");
            WriteLiteral(">");
            Write(Html.Raw(ViewData.ModelMetadata.Description.Localize("")));
            WriteLiteral("</em>\r\n");
        }
        string json = base.ViewData.Model == null ? string.Empty : JsonHelper.ToJSON(base.ViewData.Model);
        WriteLiteral("\r\n<script");
        WriteLiteral(" type=\"text/javascript\"");
        WriteLiteral(">\r\n    var debugModel;\r\n    \r\n    function formatNum(val) {\r\n        return val.toString().replace(\'.\',\'");
        Write(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        WriteLiteral("\');    \r\n    };\r\n        \r\n    $(function () {\r\n    \r\n        \r\n\r\n        function AppViewModel() {\r\n            var self = this;\r\n\r\n            self.data = ko.observableArray(");
        Write(Html.Raw(json));
        WriteLiteral(");\r\n\r\n            self.addItem = function () {\r\n                self.data.push({ Price: \'\' });\r\n            };\r\n\r\n            self.removeItem = function () {              \r\n                self.data.remove(this);\r\n            };\r\n\r\n            var namePrfix = \'");
        Write(htmlFieldPrefix);
        WriteLiteral("\';\r\n            self.getName = function (index) {\r\n                return namePrfix + \'[\' + (index) + \']\';\r\n            };\r\n        }\r\n        var model = debugModel = new AppViewModel();\r\n        ko.applyBindings(model, $(\"#");
        Write(id);
        WriteLiteral("-Editor\")[0]);\r\n    });\r\n</script>\r\n");
    }
  }
}
