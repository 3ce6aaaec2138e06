#pragma warning disable 1591

namespace EvvoLio.Areas.EvvoLioModule.Views.Shop
{
    #line 1 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
    using System.Linq;
    
    #line default
    #line hidden
    
    #line 3 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    
    #line 4 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    
    #line 5 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 6 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
    using Elvavex.Helpers;
    
    #line default
    #line hidden
    
    #line 7 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
    using Elvavex.Extensions;
    
    #line default
    #line hidden
    
    #line 8 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
    using EvvoLio.Models.Contents;
    
    #line default
    #line hidden
    
    #line 9 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
    using EvvoLio.Models.ViewModel;
    
    #line default
    #line hidden
    
    #line 113 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
    using EvvoLio.Services;
    
    #line default
    #line hidden
    
    #line 112 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
    
    #line default
    #line hidden
    using System.Data;
    using EvvoLio.Cms;
    using EvvoLio.Cms.Config;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/EvvoLioModule/Views/Shop/Xml.Heureka.cshtml")]
    public class Xml_Heureka_view : System.Web.Mvc.WebViewPage<EvvoLio.Models.ViewModel.XmlProductsFeedModel>
    {
        public System.Web.WebPages.HelperResult delivery(int? availability, decimal? amount, ShopConfig config)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                
    #line 36 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
    
                
                
    #line default
    #line hidden
    
