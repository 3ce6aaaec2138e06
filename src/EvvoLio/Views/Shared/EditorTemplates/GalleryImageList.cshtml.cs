namespace EvvoLio.Views.Shared.EditorTemplates
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Elvavex.Models.Contents;
    using Kooboo.Web.Mvc;
    using Kooboo.Web.Script.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/GalleryImageList.cshtml")]
    public class GalleryImageList__view : System.Web.Mvc.WebViewPage<System.Collections.Generic.List<Elvavex.Models.Contents.GalleryImage>>
    {
        public GalleryImageList__view()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


            
            #line 3 "..\..\Views\Shared\EditorTemplates\GalleryImageList.cshtml"
  
    Layout = ViewBag.Layout ?? "_NoLabel.cshtml";

            
            #line default
            #line hidden




            
            #line 7 "..\..\Views\Shared\EditorTemplates\GalleryImageList.cshtml"
  
    var model = ((Elvavex.Models.Metadata.ElvavexPropertyMetadata)ViewData.ModelMetadata).GetContainer() as Elvavex.Models.Contents.ElvavexContentWrapper;
    var modelId = model == null ? null : model.UUID;
    var routeValues = this.ViewContext.RequestContext.AllRouteValues().Merge(new { area = "ElvavexModule" });
    var updateListUrl = Url.Action("AdminList", "Gallery", routeValues.Merge(new { area = "ElvavexModule", ElvavexModule = "Catalogs~Catalog~Images", ElvavexModel = "Catalogs~Catalog", ElvavexModelId = modelId }));
    var refreshUpdatedUrl = Url.Action("UpdateList", "Gallery", routeValues.Merge(new { area = "ElvavexModule", ElvavexModule = "Catalogs~Catalog~Images", ElvavexModel = "Catalogs~Catalog", ElvavexModelId = modelId }));
    var clearUrl = Url.Action("RemoveList", "Gallery", routeValues.Merge(new { area = "ElvavexModule", ElvavexModule = "Catalogs~Catalog~Images", ElvavexModel = "Catalogs~Catalog", ElvavexModelId = modelId }));
   // Orders the images by Sequence & transforms it to anonymous objects used by the display
    var jsonImages = Model == null ? "[]" : JsonHelper.ToJSON(Model.OrderBy(it => it.Sequence).Select(it => new { UUID = it.UUID, Title = it.Title, Image = it.Image, previewUrl = Elvavex.Helpers.ElvavexViewHelper.GetCachedImageUrl(it.Image ?? "", 250, 250)
            }));
    var EditorId = "galleryListEditor";



            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n\r\n\t\r\n\t<div class=\"image-gallery-editor image-admin-list\" id=\"");


            
            #line 34 "..\..\Views\Shared\EditorTemplates\GalleryImageList.cshtml"
                                                 Write(EditorId);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\r\n");


            
            #line 36 "..\..\Views\Shared\EditorTemplates\GalleryImageList.cshtml"
       if(model == null || model.IsDummy)
      {


            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div class=\"blank-info\">Další fotografie je možné nahrát až po vytvoření produktu" +
    ".</div>\r\n");


            
            #line 39 "..\..\Views\Shared\EditorTemplates\GalleryImageList.cshtml"
                }
                else
                {

            
            #line default
            #line hidden
WriteLiteral("\t\t<div>\r\n\t\t\t<a id=\"editGallery\" class=\"action edit-gallery\" href=\"#\"");


WriteLiteral(" onclick=\" return false;\"");


WriteLiteral(">\r\n\t\t\tUpravit galerii\r\n\t\t\t</a>\r\n\t\t\t<a id=\"clearGallery\" class=\"action edit-gallery\" href=\"#\"");


WriteLiteral(" onclick=\" return false;\"");


WriteLiteral(">\r\n            Smazat vše\r\n            </a>\r\n\t\t</div>\r\n");


            
            #line 52 "..\..\Views\Shared\EditorTemplates\GalleryImageList.cshtml"
            
            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div class=\"cleaner\"></div>\r\n");


            
            #line 53 "..\..\Views\Shared\EditorTemplates\GalleryImageList.cshtml"
            
            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div class=\"images\" >\r\n\t\t\t<!-- ko foreach: data -->\t\r\n\t\t\t\t<div class=\"image\">\r\n" +
"\t\t\t\t\t<div class=\"title\"><span data-bind=\"text: $data.Title\"></span><a class=\"full-" +
"image\"");


WriteLiteral(" data-bind=\"attr: { href: $data.Image }\"");


WriteLiteral(" target=\"img-preview\"");


