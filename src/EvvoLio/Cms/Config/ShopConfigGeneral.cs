/*
 * Second part of ShopConfig, adding stock, availability, numbering, repository, redirect,
 * custom-setting and currency members. It also has helpers to save the config, find an order state
 * by code, and read or write custom settings.
 */
using Elvavex.Helpers;
using Elvavex.Models.Contents;
using Elvavex.Services;
using EvvoLio.Services;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Services;
using Kooboo.CMS.Sites.Models;
using Kooboo.Web.Mvc;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;

namespace EvvoLio.Cms.Config
{
    public partial class ShopConfig
    {
        [DataMember]
        [UIHint("DropDownList")]
        [EnumDataType(typeof(ShopVariantType))]
        public ShopVariantType VariantType { get; set; }

        [DataMember]
        [UIHint("DropDownList")]
        [EnumDataType(typeof(OrderStoreActionType))]
        public OrderStoreActionType OrderStoreAction { get; set; }

        [DataMember]
        [UIHint("DropDownList")]
        [EnumDataType(typeof(AvailabilityType))]
        public AvailabilityType AvailabilityType { get; set; }

        [DataMember]
        public int OrderNumberLength { get; set; }

        [DataMember]
        public string OrderNumberPrefix { get; set; }

        [DataMember]
        public string OrderNumberSuffix { get; set; }

        [DataMember]
        [UIHint("DropDownList")]
        [DataSource(typeof(Kooboo.CMS.Web.Areas.Contents.Models.DataSources.RepositoriesDataSource))]
        public string Repository { get; set; }

        [DataMember]
        public string AfterSaveOrderUrl { get; set; }

        [DataMember]
        public Dictionary<string, object> CustomSettings { get; set; }

        [DataMember]
        [UIHint("Currencies")]
        [Display(Name="Měny a kurzy")]
        public List<FrontCurrency> Currencies { get; set; }

        /// <summary>
        /// Persists this instance through the shared ConfigManager.
        /// </summary>
        public void Save()
        {
            Elvavex.Services.ServiceFactory.ConfigManager.Save(this);
        }

        public OrderState GetOrderState(string uuid)
        {
            // Linear search with an exact, case-sensitive comparison, returning null when no state
            // matches; for example, "new" does not find "New".
            return OrderStates.FirstOrDefault(it => it.UUID.ToString() == uuid);
        }

        public override void OnSaving()
        {
            base.OnSaving();            
        }

        public T GetCustomSettings<T>(string name,T defaultValue=default(T))
        {
            // Reads a named value from CustomSettings and falls back to defaultValue. init, and
            // deserialization, create CustomSettings as an empty dictionary when none exists.
            return CustomSettings.GetValue<T>(name, defaultValue);
        }

        public void SetCustomSettings<T>(string name, T value)
        {
            // Values are stored as object, so settings of every type share one dictionary.
            CustomSettings.SetValue<string, object>(name, value);
        }
    }
}
