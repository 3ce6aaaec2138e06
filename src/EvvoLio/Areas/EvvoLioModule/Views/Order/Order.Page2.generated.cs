/*
 * Renders step 2 of the checkout as one form around a page that is mostly Knockout markup:
 * delivery and payment choices, basket rows and all price figures are filled in the browser from a
 * client-side model, not from OrderModel. The server supplies two hidden fields (RedirectUrl and
 * Order.DeliveryPlace) and one hidden panel per delivery service from the service manager. Each
 * panel is produced either by the service itself or by its own partial view. After the form, the
 * _OrderScripts partial and a start-up script calling orderInitModel are written, so the bindings
 * above depend on script that loads after the markup.
 */
#pragma warning disable 1591

namespace EvvoLio.Areas.EvvoLioModule.Views.Order
{
    #line 1 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    using System;
    
    #line default
    #line hidden
    #line 2 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    
    #line default
    #line hidden
    #line 3 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    
    #line default
    #line hidden
    #line 4 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    
    #line default
    #line hidden
    #line 5 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    
    #line default
    #line hidden
    #line 6 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    using System.Linq.Expressions;
    
    #line default
    #line hidden
    #line 7 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    #line 8 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    #line 9 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    #line 10 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    #line 11 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    #line 12 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    #line 13 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    using EvvoLio;
    
    #line default
    #line hidden
    #line 14 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    
    #line default
    #line hidden
    #line 15 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    using EvvoLio.Controllers;
    
    #line default
    #line hidden
    #line 16 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    
    #line default
    #line hidden
    #line 17 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    
    #line default
    #line hidden
    #line 18 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    
    #line default
    #line hidden
    #line 19 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    using EvvoLio.Models;
    
    #line default
    #line hidden
    #line 20 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    using EvvoLio.Services;
    
    #line default
    #line hidden
    
    /// <summary>
    /// View typed on OrderModel; the PageVirtualPath attribute binds it to the Order.Page2.cshtml
    /// path, so MVC resolves that view name to this class.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/EvvoLioModule/Views/Order/Order.Page2.cshtml")]
    public class Order_Page2_view : System.Web.Mvc.WebViewPage<EvvoLio.Models.OrderModel>
    {
        #line hidden

#line 1 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
  

/// <summary>
/// Returns valIfEmpty when val is null or "", otherwise val unchanged; getEmpty("", "-") gives "-"
/// and getEmpty("A", "-") gives "A".
/// </summary>
string getEmpty(string val, string valIfEmpty)
{	
	if (String.IsNullOrEmpty(val)) return valIfEmpty;
	else return val;
}
        public Order_Page2_view()
        {
        }
        /// <summary>
        /// Writes the page strictly top to bottom, so the order of Write calls is the order of the
        /// HTML; moving a block moves it in the page.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");


            
            #line 5 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
  