WriteLiteral("></a></div>\r\n\t\t\t\t\t<span class=\"middle-helper\"></span>\r\n\t\t\t\t\t<img data-bind=\"att" +
"r: { src : $data.previewUrl }\" />\r\n\t\t\t\t</div>\t\r\n\t\t\t<!-- /ko -->\r\n\t\t</div>\r\n");


            
            #line 65 "..\..\Views\Shared\EditorTemplates\GalleryImageList.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("\t\t\r\n\t\t<div class=\"cleaner\"></div>\r\n\t\r\n\t\r\n\t\r\n\t</div>\r\n\t\r\n\t<script>\r\n\t\tvar debugMod" +
"el;\r\n\t\t\r\n\t\t$(function () {\r\n\t\t\r\n\t\t\tfunction AppViewModel() {\r\n\t            var sel" +
"f = this;\r\n\t\r\n\t            self.data = ko.mapping.fromJS(");


            
            #line 132 "..\..\Views\Shared\EditorTemplates\GalleryImageList.cshtml"
                                Write(Html.Raw(jsonImages.Replace("</", "<\\/")));

            
            #line default
            #line hidden
WriteLiteral(");\r\n\t            \r\n\t            self.refresh = function() {\r\n\t            \tjQuery.aja" +
"x({\r\n\t\t\t\t        url: \'");


            
            #line 135 "..\..\Views\Shared\EditorTemplates\GalleryImageList.cshtml"
                         Write(Html.Raw(refreshUpdatedUrl));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t        type: \'post\',\r\n\t\t\t\t\t  success: function(data) {\r\n\t\t\t\t\t  \t$(\'.blo" +
"ck.loading\').hide();\r\n\t\t\t\t\t  \tif (data.Success) {\r\n\t\t\t\t\t  \t\tself.data = ko.mapping.fro" +
"mJS(data.Model, self.data);\r\n\t\t\t\t\t  \t\t//self.data.valueHasMutated();\r\n\t\t\t\t\t  \t}\r\n\t\t\t" +
"\t\t  }\r\n\t\t\t\t  });\r\n                \r\n\t            }\r\n\t        }\r\n\t        var $templ" +
"ate = $(\'#");


            
            #line 150 "..\..\Views\Shared\EditorTemplates\GalleryImageList.cshtml"
                      Write(EditorId);

            
            #line default
            #line hidden
WriteLiteral("');\r\n\t        var model = debugModel =  new AppViewModel()\r\n\t        $template.data(\"KO_ViewModel\", model);\r\n\t        ko.applyBindings(model, $template[0]);\r\n\t        \r\n\t       \r\n\t\t\t// edit button\t\t\t\r\n\t\t\t$('.image-gallery-editor #editGallery').click(function() {\r\n\t\t\t\t$.pop({ \r\n\t\t\t\t\turl: '");


            
            #line 158 "..\..\Views\Shared\EditorTemplates\GalleryImageList.cshtml"
                  Write(Html.Raw(updateListUrl));

            
            #line default
            #line hidden
WriteLiteral("', \r\n\t\t\t\t\tpopupOnTop: true, \r\n\t\t\t\t\tdialogClass: 'iframe-dialog', \r\n\t\t\t\t\tonload: function (currentHandle, pop, config) {\r\n" +
"                                var iframe = pop.children('iframe'),\r\n" +
"                                iframeSrc = iframe[0].contentWindow.document.location.href;\r\n" +
"                                if (iframeSrc == 'about:blank') {\r\n" +
"                                    return false;\r\n" +
"                                }\r\n" +
"                                var contents = iframe.contents();\r\n" +
"\r\n" +
"                                (function initButton() {\r\n" +
"                                    var closeBtn = contents.find('.close');\r\n" +
"                                    closeBtn.click(function () {\r\n" +
"                                        pop.close();\r\n" +
"                                        \r\n" +
"                                        // update images\r\n" +
"                                        model.refresh();\r\n" +
"                                    });\r\n" +
"                                })();\r\n" +
"                            }\r\n" +
"                });\r\n" +
"            });  \r\n" +
"            \r\n" +
"            // clear button            \r\n" +
"            $('.image-gallery-editor #clearGallery').click(function() {\r\n" +
"                if (confirm('Opravdu chcete smazat veškeré fotografie?')) {\r\n" +
"                jQuery.ajax({\r\n" +
"                      url: '");


            
            #line 187 "..\..\Views\Shared\EditorTemplates\GalleryImageList.cshtml"
                       Write(Html.Raw(clearUrl));

            
            #line default
            #line hidden
WriteLiteral("',\r\n" +
"                      type: 'post',\r\n" +
"                      success: function(data) {\r\n" +
"                          // update images\r\n" +
"                          model.refresh();\r\n" +
"                      }\r\n" +
"                  });\r\n" +
"                }\r\n" +
"            });    \r\n" +
"\r\n" +
"\t\t});\r\n" +
"\t\t\r\n" +
"\t</script>\r\n");
        }
    }
}
#pragma warning restore 1591
