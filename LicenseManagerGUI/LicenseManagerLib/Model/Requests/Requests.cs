using System.Collections.Generic;

namespace LicenseManagerLib.Model.Requests
{
    // Bodies of the licence server's requests; lowercase names are the JSON keys.

    public class RequestTrialInfo
    {
        /// <summary>
        /// The trial request carries the user's credentials alongside the trial details.
        /// </summary>
        public string login { get; set; }
        public string pass { get; set; }
        public string wantedVersion { get; set; }
        public string additionalInformation { get; set; }
        public string dist { get; set; }
        public List<int> QuestionNumbers { get; set; } = new List<int>();
        public string Requester { get; set; }
    }

    public class ResetPasswordInfo
    {
        public string login { get; set; }
        public string apikey { get; set; }
    }

    /// <summary>
    /// When the login box is empty, Register sends the e-mail as login, so login and email may hold
    /// the same text.
    /// </summary>
    public class RegistrationInfo
    {
        public string login { get; set; }
        public string pass { get; set; }
        public string name { get; set; }
        public string secondName { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string country { get; set; }
    }

    public class SupportMessageInfo
    {
        /// <summary>
        /// This is a long, like RemoteLicense.Id, which identifies the licence the message
        /// concerns.
        /// </summary>
        public long licId { get; set; }
        public string replyTo { get; set; }
        public bool setMailDefault { get; set; }
        public string message { get; set; }
    }
}
