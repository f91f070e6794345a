using System.Collections.Generic;
using LicenseManagerLib.Model.License;

namespace LicenseManagerLib.Model.User
{
    public enum OAUthProvider
    {
        Google,
        Facebook
    }

    /// <summary>An account of a social network that is or can be linked to a user.</summary>
    public class OAuthUser
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public OAUthProvider Provider { get; set; }
    }

    /// <summary>
    /// The person signed in to the licence server; IsAuthorized is set only by the server's answer.
    /// </summary>
    public class User
    {
        public string Login { get; set; } = "";
        public string Pass { get; set; } = "";
        public string Name { get; set; } = "";
        public string SecondName { get; set; } = "";
        public string FullName { get; set; } = "";
        public string Email { get; set; } = "";
        public string Phone { get; set; } = "";
        public string Country { get; set; } = "";
        public string SocialId { get; set; } = "";
        public string SocialNetwork { get; set; } = "";
        public string OAUthToken { get; set; } = "";
        public string OAUthTokenType { get; set; } = "";
        public string OAUthScope { get; set; } = "";
        public string OAUthExpiresIn { get; set; } = "";
        public int SubscriptionId { get; set; }
        public bool IsRememberMe { get; set; }
        public bool IsOAuth { get; set; }
        public bool IsAuthorized { get; set; }
        public bool IsAdmin { get; set; }
        public bool IsDealer { get; set; }
        /// <summary>The dongle whose user signed in ("dongle:" + its id as password); null otherwise.</summary>
        public Dongle.Dongle AuthorizedUserDongle { get; set; }
        public bool IsAuthorizedByDongle { get; set; }
        /// <summary>
        /// Both Login and Pass must be empty. SignOut clears Pass but keeps Login, so a signed-out
        /// user who had a login is still not empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(Login) && string.IsNullOrEmpty(Pass); }
        }
        public List<License.License> Licenses { get; set; } = new List<License.License>();
        public List<OAuthUser> LinkedOAuthUsers { get; set; } = new List<OAuthUser>();
        public List<OAuthUser> LinkedSocials { get; set; } = new List<OAuthUser>();

        /// <summary>Adds the server's licences to Licenses, replacing a row with the same Id.</summary>
        public void AddRemoteLicenses(List<RemoteLicense> remoteLicenses)
        {
            // A null list throws here. Rows are matched by License.Id against the remote Id. A
            // matched row keeps its other data and only takes the new RemoteLicense. Rows whose Id
            // is absent from the list are not removed.
            foreach (RemoteLicense remote in remoteLicenses)
            {
                License.License row = Licenses.Find(l => l.Id == remote.Id);
                if (row != null)
                    row.RemoteLicense = remote;
                else
                    Licenses.Add(new License.License { RemoteLicense = remote });
            }
        }

        /// <summary>
        /// Login, the name and contact fields, SubscriptionId, IsRememberMe, SocialId,
        /// SocialNetwork and the OAuth fields other than OAUthToken all survive sign-out. Only the
        /// password, token, role flags, dongle and the three lists are reset.
        /// </summary>
        public void SignOut()
        {
            Pass = "";
            IsAuthorized = false;
            IsAdmin = false;
            IsDealer = false;
            IsOAuth = false;
            OAUthToken = "";
            AuthorizedUserDongle = null;
            IsAuthorizedByDongle = false;
            Licenses.Clear();
            LinkedOAuthUsers.Clear();
            LinkedSocials.Clear();
        }
    }

    /// <summary>The part of a user that is kept between runs.</summary>
    public class AuthorizedUser
    {
        public string Login { get; set; }
        public string Pass { get; set; }
        public string Name { get; set; }
        public string SecondName { get; set; }
        public string FullName { get; set; }
        public string Country { get; set; }
        public string SocialId { get; set; }
        public string SocialNetwork { get; set; }
        public string OAUthToken { get; set; }
        public string OAUthTokenType { get; set; }
        public string OAUthScope { get; set; }
        public string OAUthExpiresIn { get; set; }
        public int SubscriptionId { get; set; }
        public bool IsRememberMe { get; set; }
        public bool IsOAuth { get; set; }

        /// <summary>
        /// This leaves every string null, unlike User, whose strings start empty.
        /// </summary>
        public AuthorizedUser()
        {
        }

        /// <summary>
        /// Email, Phone, the role and authorization flags, the dongle and the lists are not copied,
        /// so none of them is kept through this type.
        /// </summary>
        public AuthorizedUser(User user)
        {
            Login = user.Login;
            Pass = user.Pass;
            Name = user.Name;
            SecondName = user.SecondName;
            FullName = user.FullName;
            Country = user.Country;
            SocialId = user.SocialId;
            SocialNetwork = user.SocialNetwork;
            OAUthToken = user.OAUthToken;
            OAUthTokenType = user.OAUthTokenType;
            OAUthScope = user.OAUthScope;
            OAUthExpiresIn = user.OAUthExpiresIn;
            SubscriptionId = user.SubscriptionId;
            IsRememberMe = user.IsRememberMe;
            IsOAuth = user.IsOAuth;
        }
    }
}
