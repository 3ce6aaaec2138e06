namespace Elvavex.CMS.Eshop.Views.Shared.EditorTemplates
{
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc.Html;
    using Kooboo.Web.Mvc;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/ProductVariants.cshtml")]
    public class ProductVariants__view : System.Web.Mvc.WebViewPage<System.Collections.Generic.List<EvvoLio.Models.Contents.ProductVariant>>
    {
        public ProductVariants__view()
        {
        }
#pragma warning restore 1591

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
        public override void Execute()
        {
WriteLiteral("\r\n");

Layout = ViewBag.Layout ?? "_NoLabel.cshtml";

EvvoLio.Models.Contents.Product sourceProduct = ViewBag.Product as EvvoLio.Models.Contents.Product;

if (sourceProduct == null)
{
   sourceProduct = (ViewData.ModelMetadata as Elvavex.Models.Metadata.ElvavexPropertyMetadata).GetContainer() as EvvoLio.Models.Contents.Product;
}

if (EvvoLio.Services.ServiceFactory.ShopService.GetConfig(Kooboo.CMS.Sites.Models.Site.Current).VariantType != EvvoLio.Cms.Config.ShopVariantType.ProductAsVariant)
{
Write(Html.Partial("EditorTemplates/ListOfElvavexObjects"));

}
else
{

List<EvvoLio.Services.ShopService.ProductVariantViewModel> model = EvvoLio.Services.ServiceFactory.ShopService.GetVariantsListViewModel(sourceProduct.UUID, sourceProduct.RepositoryName);

System.Web.Routing.RouteValueDictionary routeValues = ViewContext.RequestContext.AllRouteValues();

routeValues.Remove("TargetToParent");
routeValues.Remove("UUID");
routeValues.Remove("UserKey");
routeValues.Remove("return");


string editUrl = Url.Action("Edit", routeValues.Merge("return", Request.RawUrl));
string cloneUrl = Url.Action("CloneVariant", "Shop", routeValues.Merge("Area", "EvvoLioModule").Merge("return", Request.RawUrl));




WriteLiteral("\r\n\r\n\r\n\r\n\r\n<div");

WriteLiteral(" id=\"productVariantEditor\"");

WriteLiteral(">\r\n\r\n\t<table>\r\n\t\t<tbody");

WriteLiteral(" data-bind=\"foreach: data\"");

WriteLiteral(">\r\n\t\t\t<tr>\r\n\t\t\t\t<td>\r\n\t\t\t\t<!-- ko if: VariantProductUUID() != \'");
      Write(sourceProduct.UUID);
WriteLiteral("\' -->\r\n\t\t\t\t\t<a");

WriteLiteral(" class=\"action table-action\"");

WriteLiteral(" data-bind=\"attr: {href: \'");
   Write(Html.Raw(editUrl));

WriteLiteral("&UUID=\' + VariantProductUUID() + \'&UserKey=\' + UserKey()} \"");

WriteLiteral(">upravit</a>\r\n\t\t\t\t<!-- /ko -->\r\n\t\t\t\t<!-- ko ifnot: VariantProductUUID() != \'");
         Write(sourceProduct.UUID);
WriteLiteral("\' -->\r\n\t\t\t\t<span>aktuálně editovaný</span>\r\n\t\t\t\t<!-- /ko -->\r\n\t\t\t\t</" +
"td>\r\n\t\t\t\t\r\n\t\t\t\t<td>\r\n\t\t\t\t\t<a");

WriteLiteral(" class=\"action table-action\"");

WriteLiteral(" data-bind=\"click: $parent.cloneItem \"");

WriteLiteral(">vytvořit kopii</a>\r\n\t\t\t\t</td>\r\n\t\t\t\t\r\n\t\t\t\t<td");

WriteLiteral(" data-bind=\"text: Title\"");

WriteLiteral("></td>\r\n\t\t\t\t\r\n\t\t\t\t<!-- ko if: IsMainProduct() -->\r\n\t\t\t\t<td>hlavní varianta" +
"</td>\r\n\t\t\t\t<!-- /ko -->\r\n\t\t\t\t<!-- ko ifnot: IsMainProduct() -->\r\n\t\t\t\t<td>\r\n\t\t\t\t" +
"\t<!-- a class=\"action table-action\" href=\"#\">nastavit hlavní</a -->\r\n\t\t\t\t</td>" +
"\r\n\t\t\t\t<!-- /ko -->\r\n\t\t\t\t\r\n\t\t\t\t<td>\r\n\t\t\t\t\t<!-- ko ifnot: IsMainProduct() ||" +
" VariantProductUUID() == \'");

   Write(sourceProduct.UUID);

WriteLiteral("\' -->\r\n                \t<a");

WriteLiteral(" data-bind=\"click: $parent.removeItem\"");

WriteLiteral(" class=\"action\"");

WriteLiteral("><img");

WriteLiteral(" src=\"/Images/invis.gif\"");

WriteLiteral(" class=\"icon minus\"");

WriteLiteral("></a>\r\n                \t<!-- /ko -->\r\n            \t</td>\r\n\r\n\t\t\t\t\r\n\t\t\t</tr>\r\n\t\t" +
"</tbody>\r\n\t</table>\r\n\r\n</div>\r\n\r\n");



 string modelJson = (model != null) ?
        Kooboo.Web.Script.Serialization.JsonHelper.ToJSON(model).Replace("<", "\\u003c") : "[]";

WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\tvar debugModel;\r\n\t\r\n    $(function () {\r\n    \r\n    \tfunction AppViewMo" +
"del() {\r\n            var self = this;\r\n\r\n            self.data = ko.mapping.fromJS(");

         Write(Html.Raw((modelJson)));

WriteLiteral(");\r\n            \r\n            self.ajax = function(url, postData, successAction" +
") {\r\n            \twindow.loading.show();\t\t\t\t\r\n\t\t\t\tjQuery.ajax({\r\n\t\t\t        url: u" +
"rl,\r\n\t\t\t        data: postData,\r\n\t\t\t        type: \'post\',\r\n   \t\t            succe" +
"ss: function (response, statusText, xhr) {\r\n                       parse_JsonResultData(re" +
"sponse, statusText, xhr);\r\n                       \r\n                       if (successActi" +
"on)\r\n                       \t successAction(response);\r\n\t\t\t        },\r\n                " +
"    error: function (xhr, status, msg) {\r\n                        window.loading.hide();\r" +
"\n                        window.info.show(msg, false);\r\n                    }\r\n\t\t\t    });\t" +
"\t\r\n\t\t\t}\r\n\t\t\t\r\n            self.removeItem = function () {  \r\n            \tvar item = " +
"this;\r\n\t\t\t\tif (confirm(\'Opravdu chcete odebrat tuto variantu?\')) {  \r\n\t\t\t\t\tself.aja" +
"x(\'/EvvoLioModule/Shop/RemoveVariant\', { repositoryName: \'");

                           Write(Request["repositoryName"]);

WriteLiteral("\'  ,siteName: \'");

                                                                Write(Kooboo.CMS.Sites.Models.Site.Current.FullName);

WriteLiteral("\', VariantUUID : this.VariantUUID() }, function() {\r\n\t\t\t\t\t\tself.data.remove(" +
"item); \r\n\t\t\t\t\t});\r\n                }\r\n            };\r\n            \r\n            sel" +
"f.cloneItem = function () {  \r\n            \tvar item = this;\r\n\t\t\t\tif (confirm(\'Opravdu c" +
"hcete vytvořit kopii této varianty?\')) {  \r\n\t\t\t\t\tself.ajax(\'/EvvoLioModule/Shop/Cl" +
"oneVariant\', { repositoryName: \'");

                            Write(Request["repositoryName"]);

WriteLiteral("\'  ,siteName: \'");

                                                                   Write(Kooboo.CMS.Sites.Models.Site.Current.FullName);

WriteLiteral("\', VariantUUID : this.VariantUUID(), ProductUUID : item.ProductUUID() }, function(" +
"result) {\r\n\t\t\t\t\t\tself.data = ko.mapping.fromJS(result.Model, self.data);\r\n\t\t\t\t\t" +
"});\r\n                }\r\n            };\r\n            \r\n        }\r\n        var $templa" +
"te = $(\'#productVariantEditor\');\r\n        var model = new AppViewModel()\r\n        debug" +
"Model = model;\r\n        $template.data(\"KO_ViewModel\", model);\r\n        ko.applyBindin" +
"gs(model, $template[0]);\r\n    \r\n    });\r\n    \r\n    \r\n</script>    \r\n\r\n");




}
        }
    }
}
#pragma warning restore 1591
