namespace EvvoLio.Areas.EvvoLioModule.Views.ShopAdmin
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
    using Kooboo.CMS.Content.Models;
    
    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Web.Mvc;
    using System.Web.Routing;
    using Kooboo.CMS.Sites.Extension;
    
    #line 2 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
    
    #line default
    #line hidden
    using Kooboo.Web.Mvc;
    using Kooboo.CMS.Web;
    
    #line 3 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
    
    #line default
    #line hidden
    using Kooboo;
    
    #line 5 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
    using Kooboo.CMS.Sites.Models;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
    using Kooboo.Globalization;
    
    #line default
    #line hidden
    using Kooboo.CMS.Web.Areas.Contents.Models;
    using Kooboo.Web.Mvc.Paging;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/EvvoLioModule/Views/ShopAdmin/Categories.cshtml")]
    public class Categories_view : System.Web.Mvc.WebViewPage<Kooboo.CMS.Web.Areas.Contents.Models.TextContentGrid>
    {
        public Categories_view()
        {
        }
        public override void Execute()
        {
            
            #line 6 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
  
    Layout = "~/Views/Shared/ElvavexLayout.cshtml";

    string viewName; TextFolder textFolder; Elvavex.Cms.Config.IConfig config;
    var model = Elvavex.Helpers.GridHelper.PrepareGridData(Html, Model, out viewName, out textFolder, out config);

            
            #line default
            #line hidden
            
            #line 11 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
    ViewBag.Title = textFolder.DisplayName;

            
            #line default
            #line hidden
            
            #line 12 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
    ViewBag.BodyClass = "admin-forms";

            
            #line default
            #line hidden
            
            #line 13 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
   
    var routeValues = this.ViewContext.RequestContext.AllRouteValues().Merge("return", this.ViewContext.HttpContext.Request.RawUrl);
    routeValues.Remove("TargetToParent");

            
            #line default
            #line hidden
            
            #line 17 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
    ViewBag.IsTreeStyle = true;
    var textContentRouteValues = new { area = "ElvavexModule", folderName = textFolder.FullName, repositoryName = textFolder.Repository.Name, siteName = Site.Current.FullName, @return = Request.RawUrl };

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            DefineSection("Panel", () => {
                WriteLiteral("\r\n   \r\n        <ul");
                WriteLiteral(" class=\"panel\"");
                WriteLiteral(">\r\n            <li>\r\n                <a");
                WriteAttribute("href", Tuple.Create(" href=\"", 1057), Tuple.Create("\"", 1142)
                , Tuple.Create(Tuple.Create("", 1064), Tuple.Create<System.Object, System.Int32>(new HtmlString(Url.Action("Create", "TextContent", textContentRouteValues))
                , 1064), false)
                );
                WriteLiteral(">");
                Write(Html.IconImage("add"));
                Write("Nová kategorie".Localize());
                WriteLiteral("</a>\r\n            </li>\r\n            \r\n            <li>\r\n                <a");
                WriteAttribute("href", Tuple.Create(" href=\"", 1271), Tuple.Create("\"", 1338)
                , Tuple.Create(Tuple.Create("", 1278), Tuple.Create<System.Object, System.Int32>(Url.Action("Delete", "TextContent", textContentRouteValues)
                , 1278), false)
                );
                WriteLiteral(" data-show-on-check=\"Any\"");
                WriteLiteral(" data-command-type=\"AjaxPost\"");
                WriteLiteral(" data-confirm=\"");
                Write("Opravdu chcete smazat vybrané kategorie?".Localize());
                WriteLiteral("\"");
                WriteLiteral(">\r\n");
                WriteLiteral("                    ");
                Write(Html.IconImage("delete"));
                WriteLiteral(" ");
                Write("Smazat kategorie".Localize());
                WriteLiteral("\r\n                </a>\r\n            </li>\r\n            \r\n");
                
                #line 39 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
               foreach (var button in Kooboo.CMS.Sites.Extension.UI.TopToolbar.ToolbarButtons.GetToolbarButtons(ViewContext.RequestContext))
                    {
                    
            
            #line default
            #line hidden
            
            #line 41 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
               Write(Html.Partial("_ToolbarGroupButtons", button));

            
            #line default
            #line hidden
            
            #line 41 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
                                                                 
                    }
                    
            
            #line default
            #line hidden
            WriteLiteral("        </ul>\r\n   \r\n\r\n");
            });
            WriteLiteral(@"

<div class=""admin-forms"">
            
            <div class=""nadpis-sekce"">
                <span>");
            
            #line 53 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
                 Write(ViewBag.Title);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n                \r\n");
            WriteLiteral("                ");
            
            #line 55 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
           Write(Html.Partial("_AdvancedSearch"));

            
            #line default
            #line hidden
            WriteLiteral(@"
            </div>
            <div class=""navigation"">
              Právě se nacházíte: <a href=""/admin"">Úvod</a> » <span>");
            
            #line 58 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
                                                              Write(ViewBag.Title);

            
            #line default
            #line hidden
            WriteLiteral(@"</span>

            </div>
            
            
           
            <div class=""admin-o"">
            
");
            WriteLiteral("            ");
            
            #line 68 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
       Write(Html.Partial(viewName, Model));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 70 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
            
            
            #line default
            #line hidden
            
            #line 70 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
             if (System.Web.HttpContext.Current.Items["RenderedPager"] == null && textFolder.EnablePaging == true)
            {
            
            #line default
            #line hidden
            WriteLiteral("                <div");
            WriteLiteral(" class=\"pagination\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                    ");
            
            #line 72 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
               Write(Html.Pager(model));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                </div>\r\n");
            
            #line 74 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
            }
            
            
            #line default
            #line hidden
            WriteLiteral("            \r\n");
            WriteLiteral("            ");
            
            #line 76 "..\..\Areas\EvvoLioModule\Views\ShopAdmin\Categories.cshtml"
       Write(Html.Partial("_Grid.Scripts"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            WriteLiteral(@"            
            
           </div>

            
</div>            ");
        }
    }
}
