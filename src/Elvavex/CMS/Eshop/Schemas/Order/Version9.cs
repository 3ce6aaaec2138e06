/*
 * Version 9 order schema upgrade: it checks the Address schema, copies company names from orders
 * onto their addresses, and then runs the base upgrade.
 */
using Elvavex.Models.Contents;
using Elvavex.Schemas;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Content.Services;
using Kooboo.CMS.Sites.Models;
using System.Linq;
using System.Reflection;

namespace Elvavex.Cms.Eshop.Schemas.Order
{
    public class Version9 : ResourceVersionUpgrade
    {
        public Version9(Assembly assembly) : base(9, assembly, "Company") { }

        public override Schema Upgrade(Schema schema, bool updateKoobooManager)
        {
            var repo = schema.AsActual().Repository.AsActual();
            Elvavex.Helpers.RepositoryHelper.CheckSchema(repo, "Address");
            // Each address gets the greatest non-empty Company among the orders pointing to it by
            // AddressUUID, so orders with "Alpha" and "Beta" give "Beta". The EXISTS clause leaves
            // addresses with no such order unchanged instead of setting them to NULL.
            base.executeSqlScripts(repo, "update [{Repository}.Address] set Company = (select max(o.Company) from [{Repository}.Order] o where o.AddressUUID = [{Repository}.Address].UUID and ISNULL(o.Company,'') != '') where exists(select o.Company from [{Repository}.Order] o where o.AddressUUID = [{Repository}.Address].UUID and ISNULL(o.Company,'') != '')  ");
            return base.Upgrade(schema, updateKoobooManager);
        }
    }
}
