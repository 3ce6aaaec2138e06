#pragma warning disable 1591

namespace Elvavex.CMS.Eshop.Views.Shared.EditorTemplates
{
    #line 1 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
using System.Web.Mvc;

    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 5 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
using static EvvoLio.Models.Contents.Product;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
using Kooboo.CMS.Web;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
using EvvoLio.Services;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
using Kooboo.Extensions;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
using Kooboo.Globalization;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
using Kooboo.Web.Script.Serialization;
    
    #line default
    #line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/ProductAction.cshtml")]
    public class ProductAction__view : System.Web.Mvc.WebViewPage<List<ProductInAction>>
    {
        public ProductAction__view()
        {
        }
        public override void Execute()
        {

    
    #line 23 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
  
    Layout = ViewBag.Layout ?? "_TR.cshtml";

    
    #line default
    #line hidden
            
            #line 26 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
  
    var prefix = ViewData.TemplateInfo.HtmlFieldPrefix;
    if (ViewBag.FullPropertyName != null)
    {
        prefix = ViewBag.FullPropertyName.ToString();
    }
    var clientId = prefix.Replace(".", "_");
    string name = ViewData["name"] == null ? ViewData.ModelMetadata.PropertyName : ViewData["name"].ToString();
    IDictionary<string, object> htmlAttributes = Html.GetUnobtrusiveValidationAttributes(name,ViewData.ModelMetadata).Merge(ViewData.ModelMetadata.AdditionalValues, true);

    if (ViewBag.HtmlAttributes != null)
    {
        if (ViewBag.HtmlAttributes is IDictionary<string, object>)
        {
            htmlAttributes.Merge((IDictionary<string, object>)ViewBag.HtmlAttributes, false);
        }
        else
        {
            htmlAttributes.Merge(new RouteValueDictionary(ViewBag.HtmlAttributes), false);
        }
    }
    var options = (from it in ServiceFactory.ShopService.GetConfig(Kooboo.CMS.Sites.Models.Site.Current, "").ProductActions
                   select new SelectListItem 
                   {
                       Text = it,
                       Value = it
                   });

    htmlAttributes.Merge("data-bind","value: $data.Name, attr: {name: $parent.getName($index()) +'.Name'}");

    
    #line default
    #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n<input");

WriteLiteral(" type=\"hidden\"");

WriteAttribute("name", Tuple.Create(" name=\"", 1497), Tuple.Create("\"", 1534)
, Tuple.Create(Tuple.Create("", 1504), Tuple.Create<System.Object, System.Int32>(prefix
, 1504), false)
, Tuple.Create(Tuple.Create("", 1523), Tuple.Create("._BlankList", 1523), true)
);

WriteAttribute("value", Tuple.Create(" value=\"", 1535), Tuple.Create("\"", 1581)
, Tuple.Create(Tuple.Create("", 1543), Tuple.Create<System.Object, System.Int32>((this.Model == null ? typeof(List<ProductInAction>) : this.Model.GetType()).AssemblyQualifiedName
, 1543), false)
);

WriteLiteral(" />\r\n\r\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 1593), Tuple.Create("\"", 1615)
, Tuple.Create(Tuple.Create("", 1598), Tuple.Create<System.Object, System.Int32>(clientId
, 1598), false)
, Tuple.Create(Tuple.Create("", 1608), Tuple.Create("-Editor", 1608), true)
);

WriteLiteral(" class=\"mutiple-list\"");

WriteLiteral(">\r\n    <ul");

WriteLiteral(" data-bind=\"foreach: data\"");

WriteLiteral(">\r\n        <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral(">\r\n            ");

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 141 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
       Write(Html.DropDownList("",options,htmlAttributes));

            
            #line default
            #line hidden
WriteLiteral("\r\n            ");

WriteLiteral("\r\n            <a");

WriteLiteral(" class=\"action left\"");

WriteLiteral(" data-bind=\"click: $parent.removeItem\"");

WriteLiteral(">");

            
            #line 143 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
                                                    Write(Html.IconImage("minus"));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n        </li>\r\n    </ul>\r\n    <a");

WriteLiteral(" class=\"action\"");

WriteLiteral(" data-bind=\"click: $data.addItem\"");

WriteLiteral(">");

            
            #line 146 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
                                                      Write(Html.IconImage("plus small"));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n</div>\r\n");

            
            #line 148 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
      
        if (!String.IsNullOrEmpty(ViewData.ModelMetadata.Description))
        {
            
            #line default
            #line hidden
WriteLiteral("    <em");

WriteLiteral(" class=\"tip\"");

WriteLiteral(">");

            
            #line 151 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
                                       Write(Html.Raw(ViewData.ModelMetadata.Description.Localize()));

            
            #line default
            #line hidden
WriteLiteral("</em>\r\n");

            
            #line 152 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
        }
    
    #line default
    #line hidden
            
            #line 154 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
     
    var json = this.ViewData.Model == null ? string.Empty : ViewData.Model.ToJSON();

    
    #line default
    #line hidden
WriteLiteral("\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $(function () {\r\n\r\n        function AppViewModel() {\r\n            var self = this;\r\n\r\n            self.data = ko.observableArray(");

            
            #line 165 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
                                      Write(Html.Raw(json));

            
            #line default
            #line hidden
WriteLiteral(");\r\n\r\n            self.addItem = function () {\r\n                self.data.push({ value" +
": \'\' });\r\n            };\r\n\r\n            self.removeItem = function () {              \r\n " +
"               self.data.remove(this);\r\n            };\r\n\r\n            var namePrfix = \'");

            
            #line 173 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
                        Write(prefix);

            
            #line default
            #line hidden
WriteLiteral("\';\r\n            self.getName = function (index) {\r\n                return namePrfix " +
"+ \'[\' + (index) + \']\';\r\n            };\r\n        }\r\n        ko.applyBindings(new AppViewMode" +
"l(), $(\"#");

            
            #line 177 "..\..\Views\Shared\EditorTemplates\ProductAction.cshtml"
             Write(clientId);

            
            #line default
            #line hidden
WriteLiteral("-Editor\")[0]);\r\n    });\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
