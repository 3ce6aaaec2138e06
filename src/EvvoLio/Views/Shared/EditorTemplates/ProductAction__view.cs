/*
 * Renders an editor for a list of product actions: a hidden field holding the list's runtime type,
 * a Knockout-bound list of drop-downs filled from the current site's shop configuration, an
 * optional localized description, and a script that seeds the rows from the model serialized as
 * JSON. One field prefix, taken from the template info or overridden by ViewBag.FullPropertyName,
 * drives both the posted field names and the element id the script binds to. Validation and extra
 * HTML attributes are gathered once and shared by every row's drop-down.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.WebPages;
using Kooboo.CMS.Web;
using Kooboo.Extensions;
using Kooboo.Globalization;
using static EvvoLio.Models.Contents.Product;

namespace EvvoLio.Views.Shared.EditorTemplates
{
    [PageVirtualPath("~/Views/Shared/EditorTemplates/ProductAction.cshtml")]
    public class ProductAction__view : WebViewPage<List<ProductInAction>>
    {
        public override void Execute()
        {
            Layout = ViewBag.Layout ?? "_TR.cshtml";
            string prefix = ViewData.TemplateInfo.HtmlFieldPrefix;
            if (ViewBag.FullPropertyName != null)
            {
                prefix = ViewBag.FullPropertyName.ToString();
            }
            // Dots become underscores so the id also works in the jQuery selector "#...-Editor"
            // below, where a dot would read as a class; for example "Product.Actions" becomes
            // "Product_Actions".
            string editorId = prefix.Replace(".", "_");

            // Validation attributes are looked up under ViewData["name"] when it is given,
            // otherwise under the model's property name.
            string name = ViewData["name"] == null ? ViewData.ModelMetadata.PropertyName : ViewData["name"].ToString();
            var attributes = Html.GetUnobtrusiveValidationAttributes(name, ViewData.ModelMetadata).Merge(ViewData.ModelMetadata.AdditionalValues, true);

            if (ViewBag.HtmlAttributes != null)
            {
                if (ViewBag.HtmlAttributes is IDictionary<string, object>)
                {
                    attributes.Merge((IDictionary<string, object>)ViewBag.HtmlAttributes, false);
                }
                else
                {
                    // An anonymous-object HtmlAttributes is turned into a dictionary of its public
                    // properties before merging.
                    attributes.Merge(new RouteValueDictionary(ViewBag.HtmlAttributes), false);
                }
            }
            // Each configured action string is both the shown text and the posted value.
            var Items = Services.ServiceFactory.ShopService.GetConfig(Kooboo.CMS.Sites.Models.Site.Current).ProductActions.Select(it => new SelectListItem() { Text = it, Value = it });

            WriteLiteral("\r\n\r\n<input type=\"hidden\" name=\"");
            Write(prefix + "._BlankList");
            WriteLiteral("\" value=\"");
            Write((Model == null ? typeof(List<ProductInAction>) : Model.GetType()).AssemblyQualifiedName);
            WriteLiteral("\" />\r\n\r\n<div id=\"");
            Write(editorId + "-Editor");
            WriteLiteral("\" class=\"mutiple-list\">\r\n    <ul data-bind=\"foreach: data\">\r\n        <li class=\"clearfix\">\r\n            \r\n            ");
            // The Knockout attr binding replaces the helper's name with prefix[index].Name, so
            // after rows are added or removed the posted indexes stay consecutive; with prefix
            // "Actions" the third row posts "Actions[2].Name".
            Write(Html.DropDownList("", Items, attributes.Merge("data-bind", "value: $data.Name, attr: {name: $parent.getName($index()) +'.Name'}")));
            WriteLiteral("\r\n            \r\n");
            // 删除
            WriteLiteral("            <a class=\"action left\" data-bind=\"click: $parent.removeItem\">");
            Write(Html.IconImage("minus"));
            WriteLiteral("</a>\r\n        </li>\r\n    </ul>\r\n    <a class=\"action\" data-bind=\"click: $data.addItem\">");
            Write(Html.IconImage("plus small"));
            WriteLiteral("</a>\r\n</div>\r\n");
            if (!string.IsNullOrEmpty(ViewData.ModelMetadata.Description))
            {
                WriteLiteral("    <em class=\"tip\">");
                Write(Html.Raw(ViewData.ModelMetadata.Description.Localize()));
                WriteLiteral("</em>\r\n");
            }

            var json = ViewData.Model == null ? string.Empty : Kooboo.Web.Script.Serialization.JsonHelper.ToJSON(ViewData.Model);

            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n" +
                "    $(function () {\r\n\r\n" +
                "        function AppViewModel() {\r\n" +
                "            var self = this;\r\n\r\n" +
                "            self.data = ko.observableArray(");
            // Raw output keeps the JSON unencoded so it reads as a JavaScript array literal.
            Write(Html.Raw(json));
            WriteLiteral(");\r\n\r\n" +
                "            self.addItem = function () {\r\n" +
                "                self.data.push({ value: '' });\r\n" +
                "            };\r\n\r\n" +
                "            self.removeItem = function () {              \r\n" +
                "                self.data.remove(this);\r\n" +
                "            };\r\n\r\n" +
                "            var namePrfix = '");
            Write(prefix);
            WriteLiteral("';\r\n" +
                "            self.getName = function (index) {\r\n" +
                "                return namePrfix + '[' + (index) + ']';\r\n" +
                "            };\r\n" +
                "        }\r\n" +
                "        ko.applyBindings(new AppViewModel(), $(\"#");
            // Binding only this editor's div keeps several such editors on one page apart.
            Write(editorId);
            WriteLiteral("-Editor\")[0]);\r\n" +
                "    });\r\n" +
                "</script>\r\n");
        }
    }
}
