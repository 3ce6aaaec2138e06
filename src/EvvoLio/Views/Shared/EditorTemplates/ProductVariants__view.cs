using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.WebPages;

#line 1 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
using Kooboo.CMS.Sites.Models;

#line default
#line hidden

#line 2 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
using Kooboo.Web.Mvc;

#line default
#line hidden

#line 3 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
using Kooboo.Web.Script.Serialization;

#line default
#line hidden

#line 5 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
using EvvoLio.Models.Contents;

#line default
#line hidden

#line 6 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
using EvvoLio.Services;

#line default
#line hidden

namespace EvvoLio.Views.Shared.EditorTemplates
{
    [GeneratedCode("RazorGenerator", "2.0.0.0")]
    [PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/ProductVariants.cshtml")]
    public class ProductVariants__view : System.Web.Mvc.WebViewPage<List<ProductVariant>>
    {
        public ProductVariants__view()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n");


            
            #line 3 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
  
    Layout = ViewBag.Layout ?? "_NoLabel.cshtml";
    
    Product product = ViewBag.Product as Product;
    if (product == null)
    {
        var metadata = this.ViewData.ModelMetadata as Elvavex.Models.Metadata.ElvavexPropertyMetadata;
        product = metadata.GetContainer() as Product;
    }

    if (EvvoLio.Services.ServiceFactory.ShopService.GetConfig(Site.Current).VariantType != EvvoLio.Cms.Config.ShopVariantType.ProductAsVariant)
    {
        Write(Html.Partial("EditorTemplates/ListOfElvavexObjects"));
    }
    else
    {
        List<ShopService.ProductVariantViewModel> data = EvvoLio.Services.ServiceFactory.ShopService.GetVariantsListViewModel(product.UUID, product.RepositoryName); 
    
        RouteValueDictionary routeValues = this.ViewContext.RequestContext.AllRouteValues();
        routeValues.Remove("TargetToParent");
        routeValues.Remove("UUID");
        routeValues.Remove("UserKey");
        routeValues.Remove("return");
    
        var urlEdit = Url.Action("Edit", routeValues.Merge("return", Request.RawUrl));
        var urlClone = Url.Action("CloneVariant", "Shop", routeValues.Merge("Area", "EvvoLioModule").Merge("return", Request.RawUrl));

        

#line default
#line hidden

WriteLiteral("\r\n\r\n\r\n\r\n\r\n<div");

WriteLiteral(" id=\"productVariantEditor\"");

WriteLiteral(">\r\n\r\n\t<table>\r\n\t\t<tbody");

WriteLiteral(" data-bind=\"foreach: data\"");

WriteLiteral(">\r\n\t\t\t<tr>\r\n\t\t\t\t<td>\r\n\t\t\t\t<!-- ko if: VariantProductUUID() != \'");


            
            #line 37 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
                                    Write(product.UUID);

#line default
#line hidden

WriteLiteral("\' -->\r\n\t\t\t\t\t<a");

WriteLiteral(" class=\"action table-action\"");

WriteLiteral(" data-bind=\"attr: {href: \'");


            
            #line 38 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
                                                                              Write(Html.Raw(urlEdit));

#line default
#line hidden

WriteLiteral("&UUID=\' + VariantProductUUID() + \'&UserKey=\' + UserKey()} \"");

WriteLiteral(">upravit</a>\r\n\t\t\t\t<!-- /ko -->\r\n\t\t\t\t<!-- ko ifnot: VariantProductUUI" +
"D() != \'");


            
            #line 40 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
                                       Write(product.UUID);

#line default
#line hidden

WriteLiteral("\' -->\r\n\t\t\t\t<span>aktuálně editovaný</span>\r\n\t\t\t\t<!-- /ko -->\r\n\t\t\t\t</td>\r\n" +
"\t\t\t\t\r\n\t\t\t\t<td>\r\n\t\t\t\t\t<a");

WriteLiteral(" class=\"action table-action\"");

WriteLiteral(" data-bind=\"click: $parent.cloneItem \"");

WriteLiteral(">vytvořit kopii</a>\r\n\t\t\t\t</td>\r\n\t\t\t\t\r\n\t\t\t\t<td");

WriteLiteral(" data-bind=\"text: Title\"");

WriteLiteral("></td>\r\n\t\t\t\t\r\n\t\t\t\t<!-- ko if: IsMainProduct() -->\r\n\t\t\t\t<td>hlavní varianta" +
"</td>\r\n\t\t\t\t<!-- /ko -->\r\n\t\t\t\t<!-- ko ifnot: IsMainProduct() -->\r\n\t\t\t\t<td>\r\n\t" +
"\t\t\t\t<!-- a class=\"action table-action\" href=\"#\">nastavit hlavní</a -->\r\n\t\t\t\t" +
"</td>\r\n\t\t\t\t<!-- /ko -->\r\n\t\t\t\t\r\n\t\t\t\t<td>\r\n\t\t\t\t\t<!-- ko ifnot: IsMa" +
"inProduct() || VariantProductUUID() == \'");


            
            #line 59 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
                                                                       Write(product.UUID);

#line default
#line hidden

WriteLiteral("\' -->\r\n                \t<a");

WriteLiteral(" data-bind=\"click: $parent.removeItem\"");

WriteLiteral(" class=\"action\"");

WriteLiteral("><img");

WriteLiteral(" src=\"/Images/invis.gif\"");

WriteLiteral(" class=\"icon minus\"");

WriteLiteral("></a>\r\n                \t<!-- /ko -->\r\n            \t</td>\r\n\r\n\t\t\t\t\r\n\t\t\t<" +
"/tr>\r\n\t\t</tbody>\r\n\t</table>\r\n\r\n</div>\r\n\r\n");


            
            #line 72 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
    var data_for_script = data != null ? data.ToJSON().Replace("<", "\\u003c") : "[]";

#line default
#line hidden

WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\tvar debugModel;\r\n\t\r\n    $(function () {\r\n    \r\n    \tfunction AppViewModel() {\r\n" +
"            var self = this;\r\n\r\n            self.data = ko.mapping.fromJS(");


            
            #line 82 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
                                      Write(Html.Raw(data_for_script));

#line default
#line hidden

WriteLiteral(");\r\n            \r\n            self.ajax = function(url, postData, successAction)" +
" {\r\n            \twindow.loading.show();\t\t\t\t\r\n\t\t\t\tjQuery.ajax({\r\n\t\t\t        u" +
"rl: url,\r\n\t\t\t        data: postData,\r\n\t\t\t        type: \'post\',\r\n   \t\t            " +
"success: function (response, statusText, xhr) {\r\n                       parse_JsonResu" +
"ltData(response, statusText, xhr);\r\n                       \r\n                     " +
"  if (successAction)\r\n                       \t successAction(response);\r\n\t\t\t       " +
" },\r\n                    error: function (xhr, status, msg) {\r\n                  " +
"      window.loading.hide();\r\n                        window.info.show(msg, false);\r\n" +
"                    }\r\n\t\t\t    });\t\t\r\n\t\t\t}\r\n\t\t\t\r\n            self.removeItem =" +
" function () {  \r\n            \tvar item = this;\r\n\t\t\t\tif (confirm(\'Opravdu chce" +
"te odebrat tuto variantu?\')) {  \r\n\t\t\t\t\tself.ajax(\'/EvvoLioModule/Shop/Remove" +
"Variant\', { repositoryName: \'");


            
            #line 232 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
                                                                                                       Write(HttpUtility.JavaScriptStringEncode(Request["repositoryName"]));

#line default
#line hidden

WriteLiteral("\'  ,siteName: \'");


            
            #line 232 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
                                                                                                                                            Write(Site.Current.FullName);

#line default
#line hidden

WriteLiteral("\', VariantUUID : this.VariantUUID() }, function() {\r\n\t\t\t\t\t\tself.data.remove" +
"(item); \r\n\t\t\t\t\t});\r\n                }\r\n            };\r\n            \r\n            sel" +
"f.cloneItem = function () {  \r\n            \tvar item = this;\r\n\t\t\t\tif (confirm(\'Opravd" +
"u chcete vytvořit kopii této varianty?\')) {  \r\n\t\t\t\t\tself.ajax(\'/EvvoLioModule" +
"/Shop/CloneVariant\', { repositoryName: \'");


            
            #line 239 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
                                                                                                        Write(HttpUtility.JavaScriptStringEncode(Request["repositoryName"]));

#line default
#line hidden

WriteLiteral("\'  ,siteName: \'");


            
            #line 239 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
                                                                                                                                             Write(Site.Current.FullName);

#line default
#line hidden

WriteLiteral("\', VariantUUID : this.VariantUUID(), ProductUUID : item.ProductUUID() }, functio" +
"n(result) {\r\n\t\t\t\t\t\tself.data = ko.mapping.fromJS(result.Model, self.data);\r\n\t\t\t" +
"\t\t});\r\n                }\r\n            };\r\n            \r\n        }\r\n        var $te" +
"mplate = $(\'#productVariantEditor\');\r\n        var model = new AppViewModel()\r\n      " +
"  debugModel = model;\r\n        $template.data(\"KO_ViewModel\", model);\r\n        ko.a" +
"pplyBindings(model, $template[0]);\r\n    \r\n    });\r\n    \r\n    \r\n</script>    \r\n\r\n");


            
            #line 251 "..\..\Views\Shared\EditorTemplates\ProductVariants.cshtml"
    }

#line default
#line hidden

        }
    }
}
