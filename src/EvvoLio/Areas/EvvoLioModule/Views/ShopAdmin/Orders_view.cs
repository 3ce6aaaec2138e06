namespace EvvoLio.Areas.EvvoLioModule.Views.ShopAdmin
{
    #line 1 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
    using System.IO;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using Microsoft;
    using Kooboo;
    using Kooboo.Globalization;
    using Kooboo.Web.Mvc;
    using Kooboo.Web.Mvc.Paging;
    using Kooboo.CMS.Web;
    using Kooboo.CMS.Account.Models;
    using Kooboo.CMS.Common;
    using Kooboo.CMS.Content.Models;
    using Kooboo.CMS.Content.Query;
    using Kooboo.CMS.Content.Query.Expressions;
    using Kooboo.CMS.Content.Services;
    using Kooboo.CMS.Sites.Extension;
    using Kooboo.CMS.Sites.Models;
    using Kooboo.CMS.Sites.Services;
    using Kooboo.CMS.Sites.View;
    using Kooboo.CMS.Web.Areas.Contents.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/EvvoLioModule/Views/ShopAdmin/Orders.cshtml")]
    public class Orders_view : System.Web.Mvc.WebViewPage<Kooboo.CMS.Web.Areas.Contents.Models.TextContentGrid>
    {
        public Orders_view()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
  
 
    Layout = "~/Views/Shared/ElvavexLayout.cshtml";
    Kooboo.Web.Mvc.Paging.PagedList<Kooboo.CMS.Content.Models.TextContent> orders = Elvavex.Helpers.GridHelper.PrepareGridData(this.Html, this.Model, out string viewName, out Kooboo.CMS.Content.Models.TextFolder folder, out Elvavex.Cms.Config.IConfig cfg);
    ViewBag.Title = folder.DisplayName;
    ViewBag.BodyClass = "admin-forms";
    
    var routeValues = this.ViewContext.RequestContext.AllRouteValues().Merge("return", this.Html.ViewContext.HttpContext.Request.RawUrl);
    
    routeValues.Remove("TargetToParent");
    this.ViewBag.IsTreeStyle = true;

    var textContentRouteValues = new
    {
        area = "ElvavexModule",
        folder = folder.FullName,
        repository = folder.Repository.Name,
        siteName = Kooboo.CMS.Sites.Models.Site.Current.FullName,
        NextUrl = Request.RawUrl
    };
    var ordersModel = (EvvoLio.Models.OrderFilterModel)this.ViewBag.FilterModel; 
    


#line default
#line hidden
WriteLiteral("\r\n\r\n");

            
            #line 36 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
DefineSection("Panel", () => { 

#line default
#line hidden
            this.WriteLiteral("\r\n   \r\n        <ul");

WriteLiteral(" class=\"panel\"");

WriteLiteral(">\r\n            \r\n            <li>\r\n                <a");

WriteAttribute("href", Tuple.Create(" href=\"", 1159), Tuple.Create("\"", 1226)
            
            #line 43 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
, Tuple.Create(Tuple.Create("", 1166), Tuple.Create<System.Object, System.Int32>(Url.Action("Delete", "TextContent", textContentRouteValues)
            
            #line default
            #line hidden
, 1166), false)
);

WriteLiteral(" data-show-on-check=\"Any\"");

WriteLiteral(" data-command-type=\"AjaxPost\"");

WriteLiteral(" data-confirm=\"");

            
            #line 43 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
                                                                                                                                                    Write("Opravdu chcete smazat vybrané záznamy?".Localize());

            
            #line default
            #line hidden
this.WriteLiteral("\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 44 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
               Write(Html.IconImage("delete"));

            
            #line default
            #line hidden
this.WriteLiteral(" ");

            
            #line 44 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
                                          Write("Smazat vybrané".Localize());

            
            #line default
            #line hidden
this.WriteLiteral("\r\n                </a>\r\n            </li>\r\n            \r\n");

            
            #line 49 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
             foreach (var group in Kooboo.CMS.Sites.Extension.UI.TopToolbar.ToolbarButtons.GetToolbarButtons(this.ViewContext.RequestContext))
            {
                
            
            #line default
            #line hidden
            
            #line 51 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
           Write(Html.Partial("_ToolbarGroupButtons", group));

            
            #line default
            #line hidden
            
            #line 51 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
                                                               
                
            }

            
            #line default
            #line hidden
this.WriteLiteral("        </ul>\r\n   \r\n\r\n");

            
            #line 57 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
});

            
            #line default
            #line hidden
this.WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"admin-forms shopadmin-orders\"");

WriteLiteral(">\r\n            \r\n            <div");

WriteLiteral(" class=\"nadpis-sekce\"");

WriteLiteral(">\r\n                <span>");

            
            #line 63 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
                 Write(ViewBag.Title);

            
            #line default
            #line hidden
this.WriteLiteral("</span>\r\n                \r\n");

WriteLiteral("                ");

            
            #line 65 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
           Write(Html.Partial("_AdvancedSearch"));

            
            #line default
            #line hidden
this.WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"navigation\"");

WriteLiteral(">\r\n              Právě se nacházíte: <a");

WriteLiteral(" href=\"/admin\"");

WriteLiteral(">Úvod</a> » <span>");

            
            #line 67 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
                                           Write(ViewBag.Title);

            
            #line default
            #line hidden
this.WriteLiteral("</span>\r\n\r\n            </div>\r\n\r\n            \r\n           \r\n            <div");

WriteLiteral(" class=\"admin-o\"");

WriteLiteral(">\r\n            \r\n            <div");

WriteLiteral(" class=\"datetime-pickers\"");

WriteLiteral(">\r\n");

            
            #line 73 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
                
                using (Html.BeginForm("Orders", "ShopAdmin", FormMethod.Get))
                {
                    
            
            #line default
            #line hidden
            
            #line 75 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
                ViewBag.Layout = "_NoLabel.cshtml";
                

            
            #line default
            #line hidden
this.WriteLiteral("      \t  \t\t\t<input");

WriteLiteral(" id=\"ModuleKey\"");

WriteLiteral(" name=\"ModuleKey\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2446), Tuple.Create("\"", 2499)
            
            #line 76 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
, Tuple.Create(Tuple.Create("", 2454), Tuple.Create<System.Object, System.Int32>(Elvavex.Helpers.ElvavexViewHelper.GetParam<string>(Html, "ModuleKey")
            
            #line default
            #line hidden
, 2454), false)
);

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" />\r\n");

