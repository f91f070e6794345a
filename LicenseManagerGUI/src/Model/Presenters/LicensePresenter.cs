/*
 * Wraps one License object and turns it into the strings and flags that a data-bound view reads:
 * category, source, file name, products, remaining time, status and whether the Activate, Refresh
 * and Delete actions are allowed. Almost every getter first branches on License.LicenseSource, and
 * that choice decides whether LocalLicense or RemoteLicense is read. Local, Remote and Both take
 * different paths in different properties. Status and CanActivate also consult App.Instance,
 * meaning its user and its connected dongles, and they consult the volume serial from
 * Kernel32Connector. The only mutable state is the isLocked flag. Changing it, or calling Refresh,
 * re-announces the bound properties through PropertyChanged.
 */
using LicenseManagerGUI.Helpers;
using LicenseManagerLib.Model.Common;
using LicenseManagerLib.Model.Container;
using LicenseManagerLib.Model.License;
using License = LicenseManagerLib.Model.License.License;
using Operation.CommunicationAgent;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using LicenseManagerLib.Controller.NativeConnector;
using LicenseManagerLocalizer.Properties;

namespace LicenseManagerGUI.Model.Presenters
{
    public class LicensePresenter : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for one property. The null-conditional call makes this a no-op
        /// when no view is subscribed.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// The two group labels that Category returns.
        /// </summary>
        public readonly static string CAM_CATEGORY = "TelbeRa licenses";
        public readonly static string CONTAINER_CATEGORY = "Containers";
        private readonly static string volumeSN = null;

        /// <summary>
        /// The backing field is readonly and initialised to null, so each read goes straight to
        /// Kernel32Connector.GetVolumeSN. Status and CanActivate both use this value.
        /// </summary>
        private static string VolumeSN
        {
            get
            {
                if (volumeSN == null)
                {
                    return Kernel32Connector.GetVolumeSN();
                }
                return volumeSN;
            }
        }

        /// <summary>
        /// While set, every action flag (IsActivatable, IsRefreshable, IsDeletable,
        /// IsActiveAndNotLocked) reports false.
        /// </summary>
        private bool isLocked;

        public bool IsLocked
        {
            get { return isLocked; }

            // Every assignment re-raises the whole notification list, even when the value does not
            // change, so that the action flags bound to the lock are re-read.
            set
            {
                isLocked = value;
                RaiseRefreshed();
            }
        }
        /// <summary>
        /// Only the constructor assigns this. Every getter below assumes it is non-null.
        /// </summary>
        public License License { get; private set; }

        public void Refresh()
        {
            RaiseRefreshed();
        }
        /// <summary>
        /// The names are plain strings and must match the property names exactly. Category,
        /// ContainerType and CurUserIsContainerOwner are not in this list, so a binding to them is
        /// not told to re-read on Refresh or on a lock change. A new bound property has to be added
        /// here to update.
        /// </summary>
        private void RaiseRefreshed()
        {
            OnPropertyChanged(new PropertyChangedEventArgs("IsLocked"));
            OnPropertyChanged(new PropertyChangedEventArgs("Source"));
            OnPropertyChanged(new PropertyChangedEventArgs("LicenseFileName"));
            OnPropertyChanged(new PropertyChangedEventArgs("MainProduct"));
            OnPropertyChanged(new PropertyChangedEventArgs("AdditionalProducts"));
            OnPropertyChanged(new PropertyChangedEventArgs("Remaining"));
            OnPropertyChanged(new PropertyChangedEventArgs("Status"));
            OnPropertyChanged(new PropertyChangedEventArgs("ReadableId"));
            OnPropertyChanged(new PropertyChangedEventArgs("IsActive"));
            OnPropertyChanged(new PropertyChangedEventArgs("IsActiveAndNotLocked"));
            OnPropertyChanged(new PropertyChangedEventArgs("ProtectionType"));
            OnPropertyChanged(new PropertyChangedEventArgs("LicenseType"));
            OnPropertyChanged(new PropertyChangedEventArgs("CanActivate"));
            OnPropertyChanged(new PropertyChangedEventArgs("IsActivatable"));
            OnPropertyChanged(new PropertyChangedEventArgs("IsRefreshable"));
            OnPropertyChanged(new PropertyChangedEventArgs("IsDeletable"));
            OnPropertyChanged(new PropertyChangedEventArgs("ContainerComment"));
        }
        
