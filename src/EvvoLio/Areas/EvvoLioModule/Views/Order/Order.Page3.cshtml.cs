#pragma warning disable 1591

namespace EvvoLio.Areas.EvvoLioModule.Views.Order
{
    #line hidden

    using Elvavex.Helpers;

    using System;

    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    using EvvoLio;
    using EvvoLio.Models;
    using EvvoLio.Controllers;
    using Kooboo.CMS.Membership;
    using Kooboo.CMS.Membership.Models;

    using Kooboo.CMS.Sites.View;
    using Kooboo.CMS.Content.Models;
    using Kooboo.CMS.Sites.Extension;
    using Kooboo.CMS.Content.Query;
    using Kooboo.CMS.Sites.Models;
    using Kooboo.Extensions;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/EvvoLioModule/Views/Order/Order.Page3.cshtml")]
    public class Order_Page3_view : System.Web.Mvc.WebViewPage<OrderModel>
    {
        
        public Order_Page3_view()
        {
        }
        
        private string getEmpty(string val, string valIfEmpty)
        {
            if (string.IsNullOrEmpty(val)) { return valIfEmpty; }
            return val;
        }
        
        public override void Execute()
        {
            
WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n<div");

WriteLiteral(" id=\"orderBox\"");

WriteLiteral("  class=\"order\"");

WriteLiteral(">\r\n\r\n");

            
            #line 15 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
     using (Html.BeginForm())
    {

            
            #line default
            #line hidden
            
            #line 11 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
Write(Html.Partial(ElvavexViewHelper.GetViewPath(Html, "Order.Progress"), Model.CurrentPage));

            
            #line default
            #line hidden
            
            #line 17 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
Write(Html.HiddenFor(m => m.RedirectUrl));

            
            #line default
            #line hidden
WriteLiteral("\t<!-- ko if: data.HasErrors() -->\r\n");

WriteLiteral("\t<div");

WriteLiteral(" class=\"server-error\"");

WriteLiteral(" data-bind=\"text: data.ErrorText\"");

WriteLiteral("></div>\r\n");

WriteLiteral("\t<!-- /ko -->\r\n");

WriteLiteral("  \t<div");

WriteLiteral(" class=\"loading\"");

WriteLiteral("><img");

WriteAttribute("src", Tuple.Create(" src=\"", 578), Tuple.Create("\"", 638)
, Tuple.Create(Tuple.Create("", 584), Tuple.Create<System.Object, System.Int32>(this.Url.FrontUrl().ThemeFileUrl("images/ajax-loader.gif")
, 584), false)
);

WriteLiteral(" alt=\"loading\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" /></div>\t\r\n");

WriteLiteral("\t<div");

WriteLiteral(" class=\"souhrn-objednavky\"");

WriteLiteral(">\r\n\t\r\n\t\t<div");

WriteLiteral(" class=\"nadpis\"");

WriteLiteral(">Souhrn objednávky</div>\r\n\t\t\r\n    <table>\r\n    <tr>\r\n\t\t<td");

WriteLiteral(" class=\"box\"");

WriteLiteral(">\r\n\t\t\t<strong>Fakturační údaje</strong>\r\n\t\t\t<br />\r\n");

WriteLiteral("\t\t\t");

            
            #line 65 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
            Write(string.IsNullOrEmpty(Model.Order.Company) ? Model.Address.Name : Model.Order.Company);

            
            #line default
            #line hidden
WriteLiteral(" \r\n\t\t\t\r\n\t\t\t<br />\r\n");

WriteLiteral("\t\t\t");

            
            #line 71 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
            Write(Model.Address.Street);

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 71 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
                         Write(Model.Address.HouseNumber);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t<br />\r\n");

WriteLiteral("\t\t\t");

            
            #line 75 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
            Write(Model.Address.PostCode);

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 75 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
                         Write(Model.Address.City);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t<br />\r\n");

WriteLiteral("\t\t\t");

            
            #line 79 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
            Write(Model.Address.Country);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\r\n");

            
            #line 82 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
             if (!string.IsNullOrEmpty(Model.Order.IC))
            {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t<br />\r\n");

WriteLiteral("\t\t\t\t<span>IČ: ");

            
            #line 84 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
                             Write(Model.Order.IC);

            
            #line default
            #line hidden
WriteLiteral("</span> \r\n");

            
            #line 85 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
			}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 87 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
             if (!string.IsNullOrEmpty(Model.Order.DIC))
            {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t<br />\r\n");

WriteLiteral("\t\t\t\t<span>DIČ: ");

            
            #line 89 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
                             Write(Model.Order.DIC);

            
            #line default
            #line hidden
WriteLiteral("</span> \r\n");

            
            #line 90 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
			}

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\r\n\t\t</td>\t\r\n\r\n\t\t<td");

WriteLiteral(" class=\"box\"");

WriteLiteral(">\r\n\t\t\t<strong>Dodací adresa</strong>\r\n\t\t\t<br />\r\n");

WriteLiteral("\t\t\t");

            
            #line 99 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
            Write(getEmpty(Model.DeliveryAddress.Name, Model.Address.Name));

            
            #line default
            #line hidden
WriteLiteral(" \r\n\t\t\t<br />\r\n");

WriteLiteral("\t\t\t");

            
            #line 103 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
            Write(getEmpty(Model.DeliveryAddress.Street, Model.Address.Street));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 103 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
                                                               Write(getEmpty(Model.DeliveryAddress.HouseNumber, Model.Address.HouseNumber));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t<br />\r\n");

WriteLiteral("\t\t\t");

            
            #line 107 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
            Write(getEmpty(Model.DeliveryAddress.PostCode, Model.Address.PostCode));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 107 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
                                                                      Write(getEmpty(Model.DeliveryAddress.City, Model.Address.City));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 108 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
             if (!string.IsNullOrEmpty(Model.DeliveryAddress.Phone))
            {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t<br />\r\n");

WriteLiteral("\t\t\t\t<span>Tel.: ");

            
            #line 110 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
                             Write(Model.DeliveryAddress.Phone);

            
            #line default
            #line hidden
WriteLiteral("</span> \r\n");

            
            #line 111 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
			}

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\r\n\t\t\t<br />\r\n");

WriteLiteral("\t\t\t");

            
            #line 115 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
            Write(Model.DeliveryAddress.Country);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\r\n\t\t</td>\t\r\n\r\n\t\t<td");

WriteLiteral(" class=\"box last\"");

WriteLiteral(">\r\n\t\t\t<strong>E-mail</strong>\r\n\t\t\t<br />\r\n");

WriteLiteral("\t\t\t");

            
            #line 124 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
            Write(Model.Order.Email);

            
            #line default
            #line hidden
WriteLiteral(" \r\n\t\t\t<br />\r\n\t\t\t<strong>Telefon</strong>\r\n\t\t\t<br />\r\n");

WriteLiteral("\t\t\t");

            
            #line 126 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
            Write(Model.Address.Phone);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\r\n\t\t</td>   \r\n    </tr>\r\n    </table>\r\n\t\t <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n\r\n     <div");

WriteLiteral(" class=\"zbozi-nadpis\"");

WriteLiteral("><span>Zboží</span></div>\r\n\t\t<div");

WriteLiteral(" class=\"zbozi kosik-polozky\"");

WriteLiteral(">\r\n\t\t\t\r\n\t\t\t<!-- ko foreach: data.Basket.Items -->\r\n\t\t\t<div");

WriteLiteral(" class=\"basketItem\"");

WriteLiteral(">\r\n\t\t\t\t<div");

WriteLiteral(" class=\"kosik-obrazek\"");

WriteLiteral(">\r\n\t\t\t      <a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" data-bind=\"attr: {href: ProductUrl }\"");

WriteLiteral(">\r\n\t\t\t      \t<img");

WriteLiteral(" src=\"\"");

WriteLiteral(" data-bind=\"attr: {src: ProductImage, alt: Title, title: Title }\"");

WriteLiteral(" alt=\"\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" />\r\n\t\t\t      </a>\r\n\t\t\t    </div>\r\n\t\t\t\t<div");

WriteLiteral(" class=\"kosik-nazev\"");

WriteLiteral(">\r\n\t\t\t      <a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" data-bind=\"text: Title, attr: {href: ProductUrl }\"");

WriteLiteral("></a>\r\n\t\t\t      <br />\r\n\t\t\t\t  <span");

WriteLiteral(" class=\"kosik-kod\"");

WriteLiteral(" data-bind=\"text: 'Kód produktu: '+ProductValues.Code()\"");

WriteLiteral("></span>\t\t\t      \r\n\t\t\t    \t\r\n\t\t\t    </div>\r\n\t\t\t    \r\n\t\t\t\t<div");

WriteLiteral(" class=\"kosik-pocet\"");

WriteLiteral(">\r\n\t\t\t      <span");

WriteLiteral("  data-bind=\"text: Count\"");

WriteLiteral("></span>\r\n\t\t\t  </div>\r\n        \t  \t<div");

WriteLiteral(" class=\"kosik-cenapolozky\"");

WriteLiteral("><span");

WriteLiteral(" data-bind=\"text: $.number(ItemPriceWithVat(),0)\"");

WriteLiteral("></span> Kč</div>\r\n\t\t\t\t<div");

WriteLiteral(" class=\"kosik-total\"");

WriteLiteral("><span");

WriteLiteral(" data-bind=\"text: $.number(PriceWithVat(),0)\"");

WriteLiteral("></span> Kč</div>\r\n\r\n\t\t\t\t<div");

WriteLiteral(" class=\"cleaner\"");

WriteLiteral("></div>\t\t\t\t\r\n\t\t\t</div>\r\n\t\t\t<!-- /ko -->\r\n\t\t\r\n\t\t\t<div");

WriteLiteral(" class=\"basketItem\"");

WriteLiteral(">\r\n\t\t\t\t<div");

WriteLiteral(" class=\"kosik-obrazek\"");

WriteLiteral(">\r\n\t\t\t      <span></span>\r\n\t\t\t    </div>\r\n\t\t\t\t<div");

WriteLiteral(" class=\"kosik-nazev doprava\"");

WriteLiteral(">\r\n\t\t\t      <span");

WriteLiteral(" href=\"#\"");

WriteLiteral(" data-bind=\"text: data.CurrentDelivery.Title() +\', \' + data.CurrentPayment.Title()\"");

WriteLiteral("></span>\r\n\t\t\t    </div>\r\n\t\t\t    \r\n\t\t\t\t<div");

WriteLiteral(" class=\"kosik-pocet\"");

WriteLiteral(">\r\n\t\t\t      <span>1</span>\r\n\t\t\t  </div>\r\n        \t  \t<div");

WriteLiteral(" class=\"kosik-cenapolozky\"");

WriteLiteral("><span");

WriteLiteral(" data-bind=\"text: data.DeliveryPrice()\"");

WriteLiteral("></span> Kč</div>\r\n\t\t\t\t<div");

WriteLiteral(" class=\"kosik-total\"");

WriteLiteral("><span");

WriteLiteral(" data-bind=\"text: data.DeliveryPrice()\"");

WriteLiteral("></span> Kč</div>\r\n\r\n\t\t\t\t<div");

WriteLiteral(" class=\"cleaner\"");

WriteLiteral("></div>\t\t\t\t\r\n\t\t\t</div>\t\r\n\t\t</div>\r\n\t\t\r\n\t\t<div");

WriteLiteral(" class=\"souhrn\"");

WriteLiteral(">\r\n\t\t\t\r\n      \r\n      <div><div");

WriteLiteral(" class=\"popis-souhrnu\"");

WriteLiteral(">Cena zboží bez DPH:</div> <span");

WriteLiteral(" class=\"cena-souhrnu\"");

WriteLiteral(">");

            
            #line 294 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
                                                                                      Write((Model.Order.Price ?? 0).ToString("N0"));

            
            #line default
            #line hidden
WriteLiteral(" Kč </span></div>\r\n     ");

WriteLiteral("\r\n\t\t\t\r\n\t\t\t\r\n\t\t\t<div><strong");

WriteLiteral(" style=\"color:green;\"");

WriteLiteral("><div");

WriteLiteral(" class=\"popis-souhrnu\"");

WriteLiteral(">K úhradě:</div> <span");

WriteLiteral(" class=\"cena-souhrnu\"");

WriteLiteral(">");

            
            #line 305 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
                                                                                      Write(Model.TotalPrice.ToString("N0"));

            
            #line default
            #line hidden
WriteLiteral(" Kč</span></strong></div>\r\n\t\t\r\n\t\t\r\n\t\t\t\r\n\t\t</div>\r\n\t\r\n  \r\n    <div");

WriteLiteral(" class=\"souhlas\"");

WriteLiteral(">Stisknutím tlačítka \"Dokončit objednávku\" souhlasíte s <a");

WriteLiteral(" target=\"popup\"");

WriteLiteral(" href=\"/obchodni-podminky-s\"");

WriteLiteral(">obchodními podmínkami</a> a se <a");

WriteLiteral(" target=\"popup\"");

WriteLiteral(" href=\"/gdpr\"");

WriteLiteral(">zpracováním osobních údajů</a>.</div>\r\n\t</div>\r\n");

WriteLiteral("\t<div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n");

WriteLiteral("\t<div");

WriteLiteral(" class=\"tlacitka tlacitka-top\"");

WriteLiteral(">\t\r\n    \t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"calc\"");

WriteLiteral(" data-bind=\"click: $root.saveOrder(\'/objednavka?page=2\',true)\"");

WriteLiteral("><span");

WriteLiteral(" class=\"small-arrow-left\"");

WriteLiteral("></span>Zpět</button>\t\t\r\n\t\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"ord\"");

WriteLiteral(" data-bind=\"click: $root.postOrder()\"");

WriteLiteral(">Dokončit objednávku<span");

WriteLiteral(" class=\"small-arrow-righ\"");

WriteLiteral("></span></button>\t\r\n\t</div>\r\n");

            
            #line 366 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n");

            
            #line 370 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page3.cshtml"
Write(Html.Partial("_OrderScripts"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\r\n<script>\r\n\r\n\tapp.load( function () {\r\n\t\r\n\t\torderInitModel();\r\n \r\n     } ); \r\n\r\n</script>\r\n\r\n");

        }
    }
}
