using System.Collections.Generic;
using LicenseManagerLib.Model.User;

namespace LicenseManagerLib.Model.Responses
{
    /// <summary>Common reply envelope; lowercase names match the JSON keys.</summary>
    public class Response
    {
        public bool success { get; set; }
        public string message { get; set; }
    }

    /// <summary>
    /// This class adds no fields, so an authorization reply is read only through success and
    /// message.
    /// </summary>
    public class AuthorizeResponse : Response
    {
    }

    public class AuthorizeSocialResponse : Response
    {
        public bool IsAuthorized { get; set; }
        public bool IsAlreadyLinked { get; set; }
        public bool IsAddedLink { get; set; }
        public bool IsEmailAlreadyExists { get; set; }
        public OAuthUser OAuthUser { get; set; }
        public string Token { get; set; }
    }

    public class ResetPasswordResponse : Response
    {
        public class ResetPasswordValue
        {
            public string msg { get; set; }
        }

        /// <summary>
        /// The reset text arrives in Value.msg, separate from the envelope's message.
        /// </summary>
        public ResetPasswordValue Value { get; set; }
    }

    public class CheckDeletedLicensesResult
    {
        /// <summary>
        /// This result does not derive from Response, so its flag is IsSuccess rather than success.
        /// </summary>
        public bool IsSuccess { get; set; }
        public List<long> DeletedLicenseIDs { get; set; } = new List<long>();
    }
}
