using System;
using System.Collections.Generic;

namespace LicenseManagerLib.Model.License
{
    /// <summary>
    /// A licence as the licence server lists it for a user.
    /// </summary>
    public class RemoteLicense
    {
        public long Id { get; set; }
        public bool Bind { get; set; }
        public string KeyId { get; set; } = "";
        public ProtectionType ProtectionType { get; set; }
        public string LicenseType { get; set; }
        public string ContainerType { get; set; }
        public bool IsContainer { get; set; }
        public string RegistrationSiteCode { get; set; }
        public int SubscriptionId { get; set; }
        public DateTime LicenseEnd { get; set; }
        public List<string> Products { get; set; } = new List<string>();
        public bool IsUnlimited { get; set; }
        public RemoteStatus RemoteStatus { get; set; }
        public RemoteStatus MaintenanceStatus { get; set; }
        public string AdditionalData { get; set; } = "";
        public int BuySubStatus { get; set; }

        /// <summary>Days from now to LicenseEnd, e.g. "12 days".</summary>
        public string CalcRemaining
        {
            // Part days round up and past ends clamp to zero. For example, 11.2 days left gives
            // "12 days" and an end already passed gives "0 days". IsUnlimited is not consulted
            // here.
            get { return Math.Max(0, (int)Math.Ceiling((LicenseEnd - DateTime.Now).TotalDays)) + " days"; }
        }

        public string Duration { get; set; } = "";

        public bool IsExpired()
        {
            // An unlimited licence is never expired, whatever LicenseEnd holds.
            return !IsUnlimited && LicenseEnd < DateTime.Now;
        }
    }
}
