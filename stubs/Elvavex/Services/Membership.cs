// Stand-in for the Elvavex platform: the site's customer accounts, kept as content items of the
// schema Member (UserName, Email, Password as a SHA-256 hash) in the site's repository.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Elvavex.Helpers;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Membership.Models;
using Kooboo.CMS.Sites.Models;

namespace Elvavex.Services
{
    public class MembershipUserManager
    {
        const string Schema = "Member";

        public MembershipUser QueryUserByEmail(Kooboo.CMS.Membership.Models.Membership membership, string email)
        {
            if (!ContentDatabase.Exists(membership.Repository)) return null;
            var item = new ContentQuery(new Repository(membership.Repository), Schema).WhereEquals("Email", email).FirstOrDefault();
            return item == null ? null : new MembershipUser { UUID = item.UUID, UserName = item.GetValue<string>("UserName", null), Email = item.GetValue<string>("Email", null) };
        }

        public MembershipUser CreateUser(Kooboo.CMS.Membership.Models.Membership membership, string userName, string email, string password)
        {
            var content = new TextContent(membership.Repository, Schema, "Members");
            content["UserName"] = userName;
            content["Email"] = email;
            using (var sha = SHA256.Create())
                content["Password"] = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? "")));
            content.Published = true;
            SqlTextContentProvider.Save(content);
            return new MembershipUser { UUID = content.UUID, UserName = userName, Email = email };
        }
    }
}

namespace Elvavex.Helpers
{
    public static class MembershipHelper
    {
        /// <summary>The member store of the site (in the site's repository).</summary>
        public static Kooboo.CMS.Membership.Models.Membership GetMembership(this Site site)
        {
            var repository = site == null ? null : (site.Repository ?? (site.AsActual() ?? site).Repository);
            return string.IsNullOrEmpty(repository) ? null : new Kooboo.CMS.Membership.Models.Membership(site.FullName, repository);
        }
    }

    public static class ValidationHelper
    {
        public static bool IsValidEmail(string email)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(email ?? "", @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
