// The interface strings (English); other languages are satellite Strings.<culture>.resx files.
using System.Globalization;
using System.Resources;

namespace LicenseManagerLocalizer.Properties
{
    /// <summary>
    /// All members are static; the class holds no instance state.
    /// </summary>
    public class Strings
    {
        /// <summary>
        /// The base name must match the namespace and name of the embedded Strings.resx. Otherwise
        /// the first lookup throws MissingManifestResourceException, and so does every later one.
        /// </summary>
        public static ResourceManager ResourceManager { get; } = new ResourceManager("LicenseManagerLocalizer.Properties.Strings", typeof(Strings).Assembly);

        /// <summary>
        /// Null means each lookup uses the calling thread's current UI culture. Setting this
        /// switches every string below at once.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Every read looks the string up again, so a change of Culture shows on the next read. A
        /// culture without its own satellite falls back through its parent cultures to the English
        /// strings in this assembly. A name found in no resource set gives null rather than an
        /// exception.
        /// </summary>
        private static string Get(string name)
        {
            return ResourceManager.GetString(name, Culture);
        }

        /// <summary>
        /// Each property passes its key as a literal, which must equal the resource key exactly.
        /// Renaming the property alone changes nothing, but renaming the literal or the .resx entry
        /// alone makes the getter return null.
        /// </summary>
        public static string BtnBuyLicense { get { return Get("BtnBuyLicense"); } }
        public static string BtnCancel { get { return Get("BtnCancel"); } }
        public static string BtnCopyCMCode { get { return Get("BtnCopyCMCode"); } }
        public static string BtnLater { get { return Get("BtnLater"); } }
        public static string BtnOk { get { return Get("BtnOk"); } }
        public static string BtnPay { get { return Get("BtnPay"); } }
        public static string BtnRequestExistingLicense { get { return Get("BtnRequestExistingLicense"); } }
        public static string BtnRequestNewLicense { get { return Get("BtnRequestNewLicense"); } }
        public static string BtnRequestTrial { get { return Get("BtnRequestTrial"); } }
        public static string BtnResetPassword { get { return Get("BtnResetPassword"); } }
        public static string BtnRestartNow { get { return Get("BtnRestartNow"); } }
        public static string BtnRunCAM { get { return Get("BtnRunCAM"); } }
        public static string ExportDongleDataMenu { get { return Get("ExportDongleDataMenu"); } }
        public static string LabelAdditionalInformation { get { return Get("LabelAdditionalInformation"); } }
        public static string LabelPhone { get { return Get("LabelPhone"); } }
        public static string LabelPort { get { return Get("LabelPort"); } }
        public static string LabelSubManagement { get { return Get("LabelSubManagement"); } }
        public static string LabelUnknownLic { get { return Get("LabelUnknownLic"); } }
        public static string License_Manager { get { return Get("License_Manager"); } }
        public static string MItemAccount { get { return Get("MItemAccount"); } }
        public static string MItemCommercials { get { return Get("MItemCommercials"); } }
        public static string MItemDongle { get { return Get("MItemDongle"); } }
        public static string MItemEducations { get { return Get("MItemEducations"); } }
        public static string MItemExpired { get { return Get("MItemExpired"); } }
        public static string MItemInvalid { get { return Get("MItemInvalid"); } }
        public static string MItemMachines { get { return Get("MItemMachines"); } }
        public static string MItemNetlock { get { return Get("MItemNetlock"); } }
        public static string MItemNotActivated { get { return Get("MItemNotActivated"); } }
        public static string MItemOnlyMy { get { return Get("MItemOnlyMy"); } }
        public static string MItemOther { get { return Get("MItemOther"); } }
        public static string MItemPostprocessors { get { return Get("MItemPostprocessors"); } }
        public static string MItemSoftware { get { return Get("MItemSoftware"); } }
        public static string MItemTrials { get { return Get("MItemTrials"); } }
        public static string MItemUnavailable { get { return Get("MItemUnavailable"); } }
        public static string Menu_Help { get { return Get("Menu_Help"); } }
        public static string Menu_LicenseManager { get { return Get("Menu_LicenseManager"); } }
        public static string MsgActivLicError { get { return Get("MsgActivLicError"); } }
        public static string MsgAwaitDealerApproval { get { return Get("MsgAwaitDealerApproval"); } }
        public static string MsgCheckAndEditServerInfo { get { return Get("MsgCheckAndEditServerInfo"); } }
        public static string MsgCheckForNewLics { get { return Get("MsgCheckForNewLics"); } }
        public static string MsgCompleteLoginInBrowser { get { return Get("MsgCompleteLoginInBrowser"); } }
        public static string MsgCompleteOrderInBrowser { get { return Get("MsgCompleteOrderInBrowser"); } }
        public static string MsgConfirmLicActivation { get { return Get("MsgConfirmLicActivation"); } }
        public static string MsgDownloadOrParseLicError { get { return Get("MsgDownloadOrParseLicError"); } }
        public static string MsgEnterActivationCode { get { return Get("MsgEnterActivationCode"); } }
        public static string MsgEnterLoginOrEmail { get { return Get("MsgEnterLoginOrEmail"); } }
        public static string MsgEnterPass { get { return Get("MsgEnterPass"); } }
        public static string MsgEnterServerIp { get { return Get("MsgEnterServerIp"); } }
        public static string MsgEnterServerPort { get { return Get("MsgEnterServerPort"); } }
        public static string MsgEnterSupportMessage { get { return Get("MsgEnterSupportMessage"); } }
        /// <summary>
        /// Keys are matched character for character, so names such as MsgEnterVaidEmail,
        /// MsgFindedServer and MsgLicNotAwailableInThicPC must read the same in every .resx.
        /// </summary>
        public static string MsgEnterVaidEmail { get { return Get("MsgEnterVaidEmail"); } }
        public static string MsgFindedServer { get { return Get("MsgFindedServer"); } }
        public static string MsgHelpSended { get { return Get("MsgHelpSended"); } }
        public static string MsgIncorrectActivationCode { get { return Get("MsgIncorrectActivationCode"); } }
        public static string MsgInvalidFile { get { return Get("MsgInvalidFile"); } }
        public static string MsgLicNotActivated { get { return Get("MsgLicNotActivated"); } }
        public static string MsgLicNotAwailableInThicPC { get { return Get("MsgLicNotAwailableInThicPC"); } }
        public static string MsgMustBeAuthorized { get { return Get("MsgMustBeAuthorized"); } }
        public static string MsgMustEnterEmail { get { return Get("MsgMustEnterEmail"); } }
        public static string MsgMustRestartCAM { get { return Get("MsgMustRestartCAM"); } }
        public static string MsgNeedConnectToActivate { get { return Get("MsgNeedConnectToActivate"); } }
        public static string MsgNeedInternetForUsePractik { get { return Get("MsgNeedInternetForUsePractik"); } }
        public static string MsgNeedSignToActivateLic { get { return Get("MsgNeedSignToActivateLic"); } }
        public static string MsgNotSupported { get { return Get("MsgNotSupported"); } }
        public static string MsgOpenCHM { get { return Get("MsgOpenCHM"); } }
        public static string MsgPay { get { return Get("MsgPay"); } }
        public static string MsgPleaseAwait { get { return Get("MsgPleaseAwait"); } }
        public static string MsgRestartingCAM { get { return Get("MsgRestartingCAM"); } }
        public static string MsgSelectLicFile { get { return Get("MsgSelectLicFile"); } }
        public static string MsgServerIsWorking { get { return Get("MsgServerIsWorking"); } }
        public static string MsgServerNotFinded { get { return Get("MsgServerNotFinded"); } }
        public static string MsgServerUnavailable { get { return Get("MsgServerUnavailable"); } }
        public static string MsgSignInWith { get { return Get("MsgSignInWith"); } }
        public static string MsgSubRenew { get { return Get("MsgSubRenew"); } }
        public static string MsgTitleLicChanged { get { return Get("MsgTitleLicChanged"); } }
        public static string MsgTitleSubExpired { get { return Get("MsgTitleSubExpired"); } }
        public static string MsgTitleWaitForExitCAM { get { return Get("MsgTitleWaitForExitCAM"); } }
        public static string MsgUnableSelectLic { get { return Get("MsgUnableSelectLic"); } }
    }
}
