#pragma warning disable 1591

namespace EvvoLio.Areas.EvvoLioModule.Views.Order
{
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/EvvoLioModule/Views/Order/Balikovna.cshtml")]
    public class Balikovna_view : System.Web.Mvc.WebViewPage<dynamic>
    {
        public Balikovna_view()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"zasilkovna-box balikovna-box\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"open-balikovna-widget\"");

WriteLiteral(" class=\"open-packeta-widget\"");

WriteLiteral(" onclick=\"openBalikovnaWidget()\"");

WriteLiteral(" >Vyberte pobočku Balíkovny</div>\r\n    <span");

WriteLiteral(" class=\"popisek-vyber-zasilkovna\"");

WriteLiteral(">Místo pro doručení:</span><span");

WriteLiteral(" class=\"balikovna-selected-place delivery-place\"");

WriteLiteral(">nevybráno</span>\r\n    <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n    <div");

WriteLiteral(" class=\"hidden-validator\"");

WriteLiteral(" style=\"width: 0px;height: 0px;overflow: hidden;border: 0;\"");

WriteLiteral(">\r\n        \r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"balikovna-validator\"");

WriteLiteral(" data-val-required=\"\"");

WriteLiteral(" data-val=\"\"");

WriteLiteral(" class=\"povinne delivery-validator delivery-select\"");

WriteLiteral(" required />\r\n    </div>\r\n</div> \r\n\r\n\r\n<div");

WriteLiteral(" class=\"zasilkovna-pop balikovna-pop\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"zasilkovna-window\"");

WriteLiteral(">\r\n        <iframe");

WriteLiteral(" allow=\"geolocation\"");

WriteLiteral(" id=\"balikovna-widget\"");

WriteLiteral(" src=\"\"");

WriteLiteral(" ></iframe>\r\n    </div>\r\n</div>\r\n<script>\r\n\r\n    \r\n    // we define balikovna widget base url\r\n    var balikovnaWidgetBaseUrl = \'https://b2c.cpost.cz/locations/?type=BALIKOVNY\';\r\n  \r\n    // we define id of balikovna widget iframe\r\n    var idbalikovnaWidget = \'balikovna-widget\';\r\n  \r\n    // we define useful function for balikovna widget hiding\r\n    var hidebalikovnaWidget = function () {\r\n      document.getElementById(idbalikovnaWidget).style.display = \'none\';\r\n    };\r\n\r\n    function openBalikovnaWidget() {\r\n                     // we set src attribute to balikovna widget url\r\n        document.getElementById(idbalikovnaWidget).src = balikovnaWidgetBaseUrl;\r\n        document.getElementById(idbalikovnaWidget).style.display = \'block\';\r\n        $(\".balikovna-pop\").show();\r\n    }\r\n\r\n\r\n    function iframeListener(event) {\r\n        if (event.origin === \'https://b2c.cpost.cz\') {\r\n            if (event.data.message === \'pickerResult\') {\r\n                //alert(event.data.point.address)\r\n\r\n                hidebalikovnaWidget();\r\n                $(\".balikovna-pop\").hide();\r\n\r\n                // var val = e.params.data.data.PSC+ \" - \"+ e.params.data.data.NAZEV +\" - \" + e.params.data.data.ADRESA.replace(\'-\', \' \');\r\n                var balikovnaName = event.data.point.zip+ \" - \"+ event.data.point.name +\" - \" + event.data.point.address.replace(\'-\', \' \');\r\n                document.getElementById(\'Order_DeliveryPlace\').value = balikovnaName;                \r\n                document.getElementById(\'balikovna-validator\').value = balikovnaName;\r\n                document.getElementById(\'balikovna-validator\').setAttribute(\"data-value\", balikovnaName);\r\n                $(\'.balikovna-selected-place\').html(balikovnaName); \r\n            }\r\n        }\r\n    }\r\n\r\n    window.addEventListener(\'message\', iframeListener) \r\n</script>\r\n\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
