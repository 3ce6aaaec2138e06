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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/EvvoLioModule/Views/Order/NaPostu.cshtml")]
    public class NaPostu_view : System.Web.Mvc.WebViewPage<dynamic>
    {
        public NaPostu_view()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"zasilkovna-box napostu-box\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"open-napostu-widget\"");

WriteLiteral(" class=\"open-packeta-widget\"");

WriteLiteral(" onclick=\"opennapostuWidget()\"");

WriteLiteral(" >Vyberte pobočku pošty</div>\r\n    <span");

WriteLiteral(" class=\"popisek-vyber-zasilkovna\"");

WriteLiteral(">Místo pro doručení:</span><span");

WriteLiteral(" class=\"napostu-selected-place delivery-place\"");

WriteLiteral(">nevybráno</span>\r\n    <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n    <div");

WriteLiteral(" class=\"hidden-validator\"");

WriteLiteral(" style=\"width: 0px;height: 0px;overflow: hidden;border: 0;\"");

WriteLiteral(">\r\n        \r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"napostu-validator\"");

WriteLiteral(" data-val-required=\"\"");

WriteLiteral(" data-val=\"\"");

WriteLiteral(" class=\"povinne delivery-validator delivery-select\"");

WriteLiteral(" required />\r\n    </div>\r\n</div> \r\n\r\n\r\n<div");

WriteLiteral(" class=\"zasilkovna-pop napostu-pop\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"zasilkovna-window\"");

WriteLiteral(">\r\n        <iframe");

WriteLiteral(" allow=\"geolocation\"");

WriteLiteral(" id=\"napostu-widget\"");

WriteLiteral(" src=\"\"");

WriteLiteral(" ></iframe>\r\n    </div>\r\n</div>\r\n<script>\r\n\r\n    \r\n    // we define napostu widget base url\r\n    var napostuWidgetBaseUrl = \'https://b2c.cpost.cz/locations/?type=POST_OFFICE\';\r\n  \r\n    // we define id of napostu widget iframe\r\n    var idnapostuWidget = \'napostu-widget\';\r\n  \r\n    // we define useful function for napostu widget hiding\r\n    var hidenapostuWidget = function () {\r\n      document.getElementById(idnapostuWidget).style.display = \'none\';\r\n    };\r\n\r\n    function opennapostuWidget() {\r\n                     // we set src attribute to napostu widget url\r\n        document.getElementById(idnapostuWidget).src = napostuWidgetBaseUrl;\r\n        document.getElementById(idnapostuWidget).style.display = \'block\';\r\n        $(\".napostu-pop\").show();\r\n    }\r\n\r\n\r\n    function iframeListener(event) {\r\n        if (event.origin === \'https://b2c.cpost.cz\') {\r\n            if (event.data.message === \'pickerResult\') {\r\n                //alert(event.data.point.address)\r\n\r\n                hidenapostuWidget();\r\n                $(\".napostu-pop\").hide();\r\n\r\n                // var val = e.params.data.data.PSC+ \" - \"+ e.params.data.data.NAZEV +\" - \" + e.params.data.data.ADRESA.replace(\'-\', \' \');\r\n                var napostuName = event.data.point.zip+ \" - \"+ event.data.point.name +\" - \" + event.data.point.address.replace(\'-\', \' \');\r\n                document.getElementById(\'Order_DeliveryPlace\').value = napostuName;                \r\n                document.getElementById(\'napostu-validator\').value = napostuName;\r\n                document.getElementById(\'napostu-validator\').setAttribute(\"data-value\", napostuName);\r\n                $(\'.napostu-selected-place\').html(napostuName); \r\n            }\r\n        }\r\n    }\r\n\r\n    window.addEventListener(\'message\', iframeListener) \r\n</script>\r\n\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
