/*
 * Serializable order state definition with a required code, a title, a return-to-stock flag and
 * mail settings. The mail list is made non-null both by the constructor and after deserialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Elvavex.Models.Metadata;

namespace EvvoLio.Cms.Config
{
    [DataContract]
    public class OrderState
    {
        [DataMember]
        [FieldDisplay(Name = "Kód")]
        [Required]
        public string UUID { get; set; }
        [DataMember]
        [FieldDisplay(Name = "Název")]
        public string Title { get; set; }
        [DataMember]
        [FieldDisplay(Name = "Vrátit na sklad")]
        [UIHint("String")]
        public bool ReturnStoreAmount { get; set; }
        [FieldDisplay(Name = "Mail settings", ShowInGrid = true)]
        [DataMember]
        [UIHint("PopupMailConfigs")]
        public List<Elvavex.Cms.Config.MailConfig> MailConfigs { get; set; }

        /// <summary>
        /// DataContract deserialization skips the constructor, so without this hook a state saved
        /// without MailConfigs would come back with a null list.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialize(StreamingContext context)
        {
            if (this.MailConfigs == null) this.MailConfigs = new List<Elvavex.Cms.Config.MailConfig>();
        }

        public OrderState()
        {
            this.MailConfigs = new List<Elvavex.Cms.Config.MailConfig>();
            this.ReturnStoreAmount = false;
        }
    }
}