        /// <summary>
        /// True only when the license is unlocked and not active, and CanActivate agrees. Any
        /// exception thrown while evaluating, for example by CanActivate, yields false rather than
        /// reaching the binding.
        /// </summary>
        public bool IsActivatable
        {
            get
            {
                try
                {
                    if (IsLocked)
                        return false;    

                    if (!IsActive)     
                    {
                        if (IsLocked)
                            return false;
                        return CanActivate();
                    }
                    else return false;
                }
                catch (Exception) { }
                return false;
            }
        }

        /// <summary>
        /// In effect this is the negation of IsLocked.
        /// </summary>
        public bool IsRefreshable
        {
            get
            {
                if (IsLocked)
                    return false;
               
                try
                {
                    return !IsLocked;
                }
                catch (Exception) { }
                return false;
            }
        }

        /// <summary>
        /// Deletion needs a local license whose file is still present on disk. A remote-only
        /// license has no LocalLicense and gives false. A Both license whose file has been removed
        /// also gives false.
        /// </summary>
        public bool IsDeletable
        {
            get
            {
                if (IsLocked)
                    return false;
                if (IsLocked)
                    return false;  
                
                return (License.LocalLicense != null) && File.Exists(License.LocalLicense.FileName);    // что бы удалить нужно иметь локально            
            }
        }

        public string Category
        {
            get
            {
                // A local license is a TelbeRa license only when it is a CAMLicense; a remote one
                // is a container only when flagged so, anything else counts as a TelbeRa license.
                if (License.LicenseSource == LicenseSource.Local)
                {
                    if (License.LocalLicense is CAMLicense)
                        return CAM_CATEGORY;
                    return CONTAINER_CATEGORY;
                }
                else
                {
                    // Remote, Both and any other source value take this branch, so RemoteLicense
                    // is read here.
                    if (License.RemoteLicense.IsContainer)
                        return CONTAINER_CATEGORY;
                    return CAM_CATEGORY;
                }
            }
        }

        /// <summary>
        /// Remote is shown as "Server". A value outside Local, Remote and Both, such as None, gives
        /// an empty string.
        /// </summary>
        public string Source
        {
            get
            {
                if (License.LicenseSource == LicenseSource.Local)
                    return "Local";
                else if (License.LicenseSource == LicenseSource.Remote)
                    return "Server";
                else if (License.LicenseSource == LicenseSource.Both)
                    return "Both";
                else
                    return "";
            }
        }

                
        /// <summary>
        /// Only a purely local license shows its file path. Remote and Both fall back to the Source
        /// label, "Server" or "Both".
        /// </summary>
        public string LicenseFileName
        {
            get
            {
                if (License.LicenseSource == LicenseSource.Local)
                    return License.LocalLicense.FileName;           
                return Source;                
            }
        }        

        /// <summary>
        /// The comment exists only for containers known to the server (Remote or Both). It is read
        /// from the "comment=" entry of the remote additional data, and anything else yields an
        /// empty string.
        /// </summary>
        public string ContainerComment
        {
            get
            {
                if (License.IsContainer())
                    if (License.LicenseSource == LicenseSource.Both || License.LicenseSource == LicenseSource.Remote)
                        return GetValueFromAdditionalData("comment=");
                return "";
            }
        }

        /// <summary>
        /// The ownership flag is checked only for a container with a Remote or Both source while an
        /// authorized admin is signed in. There it is true only if the "isOnwer=" entry equals
        /// "true", ignoring case; for example, "isOnwer=TRUE" gives true. Every other case returns
        /// true.
        /// </summary>
        public bool CurUserIsContainerOwner
        {
            get
            {
                if (License.IsContainer() && App.Instance.User.IsAuthorized && App.Instance.User.IsAdmin)
                {
                    if (License.LicenseSource == LicenseSource.Both || License.LicenseSource == LicenseSource.Remote)
                    {
                        string result = GetValueFromAdditionalData("isOnwer=");
                        return result.Length > 0 && result.ToLower().Equals("true");
                    }
                }
                return true;
            }
        }

