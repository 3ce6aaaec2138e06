#pragma warning disable 1591

namespace EvvoLio.Areas.EvvoLioModule.Views.Catalog
{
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
    using Elvavex.SiteModules;
    using Kooboo.CMS.Sites.Extension;
    using Kooboo.CMS.Sites.Globalization;
    using Kooboo.CMS.Sites.Models;
    using Kooboo.CMS.Sites.Services;
    using Kooboo.CMS.Sites.View;
    using Kooboo.Extensions;
    using Kooboo.Web.Mvc;
    using Kooboo.Web.Url;
    using Kooboo.Web.Script.Serialization;
    using System.Web.Security.AntiXss;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using EvvoLio.Models;
    using Elvavex.Helpers;
    using Elvavex.Models;
    
    #line 1 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
    
    
    #line default
    #line hidden
    using Elvavex.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/EvvoLioModule/Views/Catalog/Search.cshtml")]
    public class Search_view : System.Web.Mvc.WebViewPage<EvvoLio.Models.CatalogListModel>
    {
        public Search_view()
        {
        }
        public override void Execute()
        {
            
            #line 8 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
              
                int index = -1;
            

WriteLiteral("\r\n\r\n<div");

WriteAttribute("class", Tuple.Create(" class=\"", 88), Tuple.Create("\"", 132)
            
            #line 12 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
, Tuple.Create(Tuple.Create("", 96), Tuple.Create("catalog-search", 96), true)
, Tuple.Create(Tuple.Create(" ", 110), Tuple.Create<System.Object, System.Int32>(Model.UniqueCssClass
            
            #line default
            #line hidden
, 111), false)
);

WriteLiteral(" ");

            
            #line 12 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
                                                                                  Write(Html.EditConfig(Model));

            
            #line default
            #line hidden
WriteLiteral(">\r\n\r\n\t\t<div");

WriteLiteral(" class=\"count\"");

WriteLiteral(">Nalezeno ");

            
            #line 14 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
                                    Write(Model.Items != null ? Model.Items.TotalItemCount : 0);

            
            #line default
            #line hidden
WriteLiteral(" produktů pro výraz: \'");

            
            #line 14 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
                                                                      Write(Request["searchString"]);

            
            #line default
            #line hidden
WriteLiteral("\'</div>\r\n\r\n\t\r\n");

            
            #line 17 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
     if (Model.Items != null)
	{

            
            #line default
            #line hidden
WriteLiteral("\t\t<div");

WriteLiteral(" class=\"list-o\"");

WriteLiteral(">\r\n\t\t\r\n");

            
            #line 20 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
         foreach (var product in Model.Items)
        {
	        
            
            #line default
            #line hidden
            
            #line 22 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
           
	        	var href = "";
                if (Model.Config.HasDetail)
                {
                    href = Model.GetUrl(product);
                }
                else {
                    href = Url.FrontUrl().ResizeImageUrl(product.Image??"",1024,768).ToString();
                }
                IHtmlString thumb = Url.FrontUrl().ResizeImageUrl(product.Image??"",100,100);
                int i = ++index % Model.Config.IndexModulo;
	        
            
            #line default
            #line hidden
WriteLiteral("\t\t      <div");

WriteAttribute("class", Tuple.Create(" class=\"", 810), Tuple.Create("\"", 871)
, Tuple.Create(Tuple.Create("", 818), Tuple.Create("product-item", 818), true)
, Tuple.Create(Tuple.Create(" ", 830), Tuple.Create("product-", 831), true)
            
            #line 42 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
, Tuple.Create(Tuple.Create("", 839), Tuple.Create<System.Object, System.Int32>(product.UserKey
            
            #line default
            #line hidden
, 839), false)
, Tuple.Create(Tuple.Create(" ", 849), Tuple.Create("index-", 850), true)
            
            #line 42 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
                                                          , Tuple.Create(Tuple.Create("", 856), Tuple.Create<System.Object, System.Int32>(index
            
            #line default
            #line hidden
, 856), false)
, Tuple.Create(Tuple.Create(" ", 862), Tuple.Create("mod-", 863), true)
            
            #line 42 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
                      , Tuple.Create(Tuple.Create("", 867), Tuple.Create<System.Object, System.Int32>(i
            
            #line default
            #line hidden
, 867), false)
);

WriteLiteral("  ");

            
            #line 42 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
                                                                                                                                   Write(Html.Edit(product));

            
            #line default
            #line hidden
WriteLiteral(">\r\n\t          \r\n\t          <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 44 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
                                    Write(product.Title);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\t          \r\n\t          <div");

WriteLiteral(" class=\"image\"");

WriteLiteral(">\r\n");

            
            #line 47 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
	      if (Model.Config.HasDetail)
		  {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<a");

WriteAttribute("href", Tuple.Create(" href=\"", 1051), Tuple.Create("\"", 1072)
            
            #line 48 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
, Tuple.Create(Tuple.Create("", 1058), Tuple.Create<System.Object, System.Int32>(Html.Raw(href)
            
            #line default
            #line hidden
, 1058), false)
);

WriteLiteral(">\r\n\t\t          \t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1093), Tuple.Create("\"", 1108)
            
            #line 49 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
, Tuple.Create(Tuple.Create("", 1099), Tuple.Create<System.Object, System.Int32>(thumb
            
            #line default
            #line hidden
, 1099), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1109), Tuple.Create("\"", 1123)
            
            #line 49 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
                     , Tuple.Create(Tuple.Create("", 1115), Tuple.Create<System.Object, System.Int32>(product.Title
            
            #line default
            #line hidden
, 1115), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1124), Tuple.Create("\"", 1140)
            
            #line 49 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
                                              , Tuple.Create(Tuple.Create("", 1132), Tuple.Create<System.Object, System.Int32>(product.Title
            
            #line default
            #line hidden
, 1132), false)
);

WriteLiteral(" />\r\n\t\t          </a>\r\n");

            
            #line 51 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
		  }
		  else
		  {

            
            #line default
            #line hidden
WriteLiteral("\t\t      \t  <a");

WriteLiteral(" data-lightbox=\"\"");

WriteAttribute("href", Tuple.Create(" href=\"", 1213), Tuple.Create("\"", 1234)
            
            #line 54 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
, Tuple.Create(Tuple.Create("", 1220), Tuple.Create<System.Object, System.Int32>(Html.Raw(href)
            
            #line default
            #line hidden
, 1220), false)
);

WriteLiteral(">\r\n\t\t          \t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1255), Tuple.Create("\"", 1270)
            
            #line 55 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
, Tuple.Create(Tuple.Create("", 1261), Tuple.Create<System.Object, System.Int32>(thumb
            
            #line default
            #line hidden
, 1261), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1271), Tuple.Create("\"", 1285)
            
            #line 55 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
                     , Tuple.Create(Tuple.Create("", 1277), Tuple.Create<System.Object, System.Int32>(product.Title
            
            #line default
            #line hidden
, 1277), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1286), Tuple.Create("\"", 1302)
            
            #line 55 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
                                              , Tuple.Create(Tuple.Create("", 1294), Tuple.Create<System.Object, System.Int32>(product.Title
            
            #line default
            #line hidden
, 1294), false)
);

WriteLiteral(" />\r\n\t\t          </a>\r\n");

            
            #line 57 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
		  }

            
            #line default
            #line hidden
WriteLiteral("\t\t        </div>\r\n\t        \r\n\t          <div");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 60 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
                                   Write(Html.Raw(product.Text??""));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\t\t      \r\n\t\t      </div>\r\n");

            
            #line 63 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
	}

            
            #line default
            #line hidden
WriteLiteral("\t      \r\n\t      </div>\r\n");

WriteLiteral("\t      <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n");

            
            #line 66 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
	  if(Model.Items.TotalPageCount > 1)
	  {

            
            #line default
            #line hidden
WriteLiteral("\t      \t<div");

WriteLiteral(" class=\"pages-catalog pages\"");

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t\t");

            
            #line 69 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
           Write(Html.CreatePages(Model.Config, Model.Items));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</div>\r\n");

            
            #line 71 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
	  }

            
            #line default
            #line hidden
WriteLiteral("\t");

            
            #line 72 "..\..\Areas\EvvoLioModule\Views\Catalog\Search.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\t\r\n\r\n\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