    #line 38 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                if (config.AvailabilityType == AvailabilityType.ByAmount)
               {
                
    #line default
    #line hidden
WriteLiteralTo(__razor_helper_writer, "        <DELIVERY_DATE>");

            
            #line 40 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                  WriteTo(__razor_helper_writer, (amount ?? 0) > 0 ? 0 : 15);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "</DELIVERY_DATE>\r\n");

            
            #line 41 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
               }
                else
                {
                    var dateAv = (availability ?? (int)Product.AvailabilityEnum.Nevybrano).ToString();
                    switch (availability ?? (int)Product.AvailabilityEnum.Nevybrano)
                    {
                        case (int)Product.AvailabilityEnum.Nevybrano:

                        case (int)Product.AvailabilityEnum.Na_dotaz:
                            dateAv = "";
                            break;

                    }
                
    #line default
    #line hidden
WriteLiteralTo(__razor_helper_writer, "        <DELIVERY_DATE>");

            
            #line 55 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                  WriteTo(__razor_helper_writer, dateAv);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "</DELIVERY_DATE>\r\n");

            
            #line 56 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                }
            
            #line default
            #line hidden
            }
            );
        }
        public Xml_Heureka_view()
        {
        }
        public override void Execute()
        {
WriteLiteral("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\r\n");


            
            #line 11 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
  
    
    string site_url = Request.Url.GetLeftPart(UriPartial.Authority);
    var catalogService = ServiceFactory.CatalogService;

    var config = Model.GetConfig();


            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("<SHOP>\r\n");



            
            #line 129 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
    

    
    foreach (var product in Model.Products)
    {
        
        if (product.Published)
        {
            var textProductVariants = Model.GetTextVariants(product);
            foreach (var variant in textProductVariants)
            {

            
            #line default
            #line hidden
WriteLiteral("                <SHOPITEM>\r\n                    <ITEM_ID>");


            
            #line 139 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                        Write(variant == null ? product.UUID : variant.UUID);

            
            #line default
            #line hidden
WriteLiteral("</ITEM_ID>\r\n                    <PRODUCT_INTERNAL_CODE>");


            
            #line 140 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                                     Write(variant == null ? product.Code : variant.Code);

            
            #line default
            #line hidden
WriteLiteral("</PRODUCT_INTERNAL_CODE>\r\n                    <PRODUCTNAME>");


            
            #line 141 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                           Write(product.Title + (variant == null ? "" : (" " + variant.Title)));
            
            #line default
            #line hidden
WriteLiteral("</PRODUCTNAME>\r\n                    <PRODUCT>");


            
            #line 142 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                        Write(product.Title + (variant == null ? "" : (" " + variant.Title)));
            
            #line default
            #line hidden
WriteLiteral("</PRODUCT>\r\n\r\n");


            
            #line 144 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                     var descriptionText = (product.Text ?? "");
                    descriptionText = descriptionText.RemoveHtml();

            
            #line default
            #line hidden
WriteLiteral("\r\n                    <DESCRIPTION>");


            
            #line 147 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                           Write(descriptionText);
            
            #line default
            #line hidden
WriteLiteral("</DESCRIPTION>\r\n                    <URL>");


            
            #line 148 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                   Write(site_url);

            
            #line default
            #line hidden
WriteLiteral("/produkt/");


            
            #line 148 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                                        Write(product.UserKey.ToLower());

            
            #line default
            #line hidden

            
            #line 148 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                                                            Write(variant != null ? ("#" + variant.UUID) : "");

            
            #line default
            #line hidden
WriteLiteral("</URL>\r\n\r\n");


            
            #line 150 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                         if (product.Manufacturer != null)
                        {

            
            #line default
            #line hidden
WriteLiteral("                        <MANUFACTURER>");


            
            #line 152 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                                Write(product.Manufacturer.Name);

            
            #line default
            #line hidden
WriteLiteral("</MANUFACTURER>\r\n");


            
            #line 153 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                    <CATEGORYTEXT>");


            
            #line 155 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                             Write(catalogService.GetXmlCategoryText(product, "HeurekaTree", " | "));
            
            #line default
            #line hidden
WriteLiteral("</CATEGORYTEXT>\r\n\r\n");


            
            #line 157 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                     if (!string.IsNullOrWhiteSpace(product.CodeEan))
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <EAN>");


            
            #line 159 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                       Write(product.CodeEan);

            
            #line default
            #line hidden
WriteLiteral("</EAN>\r\n");


            
            #line 160 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 162 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                     if (variant != null)
                    {
                        var varPrice = (variant.PriceWithVat ?? 0) == 0 ? product.PriceWithVat ?? 0 : variant.PriceWithVat ?? 0;

            
            #line default
            #line hidden
WriteLiteral("                        <PRICE_VAT>");


            
            #line 165 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                             Write(varPrice.ToString("F1"));

            
            #line default
            #line hidden
WriteLiteral("</PRICE_VAT>\r\n");


            
            #line 166 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
Write(delivery(product.Availability, variant.Amount, config));


            
            #line default
            #line hidden
WriteLiteral("                        <VARIANT_TITLE>");


            
            #line 167 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                                 Write(variant.Title);

            
            #line default
            #line hidden
WriteLiteral("</VARIANT_TITLE>\r\n");

WriteLiteral("                        <VARIANT_PRODUCTCODE>");


            
            #line 168 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                                       Write(variant.Code);

            
            #line default
            #line hidden
WriteLiteral("</VARIANT_PRODUCTCODE>\r\n");


            
            #line 169 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                         if (!string.IsNullOrWhiteSpace(variant.CodeEan))
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <EAN>");


            
            #line 171 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                           Write(variant.CodeEan);

            
            #line default
            #line hidden
WriteLiteral("</EAN>\r\n");


            
            #line 172 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                        }
                        if (!string.IsNullOrEmpty(variant.Image))
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <IMGURL>");


            
            #line 174 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                               Write(site_url);

            
            #line default
            #line hidden

            
            #line 174 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                                         Write(Html.GetCachedImage(variant.Image ?? "", 640, 640));

            
            #line default
            #line hidden
WriteLiteral("</IMGURL>\r\n");


            
            #line 175 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                        }
                        else
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <IMGURL>");


            
            #line 177 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                               Write(site_url);

            
            #line default
            #line hidden

            
            #line 177 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                                         Write(Html.GetCachedImage(product.Image ?? "", 640, 640));

            
            #line default
            #line hidden
WriteLiteral("</IMGURL>\r\n");


            
            #line 178 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                        <ITEMGROUP_ID>");


            
            #line 179 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                                 Write(product.UUID);

            
            #line default
            #line hidden
WriteLiteral("</ITEMGROUP_ID>\r\n");


            
            #line 180 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                    }
                    else
                    {
                        
            
            #line default
            #line hidden
            
            #line 182 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
Write(delivery(product.Availability, product.Amount, config));


            
            #line default
            #line hidden
WriteLiteral("                        <PRICE_VAT>");


            
            #line 183 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                             Write((product.PriceWithVat ?? 0).ToString("F1"));

            
            #line default
            #line hidden
WriteLiteral("</PRICE_VAT>\r\n");


            
            #line 184 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"

                         var variants = ServiceFactory.ShopService.GetVariantsListViewModel(product.UUID, "base");
                        if (variants != null && variants.Any())
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <ITEMGROUP_ID>");


            
            #line 187 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                                     Write(variants.First().MainProduct.UUID);

            
            #line default
            #line hidden
WriteLiteral("</ITEMGROUP_ID>\r\n");


            
            #line 188 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
                        }
                    }

            
            #line default
            #line hidden
WriteLiteral("                </SHOPITEM>\r\n");


            
            #line 191 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.Heureka.cshtml"
            }
        }
    }

            
            #line default
            #line hidden
WriteLiteral("</SHOP>");

        }
    }
}
#pragma warning restore 1591
