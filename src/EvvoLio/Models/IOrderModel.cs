/*
 * Contract for checkout state: the site and module it belongs to, billing and delivery addresses,
 * customer choices such as registration, company details and agreements, the selected delivery and
 * payment ids with their option lists, and the basket and order being built.
 */
using EvvoLio.Models.Contents;
using System.Collections.Generic;
using System.Web.Mvc;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Sites.Models;
using Kooboo.CMS.Sites.Services;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Sites.View;
using Kooboo.Web.Url;
using Kooboo.CMS.Content.Persistence.Default;
using EvvoLio.Services;
using EvvoLio.Cms.Config;
using Kooboo.Extensions;
using Kooboo.Globalization;

namespace EvvoLio.Models
{
    public interface IOrderModel
    {
        string ModuleKey { get; set; }
        /// <summary>
        /// OrderHelpers.GetSite reads this name to look up the order's Site.
        /// </summary>
        string SiteName { get; set; }
        int CurrentPage { get; set; }

        /// <summary>
        /// Validation errors for the checkout, held as MVC ModelState entries.
        /// </summary>
        IEnumerable<ModelState> Errors { get; set; }
        /// <summary>
        /// 支付后的跳转链接
        /// </summary>
        string RedirectUrl { get; set; }
        bool RegisterUser { get; set; }

        int CurrentDeliveryId { get; set; }

        int CurrentPaymentId { get; set; }

        Elvavex.Models.Contents.Address Address { get; set; }

        Elvavex.Models.Contents.Address DeliveryAddress { get; set; }
        /// <summary>
        /// 使用送货人信息
        /// </summary>
        bool UseDeliveryAddress { get; set; }

        string Password { get; set; }
        /// <summary>
        /// 使用公司信息
        /// </summary>
        bool UseCompanyInfo { get; set; }
        /// <summary>
        /// 条款同意
        /// </summary>
        bool ConditionAgreement { get; set; }
        /// <summary>
        /// 通讯信息定阅
        /// </summary>
        bool NewsletterAgreement { get; set; }
        /// <summary>
        /// 更新库存
        /// </summary>
        bool UpdateStoreAmount { get; set; }

        string MemberUUID { get; set; }

        EvvoLio.Models.Contents.Order GetOrder();

        /// <summary>
        /// Payment options use OrderDelivery, the same type as delivery options.
        /// </summary>
        IEnumerable<OrderDelivery> Payments { get; set; }
        IEnumerable<OrderDelivery> Deliveries { get; set; }


        /// <summary>
        /// These have no setter; only CurrentDeliveryId and CurrentPaymentId can be set.
        /// </summary>
        OrderDelivery CurrentDelivery { get; }
        OrderDelivery CurrentPayment { get; }

        Models.Contents.Order Order { get; set; }

        Basket Basket { get; set; }

        Basket GetBasket();
    }
}
