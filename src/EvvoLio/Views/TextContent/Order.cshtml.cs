#pragma warning disable 1591

namespace EvvoLio.Views.TextContent
{
    #line 1 "../../Views/TextContent/Order.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    
    #line 2 "../../Views/TextContent/Order.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "../../Views/TextContent/Order.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    #line 4 "../../Views/TextContent/Order.cshtml"
    using EvvoLio.Models.Contents;
    
    #line default
    #line hidden
    using Kooboo.CMS.Sites.Extension.UI.TopToolbar;
    using Kooboo.CMS.Sites.Models;
    using Kooboo.CMS.Sites.View;
    using Kooboo.CMS.Web;
    using Kooboo.Globalization;
    using Kooboo.Web.Mvc;
    
    #line 7 "../../Views/TextContent/Order.cshtml"
    using EvvoLio.Cms.Config;
    
    #line default
    #line hidden
    
    #line 9 "../../Views/TextContent/Order.cshtml"
    using Elvavex.Services;
    
    #line default
    #line hidden
    
    #line 10 "../../Views/TextContent/Order.cshtml"
    using Elvavex.Helpers;
    
    #line default
    #line hidden
    using Kooboo.CMS.Common.Persistence.Non_Relational;
    
    #line 11 "../../Views/TextContent/Order.cshtml"
    using Kooboo.CMS.Content;
    
    #line default
    #line hidden
    
    #line 13 "../../Views/TextContent/Order.cshtml"
    using EvvoLio.Services;
    
