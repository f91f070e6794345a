using System;

namespace LicenseManagerLib.Model.License
{
    /// <summary>
    /// How a licence is bound. Soft and Software name the same binding (to this PC's volume);
    /// declared in this order, the value's name (ToString) is "Software", which the licence
    /// list's filter looks for.
    /// </summary>
    public enum ProtectionType
    {
        Unknown,
        Soft,
        Software = Soft,
        Dongle,
        NetLock,
        Account
    }

    public static class ProtectionTypeConverter
    {
        public static ProtectionType FromString(string value)
        {
            ProtectionType result;
            if (value != null && Enum.TryParse(value.Trim(), true, out result) && Enum.IsDefined(typeof(ProtectionType), result))
            {
                return result;
            }
            return ProtectionType.Unknown;
        }
    }

    public enum LicenseSource
    {
        None,
        Local,
        Remote,
        Both
    }

    /// <summary>
    /// The state the native licence manager reports for a licence file.
    /// </summary>
    public enum LocalStatus
    {
        Ok,
        Busy,
        HardwareLockFailedOrKeyNotFound,
        InvalidLicenseFile,
        LicenceOut,
        OLError,
        SoftNeedRegistration,
        TimeExpiredOrIncorrect,
        UnknownStatus
    }

    public enum RemoteStatus
    {
        Unknown,
        Accepted,
        Delete,
        Rejected,
        Unchecked
    }
}
