using LicenseManagerLib.Controller.NativeConnector;
using LicenseManagerLib.Controller.ServerConnector.Executor;
using LicenseManagerLib.Model.Common;
using LicenseManagerGUI.Properties;
using System;
using System.Linq;
using System.Windows;
using System.Security.Cryptography.X509Certificates;
using LicenseManagerLib.Controller;
using LicenseManagerLib.Controller.Log;
using System.Threading;
using System.IO;
using System.Windows.Controls;
using System.Collections.Generic;
using LicenseManagerLib.Model.License;
using LicenseManagerLib.Model.User;
using LicenseManagerLib.Model.Dongle;
using LicenseManagerLib.Model.Requests;
using LicenseManagerLib.Model.Responses;

using System.Threading.Tasks;
using System.Resources;
using LicenseManagerGUI.Properties.Langs;
using LicenseManagerGUI.Model.Comparators;
using LicenseManagerGUI.Helpers;
using LicenseManagerLib.Controller.Helpers;

namespace LicenseManagerGUI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public User User { get; private set; } = new User();
        public List<Dongle> ConnectedDongles { get; private set; } = new List<Dongle>();
        public List<License> Licenses { get; } = new List<License>();
        public readonly DornezoServerAPIConnector DornezoServerAPI = new DornezoServerAPIConnector(new DornezoServerAPIConnector.Config()
        {
            DistributiveID = PublicConstants.DISTRIBUTIVE_ID,
            CAMVersion = PublicConstants.CAM_VERSION,
            PublicAPIUrl = PublicConstants.URL_SPRUTSERVERAPI_PUBLIC_ENCRYPTED,
            CheckDeletedLicensesApiKey = PublicConstants.APIKEY_CHECK_DELETED_LICENSES,
            OAuthGetUserDataApiKey = PublicConstants.APIKEY_GET_OAUTH_USER_DATA,
            OAuthGetUserDataUrl = PublicConstants.URL_OAUTH_GET_USER_DATA,
            GenereteLicenseFileApiKey = PublicConstants.APIKEY_GENERETE_LICENSE_FILE,
            DownloadLicenseUrl = PublicConstants.URL_DOWNLOAD_LICENSE_FILE,
            RevokeTokenUrl = PublicConstants.URL_REVOKE_TOKEN,
            RevokeTokenApiKey = PublicConstants.APIKEY_REVOKE_TOKEN
        });
        public List<OAuthUser> OAuthUsersForLink = new List<OAuthUser>();

        public App()
        {
            Startup += Application_Startup;
            StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
        }

        public async Task<Response> LinkSocialToUser(OAuthUser oAuthUser)
        {
            return await DornezoServerAPI.LinkSocialToUser(User, oAuthUser);
        }

        public async Task<Response> UnLinkSocialFromUser(OAuthUser oAuthUser)
        {
            return await DornezoServerAPI.UnlinkSocialFromUser(User, oAuthUser);
        }

        // Second copy of StartSocialAuthorization: the build uses the one in App.RemoteLicensesAndSocialSignIn.cs.
#if APP_SECOND_COPY
        public async System.Threading.Tasks.Task StartSocialAuthorization(OAUthProvider provider, CancellationTokenSource cts)
        {
            // A null user means the authorization did not finish, for example when it was
            // cancelled, and nothing is done.
            User newUser = DornezoServerAPI.OAuthAuthorizate(provider.OAuthBaseUrl, cts);
            if (newUser != null)
            {
                // If the social account is already linked to the signed-in login, only the list of
                // linked socials is refreshed and no new user is saved.
                if (newUser.IsSocialLinked && newUser.Login.Equals(User.Login))
                {
                    await Instance.RunLongTask(async () =>
                    {
                        User.LinkedSocials = DornezoServerAPI.GetLinkedSocials(User.Login, 20);
                    }
                        );
                    return;
                }

                await Instance.RunLongTask(() =>
                {
                    User = newUser;
                    SaveUser(); // save new user

                    Instance.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // The credentials are put into the form only for a linked social user.
                        // Remember-me is left unchecked.
                        if (newUser.IsSocialLinked)
                        {
                            SignInPage.TextBoxDornezoID.Text = User.Login;
                            SignInPage.TextBoxPassword.Password = User.Pass;
                            SignInPage.CheckBoxRememberMe.IsChecked = false;
                        }
                    }), null);
                    return;
                });
            }
        }
