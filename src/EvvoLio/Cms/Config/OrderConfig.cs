/*
 * Order list defaults sorted by Number descending, plus a folder name filled in when default
 * values are initialised.
 */
using Elvavex.Cms.Config.Modules;
using Kooboo.Web.Mvc;
using System;
using System.Runtime.Serialization;

namespace EvvoLio.Cms.Config
{
    [DataContract]
    public class OrderConfig : ListWithDetailConfigBase
    {
        public OrderConfig()
        {
            IndexModulo = 3;
            DetailUrlFormat = "/order/{UserKey}";
            PageParamName = "page";
            DataSort = "Number DESC";
        }

        protected override void initDefaultValues()
        {
            base.initDefaultValues();
            // Runs after the base defaults, and only an empty FolderName is replaced with
            // "Orders~eshop".
            if (String.IsNullOrEmpty(FolderName)) FolderName = "Orders~eshop";
        }
    }
}