        public string MainProduct
        {
            get
            {
                // Only a purely local license reads the local products here. Both uses the remote
                // list below, unlike AdditionalProducts.
                if (License.LicenseSource == LicenseSource.Local)
                {
                    // A local file that failed to parse shows the localized unknown-license label
                    // instead of a product.
                    if (License.LocalLicense.LocalStatus == LocalStatus.InvalidLicenseFile)
                        return Strings.LabelUnknownLic;

                    if (License.LocalLicense is CAMLicense)
                    {
                        List<string> localProducts = (License.LocalLicense as CAMLicense).Products;
                        if (localProducts.Count > 0)
                            return ProductsHelper.GetLocalizedProductName(localProducts[0]);
                        else return "";
                    }

                    // A local container has no product list, so its file name without the
                    // extension serves as the name.
                    if (License.LocalLicense is ContainerLicense)
                        return Path.GetFileNameWithoutExtension(License.LocalLicense.FileName);
                    return "";
                }
                else
                {
                    List<string> remoteProducts = License.RemoteLicense.Products;
                    if (License.RemoteLicense.IsContainer)
                    {
                        // This expects the remote container to have at least one product entry.
                        // The first segment before ':' is dropped, the rest are rejoined with ":
                        // ", and one leading space is trimmed. For example, "X: Alpha:Beta" splits
                        // into "X", " Alpha" and "Beta", becomes " Alpha: Beta" and then "Alpha:
                        // Beta".
                        string[] div = remoteProducts[0].Split(':');
                        string result = "";
                        for (int i = 1; i < div.Length; i++)
                        {
                            if (result.Length > 0)
                                result += ": ";
                            result += div[i];
                        }
                        if (result.Length > 0 && result[0].Equals(' '))
                            result = result.Substring(1);
                        return result;
                    }
                    
                    else if (remoteProducts.Count > 0)
                        return ProductsHelper.GetLocalizedProductName(remoteProducts[0]);
                    else
                        return "";
                }
            }
        }

        /// <summary>
        /// Unlike MainProduct, Both prefers the local license here. The whole product list,
        /// including the first entry, is passed to ProductsHelper.SortLicenseProducts. Local
        /// containers and remote containers show no additional products.
        /// </summary>
        public List<string> AdditionalProducts
        {
            get
            {                
                if (License.LicenseSource == LicenseSource.Local || License.LicenseSource == LicenseSource.Both)
                {                  
                    if (License.LocalLicense is CAMLicense)
                    {                        
                        List<string> localProducts = (License.LocalLicense as CAMLicense).Products;                        
                        if (localProducts.Count > 0)
                            return ProductsHelper.SortLicenseProducts(localProducts);
                        return new List<string>();
                    }

                    return new List<string>();                                                                                
                }
                else
                {
                    List<string> remoteProducts = License.RemoteLicense.Products;
                    if (License.RemoteLicense.IsContainer)
                        return new List<string>();
                    return ProductsHelper.SortLicenseProducts(remoteProducts);
                }
            }
        }
                
        public string Remaining
        {
            get
            {                
                if (License.LicenseSource == LicenseSource.Remote || License.LicenseSource == LicenseSource.Both)
                {
                    // For a dealer license the local warning time takes priority over server data,
                    // unless it is missing or "-1".
                    if (License.IsDealerLicense() && License.LocalLicense != null && License.LocalLicense.WarningTime != null && !License.LocalLicense.WarningTime.Equals("-1"))
                        return License.LocalLicense.WarningTime + " days";
                    
                    else if (License.RemoteLicense.Bind)
                    {
                        if (License.RemoteLicense.IsUnlimited)
                            return "";
                        return  License.RemoteLicense.CalcRemaining;
                    }
                    else
                    {
                        // An unbound Account license shows "0 days" once expired, the computed
                        // remaining time while limited, and its Duration when unlimited. Other
                        // unbound protection types always show Duration.
                        if (License.RemoteLicense.ProtectionType == LicenseManagerLib.Model.License.ProtectionType.Account)
                        {
                            if (License.RemoteLicense.IsExpired())
                                return "0 days";
                            if (!License.RemoteLicense.IsUnlimited)
                                return License.RemoteLicense.CalcRemaining;
                            return License.RemoteLicense.Duration;                            
                        }
                        else return License.RemoteLicense.Duration;                                                
                    }
                }
                else if (License.LicenseSource == LicenseSource.Local)
                {
                    // "-1" and null both mean that no warning time is set. Otherwise a value such
                    // as "14" is shown as "14 days".
                    if (License.LocalLicense.WarningTime == null || License.LocalLicense.WarningTime.Equals("-1"))                   
                        return "";
                    return License.LocalLicense.WarningTime + " days";
                }                    
            
                // Reached only for a source outside Local, Remote and Both, such as None.
                return "unknown";
            }
        }

