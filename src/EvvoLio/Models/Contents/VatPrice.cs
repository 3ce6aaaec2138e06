/*
 * Wraps a target object and reads and writes its net price, gross price and VAT rate through
 * property-selector expressions that are resolved to PropertyInfo by reflection. Reads are
 * rounded, and missing values read as 0. A write to either price is applied only when PriceType
 * names that price, while VatRate is written whenever it is set. ProductVatPrice binds the wrapper
 * to Product's Price, PriceWithVat and VatRate.
 */
using EvvoLio.Cms.Config;
using System;
using System.Linq.Expressions;
using System.Web;

namespace EvvoLio.Models.Contents
{
    public class VatPrice<T> : IVatPrice
    {
        /// <summary>
        /// Set to 2 by the constructor; PriceWithVat and VatRate round to this many places, and
        /// PriceWithoutVat rounds to two more.
        /// </summary>
        public int DecimalPoints { get; set; }
        public T Target { get; set; }
        /// <summary>
        /// Expected to be a property access such as it =&gt; it.Price; a field access resolves to
        /// no PropertyInfo and is then ignored.
        /// </summary>
        private System.Linq.Expressions.Expression<Func<T, decimal?>> priceWithoutVatProperty;
        private System.Linq.Expressions.Expression<Func<T, decimal?>> priceWithVatProperty;
        private System.Linq.Expressions.Expression<Func<T, decimal?>> vatRateProperty;

        public PriceType PriceType { get; set; }

        public decimal PriceWithVat
        {
            get
            {
                var v = getPropertyValue(this.priceWithVatProperty, this.DecimalPoints);
                return v.HasValue ? v.Value : 0;
            }
            set
            {
                // When PriceType is not PriceWithVat, the assigned value is dropped without error.
                if (PriceType == PriceType.PriceWithVat)
                    setPropertyValue(this.priceWithVatProperty, value);
            }
        }

        public decimal VatRate
        {
            get
            {
                var v = getPropertyValue(this.vatRateProperty, this.DecimalPoints);
                return v.HasValue ? v.Value : 0;
            }
            set
            {
                // Unlike both price setters, the rate is written regardless of PriceType.
                setPropertyValue(this.vatRateProperty, value);
            }
        }


        public decimal PriceWithoutVat
        {
            get
            {
                // Rounded to two extra places, e.g. with DecimalPoints 2 a stored 100.123456 reads
                // as 100.1235.
                var v = getPropertyValue(this.priceWithoutVatProperty, this.DecimalPoints + 2);
                return v.HasValue ? v.Value : 0;
            }
            set
            {
                if (PriceType == PriceType.PriceWithoutVat)
                    setPropertyValue(this.priceWithoutVatProperty, value);
            }
        }

        public object GetTarget()
        {
            return Target;
        }

        public VatPrice(T target, Expression<Func<T, decimal?>> priceWithoutVatProperty, Expression<Func<T, decimal?>> priceWithVatProperty, Expression<Func<T, decimal?>> vatRateProperty, PriceType pt)
        {
            this.priceWithoutVatProperty = priceWithoutVatProperty;
            this.priceWithVatProperty = priceWithVatProperty;
            this.vatRateProperty = vatRateProperty;

            this.Target = target;
            this.DecimalPoints = 2;
            this.PriceType = pt;
        }

        private void setPropertyValue(Expression<Func<T, decimal?>> propertyExpression, decimal value)
        {
            if (propertyExpression != null)
            {
                var me = propertyExpression.Body as MemberExpression;
                var pi = me.Member as System.Reflection.PropertyInfo;

                if (pi != null)
                    pi.SetValue(this.Target, value, null);
            }
        }

        private decimal? getPropertyValue(Expression<Func<T, decimal?>> propertyExpression, int decimalPoints)
        {
            if (propertyExpression != null)
            {
                var me = propertyExpression.Body as MemberExpression;
                var pi = me.Member as System.Reflection.PropertyInfo;

                if (pi != null)
                {
                    // Math.Round on a decimal rounds midpoints to even, e.g. 1.125 to 2 places
                    // gives 1.12, while 1.135 gives 1.14.
                    var v = (decimal?)pi.GetValue(this.Target, null);
                    if (v.HasValue)
                        return Math.Round(v.Value, decimalPoints);
                    else
                        return null;
                }
            }
            // Reached when there is no expression or it names no property; the getters then turn
            // null into 0.
            return null;
        }
    }

    public class ProductVatPrice : VatPrice<Product>
    {
        /// <summary>
        /// Product.Price is used as the price without VAT.
        /// </summary>
        public ProductVatPrice(Product p, PriceType pt) : base(p, it => it.Price, it => it.PriceWithVat, it => it.VatRate, pt)
        {
        }
    }
}
