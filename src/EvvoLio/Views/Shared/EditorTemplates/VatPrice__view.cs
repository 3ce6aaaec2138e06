namespace EvvoLio.Views.Shared.EditorTemplates
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;

    #line 2 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
    
    #line default
    #line hidden
    using System;
    
    #line 3 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    
    #line 4 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
    using Models.Contents;
    
    #line default
    #line hidden
    using EvvoLio.Cms.Config;
    using Kooboo.CMS.Sites.Models;
    
    #line 5 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
    using Services;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
    using static Elvavex.Helpers.ElvavexViewHelper;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
    using static Kooboo.CMS.Common.Runtime.EngineContext;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/VatPrice.cshtml")]
    public class VatPrice__view : System.Web.Mvc.WebViewPage<EvvoLio.Models.Contents.IVatPrice>
    {
        public VatPrice__view()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n");

            
            #line 2 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
  
    
    Layout = "";
    string templateFieldName = ViewData["name"] == null ? ViewData.ModelMetadata.PropertyName : ViewData["name"].ToString();

    var vatRateSelectItems = ServiceFactory.ShopService.GetSiteService(Site.Current.FullName).GetVatRatesSelectItems();
    SiteShopService siteService = ServiceFactory.ShopService.GetSiteService(Site.Current.FullName);
    string postUrl = "CountPriceWithoutVat";

            
            #line default
            #line hidden


WriteLiteral("\r\n\r\n\r\n\r\n<td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">\r\n\r\n\r\n\r\n<table");

WriteAttribute("id", Tuple.Create(" id=\"", 692), Tuple.Create("\"", 752)
, Tuple.Create(Tuple.Create("", 697), Tuple.Create<System.Object, System.Int32>(Html.Raw(ViewData.TemplateInfo.HtmlFieldPrefix)
, 697), false)
, Tuple.Create(Tuple.Create("", 745), Tuple.Create("_editor", 745), true)
);

WriteLiteral(">\r\n\r\n    \r\n\r\n\t<tr");

WriteLiteral(" class=\"vat-rate\"");

WriteLiteral(">\r\n\t\t<th><label");

WriteAttribute("for", Tuple.Create(" for=\"", 802), Tuple.Create("\"", 862)
, Tuple.Create(Tuple.Create("", 808), Tuple.Create<System.Object, System.Int32>(Html.Raw(ViewData.TemplateInfo.HtmlFieldPrefix)
, 808), false)
, Tuple.Create(Tuple.Create("", 856), Tuple.Create("_Title", 856), true)
);

WriteLiteral(">");

            
            #line 15 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
                       Write(Html.GetEditorLabel("VatPrice", "VatRate"));

            
            #line default
            #line hidden

WriteLiteral("</label></th>\t\r\n\t\t<td>\r\n");

WriteLiteral("\t\t\t");

            
            #line 18 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
       Write(Html.DropDownListFor(m => m.VatRate, vatRateSelectItems, new { @class = "long" }));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("\t\t\t");

            
            #line 19 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
       Write(Html.ValidationMessageFor(m => m.VatRate));

            
            #line default
            #line hidden

WriteLiteral("\r\n\t\t</td>\r\n\t</tr>\r\n    \r\n");

            
            #line 22 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
     switch (siteService.PriceType)
    {
        case PriceType.PriceWithVat:

            
            #line default
            #line hidden

WriteLiteral("        \t<tr");

WriteLiteral(" class=\"vat-price-without-vat\"");

WriteLiteral(">\r\n        \t\t<th><label");

WriteAttribute("for", Tuple.Create(" for=\"", 1255), Tuple.Create("\"", 1325)
, Tuple.Create(Tuple.Create("", 1261), Tuple.Create<System.Object, System.Int32>(Html.Raw(ViewData.TemplateInfo.HtmlFieldPrefix)
, 1261), false)
, Tuple.Create(Tuple.Create("", 1309), Tuple.Create("_PriceWithoutTax", 1309), true)
);

WriteLiteral(">");

            
            #line 27 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
                           Write(Html.GetEditorLabel("VatPrice", "PriceWithoutTax"));

            
            #line default
            #line hidden

WriteLiteral("</label></th>\t\r\n        \t\t<td>\r\n");

WriteLiteral("        \t\t\t");

            
            #line 29 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
           Write(Html.HiddenFor(m => m.PriceWithoutVat, new { @class = "long" }));

            
            #line default
            #line hidden

WriteLiteral("\r\n        \t\t\t<span");

WriteLiteral(" class=\"price-without-vat\"");

WriteLiteral(">");

            
            #line 30 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
                                              Write(Model.PriceWithoutVat.ToString("N2"));

            
            #line default
            #line hidden

WriteLiteral("</span>\r\n        \t\t</td>\r\n        \t</tr>\r\n");

WriteLiteral("        \t<tr");

WriteLiteral(" class=\"vat-price-with-vat\"");

WriteLiteral(">\r\n        \t\t<th><label");

WriteAttribute("for", Tuple.Create(" for=\"", 1681), Tuple.Create("\"", 1748)
, Tuple.Create(Tuple.Create("", 1687), Tuple.Create<System.Object, System.Int32>(Html.Raw(ViewData.TemplateInfo.HtmlFieldPrefix)
, 1687), false)
, Tuple.Create(Tuple.Create("", 1735), Tuple.Create("_PriceWithVat", 1735), true)
);

WriteLiteral(">");

            
            #line 37 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
                       Write(Html.GetEditorLabel("VatPrice", "PriceWithVat"));

            
            #line default
            #line hidden

WriteLiteral("</label></th>\t\r\n        \t\t<td>\r\n");

WriteLiteral("        \t\t\t");

            
            #line 39 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
           Write(Html.TextBoxFor(m => m.PriceWithVat, new { @class = "long" }));

            
            #line default
            #line hidden

WriteLiteral("\r\n        \t\t</td>\r\n        \t</tr>\r\n");

            
            #line 42 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
            break;
        case PriceType.PriceWithoutVat:
            postUrl = "CountPriceWithVat";

            
            #line default
            #line hidden

WriteLiteral("            <tr");

WriteLiteral(" class=\"vat-price-without-vat\"");

WriteLiteral(">\r\n                <th><label");

WriteAttribute("for", Tuple.Create(" for=\"", 2156), Tuple.Create("\"", 2226)
, Tuple.Create(Tuple.Create("", 2162), Tuple.Create<System.Object, System.Int32>(Html.Raw(ViewData.TemplateInfo.HtmlFieldPrefix)
, 2162), false)
, Tuple.Create(Tuple.Create("", 2210), Tuple.Create("_PriceWithoutTax", 2210), true)
);

WriteLiteral(">");

            
            #line 44 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
                                 Write(Html.GetEditorLabel("VatPrice", "PriceWithoutTax"));

            
            #line default
            #line hidden

WriteLiteral("</label></th>    \r\n                <td>\r\n");

WriteLiteral("                    ");

            
            #line 46 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
               Write(Html.TextBoxFor(m => m.PriceWithoutVat, new { @class = "long" }));

            
            #line default
            #line hidden

WriteLiteral("\r\n                </td>\r\n            </tr>\r\n");

WriteLiteral("            <tr");

WriteLiteral(" class=\"vat-price-with-vat\"");

WriteLiteral(">\r\n                <th><label");

WriteAttribute("for", Tuple.Create(" for=\"", 2533), Tuple.Create("\"", 2600)
, Tuple.Create(Tuple.Create("", 2539), Tuple.Create<System.Object, System.Int32>(Html.Raw(ViewData.TemplateInfo.HtmlFieldPrefix)
, 2539), false)
, Tuple.Create(Tuple.Create("", 2587), Tuple.Create("_PriceWithVat", 2587), true)
);

WriteLiteral(">");

            
            #line 51 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
                                  Write(Html.GetEditorLabel("VatPrice", "PriceWithVat"));

            
            #line default
            #line hidden

WriteLiteral("</label></th>    \r\n                <td>\r\n");

WriteLiteral("                    ");

            
            #line 53 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
               Write(Html.HiddenFor(m => m.PriceWithVat, new { @class = "long" }));

            
            #line default
            #line hidden

WriteLiteral("\r\n                    <span");

WriteLiteral(" class=\"price-with-vat\"");

WriteLiteral(">");

            
            #line 54 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
                                              Write(Model.PriceWithVat.ToString("N2"));

            
            #line default
            #line hidden

WriteLiteral("</span>\r\n                </td>\r\n            </tr>\r\n");

            
            #line 57 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
            break;
    }

            
            #line default
            #line hidden

WriteLiteral("\r\n\t\r\n</table>\r\n</td>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\nvar fieldPrefix = \'");

            
            #line 66 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
             Write(Html.Raw(ViewData.TemplateInfo.HtmlFieldPrefix));

            
            #line default
            #line hidden

WriteLiteral(@"';
$(function() {

	

	function updatePrice() {
		var postData = {
			vatRate: $('#'+fieldPrefix+'_VatRate').val(),
			priceWithTax: $('#'+fieldPrefix+'_PriceWithVat').val(),
			priceWithoutVat: $('#'+fieldPrefix+'_PriceWithoutVat').val(), 
      		textPrecission: 2
		};
		$('.loading').show();
		jQuery.ajax({
	        url: '/EvvoLioModule/Shop/");

            
            #line 79 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
             Write(postUrl);

            
            #line default
            #line hidden

WriteLiteral(@"/',
	        data: postData,
	        type: 'post',
	        success: function (resultData) {
	            $('.loading').hide();
	            $('#'+fieldPrefix+'_PriceWithoutVat').val(resultData.Model.priceWithoutTaxText);
	            $('#");

            
            #line 84 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
              Write(Html.Raw(ViewData.TemplateInfo.HtmlFieldPrefix));

            
            #line default
            #line hidden

WriteLiteral("_editor .price-without-vat\').html(resultData.Model.priceWithoutTaxText);\r\n\t            $(\'#");

            
            #line 85 "..\..\Views\Shared\EditorTemplates\VatPrice.cshtml"
              Write(Html.Raw(ViewData.TemplateInfo.HtmlFieldPrefix));

            
            #line default
            #line hidden

WriteLiteral("_editor .price-with-vat\').html(resultData.Model.priceWithTaxText);\r\n\t            $(\'#" +
"\'+fieldPrefix+\'_PriceWithVat\').val(resultData.Model.priceWithTaxText);\r\n\t        " +
"},\r\n\t        error: function() {\r\n\t        \t$(\'.loading\').hide();\r\n\t        }\r\n" +
"\t    });\r\n\t}\r\n\t\r\n\t$(\'#\'+fieldPrefix+\'_VatRate\').change(function() {\t\r\n\t\tupdatePr" +
"ice();\r\n\t});\r\n\t$(\'#\'+fieldPrefix+\'_PriceWithoutVat\').change(function() {\t\r\n\t\tupdate" +
"Price();\r\n\t});\r\n\t$(\'#\'+fieldPrefix+\'_PriceWithVat\').change(function() {\t\r\n\t\tupdateP" +
"rice();\r\n\t});\r\n\t\r\n\t\r\n});\r\n\r\n</script> \r\n\r\n\r\n");

        }
    }
}