#endif

        private void LoadSavedUser()
        {
            AuthorizedUser savedUserDataFromFile = SCKernelConnector.LoadUser();

            if (savedUserDataFromFile != null)
            {
                User = new User
                {
                    Login = savedUserDataFromFile.Login,
                    Pass = savedUserDataFromFile.Pass,
                    IsRememberMe = savedUserDataFromFile.IsRememberMe
                };

                // The form is filled only when remember-me was saved. It is filled through the
                // dispatcher so the page controls are touched on the UI thread.
                if (User.IsRememberMe)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        SignInPage.TextBoxDornezoID.Text = User.Login;
                        SignInPage.TextBoxPassword.Password = User.Pass; ;
                        SignInPage.CheckBoxRememberMe.IsChecked = User.IsRememberMe;
                    }), null);
                }
            }
            else
            {
                // With no saved user, any earlier user object is replaced by an empty one.
                User = new User();
            }
        }
        // Second copy of SaveUser: the build uses the one in App.xaml.cs.
#if APP_SECOND_COPY
        private void SaveUser()
        {
            if (!SCKernelConnector.SaveUser(User))
            {
                Logger.Log("Failed to save user", LogMessageLevel.Error);
            }
        }
#endif
        private void SignOutOnServer()
        {
            DornezoServerAPI.SignOut(User, 2);
        }

        async Task PrescanLocalLicenses()
        {
            await ScanLocalFiles();
        }

        async Task CheckDeletedOnServer()
        {
            try
            {
                bool needCheckDeletedOnInternet = false;
                List<long> deletedLicIds = new List<long>();
                List<License> needRemoveLics = new List<License>();

                // Only licenses that allow a delete check are sent. If there are none, the server
                // is not called.
                foreach (License lic in Licenses)
                {
                    if (lic.CanCheckForDelete())
                    {
                        needCheckDeletedOnInternet = true;
                        deletedLicIds.Add(lic.Id);
                    }
                }

                if (needCheckDeletedOnInternet)
                {
                    CheckDeletedLicensesResult result = DornezoServerAPI.CheckDeletedLicenses(deletedLicIds);

                    if (result.IsSuccess)
                    {
                        foreach (long id in result.DeletedLicenseIDs)
                        {
                            License lic = Licenses.Find(l => l.Id == id);
                            if (lic != null)
                            {
                                needRemoveLics.Add(lic);

                                // The local file of a license revoked on the server is deleted
                                // from disk, not just dropped from the list.
                                if (lic.LocalLicense != null && File.Exists(lic.LocalLicense.FileName))
                                {
                                    File.Delete(lic.LocalLicense.FileName);
                                }
                            }
                        }
                    }
                    // Removal waits until the loop over DeletedLicenseIDs is done. A failure
                    // anywhere above is logged and leaves Licenses as it was, apart from files
                    // already deleted.
                    if (needRemoveLics.Count > 0)
                    {
                        needRemoveLics.ForEach(l => Licenses.Remove(l));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void SimpleReloadLocalLicenses()
        {
            Logger.Log("SimpleReloadLocalLicenses", LogMessageLevel.Info);

            Licenses.ForEach(cur => {

                // Only account, dongle and NetLock licenses are reparsed. Software licenses keep
                // their loaded data.
                if (cur.ProtectionType.Equals(ProtectionType.Account.ToString()) ||
                    cur.ProtectionType.Equals(ProtectionType.Dongle.ToString()) ||
                    cur.ProtectionType.Equals(ProtectionType.NetLock.ToString()))
                {
                    if (cur.LocalLicense != null && File.Exists(cur.LocalLicense.FileName))
                    {
                        LocalLicense license = null;

                        if (cur.LocalLicense is CAMLicense)
                        {
                            license = DornezoLMConnector.GetCAMLicenseFromFile(cur.LocalLicense.FileName, User);
                        }
                        else if (cur.LocalLicense is ContainerLicense)
                        {
                            license = DornezoLMConnector.GetContainerLicenseFromFile(cur.LocalLicense.FileName, User);
                        }

                        if (license != null)
                        {
                            cur.LocalLicense = license;
                        }
                        else
                        {
                            // When a file fails to parse, the old data is kept but marked invalid,
                            // so IsActivatedLicenseForCAMExists no longer counts it.
                            cur.LocalLicense.LocalStatus = LocalStatus.InvalidLicenseFile;

                            Logger.Log("Failed to parse: " + cur.LocalLicense.FileName, LogMessageLevel.Error);
                        }
                    }
                }
            });
        }

        async Task ScanLocalFiles()
        {
            Logger.Log("ScanLocalFiles", LogMessageLevel.Info);
            // Every entry is dropped here, remote-only ones included. Remote licenses come back
            // only when LoadRemoteLicenses runs again afterwards, and RefreshAllLicenses does that
            // only for an authorized user.
            Licenses.Clear();

            List<string> registrationKeys = new List<string>();
            List<string> registrationKeysStrekerLicNumber = new List<string>() { "9" };

            List<string> camFilesPaths = new List<string>();
            List<string> containerFilesPaths = new List<string>();

            GetPotentialKasLicenseFilesByType(ref containerFilesPaths, ref camFilesPaths);

            List<string> userContainerLicenseFileNames = new List<string>();
            List<string> userCAMLicenseFileNames = new List<string>();

            foreach (string filePath in camFilesPaths)
            {
                string fileName = Path.GetFileName(filePath);
                CAMLicense license = DornezoLMConnector.GetCAMLicenseFromFile(filePath, User);
                if (license != null) {

                    // A file whose CAM license Id is already in Licenses is skipped, so two files
                    // with the same Id give one entry, and it is the first one scanned.
                    CAMLicense dublicate = Licenses.OfType<CAMLicense>().Any(l => l.Id == license.Id) ? (CAMLicense)Licenses.OfType<CAMLicense>().ToList().Find(l => l.Id == license.Id) : null;

                    if (dublicate != null)
                    {   // [SG-1540]
                        Logger.Log("[ScanKasLics] Founded CAM lic file already exists: " + filePath, LogMessageLevel.Info);
                        continue;
                    }
                    else
                    {
                        Logger.Log("[ScanKasLics] Founded CAM lic file: " + filePath, LogMessageLevel.Info);
                    }


                    if (license != null)
                    {
                        License cur = new License()
                        {
                            LocalLicense = license
                        };

                        if (PublicConstants.IS_DIST_STREGISTOR)
                        {
                            // Under this distributive only files whose release number is in the
                            // list are kept; others are skipped without being logged.
                            bool currRelease = registrationKeysStrekerLicNumber.Contains(DornezoHelper.RealiseNumber(cur.LocalLicense.FileName));
                            if (!currRelease)
                            {
                                continue;
                            }
                        }

                        // Entries already marked LicenseSource.Both are passed over, so a merged
                        // license is never merged again. The first other entry with the same Id
                        // gives its RemoteLicense to the new entry and is then removed. Removing
                        // it is safe because the loop breaks at once.
                        foreach (License lic in Licenses)
                        {
                            if (lic.LicenseSource == LicenseSource.Both)
                                continue;

                            if (cur.Id == lic.Id)
                            {
                                Logger.Log($"[ScanKasLics] Found lic with the same id({cur.Id}) in some source", LogMessageLevel.Info);

                                cur.LocalLicense = license;
                                cur.RemoteLicense = lic.RemoteLicense;

                                Licenses.Remove(lic);

                                break;
                            }
                        }

                        userCAMLicenseFileNames.Add(Path.GetFileName(filePath));

                        Licenses.Add(cur);
                    }
                    else
                    {
                        Logger.Log($"[ScanKasLics] Failed to read as computeл lic: {filePath}", LogMessageLevel.Info);
                    }
                }
                else
                {
                    Logger.Log($"[ScanKasLics] Failed found Container or DES lic in: {fileName}", LogMessageLevel.Info);
                }
            }


            foreach (string filePath in containerFilesPaths)
            {
                Logger.Log("[ScanKasLics] Founded Container lic file: " + filePath, LogMessageLevel.Info);
                string fileName = Path.GetFileName(filePath);
                ContainerLicense container = DornezoLMConnector.GetContainerLicenseFromFile(filePath, User);
                if (container != null)
                {
                    License cur = new License()
                    {
                        LocalLicense = container
                    };

                    // This merge has no LicenseSource.Both check. A container whose Id matches any
                    // entry, a CAM license from the loop above included, replaces that entry and
                    // takes its RemoteLicense.
                    foreach (License lic in Licenses)
                    {
                        if (cur.Id == lic.Id)
                        {
                            Logger.Log($"[ScanKasLics] Found lic with the same id at different source({cur.Id})", LogMessageLevel.Info);

                            cur.LocalLicense = container;
                            cur.RemoteLicense = lic.RemoteLicense;

                            Licenses.Remove(lic);

                            break;
                        }
                    }
                    userContainerLicenseFileNames.Add(Path.GetFileName(filePath));
                    Licenses.Add(cur);
                }
                else
                {
                    Logger.Log("[ScanKasLics] Failed to read as container lic: " + filePath, LogMessageLevel.Info);
                }
            }
        }

        public async Task LoadLocalLicenses()
        {
            // The local scan must finish before the delete check, because the check reads the
            // Licenses list the scan rebuilds.
            await PrescanLocalLicenses();

            await CheckDeletedOnServer();
        }

        public async Task RefreshAllLicenses()
        {
            await RunLongTask(async () =>
            {
                await LoadLocalLicenses();
                if (User.IsAuthorized == true)
                {
                    await LoadRemoteLicenses();
                }
            });
        }
        public void LoadRemoteLicensesSync()
        {
            List<RemoteLicense> remoteLicenses = DornezoServerAPI.GetRemoteLicenses(User, 20);
            foreach (RemoteLicense item in remoteLicenses)
            {
                bool needAdd = true;

                foreach (License lic in Licenses)
                {
                    // An Id of 0 never matches, so a remote license is never attached to an entry
                    // that has no Id; it is added as a new entry instead.
                    if (lic.Id != 0 && lic.Id == item.Id)
                    {
                        lic.RemoteLicense = item;
                        needAdd = false;
                        break;
                    }
                }

                if (needAdd)
                {
                    Licenses.Add(new License() { RemoteLicense = item });
                }
            }
        }
        public async Task<List<License>> GetUserRemoteLicenses()
        {
            List<License> licensesBuffer = new List<License>();

            List<RemoteLicense> remote = DornezoServerAPI.GetRemoteLicenses(User, 20);
            foreach (RemoteLicense item in remote)
            {
                licensesBuffer.Add(new License() { RemoteLicense = item });
            }

            return licensesBuffer;
        }
        public async Task LoadRemoteLicenses(bool needRefreshAfterLoadLics = false)
        {
            if (!User.IsAuthorized) { return; }

            await RunLongTask(async () =>
            {
                List<RemoteLicense> remote = DornezoServerAPI.GetRemoteLicenses(User, 20);
                foreach (RemoteLicense item in remote)
                {
                    bool needAdd = true;

                    foreach (License lic in Licenses)
                    {
                        // The matching rule is the same as in LoadRemoteLicensesSync. An Id of 0
                        // never merges, and the first match wins.
                        if (lic.Id != 0 && lic.Id == item.Id)
                        {
                            lic.RemoteLicense = item;
                            needAdd = false;
                            break;
                        }
                    }

                    if (needAdd)
                    {
                        Licenses.Add(new License() { RemoteLicense = item });
                    }
                }
            });

            if (needRefreshAfterLoadLics)
            {
                LicensesPage.InvalidateLics(Licenses);
            }
        }

        public bool ActivateOptimalLicense()
        {
            if (!IsActivatedLicenseForCAMExists())
            {
                // Higher Ids are tried first. When subscriptions are supported, the account-first
                // comparer then reorders the list so that account licenses come before the rest.
                var licenses = Licenses.OrderByDescending(o => o.Id).ToList();

                if (PublicConstants.IsDistSupportSubscription)
                {
                    // поднимаем лицензии по аккаунту наверх [SG-1748]
                    licenses.Sort(new LicAccountFirstComparer());
                }

                string volumeSN = Kernel32Connector.GetVolumeSN();

                //check for activated
                foreach (License license in licenses)
                {
                    if (!license.CanBeActivated(User, ConnectedDongles, volumeSN))
                    {
                        continue;
                    }

                    // Dealer container licenses are never auto-activated. Software-protected
                    // containers are also skipped when the distributive has no subscription
                    // support.
                    if (license.IsContainer() && (license.IsDealerLicense() || (PublicConstants.IsDistSupportSubscription == false && license.ProtectionType.Equals(ProtectionType.Software.ToString()))))
                    {
                        continue;
                    }

                    if (license.IsContainer())
                    {
                        // The first container that passes returns at once with its activation
                        // result. No CAM license after it in the list is tried in this call.
                        return ActivateLicenseSync(license);
                    }

                    // This is checked again because an earlier pass of the loop may already have
                    // activated a CAM license.
                    if (!IsActivatedLicenseForCAMExists())
                    {
                        if (ActivateLicenseSync(license))
                        {
                            return SetActiveLicense(license.LocalLicense);
                        }
                    }
                }
            }
            // The result is true only when a CAM license was activated and set active in this
            // call, or a container activation succeeded. If an active CAM license already exists,
            // the result is false.
            return false; // return true if license for CAM is activated 
        }

        public async Task LoadRemoteLicensesAndActivateOptimal()
        {
            await LoadRemoteLicenses();

            ActivateOptimalLicense();

            if (ActiveLicenseChanged)
            {
                ActiveLicenseChanged = false;

                await RunLongTask(() =>
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        App.Instance.MainWindow.Activate();
                    }), null);
                });
            }

        }

        public async Task<RemoteLicense> GetRemoteLicenseById(long licId)
        {
            RemoteLicense result = null;
            // The result is set inside the task and read after the await, so it stays null if the
            // call fails or the task does not run it.
            await RunLongTask(async () => { result = DornezoServerAPI.GetRemoteLicense(User, licId, 15); }, true);
            return result;
        }

        public void AddLicense(License license)
        {
            if (license == null) { return; }

            // Only the first entry with the same Id is replaced before the page is refreshed.
            License currentLic = Licenses.Find(l => l.Id == license.Id);
            if (currentLic != null)
            {
                Licenses.Remove(currentLic);
            }

            Licenses.Add(license);

            LicensesPage.InvalidateLics(Licenses);
        }

        public License GetActiveCamLicense()
        {
            foreach (License lic in Licenses)
            {
                // Only entries with a local part are looked at, and the first active CAM license
                // wins.
                if (lic.LicenseSource == LicenseSource.Both || lic.LicenseSource == LicenseSource.Local)
                {
                    if (lic.LocalLicense is CAMLicense && lic.LocalLicense.IsActive)
                    {
                        return lic;
                    }
                }
            }

            return null;
        }

        public bool SetActiveLicense(LocalLicense license)
        {
            long lastActiveLicenseId = 0;

            if (license == null)
            {
                return false;
            }

            if (license is ContainerLicense)
            {
                // A container is not set through the LM connector; only the flag is raised. The
                // active CAM license stays as it was.
                ContainerLicenseActivated = true;
                return true;
            }

            License lastActiveCamLicense = GetActiveCamLicense();

            if (lastActiveCamLicense != null)
            {
                // The previous active CAM license is marked inactive before the new file is set.
                // Its Id is kept so the change can be detected below.
                lastActiveCamLicense.LocalLicense.IsActive = false;
                lastActiveLicenseId = lastActiveCamLicense.Id;
            }


            if (DornezoLMConnector.SetActiveLicense(license.FileName))
            {
                license.IsActive = true;

                // ActiveLicenseChanged is true only when the newly active Id differs from the
                // previous one. With no previous active license it compares against 0, so any
                // nonzero Id counts as a change. Callers reset the flag after they react to it.
                ActiveLicenseChanged = lastActiveLicenseId != license.Id;

                return true;
            }

            return false;
        }
        public bool ActivateSoftLicense(ref License license, string registrationKey = "")
        {
            Logger.ExtendedLog("Activate soft license. RegistrationKey = " + registrationKey);

            bool result;

            string cmCode = null;
            // A CM code is only generated for non-container licenses. Containers send null, and
            // they also skip ActiveCMdata below.
            if (!license.IsContainer())
            {
                cmCode = DornezoLMConnector.GenerateCMcode();
            }

            // With no key given, the server generates the license file and returns the key through
            // the out parameter. A key that is passed in is trusted as already issued.
            if ((registrationKey == null) || (registrationKey.Length == 0))
            {
                Logger.ExtendedLog("Activate soft license. RegistrationKey is empty");

                result = DornezoServerAPI.GenerateSoftLicenseFile(license.RemoteLicense, User, cmCode, 60, out registrationKey);
            }
            else
            {
                result = true;
            }

            if (result)
            {
                bool operationSuccess = true;

                if (!license.IsContainer())
                {
                    operationSuccess = DornezoLMConnector.ActiveCMdata(registrationKey);
                }

                if (operationSuccess)
                {
                    return PreparingLicenseForActivation(ref license);
                }
                else
                {
                    if (DornezoServerAPI.IsOnline())
                    {
                        // Even on failure, the remote state is refreshed when online. A null reply
                        // keeps the old RemoteLicense.
                        license.RemoteLicense = DornezoServerAPI.GetRemoteLicense(User, license.Id, 15) ?? license.RemoteLicense;
                    }

                    return false;
                }
            }

            if (DornezoServerAPI.IsOnline())
            {
                license.RemoteLicense = DornezoServerAPI.GetRemoteLicense(User, license.Id, 15) ?? license.RemoteLicense;
            }
            return false;
        }
        public bool PreparingLicenseForActivation(ref License license)
        {
            if (license != null)
            {
                string dir;

                if (license.IsContainer())
                {
                    // The target path depends only on the license Id. For example, Id 42 gives
                    // Container_42.stjc in the container directory or Stregister_42.stj in the CAM
                    // directory, so a second activation overwrites the same file.
                    dir = PublicConstants.CONTAINER_LICENSES_DIR + "\\" + "Container_" + license.Id.ToString() + ".stjc";
                }
                else
                {
                    dir = PublicConstants.CAM_LICENSES_DIR + "\\" + "Stregister_" + license.Id.ToString() + ".stj";
                }
                if (license.LocalLicense != null && license.LocalLicense.FileName != null && license.LocalLicense.FileName.Length > 0 && File.Exists(license.LocalLicense.FileName))
                {
                    try
                    {
                        // Paths are compared case-insensitively so that a file already at its
                        // target path is not copied onto itself. After a copy, FileName points at
                        // the new location.
                        if (!dir.ToLower().Equals(license.LocalLicense.FileName.ToLower()))
                        {
                            File.Copy(license.LocalLicense.FileName, dir, true);

                            license.LocalLicense.FileName = dir;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        return false;
                    }
                }
                else if (DornezoServerAPI.DownloadLic(license, dir)) // если лицензии нет на диске - то скачиваем ее с сервера
                {
                    LocalLicense localLicense;

                    if (license.IsContainer())
                    {
                        localLicense = DornezoLMConnector.GetContainerLicenseFromFile(dir, User);
                    }
                    else
                    {
                        localLicense = DornezoLMConnector.GetCAMLicenseFromFile(dir, User);
                    }

                    if (localLicense != null)
                    {
                        license.LocalLicense = localLicense;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

                // Remote data is refreshed only when online. A null reply keeps the earlier
                // RemoteLicense, so success does not depend on the server.
                if (DornezoServerAPI.IsOnline())
                {
                    license.RemoteLicense = DornezoServerAPI.GetRemoteLicense(User, license.Id, 15) ?? license.RemoteLicense;
                }

                return true;
            }
            return false;
        }
        public async System.Threading.Tasks.Task<bool> ActivateLicense(License license)
        {
            bool result = false;

            if (license != null)
            {
                RemoteLicense remote = license.RemoteLicense;

                if (remote == null)
                {
                    result = license.LocalLicense != null && SetActiveLicense(license.LocalLicense);
                }
                else
                {
                    switch (remote.ProtectionType)
                    {
                        case ProtectionType.Software:
                        {
                            Logger.Log("Activate soft license", LogMessageLevel.Info);

                            string volumeSN = Kernel32Connector.GetVolumeSN();

                            // A software license is activated when it is not bound, when the
                            // volume serial reads "0", or when the key Id matches the serial.
                            if ((!remote.Bind) || (volumeSN.Equals("0") || remote.KeyId.Equals(volumeSN)))
                            {
                                result = ActivateSoftLicense(ref license);
                            }

                            break;
                        }
                        case ProtectionType.NetLock:
                        {
                            result = Instance.PreparingLicenseForActivation(ref license);
                            break;
                        }
                        case ProtectionType.Account:
                        {
                            if (User.IsAuthorized)
                            {
                                result = Instance.PreparingLicenseForActivation(ref license);
                            }

                            break;
                        }
                        case ProtectionType.Dongle:
                        {
                            // Unbound dongle licenses are never prepared, so the result stays
                            // false.
                            if (remote.Bind)
                            {
                                result = Instance.PreparingLicenseForActivation(ref license);
                            }

                            break;
                        }
                    }
                }
            }

            return result;
        }
        public bool ActivateLicenseSync(License license)
        {
            if (license == null)
            {
                return false;
            }

            RemoteLicense remote = license.RemoteLicense;
            bool result = false;

            // A license with no remote part can only be set active from its local file.
            if (remote == null)
            {
                return license.LocalLicense != null && SetActiveLicense(license.LocalLicense);
            }

            switch (remote.ProtectionType)
            {
                case ProtectionType.Software:
                {
                    Logger.Log("Activate soft license", LogMessageLevel.Info);

                    string volumeSN = Kernel32Connector.GetVolumeSN();

                    // A bound software license needs a real volume serial, anything but "0", that
                    // equals the key Id.
                    if ((remote.Bind == false) || (!volumeSN.Equals("0") && remote.KeyId.Equals(volumeSN)))
                    {
                        result = ActivateSoftLicense(ref license);
                    }

                    break;
                }
                case ProtectionType.NetLock:
                {
                    result = Instance.PreparingLicenseForActivation(ref license);
                    break;
                }
                case ProtectionType.Account:
                {
                    if (User.IsAuthorized)
                    {
                        result = Instance.PreparingLicenseForActivation(ref license);
                    }

                    break;
                }
                case ProtectionType.Dongle:
                {
                    if (remote.Bind)
                    {
                        result = Instance.PreparingLicenseForActivation(ref license);
                    }

                    break;
                }
            }
            return result;

        }

        public bool IsActivatedLicenseForCAMExists()
        {
            if (Licenses != null && Licenses.Count > 0)
            {
                foreach (License license in Licenses)
                {
                    if (!license.IsContainer())
                    {
                        if (license.LocalLicense != null)
                        {
                            // Only a non-container license that is active and has LocalStatus Ok
                            // counts. An invalid file marked active does not.
                            if (license.LocalLicense.IsActive && license.LocalLicense.LocalStatus == LocalStatus.Ok)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public void StartScanForActivatedLicense()
        {
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
            try
            {
                TaskEx.Run(() =>
                {
                    // This polls once a second for as long as the app runs. Each poll is queued to
                    // the UI thread, so the Sleep sets the rate, not the time the work takes.
                    while (!cancellationTokenSource.IsCancellationRequested)
                    {
                        // Invoke Dispatcher for getting access to `Instance` by UI Thread
                        Instance.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                MainWindow mainWindow = Instance.MainWindow as MainWindow;

                                if (Instance.IsActivatedLicenseForCAMExists())
                                {
                                    mainWindow.EnableBtnRunTelbeRa();
                                }
                                else
                                {
                                    mainWindow.DisableBtnRunTelbeRa();
                                }
                            }
                            catch (Exception)
                            {
                                // Any failure in the UI callback cancels polling for good, for
                                // example when MainWindow is not yet a MainWindow. Nothing
                                // restarts it here.
                                cancellationTokenSource.Cancel();
                            }

                        }), null);

                        Thread.Sleep(1000);
                    }
                }, cancellationTokenSource.Token);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public async Task<Response> RequestTrial(RequestTrialInfo requestTrialInfo)
        {
            Response result = null;

            await RunLongTask(async () =>
            {
                if (User != null && User.IsAuthorized)
                {

                    // The question numbers and the requester are always overwritten, whatever the
                    // caller set. The result stays null when the user is not authorized.
                    requestTrialInfo.QuestionNumbers = new List<int>
                    {
                        1,2,3
                    };
                    requestTrialInfo.Requester = User.Login;
                    result = DornezoServerAPI.RequestTrial(User, requestTrialInfo);
                }
            });

            return result;
        }

        public long GetActiveCamLicId()
        {
            License l = GetActiveCamLicense();

            if (l == null)
            {
                // An Id of 0 means no CAM license is active, and callers test for that value.
                return 0;
            }

            return l.Id;
        }

        /// <summary>
        /// This is async void, so callers cannot await it or observe its exceptions.
        /// </summary>
        public async void CheckIfChangedCamLicense(bool closeLicManager = false)
        {
            await RunLongTask(async () =>
            {
                long activeLicId = App.Instance.GetActiveCamLicId();
                // While a CAM license is active, the user is only told to close CAM and nothing is
                // reloaded or activated.
                if (activeLicId != 0)
                {
                    MessageBox.Show(string.Format((string)Instance.FindResource("CloseCAMAfterLicSuspend"), activeLicId), (string)Instance.FindResource("ActionYouShouldToDo"));
                    return;
                }

                await LoadRemoteLicenses();

                ActivateOptimalLicense();

                // The window is only brought forward when the active license changed and the
                // manager is not closing.
                if (Instance.ActiveLicenseChanged && !closeLicManager)
                {
                    await RunLongTask(() =>
                    {
                        Instance.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            App.Instance.MainWindow.Activate();
                        }), null);
                    });
                }
            });

            FinishLicenseManager(closeLicManager);
        }

        public List<string> LoadDonglesData()
        {
            List<string> dongleUsers = new List<string>();

            ConnectedDongles.Clear();

            Logger.Log("[LoadDonglesData] Run CollectDongleInfo()", LogMessageLevel.Info);
            // The list is replaced by a new instance, so references held to the old list stop
            // seeing updates.
            ConnectedDongles = DornezoLMConnector.CollectDongleInfo();

            foreach (Dongle d in ConnectedDongles)
            {
                Logger.Log("[LoadDonglesData] Get dongle users for dongle", LogMessageLevel.Info);
                // Dongle users are fetched from the server once for each dongle, so this costs one
                // call per connected dongle on every scan.
                d.Users.AddRange(DornezoServerAPI.GetDongleUsers(d.Id));

                dongleUsers.AddRange(d.Users);
            }
            return dongleUsers;
        }
        Task FirstScanDongles() // Первичный поиск донглов
        {
            return RunLongTask(() =>
            {
                Logger.Log("Check if need loading dongles data", LogMessageLevel.Info);
                Logger.Log("[FirstScanDongles] Start first scan begin", LogMessageLevel.Info);

                List<string> dongleUsers = new List<string>();

                dongleUsers.AddRange(LoadDonglesData());

                Logger.Log("[FirstScanDongles] First scaning ended. Found: " + ConnectedDongles.Count + " dongles", LogMessageLevel.Info);
                if (dongleUsers.Count > 0)
                {
                    Logger.Log("Finded " + dongleUsers.Count + " users from dongles", LogMessageLevel.Info);

                    LicensesPage.SetDongleUsersToComboBox(dongleUsers);
                    SignInPage.SetDongleUsersToComboBox(dongleUsers);

                    // The first dongle user is signed in. The flag tells the sign-in page whether
                    // there are more users to choose from.
                    SignInPage.PrepareDongleUserAndSignIn(dongleUsers[0], dongleUsers.Count > 1, false);
                }

                Logger.Log("Started periodic check dongles", LogMessageLevel.Info);

                StartCheckDongles();

            }, true);
        }
        public void StartCheckDongles()
        {
            try
            {
                DongleHelper.StartScanForDongle(() =>
                {
                    List<string> dongleUsers = LoadDonglesData();

                    // The device reports a connection before dongle data may be readable, so this
                    // waits and retries.
                    if (DongleHelper.State == LicenseManagerLib.Helpers.UsbPortState.Pluged && dongleUsers.Count == 0)
                    {
                        Logger.Log("[StartCheckDongles] New Device Connected, but DornezoLM returned 0 dongles", LogMessageLevel.Info);
                        dongleUsers = CheckForNewConnectedDongles();
                    }

                    Logger.Log("[StartScanForDongle] found dongle users: " + dongleUsers.Count.ToString(), LogMessageLevel.Info);


                    LicensesPage.SetDongleUsersToComboBox(dongleUsers);
                    SignInPage.SetDongleUsersToComboBox(dongleUsers);

                    if (User.IsAuthorizedByDongle && User.AuthorizedUserDongle != null)
                    {
                        // The user signed in by a dongle is signed out once that dongle is gone
                        // from the connected list. The sign-out runs on the UI thread.
                        if (ConnectedDongles.Find(d => d.Id == User.AuthorizedUserDongle.Id) == null)
                        {
                            // Invoke Dispatcher for getting access to `User` by UI Thread
                            Dispatcher.BeginInvoke(new Action(async () =>
                            {
                                await SignOut();
                            }), null);
                        }
                    }
                    else if (dongleUsers.Count > 0)
                    {
                        Dispatcher.BeginInvoke(new Action(() => SignInPage.PrepareDongleUserAndSignIn(dongleUsers[0], (dongleUsers.Count > 1), false)), null);
                    }

                    return false;
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        private List<string> CheckForNewConnectedDongles()
        {
            List<string> result = new List<string>();
            bool continueIterate = false;
            // This polls every 100 ms for about 10 s, at most 100 tries, and stops at the first
            // non-empty result. On timeout the last result is empty.
            int totalTime = 10000;
            int timeOffset = 0;
            try
            {
                Logger.Log("[CheckForNewConnectedDongles] Periodic get dongle data from DornezoLM", LogMessageLevel.Info);

                while (!continueIterate && timeOffset < totalTime)
                {
                    result = LoadDonglesData();

                    continueIterate = result.Count > 0;

                    if (!continueIterate)
                    {
                        Thread.Sleep(100);
                        timeOffset += 100;

                        Logger.Log($@"[CheckForNewConnectedDongles] Connected new device, but any dongle data not loaded. Waited {timeOffset} of {totalTime}", LogMessageLevel.Info);
                    }
                    else
                    {
                        Logger.Log($@"[CheckForNewConnectedDongles] Loaded dongles count: {result.Count}", LogMessageLevel.Info);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return result;
        }

        public bool ConnectedDonglesConstainsLicenseKeyId(string keyId)
        {
            bool result = false;

            // With no connected dongles the answer is false, whatever keyId is.
            if (ConnectedDongles == null || ConnectedDongles.Count == 0)
            {
                return result;
            }

            foreach (Dongle dongle in ConnectedDongles)
            {
                // A null keyId is compared as an empty string, so it only matches a dongle whose
                // Id is empty.
                if (dongle.Id.Equals(keyId ?? ""))
                {
                    return true;
                }
            }

            return result;
        }

        private static System.Windows.Visibility WindowMesssageState = Visibility.Hidden;

        private static int RunningTasks = 0;
        private static string CamProcessId = "";
    }
}