WriteLiteral("      \t  \t\t\t<input");

WriteLiteral(" id=\"SiteName\"");

WriteLiteral(" name=\"SiteName\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2567), Tuple.Create("\"", 2597)
            
            #line 77 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
, Tuple.Create(Tuple.Create("", 2575), Tuple.Create<System.Object, System.Int32>(Kooboo.CMS.Sites.Models.Site.Current.FullName
            
            #line default
            #line hidden
, 2575), false)
);

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" />\r\n");

WriteLiteral("      \t  \t\t\t<input");

WriteLiteral(" id=\"DatumOd\"");

WriteLiteral(" name=\"ordersModel.DatumOd\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2675), Tuple.Create("\"", 2770)
            
            #line 78 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
, Tuple.Create(Tuple.Create("", 2683), Tuple.Create<System.Object, System.Int32>(ordersModel.DatumOd.HasValue ? ordersModel.DatumOd.Value.ToString("dd.MM.yyyy") : ""
            
            #line default
            #line hidden
, 2683), false)
);

WriteLiteral("  type=\"text\"");

WriteLiteral(" placeholder=\"Datum od:\"");

WriteLiteral(" />\r\n");

WriteLiteral("      \t  \t\t\t<input");

WriteLiteral(" id=\"DatumDo\"");

