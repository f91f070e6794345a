/*
 * Declares the enumerations used with the Windows WinVerifyTrust API: the kind of object checked,
 * provider flags, revocation and UI options, state actions, and the result codes the call returns.
 */
namespace Security.WinTrust
{
    internal enum WinTrustDataChoice : uint
    {
        File = 1,
        Catalog = 2,
        Blob = 3,
        Signer = 4,
        Certificate = 5
    }

    /// <summary>
    /// Each member is a separate bit, so values combine with OR; for example, RevocationCheckChain
    /// | DisableMD2andMD4 gives 0x2040.
    /// </summary>
    [Flags]
    internal enum WinTrustDataProvFlags : uint
    {
        UseIe4TrustFlag = 0x1,
        NoIe4ChainFlag = 0x2,
        NoPolicyUsageFlag = 0x4,
        RevocationCheckNone = 0x10,
        RevocationCheckEndCert = 0x20,
        RevocationCheckChain = 0x40,
        RevocationCheckChainExcludeRoot = 0x80,
        SaferFlag = 0x100,
        HashOnlyFlag = 0x200,
        UseDefaultOsverCheck = 0x400,
        LifetimeSigningFlag = 0x800,
        CacheOnlyUrlRetrieval = 0x1000,
        DisableMD2andMD4 = 0x2000
    }

    internal enum WinTrustDataRevocationChecks : uint
    {
        None = 0,
        WholeChain = 1
    }

    internal enum WinTrustDataStateAction : uint
    {
        Ignore = 0,
        Verify = 1,
        Close = 2,
        AutoCache = 3,
        AutoCacheFlush = 4
    }

    internal enum WinTrustDataUIChoice : uint
    {
        All = 1,
        None = 2,
        NoBad = 3,
        NoGood = 4
    }

    internal enum WinTrustDataUIContext : uint
    {
        Execute = 0,
        Install = 1
    }

    /// <summary>
    /// Backed by uint so codes with the top bit set fit as positive literals. Any returned value
    /// not listed here, including other failure codes, simply has no name.
    /// </summary>
    internal enum WinVerifyTrustResult : uint
    {
        Success = 0,
        ProviderUnknown = 0x800B0001,
        ActionUnknown = 0x800B0002,
        SubjectFormUnknown = 0x800B0003,
        SubjectNotTrusted = 0x800B0004,
        FileNotSigned = 0x800B0100,
        SubjectExplicitlyDistrusted = 0x800B0111,
        SignatureOrFileCorrupt = 0x80096010,
        SubjectCertExpired = 0x800B0101,
        SubjectCertificateRevoked = 0x800B010C,
        UntrustedRoot = 0x800B0109
    }
}
