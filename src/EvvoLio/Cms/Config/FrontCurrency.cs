/*
 * Serializable display-currency settings whose price conversion is handed to the shop service
 * together with this instance.
 */
using EvvoLio.Services;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace EvvoLio.Cms.Config
{
    [DataContract]
    public class FrontCurrency
    {
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        [UIHint("Float")]
        public decimal Rate { get; set; }
        [DataMember]
        public string Symbol { get; set; }
        [DataMember]
        public int DecimalPoints { get; set; }

        [DataMember]
        public decimal Coefficient { get; set; }

        [DataMember]
        public bool AutomaticUpdate { get; set; }

        /// <summary>
        /// DataContract deserialization does not call constructors, so these defaults
        /// (AutomaticUpdate true, Coefficient 1) apply only to instances created in code.
        /// </summary>
        public FrontCurrency()
        {
            this.AutomaticUpdate = true;
            this.Coefficient = Decimal.One;
        }

        public decimal CalcPrice(decimal d, bool useCoefficient = true)
        {
            return ServiceFactory.ShopService.GetFrontPrice(this, d, useCoefficient);
        }
    }
}
