using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PT = LicenseManagerLib.Model.License.ProtectionType;

namespace LicenseManagerLib.Model.License
{
    /// <summary>
    /// One row of the licence list: the local file, the server's record, or both for one Id.
    /// </summary>
    public class License
    {
        public LocalLicense LocalLicense { get; set; }
        public RemoteLicense RemoteLicense { get; set; }

        public long Id
        {
            get
            {
                if (LocalLicense != null && LocalLicense.Id != 0)
                    return LocalLicense.Id;
                return RemoteLicense != null ? RemoteLicense.Id : 0;
            }
        }

        public LicenseSource LicenseSource
        {
            get
            {
                if (LocalLicense != null && RemoteLicense != null)
                    return LicenseSource.Both;
                if (LocalLicense != null)
                    return LicenseSource.Local;
                return RemoteLicense != null ? LicenseSource.Remote : LicenseSource.None;
            }
        }

        /// <summary>The binding as its enum name, the local file's first.</summary>
        public string ProtectionType
        {
            get
            {
                if (LocalLicense != null && LocalLicense.ProtectionType != PT.Unknown)
                    return LocalLicense.ProtectionType.ToString();
                return (RemoteLicense != null ? RemoteLicense.ProtectionType : PT.Unknown).ToString();
            }
        }

        public string LicenseType
        {
            get { return (LocalLicense != null && LocalLicense.LicenseType != null ? LocalLicense.LicenseType : RemoteLicense?.LicenseType) ?? ""; }
        }

        public string ContainerType
        {
            get { return ((LocalLicense as ContainerLicense)?.ContainerType ?? RemoteLicense?.ContainerType) ?? ""; }
        }

        public int BuySubStatus
        {
            get { return RemoteLicense != null ? RemoteLicense.BuySubStatus : 0; }
        }

        public bool IsExpired
        {
            get
            {
                if (RemoteLicense != null)
                    return RemoteLicense.IsExpired();
                return LocalLicense != null && LocalLicense.LocalStatus == LocalStatus.TimeExpiredOrIncorrect;
            }
        }

        public bool IsContainer()
        {
            return LocalLicense is ContainerLicense || (LocalLicense == null && RemoteLicense != null && RemoteLicense.IsContainer);
        }

        public bool IsDealerLicense()
        {
            return LicenseType.Equals("Dealer", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Only a licence file the server knows by Id can be checked for deletion.</summary>
        public bool CanCheckForDelete()
        {
            return LocalLicense != null && Id > 0 && !IsDealerLicense();
        }

        public bool IsDownloaded()
        {
            return LocalLicense != null && !string.IsNullOrEmpty(LocalLicense.FileName) && File.Exists(LocalLicense.FileName);
        }

        /// <summary>
        /// Whether this licence can be made the active one here: not expired, not refused by the
        /// server, its file (when there is one) readable, and its binding met: a software licence
        /// unbound or bound to this volume serial (never to the unknown serial "0"), a dongle
        /// licence whose dongle is connected, a network licence with its file present, an
        /// account licence for a signed-in user.
        /// </summary>
        public bool CanBeActivated(User.User user, List<Dongle.Dongle> dongles, string volumeSN)
        {
            if (LicenseSource == LicenseSource.None || IsExpired)
                return false;
            if (RemoteLicense != null && (RemoteLicense.RemoteStatus == RemoteStatus.Delete || RemoteLicense.RemoteStatus == RemoteStatus.Rejected))
                return false;
            if (LocalLicense != null && (LocalLicense.LocalStatus == LocalStatus.InvalidLicenseFile || LocalLicense.LocalStatus == LocalStatus.TimeExpiredOrIncorrect))
                return false;

            string keyId = RemoteLicense != null ? RemoteLicense.KeyId : LocalLicense.KeyId;
            switch (ProtectionTypeConverter.FromString(ProtectionType))
            {
                case PT.Software:
                    bool bind = RemoteLicense == null || RemoteLicense.Bind;
                    return !bind || (volumeSN != null && !volumeSN.Equals("0") && volumeSN.Equals(keyId));
                case PT.Dongle:
                    string sn = LocalLicense?.SN;
                    return dongles != null && dongles.Any(d => d.Id != null && (d.Id.Equals(keyId) || d.Id.Equals(sn)));
                case PT.NetLock:
                    return LocalLicense != null || (RemoteLicense != null && RemoteLicense.Bind);
                case PT.Account:
                    return user != null && user.IsAuthorized;
                default:
                    return false;
            }
        }
    }
}