    #line default
    #line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/TextContent/Order.cshtml")]
    public class Order_view : System.Web.Mvc.WebViewPage<EvvoLio.Models.Contents.Order>
    {
        public Order_view()
        {
        }
        public override void Execute()
        {
            
            #line 5 "../../Views/TextContent/Order.cshtml"
   
    Html.FrontHtml().IncludeScript("http://ajax.googleapis.com/ajax/libs/jqueryui/1.8.24/i18n/jquery-ui-i18n.min.js");
    Html.FrontHtml().IncludeScript("https://ajax.googleapis.com/ajax/libs/jqueryui/1.12.1/jquery-ui.min.js");

    Layout = "~/Views/Shared/ElvavexLayout.cshtml";
    bool newOrder = ViewBag.NewOrder ?? false;
    ViewBag.Title = newOrder ? "Nová objednávka" : "Objednávka č. "+Model.Number;
    ViewBag.CanEdit = ViewBag.CanEdit ?? true;

    var shop = new Site(Model.OrderSite).AsActual();
    var shopConfig = Elvavex.Services.ServiceFactory.ConfigManager.Get<ShopConfig>(shop, "eshop", true, true);
    
    var orderState = shopConfig.GetOrderState(Model.OrderState);
    
    var queryDictionary = (ViewContext.RequestContext.AllRouteValues())
        .Merge("return", ViewContext.HttpContext.Request.RawUrl)
        .Merge("ModuleKey", "eshop")
        .Merge("Controller", "OrderAdmin")
        .Merge("Area", "EvvoLioModule")
        .Merge("repositoryName", "base");
    queryDictionary.Remove("TargetToParent");
    queryDictionary.Remove("orderState");
    
    ViewBag.CurrencyFormat = "{0:N0},-";
    if(Model.Currency == "EUR")
    {
    	ViewBag.CurrencyFormat = "{0:N2}";
    }
    
    string invoiceNumber = "";
    if (!string.IsNullOrEmpty(Model.GetValue<string>("InvoiceNumber"))) {
        invoiceNumber = Model.GetValue<string>("InvoiceNumber");
    }
    
      
      
      
    string repositoryName = new Site(Model.OrderSite).AsActual().Repository;
    var moreOrders = ViewBag.MoreOrders as IEnumerable<Order>;
    var invoices = ViewBag.Invoices as IEnumerable<Invoice>;

#line default
#line hidden
WriteLiteral("\r\n\r\n");

DefineSection("Panel", () => {

WriteLiteral("\r\n    <ul");

WriteLiteral(" class=\"panel\"");

WriteLiteral(">\r\n\r\n\r\n");

            
            #line 58 "../../Views/TextContent/Order.cshtml"
     foreach (var group in ToolbarButtons.GetToolbarButtons(this.ViewContext.RequestContext))
        {
            Write(Html.Partial("_ToolbarGroupButtons", group));
        }

            
            #line default
            #line hidden
WriteLiteral("        \r\n        \t<li>\r\n");

            if (ViewBag.CanEdit)
            {

WriteLiteral("\t                <a");

WriteAttribute("href", Tuple.Create(" href=\"", 2111), Tuple.Create("\"", 2287)
            , Tuple.Create(Tuple.Create("", 2118), Tuple.Create<System.Object, System.Int32>(Html.Raw(Url.Action("Edit", ViewContext.RequestContext.AllRouteValues()
        .Merge("ModuleKey", "eshop")
        .Merge("Controller", "OrderAdmin")
        .Merge("Area", "EvvoLioModule")))
, 2118), false)
);

WriteLiteral(" data-ajaxform=\"\"");

WriteLiteral(">\r\n");

WriteLiteral("\t                    ");

Write(Html.IconImage("save"));

WriteLiteral(" ");

Write("Uložit změny".Localize("Editors"));

WriteLiteral("\r\n\t                </a>\r\n");

            }

WriteLiteral("            </li>\r\n\r\n            \r\n\r\n            <li>\r\n                <a");

WriteAttribute("href", Tuple.Create(" href=\"", 2507), Tuple.Create("\"", 2621)
            , Tuple.Create(Tuple.Create("", 2514), Tuple.Create<System.Object, System.Int32>(Html.Raw(Elvavex.Services.ServiceFactory.ReportManager.GetReportUrl(Site.Current, "Order", Model.UUID, ""))
, 2514), false)
);

WriteLiteral(" target=\"print\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

Write(Html.IconImage("preview"));

WriteLiteral(" ");

Write("Tisk objednávky".Localize("Editors"));

WriteLiteral("\r\n                </a>\r\n            </li>\r\n\r\n            \r\n\r\n        ");

WriteLiteral("\r\n            \r\n\r\n            \r\n        \r\n        <li>\r\n                <a ");

Write(Html.BackTarget());

WriteLiteral(" href=\"");

var returnUrl = ViewContext.RequestContext.GetRequestValue("return");
Write(Url.IsLocalUrl(returnUrl) ? returnUrl : "");

WriteLiteral("\">\r\n");

WriteLiteral("                    ");

Write(Html.IconImage("cancel"));

WriteLiteral(" ");

Write("Back".Localize("Editors"));

WriteLiteral("\r\n                </a>\r\n            </li>\r\n    </ul>\r\n");

});

WriteLiteral("\r\n\r\n\r\n<div");

WriteLiteral(" class=\"block common-form elvavex-form edit-order\"");

WriteLiteral(">\r\n    \r\n    <div");

WriteLiteral(" class=\"nadpis-sekce\"");

WriteLiteral(">    \r\n    <span>");

            
            #line 84 "../../Views/TextContent/Order.cshtml"
      Write(ViewBag.Title);

            
            #line default
            #line hidden
WriteLiteral(" <span");

WriteLiteral(" class=\"message-info\"");

WriteLiteral(" style=\"display:none;\"");

WriteLiteral("></span></span>\r\n    </div>\r\n    \r\n    <div");

WriteLiteral(" class=\"detail-objednavky-body\"");

WriteLiteral(">\r\n    \r\n");

            
            #line 89 "../../Views/TextContent/Order.cshtml"
     using (Html.BeginForm())
        {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"tabs\"");

WriteLiteral(">\r\n             ");

WriteLiteral("\r\n\r\n\r\n            <div");

WriteLiteral(" class=\"tab-content active\"");

WriteLiteral(" id=\"order\"");

WriteLiteral(">\r\n                \r\n                \r\n                <table");

WriteLiteral(" class=\"top-info\"");

WriteLiteral(">\r\n                    <tbody>\r\n                        \r\n                        \r\n");

            
            #line 131 "../../Views/TextContent/Order.cshtml"
                    if (!string.IsNullOrEmpty(Model.ParentUUID))
                    {
                        var repo = Model.GetRepository();
                        var relatedOrder = RepositoryHelper.GetObject<Order>(repo, Model.ParentUUID);

            
            #line default
            #line hidden
WriteLiteral("                        <tr");

WriteLiteral(" style=\"color: red;\"");

WriteLiteral(">\r\n\t\t\t\t\t\t              <td><label>Existuje přidružená objednávka:</label></td>\r\n\t\t\t\t\t\t              <td><a");

WriteLiteral(" style=\"color: black;text-decoration: underline;\"");

WriteAttribute("href", Tuple.Create(" href=\"", 6255), Tuple.Create("\"", 6358)
            , Tuple.Create(Tuple.Create("", 6262), Tuple.Create<System.Object, System.Int32>(Html.Raw(Url.Action("Edit", ViewContext.RequestContext.AllRouteValues()
        .Merge("UUID", relatedOrder.UUID)))
, 6262), false)
);

WriteLiteral(">");

            
            #line 135 "../../Views/TextContent/Order.cshtml"
                                          Write(relatedOrder.Number);

            
            #line default
            #line hidden
WriteLiteral(" (");

            
            #line 135 "../../Views/TextContent/Order.cshtml"
                                                                    Write(EvvoLio.Services.ServiceFactory.OrderService.GetOrderState(relatedOrder).Title);

            
            #line default
            #line hidden
WriteLiteral(")</a></td>\r\n\t\t\t\t\t\t            </tr>\r\n");

            
            #line 137 "../../Views/TextContent/Order.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                    \t\r\n                        <tr>\r\n                            <td><label>Stav objednávky</label></td>\r\n                            <td");

WriteLiteral(" id=\"orderStateTitle\"");

WriteLiteral("><span");

WriteLiteral(" class=\"gray\"");

WriteLiteral(">");

            
            #line 142 "../../Views/TextContent/Order.cshtml"
                                                   Write(orderState.Title);

            
            #line default
            #line hidden
WriteLiteral(" </span></td>\r\n                            <td>\r\n");

            
            #line 144 "../../Views/TextContent/Order.cshtml"
                                if (ViewBag.CanEdit)
                                {

            
            #line default
            #line hidden
WriteLiteral("\t                                <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" onclick=\"$(\'.change-order-state\').toggle(); return false;\"");

WriteLiteral(">Změnit stav objednávky</button>\r\n");

            
            #line 147 "../../Views/TextContent/Order.cshtml"
                                }

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t\t\t\r\n\r\n                                <div");

WriteLiteral(" class=\"change-order-state order-box\"");

WriteLiteral(" style=\"display:none\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"change-order-state-box\"");

WriteLiteral(">\r\n                                        <h2>Změnit stav objednávky</h2>\r\n                                        <div");

WriteLiteral(" class=\"select-order-state ord-inp\"");

WriteLiteral(">\r\n                                        <select");

WriteLiteral(" id=\"newOrderState\"");

WriteLiteral(">\r\n");

            
            #line 154 "../../Views/TextContent/Order.cshtml"
                                            foreach(var state in shopConfig.OrderStates)
                                            {

            
            #line default
            #line hidden
WriteLiteral("                                               <option");

WriteAttribute("value", Tuple.Create(" value=\"", 7624), Tuple.Create("\"", 7651)
            , Tuple.Create(Tuple.Create("", 7632), Tuple.Create<System.Object, System.Int32>(state.UUID.ToString()
, 7632), false)
);

WriteLiteral(">");

            
            #line 156 "../../Views/TextContent/Order.cshtml"
                                                                                     Write(state.Title);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 158 "../../Views/TextContent/Order.cshtml"
                                            }

            
            #line default
            #line hidden
WriteLiteral("                                        </select> \r\n                                        </div>\r\n                                        <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n                                        \r\n                                        <div");

WriteLiteral(" class=\"checkbox-send ord-inp\"");

WriteLiteral(">\r\n                                            <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" id=\"sednEmail\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />\r\n                                            <label");

WriteLiteral(" for=\"sednEmail\"");

WriteLiteral(">Zaslat e-maily</label>\r\n                                        </div>\r\n                                        <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n\r\n                                        \r\n                                        <div");

WriteLiteral(" class=\"ord-inp\"");

WriteLiteral(">\r\n                                            <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" onclick=\"updateOrderState(this);\"");

WriteLiteral(">Změnit</button>\r\n                                            <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" onclick=\"$(\'.change-order-state\').hide();\"");

WriteLiteral(">Zrušit</button>\r\n                                        </div>\r\n                                    </div>\r\n                                </div>\r\n                                \r\n      \r\n                                \r\n\r\n                                \r\n                            </td>\r\n                        </tr>\r\n                    \t\r\n                       \t<tr>\r\n\t\t\t\t\t\t              <td><label>Vytvořil:</label></td>\r\n\t\t\t\t\t\t              <td><span");

WriteLiteral(" class=\"gray\"");

WriteLiteral(">");

            
            #line 197 "../../Views/TextContent/Order.cshtml"
                                Write(System.StringHelper.NullOrEmpty(Model.UserId, Model.FullName));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 197 "../../Views/TextContent/Order.cshtml"
                                                                        Write(Model.Date.Value.ToString("dd.MM. yyyy HH:mm"));

            
            #line default
            #line hidden
WriteLiteral(" </span></td>\r\n\t\t\t\t\t\t            </tr>\r\n\t\t\t\t\t\t            \r\n");

            
            #line 200 "../../Views/TextContent/Order.cshtml"
      if(shopConfig.Currencies != null && shopConfig.Currencies.Count > 1)
      {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t<tr>\r\n                          <td><label>Měna:</label></td>\r\n                          <td><span");

WriteLiteral(" class=\"gray\"");

WriteLiteral(">");

            
            #line 203 "../../Views/TextContent/Order.cshtml"
                                Write(Model.Currency);

            
            #line default
            #line hidden
WriteLiteral("</span></td>\r\n                        </tr>\r\n");

            
            #line 205 "../../Views/TextContent/Order.cshtml"
      }

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\r\n                    </tbody>\r\n                </table>\r\n                \r\n\r\n                \r\n\r\n \r\n                \r\n                \r\n                \r\n                \r\n                \r\n                \r\n                \r\n                              \r\n\r\n                <table");

WriteLiteral(" class=\"odberatel\"");

WriteLiteral(">\r\n                    <tbody>\r\n                        <tr>\r\n                          <td");

WriteLiteral(" style=\"vertical-align: top\"");

WriteLiteral(">                           \r\n                              <table>\r\n                                <tbody>\r\n                                  <tr>\r\n                                    <td");

WriteLiteral(" colspan=\"3\"");

WriteLiteral(" class=\"\"");

WriteLiteral("><span><strong>Fakturační adresa</strong> </span></td>\r\n                                  </tr>  \r\n\t\t\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t\t    <th>\r\n\t\t\t\t\t\t\t\t\t            <label");

WriteLiteral(" for=\"Address_Email\"");

WriteLiteral(">Email</label>           \r\n\t\t\t\t\t\t\t\t\t    </th>\r\n\t\t\t\t\t\t\t\t\t    <td>\r\n\t\t\t\t\t\t\t\t\t        \r\n");

WriteLiteral("\t\t\t\t\t\t\t\t\t\t");

            
            #line 240 "../../Views/TextContent/Order.cshtml"
                                    Write(Html.TextBoxFor(m => Model.Email, new { data_val="true", data_val_required="required" , data_val_email="email" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t\t\t\t\t\t");

            
            #line 241 "../../Views/TextContent/Order.cshtml"
                                    Write(Html.ValidationMessageFor(m => Model.Email));

            
            #line default
            #line hidden
WriteLiteral("\t\r\n\t\t\t\t\t\t\t\t\t       \r\n\t\t\t\t\t\t\t\t\t    </td>\r\n\t\t\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t\t    <th>\r\n\t\t\t\t\t\t\t\t\t            <label");

WriteLiteral(" for=\"Address_Phone\"");

WriteLiteral(">Telefon</label>           \r\n\t\t\t\t\t\t\t\t\t    </th>\r\n\t\t\t\t\t\t\t\t\t    <td>\r\n\t\t\t\t\t\t\t\t\t        \r\n");

WriteLiteral("\t\t\t\t\t\t\t\t\t\t");

            
            #line 251 "../../Views/TextContent/Order.cshtml"
                                    Write(Html.TextBoxFor(m => Model.Address.Phone, new { data_val="true", data_val_required="required" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t\t\t\t\t\t");

            
            #line 252 "../../Views/TextContent/Order.cshtml"
                                    Write(Html.ValidationMessageFor(m => Model.Address.Phone));

            
            #line default
            #line hidden
WriteLiteral("\t\r\n\t\t\t\t\t\t\t\t\t       \r\n\t\t\t\t\t\t\t\t\t    </td>\r\n\t\t\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t\t    <th>\r\n\t\t\t\t\t\t\t\t\t            <label");

WriteLiteral(" for=\"Address_Name\"");

WriteLiteral(">Jméno</label>           \r\n\t\t\t\t\t\t\t\t\t    </th>\r\n\t\t\t\t\t\t\t\t\t    <td>\r\n\t\t\t\t\t\t\t\t\t        \r\n");

WriteLiteral("\t\t\t\t\t\t\t\t\t\t");

            
            #line 262 "../../Views/TextContent/Order.cshtml"
                                    Write(Html.TextBoxFor(m => Model.Address.Name, new { data_val="true", data_val_required="required" } ));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t\t\t\t\t\t");

            
            #line 263 "../../Views/TextContent/Order.cshtml"
                                    Write(Html.ValidationMessageFor(m => Model.Address.Name));

            
            #line default
            #line hidden
WriteLiteral("\t\r\n\t\t\t\t\t\t\t\t\t       \r\n\t\t\t\t\t\t\t\t\t    </td>\r\n\t\t\t\t\t\t\t\t\t</tr>\r\n\r\n                                  <tr>\r\n\t\t\t\t\t\t\t\t\t    <th>\r\n\t\t\t\t\t\t\t\t\t            <label");

WriteLiteral(" for=\"Address_Surname\"");

WriteLiteral(">Příjmení</label>           \r\n\t\t\t\t\t\t\t\t\t    </th>\r\n\t\t\t\t\t\t\t\t\t    <td>\r\n\t\t\t\t\t\t\t\t\t        \r\n");

WriteLiteral("\t\t\t\t\t\t\t\t\t\t");

            
            #line 273 "../../Views/TextContent/Order.cshtml"
                                    Write(Html.TextBoxFor(m => Model.Address.Surname, new { data_val="true", data_val_required="required" } ));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t\t\t\t\t\t");

            
            #line 274 "../../Views/TextContent/Order.cshtml"
                                    Write(Html.ValidationMessageFor(m => Model.Address.Surname));

            
            #line default
            #line hidden
WriteLiteral("\t\r\n\t\t\t\t\t\t\t\t\t       \r\n\t\t\t\t\t\t\t\t\t    </td>\r\n\t\t\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t\t    <th>\r\n\t\t\t\t\t\t\t\t\t            <label");

WriteLiteral(" for=\"Address_Street\"");

WriteLiteral(">Adresa</label>           \r\n\t\t\t\t\t\t\t\t\t    </th>\r\n\t\t\t\t\t\t\t\t\t    <td>\r\n\t\t\t\t\t\t\t\t\t        \r\n");

WriteLiteral("\t\t\t\t\t\t\t\t\t\t");

            
            #line 284 "../../Views/TextContent/Order.cshtml"
                                    Write(Html.TextBoxFor(m => Model.Address.Street, new { data_val="true", data_val_required="required" } ));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t\t\t\t\t\t");

            
            #line 285 "../../Views/TextContent/Order.cshtml"
                                    Write(Html.ValidationMessageFor(m => Model.Address.Street));

            
            #line default
            #line hidden
WriteLiteral("\t\r\n\t\t\t\t\t\t\t\t\t       \r\n\t\t\t\t\t\t\t\t\t    </td>\r\n\t\t\t\t\t\t\t\t\t</tr>\r\n                                  \r\n                                 \t<tr>\r\n\t\t\t\t\t\t\t\t\t    <th>\r\n\t\t\t\t\t\t\t\t\t            <label");

WriteLiteral(" for=\"Address_PostCode\"");

WriteLiteral(">PSČ</label>           \r\n\t\t\t\t\t\t\t\t\t    </th>\r\n\t\t\t\t\t\t\t\t\t    <td>\r\n\t\t\t\t\t\t\t\t\t        \r\n");

WriteLiteral("\t\t\t\t\t\t\t\t\t\t");

            
            #line 295 "../../Views/TextContent/Order.cshtml"
                                    Write(Html.TextBoxFor(m => Model.Address.PostCode, new { data_val="true", data_val_required="required" } ));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t\t\t\t\t\t");

            
            #line 296 "../../Views/TextContent/Order.cshtml"
                                    Write(Html.ValidationMessageFor(m => Model.Address.PostCode));

            
            #line default
            #line hidden
WriteLiteral("\t\r\n\t\t\t\t\t\t\t\t\t       \r\n\t\t\t\t\t\t\t\t\t    </td>\r\n\t\t\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t\t    <th>\r\n\t\t\t\t\t\t\t\t\t            <label");

WriteLiteral(" for=\"Address_City\"");

WriteLiteral(">Město</label>           \r\n\t\t\t\t\t\t\t\t\t    </th>\r\n\t\t\t\t\t\t\t\t\t    <td>\r\n\t\t\t\t\t\t\t\t\t        \r\n");

WriteLiteral("\t\t\t\t\t\t\t\t\t\t");

            
            #line 308 "../../Views/TextContent/Order.cshtml"
                                    Write(Html.TextBoxFor(m => Model.Address.City, new { data_val="true", data_val_required="required" } ));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t\t\t\t\t\t");

            
            #line 309 "../../Views/TextContent/Order.cshtml"
                                    Write(Html.ValidationMessageFor(m => Model.Address.City));

            
            #line default
            #line hidden
WriteLiteral("\t\r\n\t\t\t\t\t\t\t\t\t       \r\n\t\t\t\t\t\t\t\t\t    </td>\r\n\t\t\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t\t\t\t<tr>\r\n                                        <th>\r\n                                                <label");

WriteLiteral(" for=\"Address_Company\"");

WriteLiteral(">Firma</label>           \r\n                                        </th>\r\n                                        <td>\r\n                                            \r\n");

WriteLiteral("                                        ");

            
            #line 319 "../../Views/TextContent/Order.cshtml"
                                   Write(Html.TextBoxFor(m => Model.Address.Company));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                        ");

            
            #line 320 "../../Views/TextContent/Order.cshtml"
                                   Write(Html.ValidationMessageFor(m => Model.Address.Company));

            
            #line default
            #line hidden
WriteLiteral("    \r\n                                           \r\n                                        </td>\r\n                                    </tr>\r\n                                  \r\n                                  \r\n                                 \r\n                                  <tr>\r\n                                    <th><label>Stát</label></th>\r\n                                    <td>\r\n                                      <select");

WriteLiteral(" id=\"Address_Country_id\"");

WriteLiteral(" name=\"Address.Country\"");

WriteLiteral(" >\r\n                                        <option></option>\r\n                                        <option");

WriteLiteral(" value=\"CZ\"");

WriteLiteral(" ");

            
            #line 332 "../../Views/TextContent/Order.cshtml"
                                                        Write(Html.Raw(Model.Address.Country == "CZ" ? "selected" : ""));

            
            #line default
            #line hidden
WriteLiteral(">Česká republika</option>\r\n                                        <option");

WriteLiteral(" value=\"SK\"");

WriteLiteral(" ");

            
            #line 333 "../../Views/TextContent/Order.cshtml"
                                                        Write(Html.Raw(Model.Address.Country == "SK" ? "selected" : ""));

            
            #line default
            #line hidden
WriteLiteral(">Slovensko</option>\r\n                                      </select>\r\n                                    </td>\r\n                                  </tr>\r\n                                  <!-- <tr>\r\n                                    <td colspan=\"3\" class=\"\"><span><strong>Firemní údaje</strong> </span></td>\r\n                                  </tr> -->\r\n\r\n");

WriteLiteral("                                  ");

            
            #line 340 "../../Views/TextContent/Order.cshtml"
                             Write(Html.EditorFor(m => Model.IC));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                  ");

            
            #line 341 "../../Views/TextContent/Order.cshtml"
                             Write(Html.EditorFor(m => Model.DIC));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                  ");

WriteLiteral("\r\n                                </tbody>\r\n                              </table>                          \r\n                          </td>\r\n                          <td");

WriteLiteral(" style=\"vertical-align: top\"");

WriteLiteral(">\r\n                            <strong>Dodací adresa</strong>\r\n                              <table>\r\n                                <tbody>\r\n                                  <tr>\r\n                                    <th><label>Jméno</label></th>\r\n                                    <td>");

            
            #line 349 "../../Views/TextContent/Order.cshtml"
                                   Write(Html.TextBoxFor(m => Model.DeliveryAddress.Name));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                                  </tr>\r\n");

WriteLiteral("                                  ");

            
            #line 351 "../../Views/TextContent/Order.cshtml"
                             Write(Html.EditorFor(m => Model.DeliveryAddress.Surname));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                  ");

            
            #line 352 "../../Views/TextContent/Order.cshtml"
                             Write(Html.EditorFor(m => Model.DeliveryAddress.Phone));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                  ");

            
            #line 353 "../../Views/TextContent/Order.cshtml"
                             Write(Html.EditorFor(m => Model.DeliveryAddress.Street));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                  ");

            
            #line 354 "../../Views/TextContent/Order.cshtml"
                             Write(Html.EditorFor(m => Model.DeliveryAddress.PostCode));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                  ");

            
            #line 355 "../../Views/TextContent/Order.cshtml"
                             Write(Html.EditorFor(m => Model.DeliveryAddress.City));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                  ");

            
            #line 356 "../../Views/TextContent/Order.cshtml"
                             Write(Html.EditorFor(m => Model.DeliveryAddress.Company));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                  <tr>\r\n                                    <th><label>Stát</label></th>\r\n                                    <td>\r\n                                      <select");

WriteLiteral(" id=\"DeliveryAddress_Country_id\"");

WriteLiteral(" name=\"DeliveryAddress.Country\"");

WriteLiteral(">\r\n                                        <option></option>\r\n                                        <option");

WriteLiteral(" value=\"CZ\"");

WriteLiteral(" ");

            
            #line 360 "../../Views/TextContent/Order.cshtml"
                                                        Write(Html.Raw(Model.DeliveryAddress.Country == "CZ" ? "selected" : ""));

            
            #line default
            #line hidden
WriteLiteral(">Česká republika</option>\r\n                                        <option");

WriteLiteral(" value=\"SK\"");

WriteLiteral(" ");

            
            #line 361 "../../Views/TextContent/Order.cshtml"
                                                        Write(Html.Raw(Model.DeliveryAddress.Country == "SK" ? "selected" : ""));

            
            #line default
            #line hidden
WriteLiteral(">Slovensko</option>\r\n                                      </select>\r\n                                    </td>\r\n                                  </tr>\r\n                                </tbody>\r\n                              </table>\r\n                            \r\n                          </td>\r\n                          <td");

WriteLiteral(" style=\"vertical-align: top\"");

WriteLiteral(" class=\"td-poznamky\"");

WriteLiteral(">                       \r\n                                <table>\r\n                                    <tbody>\r\n                                        <tr>\r\n                                          <td><label><strong>Poznámky zákazníka</strong></label></td>\r\n            \r\n                                        </tr>\r\n                                       \r\n                                        <tr>\r\n                                          <td");

WriteLiteral(" class=\"customer-desc\"");

WriteLiteral(">\r\n");

WriteLiteral("                                          ");

            
            #line 375 "../../Views/TextContent/Order.cshtml"
                                     Write(Html.Raw(string.IsNullOrEmpty(Model.Description) ? "" : HttpUtility.HtmlEncode(Model.Description).Replace("\n", "<br />")));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                                        </tr>\r\n                                        ");

WriteLiteral(" \r\n                                    </tbody>\r\n                                </table>\r\n                    \r\n                          </td>\r\n                        </tr>\r\n                    </tbody>\r\n                </table>\r\n                        \r\n                <table");

WriteLiteral(" class=\"doprava\"");

WriteLiteral(">\r\n                    <tbody>\r\n                        <!-- <tr>\r\n                          <td class=\"group-break\" colspan=\"3\"><span></span></td>\r\n                        </tr> -->\r\n                        <tr>\r\n                          <td");

WriteLiteral(" style=\"vertical-align: top\"");

WriteLiteral(">\r\n                            <table>\r\n                              <tbody>\r\n");

WriteLiteral("                                        ");

            
            #line 392 "../../Views/TextContent/Order.cshtml"
                                   Write(Html.EditorFor(m => Model.DeliveryId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                                        ");

            
            #line 394 "../../Views/TextContent/Order.cshtml"
                                   Write(Html.EditorFor(m => Model.PaymentId));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                        \r\n                                        ");

WriteLiteral("\r\n\r\n                                        ");

WriteLiteral("\r\n                                        \r\n");

WriteLiteral("                                        ");

            
            #line 401 "../../Views/TextContent/Order.cshtml"
                                   Write(Html.EditorFor(m => Model.DeliveryPlace));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                        \r\n                                        \r\n\t\t\t                            <br/>\r\n                              </tbody>\r\n                            </table>\r\n                          </td>\r\n                          <td");

WriteLiteral(" style=\"vertical-align: top\"");

WriteLiteral(" class=\"tbl-ceny\"");

WriteLiteral(">\r\n                            <table>\r\n                                <tbody>\t\r\n                                    <tr");

WriteLiteral(" class=\"tr-cena-zbozi\"");

WriteLiteral(">\r\n                                      <th><label>Cena zboží (");

            
            #line 410 "../../Views/TextContent/Order.cshtml"
                                                        Write(Model.Currency);

            
            #line default
            #line hidden
WriteLiteral(")</label></th>\r\n                                      <td><span");

WriteLiteral(" class=\"gray\"");

WriteLiteral(">");

            
            #line 411 "../../Views/TextContent/Order.cshtml"
                                            Write(Model.PriceWithVat.Value.ToString("N1"));

            
            #line default
            #line hidden
WriteLiteral(" </span></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                    <tr");

WriteLiteral(" class=\"tr-cena-zbozi\"");

WriteLiteral(">\r\n                                      <th><label>Cena zboží bez DPH (");

            
            #line 414 "../../Views/TextContent/Order.cshtml"
                                                                   Write(Model.Currency);

            
            #line default
            #line hidden
WriteLiteral(")</label></th>\r\n                                      <td><span");

WriteLiteral(" class=\"gray\"");

WriteLiteral(">");

            
            #line 415 "../../Views/TextContent/Order.cshtml"
                                            Write(Model.Price.Value.ToString("N1"));

            
            #line default
            #line hidden
WriteLiteral("</span></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                      <th><label>Cena celkem (");

            
            #line 417 "../../Views/TextContent/Order.cshtml"
                                                         Write(Model.Currency);

            
            #line default
            #line hidden
WriteLiteral(")</label></th>\r\n                                      <td> \r\n                                        <input");

WriteLiteral(" class=\"text-box single-line\"");

WriteLiteral(" data-val=\"true\"");

WriteLiteral(" id=\"PriceTotal\"");

WriteLiteral(" name=\"PriceTotal\"");

WriteAttribute("value", Tuple.Create(" value=\"", 24300), Tuple.Create("\"", 24325)

, Tuple.Create(Tuple.Create("", 24308), Tuple.Create<System.Object, System.Int32>(Model.PriceTotal
, 24308), false)
);

WriteLiteral(" type=\"text\"");

WriteLiteral(" />\r\n                                      </td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                      <th><label>Cena dopravy a platby (");

            
            #line 420 "../../Views/TextContent/Order.cshtml"
                                                                    Write(Model.Currency);

            
            #line default
            #line hidden
WriteLiteral(")</label></th>\r\n                                      ");

WriteLiteral("\r\n                                      <td> \r\n                                        <input");

WriteLiteral(" class=\"text-box single-line\"");

WriteLiteral(" data-val=\"true\"");

WriteLiteral("  id=\"DeliveryPrice\"");

WriteLiteral(" name=\"DeliveryPrice\"");

WriteAttribute("value", Tuple.Create(" value=\"", 24876), Tuple.Create("\"", 24904)

, Tuple.Create(Tuple.Create("", 24884), Tuple.Create<System.Object, System.Int32>(Model.DeliveryPrice
, 24884), false)
);

WriteLiteral(" type=\"text\"");

WriteLiteral(" />\r\n                                      </td>\r\n                                    </tr>\r\n                                  </tbody>\r\n                              </table>\r\n                          </td>\r\n                          \r\n                          <td");

WriteLiteral(" class=\"align-top\"");

WriteLiteral(">\r\n                      \r\n\r\n                           \r\n                          </td>\r\n                        </tr>\r\n\r\n                     </tbody>\r\n                </table>\r\n                        <!-- zatím konec formátování -->\r\n\r\n\r\n\r\n                                 <table");

WriteLiteral(" class=\"zbozi\"");

WriteLiteral(">\r\n                   <tbody>\r\n\r\n\r\n\r\n\r\n\r\n\r\n\t\t\t\t\t\t\r\n\t\t\t\t\t\t\r\n                        <!-- zboží -->\r\n\t\t\t\t\t<!--\t<tr><td colspan=\"3\" class=\"group-break\"><span>Zboží</span></td></tr>    -->\r\n\r\n                        <tr>\r\n                            <td");

WriteLiteral(" colspan=\"3\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" id=\"zbozi\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"new-order-find\"");

WriteLiteral(">\r\n                                        <span>Vyhledat produkt</span> \r\n");

            
            #line 464 "../../Views/TextContent/Order.cshtml"
                                       if(ViewBag.CanEdit)
                                        {

            
            #line default
            #line hidden
WriteLiteral("                                        \t<input");

WriteLiteral(" id=\"quick-find\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" />\r\n");

WriteLiteral("                                        \t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" onclick=\"$(\'.new-text-item\').show();return false;\"");

WriteLiteral(">Vložit textovou položku</button>\r\n");

            
            #line 467 "../../Views/TextContent/Order.cshtml"
                        }
                        else
                        {

            
            #line default
            #line hidden
WriteLiteral("                                        \t<input");

WriteLiteral(" id=\"quick-find\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" />\r\n");

            
            #line 470 "../../Views/TextContent/Order.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                                        <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n                                    </div>\r\n                                    <div");

WriteLiteral(" class=\"new-item-count pop-win\"");

WriteLiteral(" style=\"display: none\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"pop-win-o\"");

WriteLiteral(">\r\n                                            <div");

WriteLiteral(" class=\"product\"");

WriteLiteral(">Vložit produkt<br /><br /><strong><span></span></strong></div>\r\n                                            <div");

WriteLiteral(" class=\"insert-amount\"");

WriteLiteral(">\r\n                                            Zadejte množství vkládané položky\r\n                                            <br /><br />\r\n                                            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" value=\"1\"");

WriteLiteral(" class=\"input-count\"");

WriteLiteral(" />\r\n\r\n                                            <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" onclick=\"addNewItem();$(\'.new-item-count\').hide();return false;\"");

WriteLiteral(" class=\"insert\"");

WriteLiteral(">Vložit</button>\r\n                                            <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" onclick=\"$(\'.new-item-count\').hide();return false;\"");

WriteLiteral(" class=\"storno\"");

WriteLiteral(">Storno</button>\r\n                                            </div>\r\n                                        </div>\r\n                                    </div>\r\n\r\n                                    <div");

WriteLiteral(" class=\"new-text-item pop-win\"");

WriteLiteral(" style=\"display: none\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"pop-win-o\"");

WriteLiteral(">\r\n                                            <div");

WriteLiteral(" class=\"product\"");

WriteLiteral("><h3>Vložit textovou položku</h3><span></span></div>\r\n                                            <br />\r\n                                            <div");

WriteLiteral(" class=\"nazev-polozky\"");

WriteLiteral(">Kód položky:</div><input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" class=\"input-code\"");

WriteLiteral(" />\r\n                                            <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n                                            <div");

WriteLiteral(" class=\"nazev-polozky\"");

WriteLiteral(">Text položky:</div><input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" class=\"input-text\"");

WriteLiteral(" />\r\n                                            <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n                                            <div");

WriteLiteral(" class=\"nazev-polozky\"");

WriteLiteral(">Zadejte množství vkládané položky:</div><input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" value=\"1\"");

WriteLiteral(" class=\"input-count\"");

WriteLiteral(" />\r\n                                            <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n                                            <div");

WriteLiteral(" class=\"nazev-polozky\"");

WriteLiteral(">Zadejte cenu položky s DPH:</div><input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" class=\"input-price\"");

WriteLiteral(" />\r\n                                            <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n                                            \r\n                                            <div");

WriteLiteral(" class=\"nazev-polozky\"");

WriteLiteral(">Sazba DPH:</div>\r\n                                            <select");

WriteLiteral(" class=\"input-vat\"");

WriteLiteral(">\r\n");

            
            #line 513 "../../Views/TextContent/Order.cshtml"
                                            	foreach(int vatRate in new int[] {0,15,21})
                                                {

            
            #line default
            #line hidden
WriteLiteral("                                            \t<option");

WriteAttribute("value", Tuple.Create(" value=\"", 29264), Tuple.Create("\"", 29276)
            
            #line 515 "../../Views/TextContent/Order.cshtml"
, Tuple.Create(Tuple.Create("", 29272), Tuple.Create<System.Object, System.Int32>(vatRate
, 29272), false)
);

WriteLiteral(" ");

            
            #line 515 "../../Views/TextContent/Order.cshtml"
                                                                     Write(vatRate == 21 ? "selected" : "");

            
            #line default
            #line hidden
WriteLiteral(">Sazba ");

            
            #line 515 "../../Views/TextContent/Order.cshtml"
                                                                                            Write(vatRate);

            
            #line default
            #line hidden
WriteLiteral("%</option>\r\n");

            
            #line 516 "../../Views/TextContent/Order.cshtml"
                                            }

            
            #line default
            #line hidden
WriteLiteral("                                            </select>\r\n                                            <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n                                            \r\n                                            \r\n" +
"                                            <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n                                            \r\n                                            \r\n                                            <br />\r\n                                            <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" onclick=\"addTextItem();$(\'.new-text-item\').hide();return false;\"");

WriteLiteral(" class=\"insert\"");

WriteLiteral(">Vložit</button>\r\n                                            <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" onclick=\"$(\'.new-text-item\').hide();return false;\"");

WriteLiteral(" class=\"storno\"");

WriteLiteral(">Storno</button>\r\n                                        </div>\r\n                                    </div>\r\n\r\n");

WriteLiteral("                                    ");

            
            #line 530 "../../Views/TextContent/Order.cshtml"
                                Write(Html.Partial("_EditOrderItems", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                </div>\r\n                            </td>\r\n                        </" +
"tr>\r\n\r\n                        <!-- konec zboží -->\r\n\r\n                        ");

WriteLiteral("\r\n\t\t\t\t\t\t\r\n\t\t\t\r\n\t\t\t\t\t\t\r\n\t\t\t\t\t\t\r\n                    </tbody>\r\n                </table>  " +
"\r\n\r\n\r\n\r\n\r\n\r\n            </div>\r\n            ");

WriteLiteral("\r\n\t\t\t\r\n            </div>   \r\n");

            
            #line 551 "../../Views/TextContent/Order.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n  </div>\r\n\r\n</div>\r\n\r\n\r\n<script>\r\n\t\r\n\r\n\r\n\t\r\n\tfunction printInvoice(uuid) {\r\n\t\twindow.open(win" +
"dow.location.protocol + \"//\" + window.location.host + \'/synetra.cz/Print/Pri" +
"ntOrder?orderUUID=\' + uuid);\r\n\t}\r\n\t\r\n\t$(\'select.resend-mail\').change(function" +
" () {\r\n\t\t\r\n\t\t$(\'#selected-account-number\').text($(\'select.resend-mail\').val());\r\n" +
"\t\r\n\t});\r\n\t\r\n\t$(\'document\').ready(function () {\r\n\t\tif(\'");

            
            #line 574 "../../Views/TextContent/Order.cshtml"
  Write(ViewBag.CanEdit);

            
            #line default
            #line hidden
WriteLiteral("\' == \'False\')\r\n\t\t{\r\n\t\t\t$(\'input\').not(\'.resend-mail\').prop(\'disabled\', true);" +
"\r\n\t\t\t$(\'select\').not(\'.resend-mail\').prop(\'disabled\', true);\r\n\t\t}\r\n\t\t\r\n\t\t\r\n\t" +
"\t\r\n\t\t\r\n\t});\r\n\t\r\n\r\n\r\n    \r\n    function showMessageBox() {\r\n    \tfillMes" +
"sageTemplateSelect();\r\n    \t$(\'.send-mail .pop-message\').show();\r\n    }\r\n    \r\n    funct" +
"ion fillMessageTemplateSelect() {\r\n    \r\n    \t$.ajax( {\r\n            url: \'");

            
            #line 598 "../../Views/TextContent/Order.cshtml"
             Write(Html.Raw(Url.Action("GetMessageTemplates", queryDictionary)));

            
            #line default
            #line hidden
WriteLiteral("\', \r\n\t        type: \'get\',\r\n\t        success: function (data) {\r\n\t        $(\'#m" +
"essageTemplateSelect\').empty();\r\n\t        \t$(\'#messageTemplateSelect\').append(\'<opti" +
"on value=\"-\" selected=\"selected\">---</option>\');\r\n\t        \tdata.Model.forEach(functi" +
"on (item, index) {\r\n\t        \t\t$(\'#messageTemplateSelect\').append($(\'<option></option>\')" +
".val(item.Content).text(item.Title));\r\n\t        \t});\r\n\t        },\r\n\t  " +
"      error: function(data) {\r\n\t        \twindow.info.show(\'Chyba zpracování: \' + data." +
"statusText ,false,5000);\r\n\t        }\r\n        });\r\n    }\r\n    \r\n    $(\'#messageTempla" +
"teSelect\').change(function() {\r\n    \tif($(\'#messageTemplateSelect\').find(\":selected\")." +
"text() == \"---\")\r\n    \t{\r\n    \t\t$(\'#message-subject\').val(\"\");\r\n    \t\t$(\'#message-c" +
"ontent\').val(\"\");\r\n    \t}\r\n    \telse\r\n    \t{\r\n\t    \t$(\'#message-subject\').val($(\'#" +
"messageTemplateSelect\').find(\":selected\").text());\r\n\t    \t$(\'#message-content\').val($" +
"(\'#messageTemplateSelect\').find(\":selected\").val());\r\n    \t}\r\n    });\r\n    \r\n    funct" +
"ion saveMessageTemplate() {\r\n    \t\r\n    \tvar anyWithThisName = false;\r\n    \t\r\n    \t$" +
"(\"#messageTemplateSelect > option\").each(function() {\r\n\t\t    if($(this).text() == $(\'" +
"#message-subject\').val())\r\n\t\t    {\r\n\t\t    \tanyWithThisName = true;\r\n\t\t    }\r\n\t\t});\r" +
"\n\t\t\r\n\t\tif(anyWithThisName == true)\r\n\t\t{\r\n\t\t\tvar r = confirm(\"Šablona s tímto ná" +
"zvem již existuje. Chcete ji přepsat?\");\r\n\t\t\r\n\t\t\tif (r == true) {\r\n\t\t\t\t    $.ajax" +
"( {\r\n\t\t            url: \'");

            
            #line 651 "../../Views/TextContent/Order.cshtml"
                             Write(Html.Raw(Url.Action("SaveMessageTemplate", queryDictionary)));

            
            #line default
            #line hidden
WriteLiteral("\', \r\n\t\t\t        type: \'post\',\r\n\t\t\t        data: {\r\n\t\t\t\t\t\ttitle: $(\'#message" +
"-subject\').val(),\r\n\t\t\t\t\t\tcontent: $(\'#message-content\').val()\r\n\t\t\t        },\r\n\t\t" +
"\t        success: function (data) {\r\n\t\t\t        \twindow.info.show(data.Model,true);\r\n" +
"\t\t\t        },\r\n\t\t\t        error: function(data) {\r\n\t\t\t        \twindow.info.show(\'Chy" +
"ba zpracování: \' + data.statusText ,false,5000);\r\n\t\t\t        }\r\n\t\t        });\r\n\t\t\t}" +
"\r\n\t\t}\r\n\t\telse {\r\n\t\t\t$.ajax( {\r\n\t\t            url: \'");

            
            #line 664 "../../Views/TextContent/Order.cshtml"
                             Write(Html.Raw(Url.Action("SaveMessageTemplate", queryDictionary)));

            
            #line default
            #line hidden
WriteLiteral("\', \r\n\t\t\t        type: \'post\',\r\n\t\t\t        data: {\r\n\t\t\t\t\t\ttitle: $(\'#message" +
"-subject\').val(),\r\n\t\t\t\t\t\tcontent: $(\'#message-content\').val()\r\n\t\t\t        },\r\n\t\t" +
"\t        success: function (data) {\r\n\t\t\t        \twindow.info.show(data.Model,true);\r\n" +
"\t\t\t        },\r\n\t\t\t        error: function(data) {\r\n\t\t\t        \twindow.info.show(\'Chy" +
"ba zpracování: \' + data.statusText ,false,5000);\r\n\t\t\t        }\r\n\t\t        });\r\n\t\t}" +
"\r\n    }\r\n    \r\n    \r\n    \r\n    \r\n\r\n\r\n\r\n    \r\n\tfunction updateOrderState(sender) {\r\n" +
"\t\t\r\n\t\tajaxPost(sender,\'");

            
            #line 690 "../../Views/TextContent/Order.cshtml"
       Write(Html.Raw(Url.Action("ChangeOrderState", queryDictionary)));

            
            #line default
            #line hidden
WriteLiteral("\', { \r\n        \torderUUID: \'");

            
            #line 691 "../../Views/TextContent/Order.cshtml"
              Write(Model.UUID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n        \torderStateUUID: $(\'#newOrderState\').val(),\r\n        \tsendMails: $(\'#sednEmail\').is(\':checked\'),\r\n" +
"        \tcontrolCode: $(\'#controlCode\').val()\r\n        }, function(sender, data) {\r\n" +
"        \t$(\'.change-order-state\').hide();\r\n        \twindow.leaveConfirm.pass();\r\n" +
"        \twindow.location.reload();\r\n        });\t\r\n\t}\r\n\t\r\n" +
"\tfunction updateItem(sender, itemUUID, count, priceWithVat) {\r\n\t\tajaxPost(sender,\'");

            
            #line 703 "../../Views/TextContent/Order.cshtml"
       Write(Html.Raw(Url.Action("UpdateItemInOrder", queryDictionary)));

            
            #line default
            #line hidden
WriteLiteral("\', { \r\n        \torderUUID: \'");

            
            #line 704 "../../Views/TextContent/Order.cshtml"
              Write(Model.UUID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n        \titemUUID: itemUUID,\r\n        \tcount: count,\r\n        \tpriceWithVat: priceWithVat\r\n" +
"        }, function(sender, data) {\r\n        \twindow.leaveConfirm.pass();\r\n        \tlocation.reload(); \t\r\n" +
"        });\t\r\n\t}\r\n\t\r\n\t\r\n\tfunction removeItem(sender, itemUUID) {\r\n\t\tajaxPost(sender,\'");

            
            #line 715 "../../Views/TextContent/Order.cshtml"
       Write(Html.Raw(Url.Action("RemoveItemFromOrder", queryDictionary)));

            
            #line default
            #line hidden
WriteLiteral("\', { \r\n        \torderUUID: \'");

            
            #line 716 "../../Views/TextContent/Order.cshtml"
              Write(Model.UUID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n        \titemUUID: itemUUID\r\n        }, function(sender, data) {\r\n        \tlocation.reload(); \t\r\n" +
"        });\t\r\n\t}\r\n\t\r\n\tfunction storeReturnItem(sender, itemUUID) {\r\n\t\tajaxPost(sender,\'");

            
            #line 723 "../../Views/TextContent/Order.cshtml"
       Write(Html.Raw(Url.Action("ReturnItemFromOrderToStore", queryDictionary)));

            
            #line default
            #line hidden
WriteLiteral("\', { \r\n        \torderUUID: \'");

            
            #line 724 "../../Views/TextContent/Order.cshtml"
              Write(Model.UUID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n        \titemUUID: itemUUID\r\n        }, function(sender, data) {\r\n        \tlocation.reload(); \t\r\n" +
"        });\t\r\n\t}\r\n\t\r\n\t\r\n\tfunction ajaxPost(sender, url, data, onSuccess) {\r\n" +
"\t\tvar confirmText = $(sender).attr(\'data-confirm\');\r\n\t\tif (confirmText && !confirm(confirmText))\r\n" +
"\t\t\treturn;\r\n\t\t\t\r\n\t\twindow.loading.show();\r\n\t\t\t\r\n\t\t$.ajax( {\r\n            url: url, \r\n" +
"\t        data: data,\r\n\t        type: \'post\',\r\n\t        success: function (resultData) {\r\n" +
"\t           window.loading.hide();\r\n\t           \r\n\t           if (resultData.Success) {\r\n" +
"\t           \t  window.info.show(\'Objednávka uložena\',true,2000);\r\n\t           \t  if (onSuccess)\r\n" +
"\t           \t  \tonSuccess(sender, resultData);\r\n\t           } else\r\n" +
"\t           \t  window.info.show(\'Chyba zpracování: \' + resultData.Messages[0],false,5000);\r\n" +
"\t        },\r\n\t        error: function(data) {\r\n\t        \twindow.loading.hide();\r\n" +
"\t        \twindow.info.show(\'Chyba zpracování: \' + data.statusText ,false,5000);\r\n" +
"\t        }\r\n        });\r\n\t}\r\n\r\n\tfunction updateOrderField(sender, field, value, onSuccess) {\r\n" +
"\t\t//post\r\n\t\tajaxPost(sender,\'");

            
            #line 766 "../../Views/TextContent/Order.cshtml"
       Write(Html.Raw(Url.Action("EditOrderField", queryDictionary)));

            
            #line default
            #line hidden
WriteLiteral("\', { \r\n        \torderUUID: \'");

            
            #line 767 "../../Views/TextContent/Order.cshtml"
              Write(Model.UUID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n        \tfield: field,\r\n        \tvalue: value\r\n        }, onSuccess);\t\t\r\n\t}\r\n\t\r\n\t\r\n" +
"\tfunction addNewItem() {\r\n\r\n       var popup = $(\'.new-item-count\');\r\n" +
"       window.leaveConfirm.pass();\r\n\t   $.ajax( {\r\n\t\t  url: \'");

            
            #line 777 "../../Views/TextContent/Order.cshtml"
           Write(Html.Raw(Url.Action("AddProductToOrder", queryDictionary)));

            
            #line default
            #line hidden
WriteLiteral("\', \r\n\t      data: { \r\n\t      \torderUUID: \'");

            
            #line 778 "../../Views/TextContent/Order.cshtml"
              Write(Model.UUID);

            
            #line default
            #line hidden
WriteLiteral("\', \r\n\t      \tproductUUID: popup.data(\'productUUID\'), \r\n\t      \tvariantUUID: popup.data(\'variantUUID\'),\r\n" +
"\t      \tcount: popup.find(\'input.input-count\').val()\r\n\t      },\r\n\t      type: \'post\',\r\n" +
"\t      success: function (resultData) {\r\n\t        if (resultData.Success)\r\n\t         \tlocation.reload(); \r\n" +
"\t        else\r\n\t        \twindow.info.show(\'Chyba zpracování: \' + resultData.Messages[0],false,5000);\r\n" +
"\t      }\r\n\t   });\r\n\r\n\t\r\n\t}\r\n\t\r\n\tfunction sendInformations() {\r\n\t\t$(\'.sendinfo\').show();\r\n\t}\r\n" +
"\t\r\n\r\n\t\r\n\r\n\t\r\n\t\r\n\tfunction addTextItem() {\r\n       var popup = $(\'.new-text-item\');\r\n" +
"       window.leaveConfirm.pass();\r\n\t   $.ajax( {\r\n\t\t  url: \'");

            
            #line 807 "../../Views/TextContent/Order.cshtml"
           Write(Html.Raw(Url.Action("AddProductToOrder", queryDictionary)));

            
            #line default
            #line hidden
WriteLiteral("\', \r\n\t      data: { \r\n\t      \torderUUID: \'");

            
            #line 808 "../../Views/TextContent/Order.cshtml"
              Write(Model.UUID);

            
            #line default
            #line hidden
WriteLiteral("\', \r\n\t      \titemText: popup.find(\'input.input-text\').val(), \r\n" +
"\t      \titemCode: popup.find(\'input.input-code\').val(), \r\n" +
"\t      \tpriceWithVat: popup.find(\'input.input-price\').val(), \r\n" +
"\t      \tcount: popup.find(\'input.input-count\').val(),\r\n" +
"\t      \tvatRate: popup.find(\'select.input-vat\').val(),\r\n" +
"\t      \tchange: popup.find(\'input.input-change\').is(\':checked\')\r\n\t      },\r\n" +
"\t      type: \'post\',\r\n\t      success: function (resultData) {\r\n\t        if (resultData.Success)\r\n" +
"\t         \tlocation.reload(); \r\n\t        else\r\n" +
"\t        \twindow.info.show(\'Chyba zpracování: \' + resultData.Messages[0],false,5000);\r\n" +
"\t      }\r\n\t   });\r\n\t}   \r\n\r\n\t\r\n    $(function () {\r\n        //var tab = $(\'.tabs\').koobooTab();\r\n" +
"\t\t/*var tabChange = function() {\r\n\t\t\t// change visibility of buttons by selected tab\r\n" +
"            if ($(\'#smtpInfo\').is(\':hidden\')) {\r\n                $(\'xxx\').hide();\r\n            }\r\n" +
"\t\t};\r\n\t\tsetTimeout(tabChange, 100);\r\n        $(window).on(\'hashchange\', function () {\r\n" +
"        \ttabChange();\r\n        });\r\n        */\r\n        \r\n        // show first tab\r\n" +
"        //setTimeout(function() { $(\'.tab-content:first\').show(); }, 100);\r\n        \r\n" +
"        // find product\r\n        $(\'#quick-find\').val(\'\').autocomplete( {\r\n" +
"              html: true,\r\n\t\t      source: \'");

            
            #line 850 "../../Views/TextContent/Order.cshtml"
                 Write(Html.Raw(Url.Action("QuickFind", new { moduleName = "EvvoLioModule", controller = "OrderAdmin", repositoryName = repositoryName})));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t      minLength: 2,\r\n\t\t      focus: function( event, ui ) {\r\n" +
"                //$(\'#quick-find\').val( ui.item.label );\r\n                return false;\r\n" +
"              },\r\n             select: function( event, ui ) {\r\n" +
"                $(\'#quick-find\').val( \'\' );\r\n                var popup = $(\'.new-item-count\');\r\n" +
"                popup.data(\'productUUID\', ui.item.productUUID);\r\n" +
"                popup.data(\'variantUUID\', ui.item.variantUUID);\r\n" +
"                popup.find(\'input.input-count\').val(\'1\');\r\n" +
"                popup.find(\'.product span\').html(ui.item.label);\r\n                popup.show();\r\n" +
"                \r\n            \treturn false;\r\n\t\t      }\r\n" +
"\t\t\t}).data( \"autocomplete\" )._renderItem = function( ul, item ) {\r\n" +
"                return $( \"<li></li>\" )\r\n                .data( \"item.autocomplete\", item )\r\n" +
"                .append( \"<a>\"+ item.label + \"</a>\" ) \r\n                .appendTo( ul );\r\n" +
"            };\r\n            \r\n       \r\n            \r\n       \r\n    });\r\n    \r\n");

            
            #line 893 "../../Views/TextContent/Order.cshtml"
    queryDictionary = queryDictionary.Merge("ModuleKey", "eshop").Merge("Controller", "Store").Merge("Area", "synetra.cz");
    
        
#line default
#line hidden
WriteLiteral("\r\n    function createInvoice(sender) {\r\n\t\t\r\n\t\tajaxPost(sender,\'");

            
            #line 896 "../../Views/TextContent/Order.cshtml"
   Write(Html.Raw(Url.Action("CreateInvoice", queryDictionary)));

            
            #line default
            #line hidden
WriteLiteral("\', { \r\n        \torderUUID: \'");

            
            #line 897 "../../Views/TextContent/Order.cshtml"
              Write(Model.UUID);

            
            #line default
            #line hidden
WriteLiteral("\'\r\n        }, function(sender, data) {\r\n        \tlocation.reload();\r\n        });\t\r\n\t}\r\n\t    \r\n</script>");

        }
    }
}
#pragma warning restore 1591
