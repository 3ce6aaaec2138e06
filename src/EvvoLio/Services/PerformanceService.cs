/*
 * Extends the CMS performance service so that, after the base repository set-up, two
 * ProductVariant indexes are created, unless the text content provider is the default provider
 * type, in which case only the base set-up runs.
 */
using System;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Sites.Models;

namespace EvvoLio.Services
{
    /// <summary>
    /// This service is for craeting the index on the database.
    /// </summary>
    [Dependency(typeof(Kooboo.CMS.Content.Services.PerformanceService), ComponentLifeStyle.Singleton, Order = 10)]
    public class PerformanceService : Kooboo.CMS.Content.Services.PerformanceService
    {

        /// <summary>
        /// Kept so InitRepository can check which provider type this repository uses.
        /// </summary>
        private ITextContentProvider textContentProvider;
        public PerformanceService(ITextContentProvider textContentProvider)
            : base(textContentProvider)
        {
            this.textContentProvider = textContentProvider;
        }

        public override void InitRepository(Kooboo.CMS.Content.Models.Repository repository)
        {
            base.InitRepository(repository);

            if (textContentProvider is Kooboo.CMS.Content.Persistence.Default.TextContentProvider)
            {
                return;
            }

            #region Product indexes

            // The repository name fills {0}, so a repository named shop gets
            // IDX_eshop_shop_ProductVariant_folder_sequence; the second index covers UserKey, then
            // Id.
            createIndex(repository, "IDX_eshop_{0}_ProductVariant_folder_sequence".FormatWith(repository.Name), "ProductVariant", new[] { "[FolderName] ASC", "[Sequence] ASC" });
            createIndex(repository, "IDX_eshop_{0}_ProductVariant_userkey_id".FormatWith(repository.Name), "ProductVariant", new[] { "[UserKey] ASC", "[Id] ASC" });

            #endregion


        }
    }
}
