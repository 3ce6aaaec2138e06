#pragma warning disable 1591

namespace EvvoLio.Areas.EvvoLioModule.Views.Shop
{
    #line 1 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
    using System.Linq;
    
    #line default
    #line hidden
    
    #line 3 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    
    #line 4 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    
    #line 5 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 6 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
    using Elvavex.Helpers;
    
    #line default
    #line hidden
    
    #line 7 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
    using Elvavex.Extensions;
    
    #line default
    #line hidden
    
    #line 8 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
    using EvvoLio.Models.Contents;
    
    #line default
    #line hidden
    
    #line 9 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
    using EvvoLio.Models.ViewModel;
    
    #line default
    #line hidden
    
    #line 100 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
    using EvvoLio.Services;
    
    #line default
    #line hidden
    
    #line 99 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
    
    #line default
    #line hidden
    using EvvoLio.Cms;
    using EvvoLio.Cms.Config;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/EvvoLioModule/Views/Shop/Xml.ZboziCZ.cshtml")]
    public class Xml_ZboziCZ_view : System.Web.Mvc.WebViewPage<EvvoLio.Models.ViewModel.XmlProductsFeedModel>
    {
        public System.Web.WebPages.HelperResult delivery(int? availability, decimal? amount, ShopConfig config)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                
    #line 33 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
    
                
                
    #line default
    #line hidden
    
    #line 35 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                if (config.AvailabilityType == AvailabilityType.ByAmount)
               {
                
    #line default
    #line hidden
WriteLiteralTo(__razor_helper_writer, "        <DELIVERY_DATE>");

            
            #line 37 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                  WriteTo(__razor_helper_writer, (amount ?? 0) > 0 ? 0 : 15);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "</DELIVERY_DATE>\r\n");

            
            #line 38 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
               }
                else
                {
                    var dateAv = (availability ?? (int)Product.AvailabilityEnum.Nevybrano).ToString();
                    switch (availability ?? (int)Product.AvailabilityEnum.Nevybrano)
                    {

                        case (int)Product.AvailabilityEnum.Na_dotaz:
                            dateAv = "-1";
                            break;

                    }
                
    #line default
    #line hidden
WriteLiteralTo(__razor_helper_writer, "        <DELIVERY_DATE>");

            
            #line 51 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                  WriteTo(__razor_helper_writer, dateAv);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "</DELIVERY_DATE>\r\n");

            
            #line 52 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                }
            
            #line default
            #line hidden
            }
            );
        }
        public Xml_ZboziCZ_view()
        {
        }
        public override void Execute()
        {
WriteLiteral("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\r\n");


            
            #line 14 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
  

    
    string site_url = Request.Url.GetLeftPart(UriPartial.Authority);
    
    var catalogService = ServiceFactory.CatalogService;
    var config = Model.GetConfig();


            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("<SHOP");

WriteLiteral(" xmlns=\"http://www.zbozi.cz/ns/offer/1.0\"");

WriteLiteral(">\r\n");



            
            #line 121 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
    

    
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


            
            #line 131 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                        Write(variant == null ? product.UUID : variant.UUID);

            
            #line default
            #line hidden
WriteLiteral("</ITEM_ID>\r\n                    <PRODUCTNAME>");


            
            #line 132 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                           Write(product.Title + (variant == null ? "" : (" " + variant.Title)));
            
            #line default
            #line hidden
WriteLiteral("</PRODUCTNAME>\r\n                    <PRODUCT>");


            
            #line 133 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                        Write(product.Title + (variant == null ? "" : (" " + variant.Title)));
            
            #line default
            #line hidden
WriteLiteral("</PRODUCT>\r\n");


            
            #line 134 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                     var descriptionText = product.Text ?? "";
                    descriptionText = descriptionText.RemoveHtml();

            
            #line default
            #line hidden
WriteLiteral("\r\n                    <DESCRIPTION>");


            
            #line 137 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                           Write(descriptionText);
            
            #line default
            #line hidden
WriteLiteral("</DESCRIPTION>\r\n\r\n                    <CATEGORYTEXT>");


            
            #line 139 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                             Write(catalogService.GetXmlCategoryText(product, "ZboziTree", " | "));
            
            #line default
            #line hidden
WriteLiteral("</CATEGORYTEXT>\r\n\r\n                    <URL>");


            
            #line 141 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                   Write(site_url);

            
            #line default
            #line hidden
WriteLiteral("/produkt/");


            
            #line 141 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                                        Write(product.UserKey.ToLower());

            
            #line default
            #line hidden

            
            #line 141 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                                                            Write(variant != null ? ("#" + variant.UUID) : "");

            
            #line default
            #line hidden
WriteLiteral("</URL>\r\n                    <IMGURL>");


            
            #line 142 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                       Write(site_url);

            
            #line default
            #line hidden

            
            #line 142 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                                    Write(Html.GetCachedImage(product.Image ?? "", 640, 640));

            
            #line default
            #line hidden
WriteLiteral("</IMGURL>\r\n\r\n");


            
            #line 144 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                     if (product.Manufacturer != null)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <MANUFACTURER>");


            
            #line 146 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                                Write(product.Manufacturer.Name);

            
            #line default
            #line hidden
WriteLiteral("</MANUFACTURER>\r\n");


            
            #line 147 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                    <EAN>");


            
            #line 148 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                   Write(product.CodeEan);

            
            #line default
            #line hidden
WriteLiteral("</EAN>\r\n\r\n\r\n\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");


            
            #line 163 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                     if (variant != null)
                    {
                        var varPrice = (variant.PriceWithVat ?? 0) == 0 ? product.PriceWithVat ?? 0 : variant.PriceWithVat ?? 0;

            
            #line default
            #line hidden
WriteLiteral("                        <PRICE_VAT>");


            
            #line 166 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                             Write(varPrice.ToString("F1"));

            
            #line default
            #line hidden
WriteLiteral("</PRICE_VAT>\r\n");


            
            #line 167 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
Write(delivery(product.Availability, variant.Amount, config));


            
            #line default
            #line hidden
WriteLiteral("                        <ITEMGROUP_ID>");


            
            #line 168 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                                 Write(product.UUID);

            
            #line default
            #line hidden
WriteLiteral("</ITEMGROUP_ID>\r\n");


            
            #line 169 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                    }
                    else
                    {
                        
            
            #line default
            #line hidden
            
            #line 171 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
Write(delivery(product.Availability, product.Amount, config));


            
            #line default
            #line hidden
WriteLiteral("                        <PRICE_VAT>");


            
            #line 172 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                             Write((product.PriceWithVat ?? 0).ToString("F1"));

            
            #line default
            #line hidden
WriteLiteral("</PRICE_VAT>\r\n");


            
            #line 173 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                         var variants = ServiceFactory.ShopService.GetVariantsListViewModel(product.UUID, "base");
                        if (variants != null && variants.Any())
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <ITEMGROUP_ID>");


            
            #line 176 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                                     Write(variants.First().MainProduct.UUID);

            
            #line default
            #line hidden
WriteLiteral("</ITEMGROUP_ID>\r\n");


            
            #line 177 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
                        }
                    }

            
            #line default
            #line hidden
WriteLiteral("                </SHOPITEM>\r\n");


            
            #line 180 "C:\Elvavex\ElvavexCMS\EvvoLio\Areas\EvvoLioModule\Views\Shop\Xml.ZboziCZ.cshtml"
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