        public string Status
        {
            get
            {
                // Expiry is checked before anything else. A dealer user viewing a dealer license
                // still sees "Valid".
                if (License.IsExpired)
                {
                    if (App.Instance.User.IsDealer && License.IsDealerLicense())
                        return "Valid";

                    return "Expired";
                }

                if (License.LicenseSource == LicenseSource.None)
                    return "Invalid";

                // Only a purely remote license uses server-side status. Both and Local fall
                // through to the local status switch below.
                if (License.LicenseSource == LicenseSource.Remote)
                {
                    if (License.RemoteLicense.Bind)
                    {
                        if (License.RemoteLicense.ProtectionType == LicenseManagerLib.Model.License.ProtectionType.Dongle && License.RemoteLicense.RemoteStatus == RemoteStatus.Accepted)
                        {
                            // если защита "USB", и статус "Привязан" - нужно проверить, есть ли у пользователя доступ к ключу
                            if (App.Instance.ConnectedDonglesConstainsLicenseKeyId(License.RemoteLicense.KeyId) == false)
                                return "No dongle";                            
                            else 
                                return "Valid";
                        }
                        else if (License.RemoteLicense.ProtectionType == LicenseManagerLib.Model.License.ProtectionType.NetLock)
                            return "Valid";
                        else
                        {
                            // For other bound protection types the license is valid here only if
                            // its key id equals this machine's volume serial, ignoring case and
                            // surrounding spaces. Any other key id gives "Busy".
                            if (License.RemoteLicense.KeyId.Trim().ToLower().Equals(VolumeSN.ToLower().Trim()))
                                return "Valid";
                            return "Busy";
                        }
                    }
                    else
                    {
                        // An unbound license is judged by expiry first. An unbound dongle license
                        // is then "Unavailable" whatever its remote status is.
                        if (License.RemoteLicense.IsExpired())
                            return "Expired";
                        if (License.RemoteLicense.ProtectionType == LicenseManagerLib.Model.License.ProtectionType.Dongle)
                            return "Unavailable";

                        switch (License.RemoteLicense.RemoteStatus)
                        {
                            case RemoteStatus.Accepted: return "Valid";                             
                            case RemoteStatus.Delete: return "Deleted";                    
                            case RemoteStatus.Rejected: return "Rejected";                 
                            case RemoteStatus.Unchecked: return "Pending";                  
                            case RemoteStatus.Unknown: 
                            default: return "unknown";
                        }
                    }                    
                }
                else
                {
                    // Both and Local reach this switch. It reads LocalLicense, which therefore
                    // must be non-null here.
                    switch (License.LocalLicense.LocalStatus)
                    {
                        case LocalStatus.Busy: return "Busy";                   
                        case LocalStatus.HardwareLockFailedOrKeyNotFound: return "No dongle";     
                        case LocalStatus.InvalidLicenseFile: return "Invalid";    
                        case LocalStatus.LicenceOut: return "Busy";               
                        case LocalStatus.Ok: if (IsActive) return "Active"; return "Valid";                         
                        case LocalStatus.OLError: return "Invalid";               
                        case LocalStatus.SoftNeedRegistration:  
                            // Within this switch the source is Local or Both. A license that still
                            // needs registration is "Invalid" when it exists only locally and
                            // "Valid" when the server also knows it.
                            if (License.LicenseSource == LicenseSource.Local) return "Invalid"; else return "Valid";
                        case LocalStatus.TimeExpiredOrIncorrect: return "Expired";

                        case LocalStatus.UnknownStatus:
                            // For an Account license with an unknown status, an anonymous user is
                            // asked to authorize rather than being shown "unknown".
                            if (!App.Instance.User.IsAuthorized && License.LocalLicense.ProtectionType == LicenseManagerLib.Model.License.ProtectionType.Account)
                                return "Need authorize";
                            else
                                return "unknown";
                        default: return "unknown";
                    }
                }
            }
        }

