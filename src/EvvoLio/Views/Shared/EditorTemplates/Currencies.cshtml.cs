#pragma warning disable 1591
namespace EvvoLio.Views.Shared.EditorTemplates {
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Kooboo.CMS.Web;
    using Kooboo.Extensions;
    using Kooboo.Globalization;
    using Kooboo.Web.Script.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Currencies.cshtml")]
    public class Currencies__view : System.Web.Mvc.WebViewPage<System.Collections.Generic.List<EvvoLio.Cms.Config.FrontCurrency>> {
        public Currencies__view() {
        }
        public override void Execute() {
            
            #line 3 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
  
    Layout = ViewBag.Layout ?? "_TABLE_TR.cshtml";

    var htmlFieldPrefix = ViewData.TemplateInfo.HtmlFieldPrefix;
    if (ViewBag.FullPropertyName != null)
    {
        htmlFieldPrefix = ViewBag.FullPropertyName.ToString();
    }
    var editorId = htmlFieldPrefix.Replace(".", "_");


    var name = ViewData["name"] == null ? ViewData.ModelMetadata.PropertyName : ViewData["name"].ToString();

    var htmlAttributes = Html.GetUnobtrusiveValidationAttributes(name, ViewData.ModelMetadata).Merge(
        ViewData.ModelMetadata.AdditionalValues, true);
    if (ViewBag.HtmlAttributes != null)
    {
        if (ViewBag.HtmlAttributes is IDictionary<string, object>)
        {
            htmlAttributes.Merge(((IDictionary<string, object>)ViewBag.HtmlAttributes), false);
        }
        else
        {
            htmlAttributes.Merge(new System.Web.Routing.RouteValueDictionary(ViewBag.HtmlAttributes), false);
        }
    }

#line default
#line hidden
            WriteLiteral("\r\n\r\n<style>\r\n\r\n.list-head span {\r\n    float: left;\r\n    display: block;\r\n" +
"    width: 180px;\r\n}\r\n\r\n</style>\r\n\r\n");
            WriteLiteral("\r\n<input type=\"hidden\" name=\"");
#line 34 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
Write(htmlFieldPrefix);

#line default
#line hidden
            WriteLiteral("._BlankList\" value=\"");
#line 34 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
Write(typeof(System.Collections.Generic.List<EvvoLio.Cms.Config.FrontCurrency>).AssemblyQualifiedName);

#line default
#line hidden
            WriteLiteral(@""" />

<div id=""");
#line 36 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
Write(editorId);

#line default
#line hidden
            WriteLiteral("-Editor\" class=\"mutiple-list\">\r\n    <div class=\"clearfix list-head\"><span>Měna</spa" +
"n><span>Kurz</span><span>Symbol</span><span>Desetinných míst</span></div>\r\n\r\n    <ul data-bi" +
"nd=\"foreach: data\">\r\n        <li class=\"clearfix\">\r\n");
            WriteLiteral("        \t");
#line 41 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
    Write(Html.TextBox("", "", htmlAttributes.Merge("data-bind", "value: $data.Currency, attr: {name: $parent.getName($index()) +'.Currency'}")));

#line default
#line hidden
            WriteLiteral("\r\n");
            WriteLiteral("            ");
#line 42 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
         Write(Html.TextBox("", "", htmlAttributes.Merge("data-bind", "value: $data.Rate, attr: {name: $parent.getName($index()) + '.Rate'}")));

#line default
#line hidden
            WriteLiteral("\r\n");
            WriteLiteral("            ");
#line 43 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
         Write(Html.TextBox("", "", htmlAttributes.Merge("data-bind", "value: $data.Symbol, attr: {name: $parent.getName($index()) + '.Symbol'}")));

#line default
#line hidden
            WriteLiteral("\r\n");
            WriteLiteral("            ");
#line 44 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
         Write(Html.TextBox("", "", htmlAttributes.Merge("data-bind", "value: $data.DecimalPoints, attr: {name: $parent.getName($index()) + '.DecimalPoints'}")));
         Write(Html.Hidden("", "", htmlAttributes.Merge("data-bind", "value: $data.Coefficient != null ? $data.Coefficient : 1, attr: {name: $parent.getName($index()) + '.Coefficient'}")));
         Write(Html.Hidden("", "", htmlAttributes.Merge("data-bind", "value: $data.AutomaticUpdate != null ? $data.AutomaticUpdate : true, attr: {name: $parent.getName($index()) + '.AutomaticUpdate'}")));

#line default
#line hidden
            WriteLiteral("\r\n            <a class=\"action left\" data-bind=\"click: $parent.removeItem\"");
            WriteLiteral(">");
#line 45 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
                                                                    Write(Html.IconImage("minus"));

#line default
#line hidden
            WriteLiteral("</a>\r\n        </li>\r\n    </ul>\r\n    <a class=\"action\" data-bind=\"click: $d" +
"ata.addItem\"");
            WriteLiteral(">");
#line 48 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
                                                   Write(Html.IconImage("plus"));

#line default
#line hidden
            WriteLiteral("</a>\r\n</div>\r\n");
#line 50 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
 if (!string.IsNullOrEmpty(ViewData.ModelMetadata.Description))
{
    
#line default
#line hidden
            WriteLiteral("    <em class=\"tip\">");
#line 52 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
                   Write(Html.Raw(ViewData.ModelMetadata.Description.Localize()));

#line default
#line hidden
            WriteLiteral("</em>\r\n");
#line 53 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
}

#line default
#line hidden
#line 53 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
 
    var json = ViewData.Model == null ? string.Empty : ViewData.Model.ToJSON();

#line default
#line hidden
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n    $(function () {\r\n\r\n        function App" +
"ViewModel() {\r\n            var self = this;\r\n\r\n            self.data = ko.observ" +
"ableArray(");
#line 61 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
Write(Html.Raw(json));

#line default
#line hidden
            WriteLiteral(");\r\n\r\n            self.addItem = function () {\r\n                self.da" +
"ta.push({ value: \'\' });\r\n            };\r\n\r\n            self.removeItem = function" +
" () {              \r\n                self.data.remove(this);\r\n            };\r\n\r\n   " +
"         var namePrfix = \'");
#line 70 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
                       Write(htmlFieldPrefix);

#line default
#line hidden
            WriteLiteral("\';\r\n            self.getName = function (index) {\r\n                retu" +
"rn namePrfix + \'[\' + (index) + \']\';\r\n            };\r\n        }\r\n        ko.apply" +
"Bindings(new AppViewModel(), $(\"#");
#line 74 "..\..\Views\Shared\EditorTemplates\Currencies.cshtml"
                                     Write(editorId);

#line default
#line hidden
            WriteLiteral("-Editor\")[0]);\r\n    });\r\n</script>\r\n\r\n");
        }
    }
}
#pragma warning restore 1591
