// Stand-in for Kooboo CMS 4's site membership (Kooboo.CMS.Membership, Kooboo.CMS.Sites.Membership):
// customer accounts of a site, kept as content of the schema Member in the site's repository.
// Nothing here signs members in, so a request has no signed-in member.
using System.Collections.Generic;
using System.Web;

namespace Kooboo.CMS.Membership.Models
{
    /// <summary>The member store of a site.</summary>
    public class Membership
    {
        public Membership(string siteName, string repository)
        {
            SiteName = siteName;
            Repository = repository;
        }
        public string SiteName { get; private set; }
        public string Repository { get; private set; }
    }

    public class MembershipUser
    {
        public MembershipUser()
        {
            Profiles = new Dictionary<string, string>();
        }
        public string UUID { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public Dictionary<string, string> Profiles { get; private set; }

        public string GetProfile(string key)
        {
            string value;
            return Profiles.TryGetValue(key, out value) ? value : null;
        }
    }
}

namespace Kooboo.CMS.Sites.Membership
{
    public interface IMembershipAuthentication
    {
        Kooboo.CMS.Membership.Models.MembershipUser GetMembershipUser();
    }

    public static class MembershipExtensionMethods
    {
        public static IMembershipAuthentication Membership(this HttpContextBase httpContext)
        {
            return new NoSignIn();
        }

        class NoSignIn : IMembershipAuthentication
        {
            public Kooboo.CMS.Membership.Models.MembershipUser GetMembershipUser()
            {
                return null;
            }
        }
    }
}
