using System;

namespace Assets.Scripts.Controller.NativeConnectors
{
    public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

    /// <summary>
    /// Values mirror WINTRUST_DATA union choices: File 1 through Certificate 5. Order must not
    /// change.
    /// </summary>
    internal enum WinTrustDataChoice : uint
    {
        File = 1,
        Catalog,
        Blob,
        Signer,
        Certificate
    }

    internal enum WinTrustDataRevocationChecks : uint
    {
        None = 0x00000000,
        WholeChain = 0x00000001
    }

    /// <summary>
    /// Implicit values run from Ignore 0 to AutoCacheFlush 4, matching the native state actions.
    /// </summary>
    internal enum WinTrustDataStateAction : uint
    {
        Ignore,
        Verify,
        Close,
        AutoCache,
        AutoCacheFlush
    }

    /// <summary>
    /// All is 1; None, NoBad and NoGood follow as 2, 3 and 4.
    /// </summary>
    internal enum WinTrustDataUIChoice : uint
    {
        All = 1,
        None,
        NoBad,
        NoGood
    }

    internal enum WinTrustDataUIContext : uint
    {
        Execute = 0,
        Install = 1
    }

    /// <summary>
    /// The uint base is needed because HRESULT codes such as 0x800B0100 exceed int range.
    /// </summary>
    internal enum WinVerifyTrustResult : uint
    {
        Success = 0,
        ProviderUnknown = 0x800b0001,    // Trust provider is not recognized on this system
        ActionUnknown = 0x800b0002,      // Trust provider does not support the specified action
        SubjectFormUnknown = 0x800b0003, // Trust provider does not support the form specified for the subject
        SubjectNotTrusted = 0x800b0004,  // Subject failed the specified verification action
        FileNotSigned = 0x800B0100,      // TRUST_E_NOSIGNATURE - File was not signed
        SubjectExplicitlyDistrusted = 0x800B0111, // Signer's certificate is in the Untrusted Publishers store
        SignatureOrFileCorrupt = 0x80096010, // TRUST_E_BAD_DIGEST - file was probably corrupt
        SubjectCertExpired = 0x800B0101,     // CERT_E_EXPIRED - Signer's certificate was expired
        SubjectCertificateRevoked = 0x800B010C,        // CERT_E_REVOKED Subject's certificate was revoked
        UntrustedRoot = 0x800B0109           // CERT_E_UNTRUSTEDROOT - A certification chain processed correctly, but one of the CA certificates is not trusted by the policy provider.
    }
}
