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
    
    
    #line 1 "..\..\Areas\EvvoLioModule\Views\Order\Zasilkovna.cshtml"
    using Kooboo.CMS.Content.Models;
    
    #line default
    #line hidden
    using Kooboo.CMS.Content.Query;
    
    #line 2 "..\..\Areas\EvvoLioModule\Views\Order\Zasilkovna.cshtml"
    using Kooboo.CMS.Sites.Models;
    
    #line default
    #line hidden
    using Kooboo.CMS.Sites.View;
    using Elvavex.CMS.Eshop;
    using EvvoLio;
    using Kooboo.CMS.Content.Services;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/EvvoLioModule/Views/Order/Zasilkovna.cshtml")]
    public class Zasilkovna_view : System.Web.Mvc.WebViewPage<dynamic>
    {
        public Zasilkovna_view()
        {
        }
        public override void Execute()
        {
            WriteLiteral("\r\n");
            
            #line 4 "..\..\Areas\EvvoLioModule\Views\Order\Zasilkovna.cshtml"
            
    #line default
    #line hidden
            
            #line 4 "..\..\Areas\EvvoLioModule\Views\Order\Zasilkovna.cshtml"
              
                var zasilkovna = (Elvavex.CMS.Eshop.Services.DeliveryServices.ZasilkovnaDelivery)ViewBag.DeliveryService;
                var deliveriesJson = JsonHelper.ToJSON(zasilkovna.DeliveryIds);
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div class=\"zasilkovna-box\">\r\n    <div id=\"open-packeta-widget\" class=\"open-p" +
"acketa-widget\" onclick=\"openWidget()\">Vyberte pobočku Zásilkovny</div>\r\n    <span c" +
"lass=\"zasilkovna-selected-place delivery-place\">nevybráno</span>\r\n    <div class=" +
"\"hidden-validator\" style=\"width: 0px;height: 0px;overflow: hidden;border: 0;\">\r\n" +
"        <input type=\"hidden\" id=\"packeta-branch-id\" />\r\n        <input type=\"h" +
"idden\" id=\"packeta-branch-name\" />\r\n\r\n        <input type=\"text\" id=\"zasilkovna" +
"-validator\" data-val-required=\"Není vybrána pobočka zásilkovny.\" data-val=\"\" cla" +
"ss=\"povinne  delivery-validator delivery-select\" required />\r\n    </div>\r\n</div>" +
"\r\n\r\n<div class=\"zasilkovna-pop\">\r\n    <div class=\"zasilkovna-window\">\r\n        " +
"<iframe sandbox=\"allow-scripts allow-same-origin\" allow=\"geolocation\" id=\"packeta-" +
"widget\"></iframe>\r\n    </div>\r\n</div>\r\n\r\n\r\n<script>\r\n    // array of deliver" +
"ies for zasilkovna\r\n    var deliveries = ");
            
            #line 31 "..\..\Areas\EvvoLioModule\Views\Order\Zasilkovna.cshtml"
       Write(deliveriesJson);
            
            #line default
            #line hidden
            WriteLiteral(";\r\n\r\n    // set YOUR Packeta API key\r\n    var packetaApiKey = \'");
            
            #line 34 "..\..\Areas\EvvoLioModule\Views\Order\Zasilkovna.cshtml"
                    Write(ViewBag.DeliveryService.ApiKey);
            
            #line default
            #line hidden
            WriteLiteral("\';\r\n\r\n    // we define packeta widget base url\r\n    var packetWidgetBaseUrl =" +
" \'https://widget.packeta.com/v6\';\r\n\r\n    // we define id of packeta widget ifram" +
"e\r\n    var idPacketaWidget = \'packeta-widget\';\r\n\r\n    // we define useful functio" +
"n for packeta widget hiding\r\n    var hidePacketaWidget = function () {\r\n      doc" +
"ument.getElementById(idPacketaWidget).style.display = \'none\';\r\n    };\r\n\r\n    fun" +
"ction openWidget() {\r\n                     // we set src attribute to packeta wid" +
"get url\r\n        document.getElementById(idPacketaWidget).src = packetWidgetBaseU" +
"rl + \'/#/?webUrl=\' + encodeURIComponent(window.location.href) + \"&apiKey=\" + pa" +
"cketaApiKey;\r\n\r\n        document.getElementById(idPacketaWidget).style.display =" +
" \'block\';\r\n        $(\".zasilkovna-pop\").show();\r\n    }\r\n\r\n    function setBranch" +
"(data) {\r\n        var branchName = \'\';\r\n        if (data)\r\n            branchNam" +
"e = data.packetaBranchId + \" - \" + data.packetaSelectedData.place + \" - \" + data" +
".packetaSelectedData.nameStreet + \", \" + data.packetaSelectedData.zip;\r\n\r\n       " +
" document.getElementById(\'Order_DeliveryPlace\').value = branchName;\r\n        do" +
"cument.getElementById(\'zasilkovna-validator\').value = branchName;\r\n        docum" +
"ent.getElementById(\'zasilkovna-validator\').setAttribute(\"data-value\", branchName);" +
"\r\n        if (data)\r\n            $(\'.zasilkovna-selected-place\').text(data.packet" +
"aSelectedData.place + \" - \" + data.packetaSelectedData.nameStreet + \", \" + data.p" +
"acketaSelectedData.zip);\r\n        else\r\n            $(\'.zasilkovna-selected-place" +
"\').html(\'nevybráno\');\r\n\r\n\r\n    }\r\n\r\n    // we dynamically set URL (src attribute" +
") to our iframe after html content is fully loaded\r\n    // it is necessary to incl" +
"ude URL of page where the widget is currently implemented and shown\r\n    document.a" +
"ddEventListener(\'DOMContentLoaded\', function () {\r\n      // we bind packeta widge" +
"t listener to show up when packeta delivery option is picked\r\n      /*\r\n      doc" +
"ument.getElementById(\'open-packeta-widget\').addEventListener(\'click\', function " +
"() {{\r\n          openWidget();\r\n      }});\r\n      */\r\n    }, false);\r\n\r\n\r\n\r\n    " +
"// we create event listener for event of type message which widget uses to commun" +
"icate with application\r\n    window.addEventListener(\'message\', function (e) {\r\n    " +
"  // we check if incoming message\'s event origin is really from packeta widget u" +
"rl\r\n      if (!packetWidgetBaseUrl.startsWith(e.origin.toLowerCase() + \'/\')) {\r\n        r" +
"eturn;\r\n      }\r\n\r\n      var data = e.data; // we extract data from the event pa" +
"ram and store it in data variable\r\n\r\n      // there are several information widg" +
"et provides\r\n      // one of them is if incoming message event was triggered by w" +
"idget close (we hide the iframe in our example case)\r\n      if (data.closePacketa" +
"Widget) {\r\n        hidePacketaWidget();\r\n        $(\".zasilkovna-pop\").hide();\r\n " +
"       return;\r\n      }\r\n\r\n      // when initializing widget, message event is t" +
"riggered automatically, so here we check if the data contains\r\n      // required" +
" packeta ID, it is also security element\r\n      if (!data.packetaBranchId) {\r\n    " +
"    return;\r\n      }\r\n\r\n      // after branch is picked, we close (we hide the ifr" +
"ame in our example case) packeta widget\r\n      hidePacketaWidget();\r\n      $(\"." +
"zasilkovna-pop\").hide();\r\n\r\n      // we fill our hidden packeta ID input with re" +
"al packeta widget incoming ID\r\n      setBranch(data);\r\n      }, false);\r\n\r\n    app" +
".load(\'zasilkovna\', function () {\r\n        var z_orderDeliveryChange = orderModel." +
"deliveryChange;\r\n        var lastDelivery = orderModel.data.CurrentDeliveryId();\r" +
"\n        orderModel.deliveryChange = function (item) {\r\n            var newDelive" +
"ry = item.Id();\r\n\r\n            if (document.getElementById(\'Order_DeliveryPlace\')" +
".value != \'\' && deliveries.indexOf(lastDelivery) > -1 && deliveries.indexOf(newDe" +
"livery) == -1) {\r\n                if (!confirm(\'Změna dopravy zruší Vámi vybranou" +
" položku zásilkovny. Chcete pokračovat?\')) {\r\n                    return;\r\n       " +
"         }\r\n\r\n                setBranch(null);\r\n            }\r\n            last" +
"Delivery = newDelivery;\r\n            z_orderDeliveryChange(item);\r\n        }\r\n " +
"   }, [\'order-scripts\']);\r\n    \r\n</script>  ");
        }
    }
}
#pragma warning restore 1591
