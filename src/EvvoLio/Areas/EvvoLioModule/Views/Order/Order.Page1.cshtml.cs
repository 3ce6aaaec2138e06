namespace EvvoLio.Areas.EvvoLioModule.Views.Order {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kooboo.CMS.Sites.Membership;
    using Kooboo.CMS.Sites.Globalization;
    using Kooboo.Web.Mvc.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/EvvoLioModule/Views/Order/Order.Page1.cshtml")]
    public class Order_Page1_view : System.Web.Mvc.WebViewPage<EvvoLio.Models.OrderModel> {
        public Order_Page1_view() {
        }

    private String getProfile(string value, string profile)
    {
        if (value == null && !String.IsNullOrEmpty(profile) && ViewBag.Member != null)
        {
            switch (profile.ToLower())
            {
                case "email":
                    value = (string)ViewBag.Member.Email;
                    break;
                default:
                    value = (string)ViewBag.Member.GetProfile(profile);
                    break;
            }
        }

        return value;
    }

    public HelperResult EditField(string name, string label, string value, string profile, string requiredMsg, string inputType = "text", string addInputAtributes = "", string addValidationsInfo = "")
    {
        return new HelperResult(writer => {
            List<ModelClientValidationRule> rules = new List<ModelClientValidationRule>();
            if (!String.IsNullOrEmpty(requiredMsg))
            {
                rules.Add(Validator.Required(SiteLabel.RawLabel(requiredMsg).ToString()).ClientValidationRule);
            }

            string cls = name.FormatAsClassname();
            value = getProfile(value, profile);

WriteLiteralTo(writer, "    <div");

WriteAttributeTo(writer, "class", Tuple.Create(" class=\"", 1101), Tuple.Create("\"", 1132)
, Tuple.Create(Tuple.Create("", 1109), Tuple.Create("order-row", 1109), true)
, Tuple.Create(Tuple.Create(" ", 1118), Tuple.Create("form-item-", 1119), true)
, Tuple.Create(Tuple.Create("", 1129), Tuple.Create<System.Object, System.Int32>(cls, 1129), false)
);

WriteLiteralTo(writer, ">\r\n        <label");

WriteAttributeTo(writer, "for", Tuple.Create(" for=\"", 1150), Tuple.Create("\"", 1186)
, Tuple.Create(Tuple.Create("", 1156), Tuple.Create<System.Object, System.Int32>(name.FormatAsClassname(), 1156), false)
, Tuple.Create(Tuple.Create("", 1183), Tuple.Create("_id", 1183), true)
);

WriteLiteralTo(writer, " class=\"order-name\"");

WriteLiteralTo(writer, ">");

WriteTo(writer, SiteLabel.Label(label));

WriteLiteralTo(writer, "</label>\r\n        <input");

WriteLiteralTo(writer, " class=\"order-input\"");

WriteAttributeTo(writer, "id", Tuple.Create(" id=\"", 1268), Tuple.Create("\"", 1303)
, Tuple.Create(Tuple.Create("", 1273), Tuple.Create<System.Object, System.Int32>(name.FormatAsClassname(), 1273), false)
, Tuple.Create(Tuple.Create("", 1300), Tuple.Create("_id", 1300), true)
);

WriteAttributeTo(writer, "name", Tuple.Create(" name=\"", 1304), Tuple.Create("\"", 1316)
, Tuple.Create(Tuple.Create("", 1311), Tuple.Create<System.Object, System.Int32>(name, 1311), false)
);

WriteAttributeTo(writer, "type", Tuple.Create(" type=\"", 1317), Tuple.Create("\"", 1334)
, Tuple.Create(Tuple.Create("", 1324), Tuple.Create<System.Object, System.Int32>(inputType, 1324), false)
);

WriteAttributeTo(writer, "value", Tuple.Create(" value=\"", 1335), Tuple.Create("\"", 1349)
, Tuple.Create(Tuple.Create("", 1343), Tuple.Create<System.Object, System.Int32>(value, 1343), false)
);

WriteLiteralTo(writer, " ");

WriteTo(writer, Kooboo.Web.Mvc.Html.ValidationExtensions.GenerateHtmlAttributes(rules));

WriteLiteralTo(writer, " ");

WriteTo(writer, Html.Raw(addInputAtributes));

WriteLiteralTo(writer, "  />\r\n");

WriteLiteralTo(writer, "        ");

WriteTo(writer, Html.ValidationMessageForInput(name));

WriteLiteralTo(writer, "\r\n");

WriteLiteralTo(writer, "        ");

WriteTo(writer, Html.Raw(addValidationsInfo));

WriteLiteralTo(writer, "\r\n        <div");

WriteLiteralTo(writer, " class=\"cl\"");

WriteLiteralTo(writer, "></div>\r\n    </div>\r\n");

        });
    }

        public override void Execute() {

            
            #line 6 "..\..\Views\Order\Order.Page1.cshtml"
   
    var CurrentUser = this.ViewContext.HttpContext.Membership().GetMembershipUser();
    ViewBag.Member = CurrentUser;

    
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n    \r\n\r\n\r\n<div");

WriteLiteral(" id=\"orderBox\"");

WriteLiteral("  class=\"objednavka\"");

WriteLiteral(">\r\n    \r\n    \r\n\t<div");

WriteLiteral(" class=\"kosik-nadpis\"");

WriteLiteral("><h1>Objednávka - krok 1/2</h1></div>\r\n\t\r\n");


            
            #line 85 "..\..\Views\Order\Order.Page1.cshtml"
     if (CurrentUser == null)
     {

            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteLiteral(" class=\"mail-box\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"order-row\"");

WriteLiteral("><div");

WriteLiteral(" class=\"order-name\"");

WriteLiteral(">Zadejte Váš e-mail:</div>\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"order-input order-input-mail\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1897), Tuple.Create("\"", 1933)
            
            #line 87 "..\..\Views\Order\Order.Page1.cshtml"
, Tuple.Create(Tuple.Create("", 1905), Tuple.Create<System.Object, System.Int32>(Model.Order.Email
            
            #line default
            #line hidden
, 1905), false)
);

WriteLiteral(" />\r\n        <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"Pokračovat\"");

WriteLiteral(" class=\"row-btn btn-email-cont\"");

WriteLiteral(" data-bind=\"click: $root.checkEmail(\'.order-input-mail\', onCheckEmail)\"");

WriteLiteral(" />\r\n        <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"Změnit email\"");

WriteLiteral(" class=\"row-btn btn-email-change\"");

WriteLiteral(" onclick=\"changeEmail()\"");

WriteLiteral(" style=\"display: none\"");

WriteLiteral("/>        \r\n        <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>        \r\n        <div");

WriteLiteral(" class=\"must-login\"");

WriteLiteral(" style=\"display: none\"");

WriteLiteral(">\r\n          Pro tento e-mail již evidujeme registrovaného uživatele, <a");

WriteLiteral(" href=\"/Member/Login?returnUrl=/objednavka?page=1\"");

WriteLiteral(">přihlaste se...</a>           \r\n        </div>\r\n      </div>\r\n    </div>\r\n" +
"");


            
            #line 164 "..\..\Views\Order\Order.Page1.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 166 "..\..\Views\Order\Order.Page1.cshtml"
    using (Html.BeginForm())
    {


            
            #line default
            #line hidden
            
            #line 168 "..\..\Views\Order\Order.Page1.cshtml"
Write(Html.HiddenFor(m => m.RedirectUrl));


            
            #line default
            #line hidden
WriteLiteral("\t<!-- ko if: data.HasErrors() -->\r\n");

WriteLiteral("\t<div");

WriteLiteral(" class=\"server-error\"");

WriteLiteral(" data-bind=\"text: data.ErrorText\"");

WriteLiteral(" ></div>\r\n");

WriteLiteral("\t<!-- /ko -->\r\n");



            
            #line 172 "..\..\Views\Order\Order.Page1.cshtml"
 if (CurrentUser != null)
 {

            
            #line default
            #line hidden
WriteLiteral("\t    <div");

WriteLiteral(" class=\"logged-info\"");

WriteLiteral(">\r\n\t        <div");

WriteLiteral(" class=\"avatar\"");

WriteLiteral("></div>\r\n\t        <div");

WriteLiteral(" class=\"log-name\"");

WriteLiteral(">\r\n\t           Přihlášený: <span>");

            
            #line 176 "..\..\Views\Order\Order.Page1.cshtml"
                        Write(CurrentUser.GetProfile("FirstName"));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 176 "..\..\Views\Order\Order.Page1.cshtml"
                                                              Write(CurrentUser.GetProfile("LastName"));

            
            #line default
            #line hidden
WriteLiteral("</span> [");

            
            #line 176 "..\..\Views\Order\Order.Page1.cshtml"
                                                                                                  Write(CurrentUser.Email);

            
            #line default
            #line hidden
WriteLiteral("]\r\n\t        </div>\r\n\t        <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>    \r\n\t    </div>  \r\n");


            
            #line 180 "..\..\Views\Order\Order.Page1.cshtml"
 }

            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteAttribute("class", Tuple.Create(" class=\"", 3083), Tuple.Create("\"", 3144)
, Tuple.Create(Tuple.Create("", 3091), Tuple.Create("order-box", 3091), true)
            
            #line 181 "..\..\Views\Order\Order.Page1.cshtml"
, Tuple.Create(Tuple.Create(" ", 3100), Tuple.Create<System.Object, System.Int32>(CurrentUser != null ? "" : "expanded"
            
            #line default
            #line hidden
, 3101), false)
);

WriteLiteral(">\r\n  \t\t<div");

WriteLiteral(" class=\"order-box-over\"");

WriteLiteral("></div>\r\n\t\t<div");

WriteLiteral(" class=\"order-box-top\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"order-left\"");

WriteLiteral(" >\r\n");

WriteLiteral("\t\t\t");

            
            #line 184 "..\..\Views\Order\Order.Page1.cshtml"
       Write(EditField("Order.Address.Name", "Jméno:", Model.Order.Address.Name, "FirstName", "Jméno je povinný údaj!", "text", "autocomplete=\"given-name\"", ""));

            
            #line default
            #line hidden
WriteLiteral("\t\r\n");

WriteLiteral("\t\t    ");

            
            #line 185 "..\..\Views\Order\Order.Page1.cshtml"
       Write(EditField("Order.Address.Surname", "Příjmení:", Model.Order.Address.Surname, "LastName", "Příjmení je povinný údaj!", "text", "autocomplete=\"family-name\"", ""));

            
            #line default
            #line hidden
WriteLiteral("\t\r\n");

WriteLiteral("\t\t    ");

            
            #line 186 "..\..\Views\Order\Order.Page1.cshtml"
       Write(EditField("Order.Address.Street", "Ulice a číslo popisné:", Model.Order.Address.Street, "Address", "Adresa je povinný údaj!", "text", "autocomplete=\"street-address\"", ""));

            
            #line default
            #line hidden
WriteLiteral("\t\r\n");

WriteLiteral("\t\t\t");

            
            #line 187 "..\..\Views\Order\Order.Page1.cshtml"
       Write(EditField("Order.Address.City", "Město:", Model.Order.Address.City, "City", "Město je povinný údaj!", "text", "autocomplete=\"address-level2\"", ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t");

            
            #line 188 "..\..\Views\Order\Order.Page1.cshtml"
       Write(EditField("Order.Address.PostCode", "PSČ:", Model.Order.Address.PostCode, "PostCode", "PSČ je povinný údaj!", "text", "autocomplete=\"postal-code\" data-val-regex-pattern=\"^\\d{3} ?\\d{2}$\" data-val-regex=\"Neplatný formát PSČ.\"", ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\r\n\t\t\t<div");

WriteLiteral(" class=\"order-row form-item-stat\"");

WriteLiteral(">\r\n        \t<label");

WriteLiteral(" for=\"Order_Address_Country_id\"");

WriteLiteral(" class=\"order-name\"");

WriteLiteral(">");

            
            #line 191 "..\..\Views\Order\Order.Page1.cshtml"
                                                           Write(SiteLabel.Label("Stát"));

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n        \t<select");

WriteLiteral(" id=\"Order_Address_Country_id\"");

WriteLiteral(" name=\"Order.Address.Country\"");

WriteLiteral(" >\r\n        \t\t<option");

WriteLiteral(" value=\"CZ\"");

WriteLiteral(" ");

            
            #line 192 "..\..\Views\Order\Order.Page1.cshtml"
                                 Write(Html.Raw(Model.Order.Address.Country == "CZ" ? "selected" : ""));

            
            #line default
            #line hidden
WriteLiteral(">Česká republika</option>\r\n            <option");

WriteLiteral(" value=\"SK\"");

WriteLiteral(" ");

            
            #line 193 "..\..\Views\Order\Order.Page1.cshtml"
                                 Write(Html.Raw(Model.Order.Address.Country == "SK" ? "selected" : ""));

            
            #line default
            #line hidden
WriteLiteral(">Slovensko</option>\r\n        \t</select>\r\n");

WriteLiteral("        \t");

            
            #line 195 "..\..\Views\Order\Order.Page1.cshtml"
   Write(Html.ValidationMessageForInput("Order.Address.Country"));

            
            #line default
            #line hidden
WriteLiteral("\r\n      \t\t<div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n    \t\t</div>\r\n    \t</div>\r\n    \t<div");

WriteLiteral(" class=\"order-right\"");

WriteLiteral(">    \t   \r\n");

WriteLiteral("    \t  ");

            
            #line 199 "..\..\Views\Order\Order.Page1.cshtml"
        Write(EditField("Email", "E-mail:", Model.Order.Email, "Email", "E-mail je povinný údaj!", "text", "disabled=\"\"", ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n    \t  <input");

WriteLiteral(" id=\"Order_Email_id\"");

WriteLiteral(" name=\"Order.Email\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" />   \t    \r\n");

WriteLiteral("        ");

            
            #line 200 "..\..\Views\Order\Order.Page1.cshtml"
   Write(EditField("Order.Address.Phone", "Telefon:", Model.Order.Address.Phone, "Phone", "Telefon je povinný údaj!", "text", "autocomplete=\"tel\" data-val-regex-pattern=\"^(\\+420|\\+421)? ?[0-9]{3} ?[0-9]{3} ?[0-9]{3}$\" data-val-regex=\"Neplatný formát telefoního čísla.\"", ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 201 "..\..\Views\Order\Order.Page1.cshtml"
   Write(EditField("Order.Address.Company", "Firma:", Model.Order.Address.Company, "Company", "", "text", "autocomplete=\"organization\"", ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t    \t");

            
            #line 202 "..\..\Views\Order\Order.Page1.cshtml"
   Write(EditField("Order.IC", "IČ:", Model.Order.IC, "IC", "", "text", "", ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    \t\t");

            
            #line 203 "..\..\Views\Order\Order.Page1.cshtml"
   Write(EditField("Order.DIC", "DIČ:", Model.Order.DIC, "DIC", "", "text", "", ""));

            
            #line default
            #line hidden
WriteLiteral("          \r\n\t\t  </div>\r\n      <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div> \r\n\t    </div>\r\n  \t\r\n");

WriteLiteral("  \t    ");

            
            #line 211 "..\..\Views\Order\Order.Page1.cshtml"
        Write(Html.CheckBoxFor(m => Model.UseDeliveryAddress, new { @class = "check", onclick = "$('.delivery-address').toggle();" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n  \t\t");

WriteLiteral("\r\n  \t\t<label");

WriteLiteral(" for=\"UseDeliveryAddress\"");

WriteLiteral(" class=\"check-name\"");

WriteLiteral(">Jiná dodací adresa</label><div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n  \r\n\t  \t<div");

WriteLiteral(" class=\"delivery-address\"");

WriteLiteral(" ");

            
            #line 214 "..\..\Views\Order\Order.Page1.cshtml"
                                 Write(Html.Raw(Model.UseDeliveryAddress ? "style=\"display:block;\"" : ""));

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("\t    \t");

            
            #line 215 "..\..\Views\Order\Order.Page1.cshtml"
   Write(EditField("Order.DeliveryAddress.Name", "Jméno:", Model.Order.DeliveryAddress.Name, "Delivery.Name", "", "text", "", ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t    \t");

            
            #line 216 "..\..\Views\Order\Order.Page1.cshtml"
   Write(EditField("Order.DeliveryAddress.Surname", "Příjmení:", Model.Order.DeliveryAddress.Surname, "Delivery.Surname", "", "text", "", ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 217 "..\..\Views\Order\Order.Page1.cshtml"
   Write(EditField("Order.DeliveryAddress.Company", "Firma:", Model.Order.DeliveryAddress.Company, "Delivery.Company", "", "text", "", ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t     \t");

            
            #line 218 "..\..\Views\Order\Order.Page1.cshtml"
   Write(EditField("Order.DeliveryAddress.Phone", "Telefon:", Model.Order.DeliveryAddress.Phone, "Delivery.Phone", "", "text", "", ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 219 "..\..\Views\Order\Order.Page1.cshtml"
   Write(EditField("Order.DeliveryAddress.Street", "Ulice a číslo popisné:", Model.Order.DeliveryAddress.Street, "Delivery.Street", "", "text", "", ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t     \t");

            
            #line 220 "..\..\Views\Order\Order.Page1.cshtml"
   Write(EditField("Order.DeliveryAddress.PostCode", "PSČ:", Model.Order.DeliveryAddress.PostCode, "Delivery.PostCode", "", "text", "", ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t     \t");

            
            #line 221 "..\..\Views\Order\Order.Page1.cshtml"
   Write(EditField("Order.DeliveryAddress.City", "Město:", Model.Order.DeliveryAddress.City, "Delivery.City", "", "text", "", ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t     \t\r\n\t     \t<div");

WriteLiteral(" class=\"order-row form-item-stat\"");

WriteLiteral(">\r\n                <label");

WriteLiteral(" for=\"Order_DeliveryAddress_Country_id\"");

WriteLiteral(" class=\"order-name\"");

WriteLiteral(">");

            
            #line 224 "..\..\Views\Order\Order.Page1.cshtml"
                                                                        Write(SiteLabel.Label("Stát:"));

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                <select");

WriteLiteral(" id=\"Order_DeliveryAddress_Country_id\"");

WriteLiteral(" name=\"Order.DeliveryAddress.Country\"");

WriteLiteral(" >\r\n                     <option");

WriteLiteral(" value=\"CZ\"");

WriteLiteral(" ");

            
            #line 225 "..\..\Views\Order\Order.Page1.cshtml"
                                          Write(Html.Raw(Model.Order.DeliveryAddress.Country == "CZ" ? "selected" : ""));

            
            #line default
            #line hidden
WriteLiteral(">Česká republika</option>\r\n                     <option");

WriteLiteral(" value=\"SK\"");

WriteLiteral(" ");

            
            #line 226 "..\..\Views\Order\Order.Page1.cshtml"
                                          Write(Html.Raw(Model.Order.DeliveryAddress.Country == "SK" ? "selected" : ""));

            
            #line default
            #line hidden
WriteLiteral(">Slovensko</option>\r\n                </select>\r\n");

WriteLiteral("                ");

            
            #line 228 "..\..\Views\Order\Order.Page1.cshtml"
           Write(Html.ValidationMessageForInput("Order.DeliveryAddress.Country"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n            </div>\r\n\t     \t\r\n\t  \t</div>  \r\n  \t  \r\n      ");

WriteLiteral("\r\n      \r\n  \t\t<div");

WriteLiteral(" class=\"order-row poznamka\"");

WriteLiteral("><div");

WriteLiteral(" class=\"order-name\"");

WriteLiteral(">Poznámka:</div>");

            
            #line 234 "..\..\Views\Order\Order.Page1.cshtml"
                                                          Write(Html.TextAreaFor(m => m.Order.Description, new { @class = "poznamka" }));

            
            #line default
            #line hidden
WriteLiteral("<div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div></div>\r\n  \r\n  \t</div>\r\n");

WriteLiteral("\t<div");

WriteLiteral(" class=\"buttons-box\"");

WriteLiteral(">\t\r\n  \t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn-back\"");

WriteLiteral(" data-bind=\"click: $root.saveOrder(\'/nakupni-kosik\',true)\"");

WriteLiteral(">Zpět do košíku</button>\t\t\r\n\t\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id = \"nextOrderStep\" class=\"btn-go\" data-bind=\"click: $root.saveOrder(\'/obje" +
"dnavka?page=2\',false)\">Pokračovat</button>\t\r\n    <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n\t</div>\r\n");


            
            #line 239 "..\..\Views\Order\Order.Page1.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n");


            
            #line 242 "..\..\Views\Order\Order.Page1.cshtml"
Write(Html.Partial("_OrderScripts"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\r\n<script");

WriteLiteral(@">

	var orderValidator;
	
	function onCheckEmail(data) {
	
       $("".order-box-over"").hide();
       $(""#nextOrderStep"").show();
       $('.btn-email-cont').hide();
       $('.btn-email-change').show();
       $("".order-input-mail"").prop('disabled', true);
       $('#Order_Email_id').val($("".order-input-mail"").val());
       $('#Email_id').val($("".order-input-mail"").val());
       
       // should login
       if (data.Model.MemberExist)           
          $("".must-login"").show();
       else 
          $("".must-login"").hide();
       
       $('.loading').hide();
    }
    
    function changeEmail() {
       $("".order-box-over"").show();
       $(""#nextOrderStep"").hide();
       $('.btn-email-cont').show();
       $('.btn-email-change').hide();
       $("".order-input-mail"").prop('disabled', false);
    }
    
	
	app.load('order-page-1', function () {	    
");

            
            #line 60 "..\..\Views\Order\Order.Page1.cshtml"
         if (String.IsNullOrEmpty(Model.Order.Email))
{

            
            #line default
            #line hidden
WriteLiteral("\t    ");

WriteLiteral("\r\n\t    $(\"#nextOrderStep\").hide();\r\n\t    ");

WriteLiteral("\r\n");


            
            #line 64 "..\..\Views\Order\Order.Page1.cshtml"
}
else
{

            
            #line default
            #line hidden
WriteLiteral("\t    ");

WriteLiteral("\r\n\t      $(\".order-box-over\").hide();\r\n          $(\".order-input-mail\").prop(\'d" +
"isabled\', true);\r\n          $(\".mail-box .row-btn\").hide();\r\n         ");

WriteLiteral("\r\n");


            
            #line 70 "..\..\Views\Order\Order.Page1.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\t    ");

            
            #line 71 "..\..\Views\Order\Order.Page1.cshtml"
     if (CurrentUser != null)
     {

            
            #line default
            #line hidden
WriteLiteral("        ");

WriteLiteral("\r\n        $(\"#nextOrderStep\").show();\r\n        $(\'#Order_Email_id\').val(\"" +
"");

            
            #line 74 "..\..\Views\Order\Order.Page1.cshtml"
Write(Html.Raw(HttpUtility.JavaScriptStringEncode(CurrentUser.Email)));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        $(\'#Email_id\').val(\"");

            
            #line 75 "..\..\Views\Order\Order.Page1.cshtml"
Write(Html.Raw(HttpUtility.JavaScriptStringEncode(CurrentUser.Email)));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        ");

WriteLiteral("\r\n");


            
            #line 77 "..\..\Views\Order\Order.Page1.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\t    \r\n\t\t$.validator.addMethod(\r\n            \"regex\",\r\n            funct" +
"ion(value, element, regexp) {\r\n                var re = new RegExp(regexp);" +
"\r\n                return this.optional(element) || re.test(value);\r\n   " +
"         },\r\n            \"Nesprávné údaje.\"\r\n    \t);\r\n    \t\r\n\t    var v = $" +
"(\'.objednavka form\').validate();\r\n\t    orderValidator = v;\r\n\t    v.settings" +
".ignore = [];\r\n\t    \r\n\t    $(\"#Order_DIC_id\").rules(\"add\", { regex: \"^[a-zA" +
"-Z]{2}[0-9]{8,10}$\" });\r\n\t    $(\"#Order_IC_id\").rules(\"add\", { regex: \"^[0-9]" +
"{8}$\" });\r\n\t    $(\"#Order_DeliveryAddress_Name_id\").rules(\"add\", { required: " +
"\"#UseDeliveryAddress:checked\" });\r\n\t    $(\"#Order_DeliveryAddress_Surname_id" +
"\").rules(\"add\", { required: \"#UseDeliveryAddress:checked\" });\r\n\t    $(\"#Or" +
"der_DeliveryAddress_Phone_id\").rules(\"add\", { required: \"#UseDeliveryAddress" +
":checked\" });\r\n\t    $(\"#Order_DeliveryAddress_Street_id\").rules(\"add\", { re" +
"quired: \"#UseDeliveryAddress:checked\" });\r\n\t    $(\"#Order_DeliveryAddress_Po" +
"stCode_id\").rules(\"add\", { required: \"#UseDeliveryAddress:checked\" });\r\n\t  " +
"  $(\"#Order_DeliveryAddress_City_id\").rules(\"add\", { required: \"#UseDelivery" +
"Address:checked\" });\r\n       \r\n\r\n\t\torderInitModel();\r\n\t\t\r\n\t\t\r\n\t\t\r\n\t\t" +
"$(\'.field-validation-warning.field-cp\').siblings(\'input\').change(function() {" +
"\r\n\t\t\tif ($(this).val() != \'\' && !/\\d/.test($(this).val()))\r\n\t\t\t\t$(this)" +
".siblings(\'.field-validation-warning\').show();\r\n\t\t\telse\r\n\t\t\t\t$(this).s" +
"iblings(\'.field-validation-warning\').hide();\r\n\t\t}).change();\r\n\t\t\r\n\t\t$(" +
"\'.form-item.phone input\').change(function () {\r\n\t\t\tvar item = $(this).par" +
"ent();\r\n\t\t\tvar phone = item.find(\'.phone-number\').val();\r\n\t\t\tif (phone !=" +
" \'\')\r\n\t\t\t\titem.find(\'.phone-full\').val(item.find(\'.phone-prefix\').val() " +
"+ \' \' +phone);\r\n\t\t\telse\r\n\t\t\t\titem.find(\'.phone-full\').val(\'\');\r\n\t\t})" +
";\r\n\t\t\r\n\t\t$(\'#RegisterUser\').change(function() {\r\n\t\t\tif ($(this).is(\':" +
"checked\'))\r\n\t\t\t\t$(\'.registration-in-order\').slideDown();\r\n\t\t\telse\r\n\t\t" +
"\t\t$(\'.registration-in-order\').slideUp();\r\n\t\t}).change();\r\n\t\t\r\n\t\t\r\n\t\t" +
"\r\n\t\t\r\n\t\t// check email\r\n");

WriteLiteral("\t\t");

            
            #line 148 "..\..\Views\Order\Order.Page1.cshtml"
Write(Html.Raw(String.IsNullOrEmpty(Model.Order.Email) ? "" : "$(\".mail-box .row-btn\").click();"));

            
            #line default
            #line hidden
WriteLiteral(@"
 
		// delivery address
		if ($(""#UseDeliveryAddress"").is("":checked"")) { 
		  $('.delivery-address').show();
		}  
 
     } ); 
     
     


</script>

");

        }
    }
}
#pragma warning restore 1591
