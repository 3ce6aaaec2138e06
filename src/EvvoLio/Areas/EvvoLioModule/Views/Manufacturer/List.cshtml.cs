namespace EvvoLio.Areas.EvvoLioModule.Views.Manufacturer
{
    #line 1 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    using System.IO;
    using System.Web;
    
    #line 4 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    using System.Web.Security;
    using System.Web.UI;
    
    #line 5 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
    using EvvoLio.Cms.Config;
    
    #line default
    #line hidden
    using System.Dynamic;
    using System.ComponentModel.DataAnnotations;
    
    #line 7 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
    using Elvavex.Cms.Config;
    
    #line default
    #line hidden
    using System.Web.WebPages.Html;
    using System.Web.Routing;
    
    #line 1 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
    using Elvavex.SiteModules;
    
    #line default
    #line hidden
    using Elvavex.Helpers;
    
    #line 3 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
    using EvvoLio.Models.Contents;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    
    #line 7 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
    using Elvavex.Models.Contents;
    
    #line default
    #line hidden
    using Kooboo.Web.Mvc.Paging;
    
    #line 8 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
    
    #line default
    #line hidden
    using Elvavex.Models;
    using Elvavex;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/EvvoLioModule/Views/Manufacturer/List.cshtml")]
    public class List_view : System.Web.Mvc.WebViewPage<EvvoLio.Models.ManufacturerListModel>
    {
        public List_view()
        {
        }
        public override void Execute()
        {
            
            #line 10 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
            
            #line default
            #line hidden
            
            #line 10 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
             int index = -1;
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteAttribute("class", Tuple.Create(" class=\"", 85), Tuple.Create("\"", 132)
, Tuple.Create(Tuple.Create("", 93), Tuple.Create("manufacturer-list", 93), true)
, Tuple.Create(Tuple.Create(" ", 110), Tuple.Create<System.Object, System.Int32>(Model.UniqueCssClass
, 111), false)
);

WriteLiteral(" ");

            
            #line 12 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
          Write(ElvavexViewHelper.EditConfig(Model));

            
            #line default
            #line hidden
WriteLiteral(">\r\n\r\n\t\r\n");

            
            #line 15 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
 if (Model.Items != null)
{

            
            #line default
            #line hidden
WriteLiteral("\t\t<div");

WriteLiteral(" class=\"list-o\"");

WriteLiteral(">\r\n\t\t\r\n");

            
            #line 17 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
          foreach (EvvoLio.Models.Contents.Manufacturer item in Model.Items)
{
	var href = "";
	if (Model.Config.HasDetail == true)
	{
		href = Model.GetUrl(item);
	}
	else
	{
		href = ElvavexViewHelper.GetCachedImage(Url,item.Logo ?? "", Model.Config.LightboxWidth, Model.Config.LightboxHeight).ToString();
	}

	var picSrc = ElvavexViewHelper.GetCachedImage(Url,item.Logo ?? "", Model.Config.PreviewWidth, Model.Config.PreviewHeight).ToString();

	var countIndex = ++index % Model.Config.IndexModulo;
            
            #line default
            #line hidden
WriteLiteral("\t\t      <div");

WriteAttribute("class", Tuple.Create(" class=\"", 808), Tuple.Create("\"", 874)
, Tuple.Create(Tuple.Create("", 816), Tuple.Create("manufacturer-item", 816), true)
, Tuple.Create(Tuple.Create(" ", 833), Tuple.Create("product-", 834), true)
, Tuple.Create(Tuple.Create("", 842), Tuple.Create<System.Object, System.Int32>(item.UserKey
, 842), false)
, Tuple.Create(Tuple.Create(" ", 852), Tuple.Create("index-", 853), true)
, Tuple.Create(Tuple.Create("", 859), Tuple.Create<System.Object, System.Int32>(index
, 859), false)
, Tuple.Create(Tuple.Create(" ", 865), Tuple.Create("mod-", 866), true)
, Tuple.Create(Tuple.Create("", 870), Tuple.Create<System.Object, System.Int32>(countIndex
, 870), false)
);

WriteLiteral("  ");

            
            #line 32 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
      Write(ElvavexViewHelper.Edit(item));

            
            #line default
            #line hidden
WriteLiteral(">\r\n\t          \r\n\t          <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 34 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
                                  Write(item.Name);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\t          \r\n\t          <div");

WriteLiteral(" class=\"image\"");

WriteLiteral(">\r\n");

            
            #line 38 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
			    if (Model.Config.HasDetail == true)
			    {
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<a");

WriteAttribute("href", Tuple.Create(" href=\"", 1053), Tuple.Create("\"", 1074)
            
            #line 41 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
, Tuple.Create(Tuple.Create("", 1060), Tuple.Create<System.Object, System.Int32>(Html.Raw(href)
, 1060), false)
);

WriteLiteral(">\r\n\t\t          \t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1095), Tuple.Create("\"", 1110)
            
            #line 42 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
    , Tuple.Create(Tuple.Create("", 1101), Tuple.Create<System.Object, System.Int32>(picSrc
, 1101), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1111), Tuple.Create("\"", 1124)
            
            #line 42 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
        , Tuple.Create(Tuple.Create("", 1117), Tuple.Create<System.Object, System.Int32>(item.Name
, 1117), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1125), Tuple.Create("\"", 1140)
            
            #line 42 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
                                         , Tuple.Create(Tuple.Create("", 1133), Tuple.Create<System.Object, System.Int32>(item.Name
, 1133), false)
);

WriteLiteral(" />\r\n\t\t          </a>\r\n");

            
            #line 47 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
	            }else {
            
            #line default
            #line hidden
WriteLiteral("\t\t      \t  <a");

WriteLiteral(" data-lightbox=\"\"");

WriteAttribute("href", Tuple.Create(" href=\"", 1213), Tuple.Create("\"", 1234)
            
            #line 49 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
                                                         , Tuple.Create(Tuple.Create("", 1220), Tuple.Create<System.Object, System.Int32>(Html.Raw(href)
, 1220), false)
);

WriteLiteral(">\r\n\t\t          \t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1255), Tuple.Create("\"", 1270)
            
            #line 50 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
    , Tuple.Create(Tuple.Create("", 1261), Tuple.Create<System.Object, System.Int32>(picSrc
, 1261), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1271), Tuple.Create("\"", 1284)
            
            #line 50 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
        , Tuple.Create(Tuple.Create("", 1277), Tuple.Create<System.Object, System.Int32>(item.Name
, 1277), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1285), Tuple.Create("\"", 1300)
            
            #line 50 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
                                         , Tuple.Create(Tuple.Create("", 1293), Tuple.Create<System.Object, System.Int32>(item.Name
, 1293), false)
);

WriteLiteral(" />\r\n\t\t          </a>\r\n");

            
            #line 52 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
	            }
            
            #line default
            #line hidden
WriteLiteral("\t\t        </div>\r\n\t        \r\n\t          <div");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 56 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
                                Write(Html.Raw(item.Text??""));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\t\t      \r\n\t\t      </div>\r\n");

            
            #line 59 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\t      \r\n\t      </div>\r\n");

WriteLiteral("\t      <div");

WriteLiteral(" class=\"cl\"");

WriteLiteral("></div>\r\n");

            
            #line 64 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
	        if (Model.Items.TotalPageCount > 1)
		        { 
            
            #line default
            #line hidden
WriteLiteral("\t      \t<div");

WriteLiteral(" class=\"pages-manufacturers pages\"");

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t\t");

            
            #line 66 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
           Write(Html.CreatePages(Model.Config, Model.Items));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</div>\r\n");

            
            #line 68 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
			}
            
            #line default
            #line hidden
            
            #line 70 "..\..\Areas\EvvoLioModule\Views\Manufacturer\List.cshtml"
}
            
            #line default
            #line hidden
WriteLiteral("\t\r\n\r\n\r\n</div>\r\n");

}
}
}
