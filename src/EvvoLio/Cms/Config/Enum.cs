using System.ComponentModel.DataAnnotations;
using Kooboo.Web.Mvc;

namespace EvvoLio.Cms.Config
{
    public enum AvailabilityType
    {
        /// <summary>
        /// 用库存的值作为显示判断
        /// </summary>
        ByAmount = 0,
        /// <summary>
        /// 用is_available字段作为显示判断
        /// </summary>
        BySelectedAvailability = 1
    }

    public enum ShopVariantType
    {
        /// <summary>
        /// 没有多规格 
        /// </summary>
        NoVariants = 0,
        /// <summary>
        /// 如服装有尺寸这种规格，可以有多选
        /// </summary>
        Variants = 1,
        /// <summary>
        /// 作为子商品处理：如iPhone,有型号,存储规则，颜色等表达，这是子商品处理，库存，金额，购物车逻辑，都和单商品一样
        /// </summary>
        ProductAsVariant = 2
    }



    public enum OrderStoreActionType
    {
        None = 0,
        DecreaseStore = 1,
        DecreaseStoreAllowMinus = 2
    }


    public enum PriceType
    {
        /// <summary>
        /// 货币单价含税 
        /// </summary>
        PriceWithVat = 0,
        /// <summary>
        /// 货币单价不含税 
        /// </summary>
        PriceWithoutVat = 1,

    }
}