        /// <summary>
        /// The id is shown without its sign, so -42 and 42 both display as 42. Math.Abs throws
        /// OverflowException for long.MinValue.
        /// </summary>
        public long ReadableId
        {
            get
            {
                return Math.Abs(License.Id);
            }
        }

        public bool IsActive
        {
            get
            {
                if (License.LocalLicense != null)                      
                {
                    // A container counts as active only if its own flag is set and
                    // License.ProtectionType parses to a known protection type.
                    if (License.LocalLicense is ContainerLicense)
                        return (License.LocalLicense as ContainerLicense).IsActive &&
                               (LicenseManagerLib.Model.License.ProtectionTypeConverter.FromString(License.ProtectionType) != LicenseManagerLib.Model.License.ProtectionType.Unknown); // неизвестный тип - чаше всего нет хаспа - значит это не активная сессия а просто лицензия
                    // Any other local license must both report Ok and carry its active flag.
                    // Without a local license the result is false.
                    return License.LocalLicense.LocalStatus == LocalStatus.Ok && License.LocalLicense.IsActive;
                }
                return false;
            }
        }

        /// <summary>
        /// A single flag for bindings that need the active and unlocked state together.
        /// </summary>
        public bool IsActiveAndNotLocked
        {
            get
            {
                return IsActive && !IsLocked;
            }
        }

        public string ProtectionType
        {
            get
            {
                return License.ProtectionType;
            }
        }

        public string LicenseType
        {
            get
            {
                // A local file that failed to parse shows no license type, even if License reports
                // one.
                if (License.LocalLicense != null && License.LocalLicense.LocalStatus == LocalStatus.InvalidLicenseFile)
                    return "";
                return License.LicenseType;
            }
        }

        public string ContainerType
        {
            get
            {
                return License.ContainerType;
            }
        }


        /// <summary>
        /// This does not raise PropertyChanged. If the wrapped License changes later, Refresh must
        /// be called for bound views to update.
        /// </summary>
        public LicensePresenter(License value)
        {
            License = value;
        }

        /// <summary>
        /// Delegates the decision to License.CanBeActivated, passing the current user, the
        /// connected dongles and this machine's volume serial.
        /// </summary>
        public bool CanActivate()
        {
            return License.CanBeActivated(App.Instance.User, App.Instance.ConnectedDongles, VolumeSN);
        }

        /// <summary>
        /// Splits RemoteLicense.AdditionalData on the shared separator constant and takes the first
        /// item that starts with name. For example, "comment=abc" with name "comment=" gives "abc".
        /// No match, or null or empty data, gives an empty string.
        /// </summary>
        public string GetValueFromAdditionalData(string name)
        {
            string result = "";
            // The lookup runs inside a lambda passed to App.ExceptError. Its return statements
            // only leave the lambda, and the value reaches the caller through the captured result
            // variable.
            App.ExceptError(() =>
            {
                if ((License.RemoteLicense.AdditionalData != null) && (License.RemoteLicense.AdditionalData.Length > 0))
                {
                    string[] items = License.RemoteLicense.AdditionalData.Split(new string[] {PublicConstants.GETCLIENTLICS_ADDITIONALDATA_SEPARATOR}, StringSplitOptions.None);
                    foreach (string item in items)
                        if (item.StartsWith(name))
                        {
                            // Replace removes every occurrence of name within the item, not just
                            // the leading one.
                            result = item.Replace(name, string.Empty);
                            return;
                        }
                }
                return;
            });
            return result;
        }
    }
}
