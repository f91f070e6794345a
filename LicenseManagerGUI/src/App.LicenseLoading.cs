using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Controller.NativeConnector;
using LicenseManagerLib.Model.License;
using LicenseManagerLocalizer.Properties;
using LicenseManagerLib.Model.Common;

namespace LicenseManagerGUI
{
	public partial class App : System.Windows.Application
	{
		// Second copy of LoadLocalLicenses: the build uses the one in App.LicensesAndDongles.cs.
#if APP_SECOND_COPY
		/// <summary>
		/// Rebuilds the licence list from licences found on this machine; entries whose Id is 0 are
		/// skipped, so only local licences with a non-zero Id appear.
		/// </summary>
		private async Task LoadLocalLicenses()
		{
			this.Licenses.Clear();
			// The list is cleared before the scan runs, so it stays empty until the long task has
			// added the local licences.
			await App.RunLongTask(new App.LongProc(() =>
			{
				foreach (LocalLicense localLicense in DornezoLMConnector.FindAllLics())
				{
					if (localLicense.Id != 0L)
					{
						License license = new License { LocalLicense = localLicense };
						App.Instance.Licenses.Add(license);
					}
				}
			}), true);
		}
#endif

		// Second copy of CheckDeletedOnServer: the build uses the one in App.LicensesAndDongles.cs.
#if APP_SECOND_COPY
		private async Task CheckDeletedOnServer()
		{
			Logger.Log("CheckDeletedOnServer", LogMessageLevel.Info);
			await App.RunLongTask(new App.LongProc(this.CheckDeletedOnServerProc), true);
		}
#endif

		// Second copy of ScanLocalFiles: the build uses the one in App.LicensesAndDongles.cs.
#if APP_SECOND_COPY
		private async Task ScanLocalFiles()
		{
			Logger.Log("ScanLocalFiles", LogMessageLevel.Info);
			await App.RunLongTask(new App.LongProc(this.ScanLocalFilesProc), true);
		}
#endif

		/// <summary>
		/// Order matters: the local prescan runs first, then the server deletion check, then the
		/// local file scan.
		/// </summary>
		private async Task DoFullInit()
		{
			await this.PrescanLocalLicenses();
			await this.CheckDeletedOnServer();
			await this.ScanLocalFiles();
		}

		private async Task DoRefreshInit()
		{
			await this.LoadLocalLicenses();
			// When signed in, the server is asked for licences; an optimal licence is activated
			// only if startup or subscription allows it and no CAM licence is already active.
			if (this.User.IsAuthorized && (App.StartLicenseManagerFirst || App.IsSubPayed) && !this.IsActivatedLicenseForCAMExists())
			{
				Logger.Log("LoadRemoteLicensesAndActivateOptimal", LogMessageLevel.Info);
				await this.LoadRemoteLicensesAndActivateOptimal();
			}
			else if (this.User.IsAuthorized)
			{
				Logger.Log("LoadRemoteLicenses", LogMessageLevel.Info);
				await this.LoadRemoteLicenses(false);
			}
			else
			{
				// Without sign-in, activation can only choose among the local licences just
				// loaded.
				if (App.StartLicenseManagerFirst || App.IsSubPayed)
				{
					if (!this.IsActivatedLicenseForCAMExists())
					{
						this.ActivateOptimalLicense();
					}
				}
			}
			// The page is refreshed only after every loading branch has finished, so it shows the
			// final list.
			this.LicensesPage.InvalidateLics(this.Licenses);
			this.LicensesPage.CheckForInvalidLics();
			if (PublicConstants.IsDistSupportSubscription)
			{
				this.LicensesPage.InvalidateSubTextBlock();
			}
		}

		public async Task<List<License>> GetLicensesFromServerTask()
		{
			List<License> licenses = new List<License>();
			await TaskEx.Run(new Action(() =>
			{
				List<RemoteLicense> remoteLicenses = this.DornezoServerAPI.GetRemoteLicenses(this.User, 20);
				// A null result from the server gives an empty list rather than a failure.
				if (remoteLicenses != null)
				{
					foreach (RemoteLicense remoteLicense in remoteLicenses)
					{
						licenses.Add(new License { RemoteLicense = remoteLicense });
					}
				}
			}));
			// Always returns a list, empty when nothing came back.
			return await TaskEx.FromResult<List<License>>(licenses);
		}

		// Second copy of LoadRemoteLicenses: the build uses the one in App.LicensesAndDongles.cs.
#if APP_SECOND_COPY
		private async Task LoadRemoteLicenses(bool needRefreshAfterLoadLics = false)
		{
			if (this.User.IsAuthorized)
			{
				await App.RunLongTaskShowDialog(new App.LongProcWithProgress(() =>
				{
					this.LoadRemoteLicensesSync();
				}), Strings.MsgPleaseAwait, Strings.MsgLoadAwailableLic);
				if (needRefreshAfterLoadLics)
				{
					this.LicensesPage.InvalidateLics(this.Licenses);
				}
			}
		}
#endif

		// Second copy of LoadRemoteLicensesAndActivateOptimal: the build uses the one in App.LicensesAndDongles.cs.
#if APP_SECOND_COPY
		private async Task LoadRemoteLicensesAndActivateOptimal()
		{
			if (this.User.IsAuthorized)
			{
				await App.RunLongTaskShowDialog(new App.LongProcWithProgress(() =>
				{
					this.LoadRemoteLicensesSync();
					this.ActivateOptimalLicense();
				}), Strings.MsgPleaseAwait, Strings.MsgSearchLic);
			}
		}
#endif

		public async Task<RemoteLicense> GetLicenseTask(long licId)
		{
			RemoteLicense license = null;
			await App.RunLongTask(new App.LongProc(() =>
			{
				license = this.DornezoServerAPI.GetRemoteLicense(this.User, licId, 10);
			}), true);
			// Returns null when the server gave no licence for this Id.
			return await TaskEx.FromResult<RemoteLicense>(license);
		}
	}
}