WriteLiteral(" name=\"ordersModel.DatumDo\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2871), Tuple.Create("\"", 2966)
            
            #line 79 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
, Tuple.Create(Tuple.Create("", 2879), Tuple.Create<System.Object, System.Int32>(ordersModel.DatumDo.HasValue ? ordersModel.DatumDo.Value.ToString("dd.MM.yyyy") : ""
            
            #line default
            #line hidden
, 2879), false)
);

WriteLiteral("  type=\"text\"");

WriteLiteral(" placeholder=\"Datum do:\"");

WriteLiteral(" />\r\n");

WriteLiteral("                <label");

WriteLiteral(" for=\"ordersModel_OrderState\"");

WriteLiteral("  data-displayname=\"Stav objednávky\"");

WriteLiteral(">Stav objednávky</label>  \r\n");

            
            #line 80 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
                 Write(Html.EditorFor(o => ordersModel.OrderState));

            
            #line default
            #line hidden
this.WriteLiteral("      \t  \t\t\t<button");

WriteLiteral(" type=\"submit\"");

WriteLiteral(">Filtrovat</button>\r\n");

WriteLiteral("                    <button");

WriteLiteral(" type=\"button\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 3289), Tuple.Create("\"", 3442)
            
            #line 82 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
, Tuple.Create(Tuple.Create("", 3299), Tuple.Create("location=\'", 3299), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 3309), Tuple.Create<System.Object, System.Int32>(Url.Action("Orders", "ShopAdmin"
            
            #line default
            #line hidden
            
            #line 82 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
                                                                                                                  , new { ModuleKey = Elvavex.Helpers.ElvavexViewHelper.GetParam<string>(Html, "ModuleKey") ,  SiteName = Kooboo.CMS.Sites.Models.Site.Current.FullName })
            
            #line default
            #line hidden
, 3309), false)
, Tuple.Create(Tuple.Create("", 3426), Tuple.Create("\';", 3426), true)
, Tuple.Create(Tuple.Create(" ", 3428), Tuple.Create("return", 3429), true)
, Tuple.Create(Tuple.Create(" ", 3435), Tuple.Create("false;", 3436), true)
);

WriteLiteral(">Zrušit filtr</button>\r\n");

            
            #line 83 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
                }

            
            #line default
            #line hidden
this.WriteLiteral("            </div>\r\n            \r\n");

WriteLiteral("            ");

            
            #line 86 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
       Write(Html.Partial(viewName, Model));

            
            #line default
            #line hidden
this.WriteLiteral("\r\n\r\n");

            
            #line 88 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
            if (HttpContext.Current.Items["RenderedPager"] == null
                    && folder.EnablePaging.HasValue && folder.EnablePaging.Value)
            {

            
            #line default
            #line hidden
this.WriteLiteral("                <div");

WriteLiteral(" class=\"pagination\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 92 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
               Write(Html.Pager(orders));

            
            #line default
            #line hidden
this.WriteLiteral("\r\n                </div>\r\n");

            
            #line 94 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
            }

            
            #line default
            #line hidden
this.WriteLiteral("            \r\n");

WriteLiteral("            ");

            
            #line 95 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
       Write(Html.Partial("_Grid.Scripts"));

            
            #line default
            #line hidden
this.WriteLiteral("\r\n\r\n            \r\n            \r\n           </div>\r\n\r\n            \r\n</div>          \r\n\r\n<script>\r\n$(function() \r\n{\r\n    $(\'#ordersModel_OrderState\').prepend(new Option(\"vše\", \"\")).val(\"");

            
            #line 107 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Orders.cshtml"
                                                              Write(ordersModel.OrderState);

            
            #line default
            #line hidden
this.WriteLiteral("\");\r\n\t$(\'#DatumOd\').datepicker();\r\n    $(\'#DatumDo\').datepicker();\r\n});\r\n</script>\r" +
"\n");

        }
    }
}
#pragma warning restore 1591
