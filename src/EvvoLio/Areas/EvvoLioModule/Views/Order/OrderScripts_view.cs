#pragma warning disable 1591

namespace EvvoLio.Areas.EvvoLioModule.Views.Order
{
    #line hidden
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using Kooboo.CMS.Content;
    using Kooboo.CMS.Content.Models;
    using Kooboo.CMS.Content.Persistence;
    using Kooboo.CMS.Content.Query;
    using Kooboo.CMS.Sites.Extension;
    using Kooboo.CMS.Sites.Models;
    using Kooboo.CMS.Sites.View;
    using Kooboo.Extensions;
    using System.Linq;
    using EvvoLio.Models;
    using Kooboo.Web.Script.Serialization;
    
    
    #line 1 "..\..\Areas\EvvoLioModule\Views\Order\_OrderScripts.cshtml"
    using Kooboo.CMS.Content.Models;
    
    #line default
    #line hidden
    using Kooboo.CMS.Content.Query;
    
    #line 2 "..\..\Areas\EvvoLioModule\Views\Order\_OrderScripts.cshtml"
    using Kooboo.CMS.Sites.Models;
    
    #line default
    #line hidden
    using Kooboo.CMS.Sites.View;
    using Elvavex.CMS.Eshop;
    using EvvoLio;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/EvvoLioModule/Views/Order/_OrderScripts.cshtml")]
    public class OrderScripts_view : System.Web.Mvc.WebViewPage<EvvoLio.Models.OrderModel>
    {
        public OrderScripts_view()
        {
        }
        public override void Execute()
        {
            WriteLiteral("\r\n");
            
            #line 4 "..\..\Areas\EvvoLioModule\Views\Order\_OrderScripts.cshtml"
  Html.FrontHtml().IncludeScript("//cdnjs.cloudflare.com/ajax/libs/jquery-validate/1.19.0/jquery.validate.min.js");
            
            #line default
            #line hidden
            
            #line 5 "..\..\Areas\EvvoLioModule\Views\Order\_OrderScripts.cshtml"
Html.FrontHtml().IncludeScript("//cdnjs.cloudflare.com/ajax/libs/jquery-validate/1.19.0/additional-methods.min.js");
            
            #line default
            #line hidden
            
            #line 6 "..\..\Areas\EvvoLioModule\Views\Order\_OrderScripts.cshtml"
Html.FrontHtml().IncludeScript("//cdnjs.cloudflare.com/ajax/libs/jquery-validation-unobtrusive/3.2.11/jquery.validate.unobtrusive.min.js");
            
            #line default
            #line hidden
            
            #line 7 "..\..\Areas\EvvoLioModule\Views\Order\_OrderScripts.cshtml"
Html.FrontHtml().IncludeScript("//cdnjs.cloudflare.com/ajax/libs/knockout/3.4.2/knockout-min.js");
            
            #line default
            #line hidden
            
            #line 8 "..\..\Areas\EvvoLioModule\Views\Order\_OrderScripts.cshtml"
Html.FrontHtml().IncludeScript("//cdnjs.cloudflare.com/ajax/libs/knockout.mapping/2.4.1/knockout.mapping.min.js");
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n<script>\r\n\r\n\tvar orderModel;\r\n\t\r\n    function orderViewModel() {\r\n        " +
"var self = this;\r\n        \r\n        self.container = {};\r\n        self.loading " +
"= $(\'.loading\');\r\n        \r\n        self.data = ko.mapping.fromJS(");
            
            #line 25 "..\..\Areas\EvvoLioModule\Views\Order\_OrderScripts.cshtml"
                                Write(Html.Raw(JsonHelper.ToJSON(Model).Replace("<", "\\u003c")));
            
            #line default
            #line hidden
            WriteLiteral(");\r\n        \r\n        self.updateModel = function(url,post,succes" +
"s) {\r\n        \tself.loading.show();\r\n        \tjQuery.ajax({\r\n\t\t\t        url: \'/" +
"EvvoLioModule/Order/\'+ url,\r\n\t\t\t        data: post,\r\n\t\t\t        type: " +
"\'post\',\r\n\t\t\t        success: function (resultData) {\r\n\t\t\t            self" +
".data = ko.mapping.fromJS(resultData, self.data);\r\n\t\t\t            self.init();\r" +
"\n\t\t\t            self.loading.hide();\r\n\r\n\t\t\t\t\t\tif (success)\r\n\t\t\t            " +
"\tsuccess.call();\r\n\t\t\t        },\r\n\t\t\t        error: function(error) {\r\n\t\t\t  " +
"      \talert(\'Chyba aktualizace objednávky: \' + error.statusText);\r\n\t\t\t        " +
"\tself.loading.hide();\r\n\t\t\t        }\r\n\t\t\t    });\r\n\t\t\t    \r\n\t\t\t// update " +
"basket info\r\n\t\t\t\t\t\t\r\n        }\r\n        \r\n        self.init = function() {" +
"\r\n        \t\r\n        }\r\n        \r\n        self.reload = function(item) {\r\n  " +
"      \t\tself.updateModel(\'GetBasket\',{ });\t \r\n        }\r\n        \r\n        se" +
"lf.deliveryChange = function(item) {\r\n        \t\tself.updateModel(\'ChangeDelivery" +
"\',{ deliveryId: item.Id });\t \r\n        }\r\n        \r\n        self.paymentChange" +
" = function(item) {\r\n        \t\tself.updateModel(\'ChangePayment\',{ paymentId: ite" +
"m.Id });\t \r\n        }\r\n        \r\n        self.nextPage = function() {\r\n        " +
"\tself.updateModel(\'NextPage\',{ }, function() { \r\n              self.loading.show" +
"();\r\n              window.location = \'/objednavka?page=\'+self.data.CurrentPage(); " +
"\r\n            } );\t\r\n        }\r\n        \r\n        self.checkEmail = function(em" +
"ailInput, onSuccess) {\r\n            return function() { // ko hack for firing on" +
" binding\r\n                var email= $(emailInput).val();\r\n                self" +
".loading.show();\r\n                jQuery.ajax({\r\n                    url: \'/EvvoLio" +
"Module/Order/CheckEmail\',\r\n                    data: { moduleKey: \'");
            
            #line 75 "..\..\Areas\EvvoLioModule\Views\Order\_OrderScripts.cshtml"
                                  Write(Model.ModuleKey);
            
            #line default
            #line hidden
            WriteLiteral("\', repositoryName: \'");
            
            #line 75 "..\..\Areas\EvvoLioModule\Views\Order\_OrderScripts.cshtml"
                                                              Write(Repository.Current.Name);
            
            #line default
            #line hidden
            WriteLiteral("\', siteName: \'");
            
            #line 75 "..\..\Areas\EvvoLioModule\Views\Order\_OrderScripts.cshtml"
                                                                                           Write(Site.Current.FullName);
            
            #line default
            #line hidden
            WriteLiteral("\', email: email },\r\n                    type: \'post\',\r\n              " +
"      success: function (resultData) {\r\n                        if (resultData." +
"Success) {\r\n                            if (onSuccess) \r\n                     " +
"           onSuccess(resultData);\r\n                            else    \r\n        " +
"                        window.location.reload();\r\n                        }\r\n    " +
"                    else {\r\n                            self.loading.hide();    \r" +
"\n                            alert(\'Chyba objednávky: \' + resultData.Messages);\r" +
"\n                        }\r\n                    },\r\n                    error:" +
" function(data) {\r\n                        self.loading.hide();    \r\n            " +
"            alert(\'Chyba objednávky: \' + data.statusText);\r\n                    }" +
"\r\n                });\r\n             };\r\n        }\r\n        \r\n        // delivery" +
" date\r\n        self.getDeliveryDate = function(deliveryId) {\r\n          var bus" +
"inessDays = 1;\r\n          var counter = 0; // set counter to 1 to count from ne" +
"xt business day\r\n      \t\tvar tmp = new Date();\r\n      \t\tif (tmp.getHours() >= 1" +
"1 && deliveryId != 5)\r\n      \t\t\tcounter++;\r\n      \t\t\t\r\n      \t\twhile( busine" +
"ssDays>0 ){\r\n      \t\t    var tmp = new Date();\r\n      \t\t    tmp.setDate( tmp.ge" +
"tDate() + counter++ );\r\n      \t\t    switch( tmp.getDay() ){\r\n      \t\t           " +
" case 0: case 6: break;// sunday & saturday\r\n      \t\t            default:\r\n    " +
"  \t\t                businessDays--;\r\n      \t\t            }; \r\n      \t\t}\r\n      " +
"\t\t\r\n      \t\t var tmp = new Date();\r\n      \t\t tmp.setDate( tmp.getDate() + c" +
"ounter );\r\n      \t\t return \'\' + tmp.getDate() + \".\" + (tmp.getMonth() + 1) + " +
"\". \" + tmp.getFullYear();\r\n      \t}\r\n        \r\n        self.isDelivery = funct" +
"ion(deliveries, element) {\r\n            for (var i = 0; i < deliveries.length; " +
"i++) {\r\n                if (self.data.CurrentDeliveryId() == deliveries[i]) {\r\n " +
"                   var sel = $(element).find(\".delivery-select\");\r\n              " +
"      if (sel.length > 0) {\r\n                        $(\"#Order_DeliveryPlace\").va" +
"l(sel.attr(\"data-value\"));\r\n                    }                    \r\n          " +
"          return true;\r\n                }\r\n            }        \r\n\t\t\t\r\n\t\t\tretur" +
"n false;\r\n\t\t}\r\n\t\t\r\n\t\tself.saveOrder = function(url, confirmRedirectOnError)" +
" {\r\n\t\t\treturn function() { // ko hack for firing on binding\r\n                " +
"self.loading.show();\r\n\t\t\t\t// validate\r\n\t\t\t\tvar form = self.container.find(" +
"\'form\');\r\n\t\t\t\tform.find(\'#RedirectUrl\').val(url);\r\n\t\t\t\tif (form.valid()) {" +
"\r\n\t\t\t\t\tform.submit();\r\n\t\t\t\t}\r\n\t\t\t\telse {\r\n\t\t\t\t\t$(\'.input-valida" +
"tion-error\').parents(\'.orderform-group\').not(\'.expanded\').find(\'.order-form-nam" +
"e\').click();\r\n\t\t\t\t\tlocation.hash = $(\'.input-validation-error:first\').attr" +
"(\'id\');\r\n\t\t\t\t\tif (confirmRedirectOnError) {\r\n\t\t\t\t\t\tif (confirm(\'Opravdu" +
" chcete opustit stránku bez uložení?\'))\r\n\t\t\t\t\t\t\twindow.location = url;\r\n\t" +
"\t\t\t\t}\r\n                    self.loading.hide(); \r\n\t\t\t\t}\r\n\t\t\t\t\t\t   \r\n\t\t" +
"\t}\r\n\t\t}\r\n\t\t\r\n\t\t\r\n\t\tself.postOrder = function() {\r\n\t\t\treturn function(" +
") { // ko hack for firing on binding\r\n\t\t\t\r\n\t\t\t\t//dodelat validaci\r\n\t\t\t" +
"\tvar form = self.container.find(\'form\');\r\n\t\t\t\tif (form.valid()) \r\n\t\t\t\t{\r\n" +
"\t\t\t\t\t$(\'.loading\').show();\r\n\t\t\t\t\tjQuery.ajax({\r\n\t\t\t\t        url: \'/EvvoLioMo" +
"dule/Order/AjaxSave?moduleKey=");
            
            #line 225 "..\..\Areas\EvvoLioModule\Views\Order\_OrderScripts.cshtml"
                        Write(Model.ModuleKey);
            
            #line default
            #line hidden
            WriteLiteral("&repositoryName=");
            
            #line 225 "..\..\Areas\EvvoLioModule\Views\Order\_OrderScripts.cshtml"
                                           Write(Repository.Current.Name);
            
            #line default
            #line hidden
            WriteLiteral("\',\r\n\t\t\t\t        data: $(\"form\").serialize(),\r\n\t\t\t\t        type: \'" +
"post\',\r\n\t\t\t\t        success: function (resultData) {\r\n\t\t\t\t            if" +
" (resultData.Success) {\r\n\t\t\t\t\t    \t\t            \r\n\t\t\t\t\t            window" +
".location = resultData.RedirectUrl;\r\n\t\t\t\t            }\r\n\t\t\t\t            e" +
"lse {\r\n\t\t\t\t            \tself.loading.hide();\t\r\n\t\t\t\t            \talert(\'Ch" +
"yba objednávky: \' + resultData.Messages);\r\n\t\t\t\t            }\r\n\t\t\t\t        }" +
",\r\n\t\t\t\t        error: function(data) {\r\n\t\t\t\t        \tself.loading.hide();" +
"\t\r\n\t\t\t\t        \talert(\'Chyba objednávky: \' + data.statusText);\r\n\t\t\t\t    " +
"    }\r\n\t\t\t\t    });\r\n\t\t\t    }\r\n\t\t\t    else\r\n\t\t\t    {\r\n\t\t\t    \tvar err" +
"orStr = \"\";\r\n\t\t\t    \tif($(\".povinne.input-validation-error,.povinne.error\")." +
"length>0)\r\n\t\t\t    \t{\r\n              errorStr = $($(\".povinne.input-validati" +
"on-error,.povinne.error\")[0]).attr(\"data-val-required\");\r\n              if (err" +
"orStr == \'\')\r\n\t\t\t    \t\t  errorStr = \"Vyberte správně dopravu! \";\r\n              " +
"  \r\n              errorStr += \"\\r\\n\";  \r\n\t\t\t    \t}\r\n\t\t\t    \t\r\n\t\t\t    \tif($(\'#" +
"terms\').is(\':checked\'))\r\n\t\t\t    \t{\r\n\t\t\t    \t\t\r\n\t\t\t    \t}\r\n\t\t\t    \telse" +
"\r\n\t\t\t    \t{\r\n\t\t\t    \t\terrorStr += \"Musíte souhlasit s obchodními podmínk" +
"ami! \";\r\n\t\t\t    \t}\r\n\t\t\t    \talert(errorStr);\r\n\t\t\t    }\r\n\t\t    }\r\n\t\t}\r\n  " +
"     \r\n    }\r\n    \r\n    \r\n    function orderInitModel() {\r\n    \r\n    \tvar $" +
"template = $(\'#orderBox\');\r\n        orderModel = new orderViewModel()\r\n        " +
"orderModel.container = $template;\r\n        $template.data(\"KO_ViewModel\", order" +
"Model);\r\n        ko.applyBindings(orderModel, $template[0]);\r\n       \torderMode" +
"l.init();\r\n       \t\r\n       \t\r\n       \t\r\n       \t// validate checkbox\r\n\t\tjQu" +
"ery.validator.unobtrusive.adapters.add(\"mustbetrue\", [\'maxint\'], function (opt" +
"ions) {\r\n\t        options.rules[\"mustbetrue\"] = options.params;\r\n\t        option" +
"s.messages[\"mustbetrue\"] = options.message;\r\n\t    });\r\n\t\r\n\t    jQuery.validat" +
"or.addMethod(\"mustbetrue\", function (value, element, params) {\r\n\t\r\n\t        if " +
"($(element).is(\':checked\')) {\r\n\t            return true;\r\n\t        }\r\n\t        " +
"else {\r\n\t            return false;\r\n\t        }\r\n\t    });\r\n\t    \r\n\t    \r\n  " +
"      orderModel.loading.hide();\r\n    }\r\n    \r\n    \r\n    \r\n\r\n    \r\n</script>    ");
        }
    }
}
#pragma warning restore 1591
