using System.Collections.Generic;

namespace LicenseManagerLib.Model.License
{
    /// <summary>
    /// A licence file on this PC as the native licence manager reads it.
    /// </summary>
    public class LocalLicense
    {
        public long Id { get; set; }
        public string FileName { get; set; }
        public bool IsActive { get; set; }
        public LocalStatus LocalStatus { get; set; } = LocalStatus.UnknownStatus;
        public ProtectionType ProtectionType { get; set; }
        public string LicenseType { get; set; }
        /// <summary>Serial number of the dongle the file is written for.</summary>
        public string SN { get; set; }
        /// <summary>The key the file is bound to: a dongle id or this PC's volume serial.</summary>
        public string KeyId { get; set; }
        /// <summary>Days left, "-1" when unlimited.</summary>
        public string WarningTime { get; set; }
    }

    public class CAMLicense : LocalLicense
    {
        public List<string> Products { get; set; } = new List<string>();
        public bool MachineMakerDisabled { get; set; }

        public bool IsMachineMakerDisabled()
        {
            return MachineMakerDisabled;
        }
    }

    public class ContainerLicense : LocalLicense
    {
        public string ContainerType { get; set; }
    }
}
