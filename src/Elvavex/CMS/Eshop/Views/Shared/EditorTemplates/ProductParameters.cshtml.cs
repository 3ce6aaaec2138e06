#pragma warning disable 1591

namespace Elvavex.CMS.Eshop.Views.Shared.EditorTemplates
{
    #line 1 "ProductParameters.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    
    #line 2 "ProductParameters.cshtml"
    using System.Linq;
    
    #line default
    #line hidden
    
    #line 3 "ProductParameters.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 4 "ProductParameters.cshtml"
    using EvvoLio.Models.Contents;
    
    #line default
    #line hidden
    using EvvoLio.Services;
    
    #line 6 "ProductParameters.cshtml"
    using Kooboo.CMS.Sites.Models;
    
    #line default
    #line hidden
    
    #line 5 "ProductParameters.cshtml"
    using Kooboo.Extensions;
    
    #line default
    #line hidden
    
    #line 1 "ProductParameters.cshtml"
    using Kooboo.Globalization;
    
    #line default
    #line hidden
    using Kooboo.CMS.Sites.View;
    using Kooboo.CMS.Web;
    using Kooboo.Web.Script.Serialization;
    
    #line 2 "ProductParameters.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "ProductParameters.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "ProductParameters.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "ProductParameters.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "ProductParameters.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "ProductParameters.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "ProductParameters.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/ProductParameters.cshtml")]
    public class ProductParameters__view : System.Web.Mvc.WebViewPage<System.Collections.Generic.List<EvvoLio.Models.Contents.ProductParameter>>
    {
        public ProductParameters__view()
        {
        }
        public override void Execute()
        {
            
            #line 2 "ProductParameters.cshtml"
   

            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 3 "ProductParameters.cshtml"
   

            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 4 "ProductParameters.cshtml"
Layout = ViewBag.Layout ?? "_TR.cshtml";

            
            #line default
            #line hidden

WriteLiteral("\r\n");


            
            #line 5 "ProductParameters.cshtml"
   

            #line default
            #line hidden

            
            #line 6 "ProductParameters.cshtml"
  
    
    string prefix = ViewData.TemplateInfo.HtmlFieldPrefix;
    if (ViewBag.FullPropertyName != null)
    {
        prefix = ViewBag.FullPropertyName.ToString();
    }
    string id = prefix.Replace(".", "_");
    string name = ViewData["name"] == null ? ViewData.ModelMetadata.PropertyName : ViewData["name"].ToString();
    var htmlAttributes = Html
        .GetUnobtrusiveValidationAttributes(name, ViewData.ModelMetadata)
        .Merge(ViewData.ModelMetadata.AdditionalValues, true);
    
    var viewbagAttributes = ViewBag.HtmlAttributes;
    if (viewbagAttributes != null)
    {
        if (viewbagAttributes is IDictionary<string, object>)
        {
            htmlAttributes.Merge(viewbagAttributes as IDictionary<string, object>, false);
        }
        else
        {
            htmlAttributes.Merge(new RouteValueDictionary(viewbagAttributes), false);
        }
    }
    
    var parameters = ServiceFactory.ShopService.GetSiteService(Site.Current.FullName).GetAllParameters();
    IEnumerable<SelectListItem> liParams = parameters.Select(it => new SelectListItem() { Text = string.IsNullOrEmpty(it.Unit) ? it.Title : string.Format("{0} ({1})", it.Title, it.Unit), Value = it.UUID });
            
            
            #line default
            #line hidden
WriteLiteral("\r\n");
WriteLiteral("\r\n<input");

WriteLiteral(" type=\"hidden\"");

WriteAttribute("name", Tuple.Create(" name=\"", 1639), Tuple.Create("\"", 1676)
            
            #line 39 "ProductParameters.cshtml"
, Tuple.Create(Tuple.Create("", 1646), Tuple.Create<System.Object, System.Int32>(prefix
            
            #line default
            #line hidden
, 1646), false)
, Tuple.Create(Tuple.Create("", 1665), Tuple.Create("._BlankList", 1665), true)
);

WriteAttribute("value", Tuple.Create(" value=\"", 1677), Tuple.Create("\"", 1723)

, Tuple.Create(Tuple.Create("", 1685), Tuple.Create<System.Object, System.Int32>((Model == null ? typeof(System.Collections.Generic.List<EvvoLio.Models.Contents.ProductParameter>) : Model.GetType()).AssemblyQualifiedName
            
            #line 39 "ProductParameters.cshtml"
                                        , 1685), false)
);

WriteLiteral(" />\r\n\r\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 1735), Tuple.Create("\"", 1757)
            
            #line 41 "ProductParameters.cshtml"
, Tuple.Create(Tuple.Create("", 1740), Tuple.Create<System.Object, System.Int32>(id
            
            #line default
            #line hidden
, 1740), false)
, Tuple.Create(Tuple.Create("", 1750), Tuple.Create("-Editor", 1750), true)
);

WriteLiteral(" class=\"mutiple-list\"");

WriteLiteral(">\r\n    <ul");

WriteLiteral(" data-bind=\"foreach: data\"");

WriteLiteral(">\r\n        <li");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");


            
            #line 44 "ProductParameters.cshtml"
       Write(Html.Hidden("", "", htmlAttributes
            .Merge("data-bind", "value: $data.UUID, attr: {name: $parent.getName($index()) + '.UUID'}")
                ));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        \t");


            
            #line 46 "ProductParameters.cshtml"
       Write(Html.DropDownList("", liParams, htmlAttributes
            .Merge("data-bind", "value: $data.ParameterUUID, attr: {name: $parent.getName($index()) +'.ParameterUUID'}, event: { change: $root.typeChange }")
            )
            );

            
            #line default
            #line hidden
WriteLiteral("\r\n            \r\n            \r\n            <!-- ko if: (ParameterType() === 10) -->\r\n");

WriteLiteral("            ");


            
            #line 50 "ProductParameters.cshtml"
       Write(Html.TextBox("", "", htmlAttributes.Merge("data-bind", "value: $data.Value, attr: {name: $parent.getName($index()) + '.Value'}")
            ));

            
            #line default
            #line hidden
WriteLiteral("\r\n            <!-- /ko -->\r\n            \r\n            <!-- ko if: (ParameterType() === 20) -->\r\n");

WriteLiteral("            ");


            
            #line 53 "ProductParameters.cshtml"
       Write(Html.TextBox("", "", htmlAttributes
            .Merge("data-bind", "value: $data.Value, attr: {name: $parent.getName($index()) + '.Value'}")
            .Merge("type", "number")));

            
            #line default
            #line hidden
WriteLiteral("\r\n            <!-- /ko -->\r\n            \r\n            <!-- ko if: (ParameterType() === 30) -->\r\n            <select");

WriteLiteral(" data-bind=\"value: $data.Value, valueAllowUnset: true, attr: {name: $parent.getName($index()) + \'.Value\'}" +
            "\"");

WriteLiteral(">\r\n                <!-- ko foreach: $root.getParamValues(ParameterUUID()) -->\r\n " +
"               <option");

WriteLiteral(" data-bind=\"text: $data\"");

WriteLiteral("></option>\r\n                <!-- /ko -->\r\n            </select>\r\n            \r\n  " +
"          <!-- /ko -->\r\n            \r\n            <a");

WriteLiteral(" class=\"action left\"");

WriteLiteral(" data-bind=\"click: $parent.removeItem\"");

WriteLiteral(">");


            
            #line 61 "ProductParameters.cshtml"
                                                                                                 Write(Html.IconImage("minus"));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n        </li>\r\n    </ul>\r\n    <a");

WriteLiteral(" class=\"action\"");

WriteLiteral(" data-bind=\"click: $data.addItem\"");

WriteLiteral(">");


            
            #line 64 "ProductParameters.cshtml"
                                                                          Write(Html.IconImage("plus"));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n</div>\r\n");


            
            #line 66 "ProductParameters.cshtml"
 if (!string.IsNullOrEmpty(ViewData.ModelMetadata.Description))
{

            
            #line default
            #line hidden
WriteLiteral("    <em");

WriteLiteral(" class=\"tip\"");

WriteLiteral(">");


            
            #line 67 "ProductParameters.cshtml"
                 Write(Html.Raw(ViewData.ModelMetadata.Description.Localize()));

            
            #line default
            #line hidden
WriteLiteral("</em>\r\n");


            
            #line 68 "ProductParameters.cshtml"
}

            
            #line default
            #line hidden

            
            #line 69 "ProductParameters.cshtml"
 string json = ViewData.Model == null ? string.Empty : JsonHelper.ToJSON(ViewData.Model.OrderBy(it => it.GetValue<int>("Sequence")));

            
            #line default
            #line hidden
WriteLiteral("\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n var pModel;\r\n    $(function () {\r\n\r\n        function AppViewModel() {\r\n     " +
"       var self = this;\r\n\r\n            self.data = ko.mapping.fromJS(");


            
            #line 76 "ProductParameters.cshtml"
                            Write(Html.Raw(json));

            
            #line default
            #line hidden
WriteLiteral(");\r\n            \r\n            self.parameters = ");


            
            #line 78 "ProductParameters.cshtml"
                         Write(Html.Raw(JsonHelper.ToJSON(parameters.ToDictionary(it => it.UUID, it => it))));

            
            #line default
            #line hidden
WriteLiteral(@";
            
            self.lastParam = '';
            self.lastType = 10;

            self.addItem = function () {
                self.data.push({ 
                    value: ko.observable(''), 
                    ParameterUUID: ko.observable(self.lastParam),
                    ParameterType: ko.observable(self.lastType) 
                });
            };

            self.removeItem = function () {              
                self.data.remove(this);
            };
            
            self.typeChange = function (obj, event) {
                // get type for Parameter
                self.lastParam = obj.ParameterUUID();
                self.lastType = self.parameters[self.lastParam].Type;
                obj.ParameterType(self.lastType);
            }
            
            self.getParamValues = function(uuid) {
                var p = self.parameters[uuid];
                var vals = new Array();
                if (p && p.Values)
                    vals = p.Values.split(""\n"")
                return vals;
            }

            var namePrfix = '");


            
            #line 106 "ProductParameters.cshtml"
                        Write(prefix);

            
            #line default
            #line hidden
WriteLiteral(@"';
            self.getName = function (index) {
                return namePrfix + '[' + (index) + ']';
            };
        }
        
        var model = new AppViewModel();
        pModel = model;
        ko.applyBindings(model, $(""#");


            
            #line 113 "ProductParameters.cshtml"
                                Write(id);

            
            #line default
            #line hidden
WriteLiteral("-Editor\")[0]);\r\n    });\r\n</script>\r\n");


        }
    }
}
#pragma warning restore 1591