	// The service list is fetched once, before any markup, and reused by the loop that builds the
	// per-service panels further down.
	var allServices = ServiceFactory.DeliveryServiceManager.GetAllServices();

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");



WriteLiteral("\r\n\r\n\r\n\r\n\t\r\n\t\r\n\t<div");

WriteLiteral(" id=\"orderBox\"");

WriteLiteral(" class=\"objednavka\"");

WriteLiteral(">\r\n\t\r\n   \r\n");

            
            #line 21 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
     // Everything up to the matching closing brace sits inside the form; the closing form tag is
     // written when the using block disposes the form, right after the buttons box.
     using ((Html.BeginForm())){ 

            
            #line default
            #line hidden
            
            #line 21 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
 // Keeps RedirectUrl in the form so it is posted back with the rest of the order data.
 Write( Html.HiddenFor(m => m.RedirectUrl) );

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"kosik-nadpis\"");

WriteLiteral("><h1>Objednávka - krok 2/2</h1></div>\r\n");

WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"delivery-payment-box\"");

WriteLiteral(">\r\n\t     <div");

WriteLiteral(" class=\"loading\"");

WriteLiteral("></div>      \r\n            \r\n            \r\n            \r\n            \r\n            <div");

WriteLiteral(" class=\"delivery-box\"");

WriteLiteral(">\r\n\t            <div");

WriteLiteral(" class=\"del-nadpis\"");

WriteLiteral(">Doprava</div>\r\n\t            <div");

WriteLiteral(" class=\"delivery\"");

// Knockout repeats the inner row once per entry in data.Deliveries; inside it, $data is the
// current delivery and $root the page model.
WriteLiteral(" data-bind=\"foreach: data.Deliveries\"");

WriteLiteral(">\r\n\t            \t<div");

WriteLiteral(" class=\"delivery-row\"");

WriteLiteral(">\r\n\t\t            \t<input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"del-check\"");

// Each checkbox gets id "del-" plus the delivery Id, so Id 3 gives "del-3", matching the label's
// for attribute below. It shows as checked only when that Id equals CurrentDeliveryId, and a click
// goes to deliveryChange.
WriteLiteral(" data-bind=\"attr: {id: \'del-\'+$data.Id(), checked: ($data.Id() == $root.data.CurrentDe" +
"liveryId()) }, event: {  click: $root.deliveryChange }\"");

WriteLiteral(" />\r\n\t\t            \t<label");

WriteLiteral(" data-bind=\"attr: { for: \'del-\'+Id() }\"");

WriteLiteral(">\r\n\t\t\t\t\t\t\t       <span");

WriteLiteral(" data-bind=\"text: Title\"");

// The containerless ifnot block drops the description span when Description is exactly the empty
// string.
WriteLiteral("></span><br />\r\n\t\t\t\t\t\t\t       <!-- ko ifnot: Description() === \"\" -->\r\n                   " +
"  <span");

WriteLiteral(" data-bind=\"text: Description\"");

WriteLiteral(" class=\"del-desc\"");

WriteLiteral("></span>\r\n                      \t\t\t\t<!-- /ko -->\r\n\t\t\t            </label>\r\n\t\t\t\t\t" +
"\t<div");

WriteLiteral(" class=\"price\"");

WriteLiteral(" data-bind=\"text: FormatedPrice()\"");

WriteLiteral("></div>\r\n\t\t\t\t\t\t<div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n\t\t\t\t\t</div>\t\t\t            \r\n\t            </div>\r\n\t            <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n\t          </div>\r\n\t          <div");

WriteLiteral(" class=\"payment-box\"");

WriteLiteral(">\r\n\t            <div");

WriteLiteral(" class=\"del-nadpis\"");

WriteLiteral(">Platba</div>\r\n\t            <div");

WriteLiteral(" class=\"payment\"");

WriteLiteral(" data-bind=\"foreach: data.Payments\"");

WriteLiteral(">\r\n\t            \t<div");

WriteLiteral(" class=\"delivery-row\"");

WriteLiteral(">\r\n\t            \t\t<input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"del-check\"");

// Payment ids use the "pay-" prefix so they cannot collide with delivery ids: Id 3 gives "pay-3"
// beside "del-3". Both change and click are routed to paymentChange.
WriteLiteral("  data-bind=\"attr: {id: \'pay-\'+$data.Id(), checked: ($data.Id() == $root.data.Curren" +
"tPaymentId()) }, event: { change: $root.paymentChange, click: $root.paymentChang" +
"e }\"");

WriteLiteral(" />\r\n\t            \t\t<label");

WriteLiteral(" data-bind=\"attr: { for: \'pay-\'+Id() }\"");

WriteLiteral(">\r\n\t\t\t\t\t\t\t<span");

WriteLiteral(" data-bind=\"text: Title\"");

WriteLiteral("></span>\r\n\t\t\t\t\t\t</label>\r\n\t            \t\t\r\n\t            \t\t<div");

WriteLiteral(" class=\"price\"");

WriteLiteral("  data-bind=\"text: FormatedPrice()\"");

WriteLiteral("></div>\r\n\t            \t\t<div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n\t            \t</div>\r\n\t            </div>\r\n\t            \r\n\t            <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n\t          </div>\r\n\t          \r\n\t          <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n          \r\n\t          \r\n");

            
            #line 136 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    	  
              // One panel per delivery service, all rendered on the server up front; the client
              // only decides which are visible.
              foreach (var service in allServices) {

            
            #line default
            #line hidden
WriteLiteral("                <div");

// The class becomes "delivery-service-" followed by service.Key, so a key written as 5 yields
// class "delivery-service-5". The key part is passed as a non-literal value and is encoded on
// output.
WriteAttribute("class", Tuple.Create(" class=\"", 2607), Tuple.Create("\"", 2644)
, Tuple.Create(Tuple.Create("", 2615), Tuple.Create("delivery-service-", 2615), true)
            
            #line 138 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
, Tuple.Create(Tuple.Create("", 2632), Tuple.Create<System.Object, System.Int32>(service.Key
            
            #line default
            #line hidden
, 2632), false)
);

// The panel's visibility comes from isDelivery, which gets the service's DeliveryIds as JSON plus
// the panel element. A list holding 1 and 4 would appear as a JSON array such as [1,4]. The inline
// display:none keeps every panel hidden until Knockout evaluates the binding.
WriteLiteral(" data-bind=\"visible: $root.isDelivery(");

            
            #line 138 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
                                                                                    // Write HTML-encodes the JSON string, so quote
                                                                                    // characters inside it cannot end the data-bind
                                                                                    // attribute early; the browser decodes them before
                                                                                    // Knockout reads the value.
                                                                                    Write(Kooboo.Web.Script.Serialization.JsonHelper.ToJSON(service.DeliveryIds));

            
            #line default
            #line hidden
WriteLiteral(", $element)\"");

WriteLiteral(" style=\"display: none\"");

WriteLiteral(">\r\n");

                
            
            #line 140 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
      
               // A service without a partial view name renders its own markup through
               // RenderService, using this page's ViewContext.
               if(string.IsNullOrEmpty(service.PartialView)){

            
            #line default
            #line hidden
WriteLiteral("\t                   ");

WriteLiteral("\r\n");

WriteLiteral("\t                   ");

            
            #line 142 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
              Write( service.RenderService(this.ViewContext) );

            
            #line default
            #line hidden
WriteLiteral("\r\n\t                   ");

WriteLiteral("\r\n");

            
            #line 143 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
                }
               else{
               	// Must be set before Html.Partial so the partial can read the current service from
               	// ViewBag. Each iteration overwrites it, so after the loop it holds the last
               	// service that had a partial view.
               	ViewBag.DeliveryService = service;

            
            #line default
            #line hidden
            
            #line 146 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
          // The partial is looked up by the name the service supplies.
          Write( Html.Partial(service.PartialView ));

            
            #line default
            #line hidden
            
            #line 147 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
             }

            
            #line default
            #line hidden
WriteLiteral("\t            </div>\r\n");

            
            #line 149 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
                    }
          

            
            #line default
            #line hidden
WriteLiteral("              \r\n\t          \t\r\n");

WriteLiteral("           \t  ");

            
            #line 152 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
    // Posts the order's delivery place with the form; the page writes no visible input for it.
    Write( Html.HiddenFor(m => Model.Order.DeliveryPlace) );

            
            #line default
            #line hidden
WriteLiteral("\r\n \t\t\t            \r\n\t           \r\n\t          <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n\t          <div");

WriteLiteral(" class=\"del-price\"");

WriteLiteral(">Celková cena dopravy a platby:</div><div");

WriteLiteral(" class=\"del-price-val\"");

WriteLiteral("><span");

// Combined delivery and payment price, read from a function on the client model rather than from
// OrderModel.
WriteLiteral(" data-bind=\"text: data.FormatedDeliveryPrice()\"");

WriteLiteral("></span></div>\r\n\t          <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n\t        </div>\r\n");

WriteLiteral("     <div");

WriteLiteral(" class=\"basket-box\"");

WriteLiteral(">\r\n          <div");

WriteLiteral(" class=\"del-nadpis\"");

// Containerless foreach: one basket-row div per item in data.Basket.Items, with no extra wrapper
// element.
WriteLiteral(">Nákupní košík</div>\r\n          <!-- ko foreach: data.Basket.Items -->\r\n\t          <div");

WriteLiteral(" class=\"basket-row\"");

WriteLiteral(">\r\n\t          \t<div");

WriteLiteral(" class=\"simple-basket-name\"");

WriteLiteral(">\r\n\t          \t\t<a");

WriteLiteral(" href=\"#\"");

// The static href="#" stands only until the binding replaces it with the item's ProductUrl.
WriteLiteral(" data-bind=\"text: Title,attr: {href: ProductUrl }\"");

WriteLiteral("></a>\r\n\t          \t</div>\r\n\t          \t<div");

WriteLiteral(" class=\"simple-basket-count\"");

WriteLiteral("><span");

WriteLiteral(" data-bind=\"text: Count\"");

WriteLiteral("></span> ks</div>\r\n\t          \t<div");

WriteLiteral(" class=\"simple-basket-price\"");

WriteLiteral("><span");

WriteLiteral(" data-bind=\"text: FormatedPriceWithVat\"");

WriteLiteral("></span></div>\r\n\t          \t<div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n\t          </div>\r\n          <!-- /ko -->\r\n          \r\n          <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n          <div");

WriteLiteral(" class=\"del-price\"");

WriteLiteral(">Celková cena košíku:</div><div");

WriteLiteral(" class=\"del-price-val\"");

WriteLiteral("><span");

WriteLiteral(" class=\"cena-souhrnu\"");

WriteLiteral(" data-bind=\"text: data.Basket.FormatedPriceWithVat\"");

WriteLiteral("></span></div>\r\n          <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n      </div>\r\n");

WriteLiteral("      <div");

WriteLiteral(" class=\"total-price-box\"");

WriteLiteral(">\r\n          Celková cena Vaší objednávky je: <span");

// Grand total shown to the customer, taken from the client model's FormatedTotalPrice.
WriteLiteral(" data-bind=\"text: data.FormatedTotalPrice()\"");

WriteLiteral("></span> s DPH  \r\n      </div>\r\n");

WriteLiteral("      <div");

WriteLiteral(" class=\"privacy-box\"");

WriteLiteral(">\r\n          <div");

WriteLiteral(" class=\"privacy-row\"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" id=\"terms\"");

WriteLiteral(" name=\"obchodniPodminky\"");

// The required attribute is checked by the browser on native form submission; both buttons below
// are type button and act only through their Knockout click bindings.
WriteLiteral(" required/><label");

WriteLiteral(" for=\"terms\"");

WriteLiteral(">Souhlasím s <a");

WriteLiteral(" href=\"/obchodni-podminky\"");

WriteLiteral(" target=\"obchodni-podminky\"");

WriteLiteral(">obchodními podmínkami</a> a se <a");

WriteLiteral(" href=\"/gdpr\"");

WriteLiteral(" target=\"pop\"");

WriteLiteral(">zpracováním osobních údajů</a>.</label><div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n          </div>\r\n          ");

WriteLiteral("\r\n          <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n       </div>\r\n");

WriteLiteral("       <div");

WriteLiteral(" class=\"buttons-box\"");

WriteLiteral(">\r\n         <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn-back\"");

// The back button calls saveOrder with the step-1 URL and true; the button's type keeps it from
// submitting the form itself.
WriteLiteral(" data-bind=\"click: $root.saveOrder(\'/objednavka?page=1\',true)\"");

WriteLiteral(">Zpět</button>\t\t\r\n         ");

WriteLiteral("\r\n         <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn-go\"");

// Finishing the order goes through the client model's postOrder, not through a native submit of
// the surrounding form.
WriteLiteral(" data-bind=\"click: $root.postOrder()\"");

WriteLiteral(">Dokončit objednávku</button>   \r\n         <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n        </div> \r\n");

            
            #line 211 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
     } 

            
            #line default
            #line hidden
WriteLiteral("\t</div>\r\n\r\n\r\n\r\n");

            
            #line 216 "..\..\Areas\EvvoLioModule\Views\Order\Order.Page2.cshtml"
// Rendered after the form closes, and before the inline script below, so the scripts it brings
// precede the start-up call.
Write(Html.Partial("_OrderScripts"));

            
            #line default
            #line hidden
// The only start-up call written here is orderInitModel. It is deferred through app.load under the
// name "order-scripts" and runs inside that callback, never directly at page load.
WriteLiteral("\r\n\t\r\n<script>\r\n\r\n\tapp.load( \'order-scripts\', function () {\r\n\t\r\n\t\torderInitModel" +
"();\r\n \r\n     } ); \r\n\r\n</script>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
