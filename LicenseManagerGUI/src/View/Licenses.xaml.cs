/*
 * Shows licenses in five category trees and drives the page header: sign-in state, dongle user
 * choice and subscription time left. InvalidateLics wraps each License in a presenter stored in
 * Lics. DoFilter narrows Lics into FilteredLics using the CustomFilter and the search text, sorts
 * the result, and then refills the observable collections bound to the trees on the UI thread. The
 * activate, refresh and delete handlers take the presenter from the clicked button's DataContext,
 * set IsLocked while they work, and call into the App singleton. InvalidateAuthorization
 * recalculates header visibility and margins and is rerun after anything that changes the sign-in
 * state.
 */
using LicenseManagerGUI.Helpers;
using LicenseManagerGUI.Helpers.ViewConverters;
using LicenseManagerGUI.Model.Filter;
using LicenseManagerGUI.Model.Presenters;
using Log = LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Controller.NativeConnector;
using LicenseManagerLib.Model.License;
using LicenseManagerLocalizer.Properties;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace LicenseManagerGUI.View
{
    /// <summary>
    /// Interaction logic for Licenses.xaml
    /// </summary>
    public partial class Licenses : Page
    {
        #region Common
        /// <summary>
        /// Reads and writes the static Settings value directly, so the setting is shared by the
        /// whole app rather than held by this page.
        /// </summary>
        public bool StartEachRunParam
        {
            get
            {
                return LicenseManagerLib.Model.Settings.Settings.StartOnEachRun;
            }
            set
            {
                LicenseManagerLib.Model.Settings.Settings.StartOnEachRun = value;
            }
        }

        /// <summary>
        /// Bound to TextBlockSub, for example "[ " + converted remaining + " ]"; assigned values
        /// are ignored, and since no change notification is raised, InvalidateSubTextBlock rebinds
        /// to make the text re-read.
        /// </summary>
        public string SubRemaining
        {
            get { return "[ " + RemainingConverter.ConvertRemaining(GetSubRemainingDays()) + " ]"; }
            set { }
        }

        /// <summary>
        /// A null dongle list counts the same as an empty one, so the result is true only when at
        /// least one dongle is listed.
        /// </summary>
        public bool NeedShowCollectDongleData
        {
            get { return (App.Instance.ConnectedDongles != null) && (App.Instance.ConnectedDongles.Count > 0); }
        }

        #endregion

        #region Поиск/фильтр по искомому

        /// <summary>
        /// Доп. поток поиска по базе
        /// </summary>
        System.Threading.Tasks.Task SearchTask;

        /// <summary>
        /// Объект отмены поиска
        /// </summary>
        readonly System.Threading.CancellationTokenSource CancellationToken = new System.Threading.CancellationTokenSource();

        /// <summary>
        /// Список кастомных фильтров
        /// </summary>
        readonly CustomFilter Filter;
        #endregion

        #region Work with licenses

        /// <summary>
        /// Every presenter from the last InvalidateLics call, unfiltered; it is the source of each
        /// filtering pass and the list searched for the active CAM license, so a filtered-out
        /// active license still counts.
        /// </summary>
        private List<LicensePresenter> Lics { get; } = new List<LicensePresenter>();

        /// <summary>
        /// Rebuilt in place by every FillFilteredLicenses call: Lics narrowed by filter and search
        /// text, then sorted with non-container licenses first.
        /// </summary>
        private List<LicensePresenter> FilteredLics { get; } = new List<LicensePresenter>();

        /// <summary>
        /// Лицензии CAM
        /// </summary>
        public ObservableCollection<LicensePresenter> CAMLics { get; } =
            new ObservableCollection<LicensePresenter>();

        /// <summary>
        /// Лицензии "Станок"
        /// </summary>
        public ObservableCollection<LicensePresenter> MachineLics { get; } =
            new ObservableCollection<LicensePresenter>();

        /// <summary>
        /// Лицензии "Постпроцессор"
        /// </summary>
        public ObservableCollection<LicensePresenter> PostsLics { get; } =
            new ObservableCollection<LicensePresenter>();

        /// <summary>
        /// Лицензии "Операции"
        /// </summary>
        public ObservableCollection<LicensePresenter> OperationsLics { get; } =
           new ObservableCollection<LicensePresenter>();

        /// <summary>
        /// Лицензии "Прочее"
        /// </summary>
        public ObservableCollection<LicensePresenter> OthersLics { get; } =
           new ObservableCollection<LicensePresenter>();

        /// <summary>
        /// Queues the work of BtnActivateLicense_Click; the handler awaits the task returned by Add
        /// before it updates the subscription text.
        /// </summary>
        readonly TaskPool ActivateLicensesTaskPool = new TaskPool(2); // Явная активация/деактивация/обновление лицензий

        #endregion

            #region Страница

        /// <summary>
        /// The page and every category tree use this instance as DataContext so their bindings
        /// reach the observable collections. The search box binds to the CustomFilter, which is
        /// given DoFilter as its constructor argument.
        /// </summary>
        public Licenses()
        {
            // Must run first: the named controls used below are only created when the XAML loads.
            InitializeComponent();            
            DataContext = this;                      
            TreeLics.DataContext = this;

            // Категории
            TreeMachines.DataContext = this;
            TreePosts.DataContext = this;
            TreeOperations.DataContext = this;
            TreeOthers.DataContext = this;
            
            TextBlockSub.DataContext = this;
            Filter = new CustomFilter(DoFilter);
            TextBoxSearch.DataContext = Filter;
        }

        /// <summary>
        /// Обновление довабленных лицензий связи с GUI
        /// </summary>
        public void InvalidateLics(List<License> val)
        {
            // Clears Lics and adds one presenter per License, then filters again. A null list or a
            // presenter constructor that throws is logged; Lics is then left empty or partly
            // filled and the trees are not updated.
            try
            {
                Lics.Clear();
                val.ForEach(cur => Lics.Add(new LicensePresenter(cur)));
                DoFilter();
            }
            catch (Exception ex)
            {
                Log.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns the first presenter in Lics order that is not a container and reports IsActive,
        /// or null when none matches.
        /// </summary>
        private LicensePresenter GetActiveCamLicensePresenter()
        {
            foreach (LicensePresenter curPres in Lics)
            {
                if (!curPres.License.IsContainer() && curPres.IsActive)
                {
                    return curPres;
                }
            }

            return null;
        }

        private void HyperLinkSub_Click(object sender, RoutedEventArgs e)
        {
            // ExceptError wraps both calls, so a failed subscription lookup is not raised out of
            // this click handler.
            App.ExceptError(() => 
            {
                int id = App.Instance.FindSubscriptionId();
                App.Instance.OpenSubscriptionLink(id, false);
            });
        }

        /// <summary>
        /// Order of choice: the Remaining value of the active non-container license; otherwise the
        /// first entry of FilteredLics gives "Expired" if it is an expired CAM license, or else its
        /// Remaining whatever its category; an empty FilteredLics gives "Expired".
        /// </summary>
        public string GetSubRemainingDays()
        {
            LicensePresenter camPres = GetActiveCamLicensePresenter();
            if (camPres != null)
                return camPres.Remaining;

            foreach (var item in FilteredLics)
            {
                if (item.Category.Equals(LicensePresenter.CAM_CATEGORY) && item.License.IsExpired)
                    return "Expired";

                // Both branches return, so the loop only ever looks at the first filtered license.
                return item.Remaining; // Первая лицензия
            }
            return "Expired";
        }

        public void SetDongleUsersToComboBox(List<string> users)
        {
            // A null list leaves the header unchanged.
            if (users == null)
                return;

            // Invoke blocks the caller until the UI thread has applied the change, so worker
            // threads can call this method.
            Dispatcher.Invoke(new Action(() =>
            {
                // Two or more users replace the name and sign-in text with the combobox; zero or
                // one user hides the combobox instead.
                if (users.Count > 1)
                {
                    TextBlockUserName.Visibility = Visibility.Hidden;
                    TextBlockSignIn.Visibility = Visibility.Hidden;
                    ComboboxDongleLogins.Visibility = Visibility.Visible;
                    ComboboxDongleLogins.ItemsSource = users;
                    // A change of selection here can raise SelectionChanged, which signs out and
                    // signs in again as this user.
                    ComboboxDongleLogins.SelectedIndex = 0; // select first user
                }
                else
                {
                    ComboboxDongleLogins.Visibility = Visibility.Hidden;
                }
            }));
        }

        /// <summary>
        /// BeginInvoke queues the change and returns at once. A null or empty selectedUser keeps
        /// the current selection.
        /// </summary>
        public void ShowDonglesCombobox(string selectedUser = "")
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                ComboboxDongleLogins.Visibility = Visibility.Visible;
                TextBlockSignIn.Visibility = Visibility.Hidden;

                if ((selectedUser != null) && (selectedUser.Length > 0))
                    ComboboxDongleLogins.SelectedItem = selectedUser;
            }));
        }

        /// <summary>
        /// Setting DataContext to null and then back makes the SubRemaining binding read the value
        /// again.
        /// </summary>
        public void InvalidateSubTextBlock()
        {
            TextBlockSub.DataContext = null;
            TextBlockSub.DataContext = this;
        }

        public void HideDonglesCombobox()
        {
            ComboboxDongleLogins.Visibility = Visibility.Hidden;
        }

 
        /// <summary>
        /// Lays out the header first, then queues the sign-out and sign-in on the dispatcher.
        /// </summary>
        private void ComboboxDongleLogins_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Log.Logger.Log("Run InvalidateAuthorization in ComboboxDongleLogins_SelectionChanged - Licenses", Log.LogMessageLevel.Info);
            InvalidateAuthorization();

            Dispatcher.BeginInvoke(new Action(async () =>
            {
                // Any current session is ended before signing in as the chosen dongle user.
                if (App.Instance.User.IsAuthorized)
                {
                    await App.Instance.SignOut();
                }

                // Sign-in only runs while dongles are connected and an item is selected; a cleared
                // selection just signs out.
                if (App.Instance.ConnectedDongles.Count > 0)
                {
                    if (ComboboxDongleLogins.SelectedItem != null)
                        App.Instance.SignInPage.PrepareDongleUserAndSignIn(ComboboxDongleLogins.SelectedItem.ToString(), true, true);
                }
            }));
        }

        /// <summary>
        /// Adds up userNameWidth from the right edge leftwards and uses it as the search box's
        /// right margin, so the box ends before the header controls. There are three states: signed
        /// in with a multi-user combobox, signed in showing the name, or signed out showing the
        /// sign-in link.
        /// </summary>
        public void InvalidateAuthorization(bool showSub = false)
        {
            Log.Logger.Log("[InvalidateAuthorization] Start", Log.LogMessageLevel.Info);

            double userNameWidth = 0;

            // With showSub the subscription text is rebound and shown, and its width plus 10
            // starts the offset; a width of 80 gives 90.
            if (showSub)
            {
                InvalidateSubTextBlock();

                TextBlockSub.Visibility = Visibility.Visible;
                userNameWidth += ViewElementSizeHelper.GetTextBlockRealWidth(TextBlockSub);
                userNameWidth += 10;
            }

            // The combobox branch needs a signed-in user and a visible combobox holding more than
            // one item.
            if ((App.Instance.User.IsAuthorized) && (ComboboxDongleLogins.Visibility == Visibility.Visible) && (ComboboxDongleLogins.HasItems) && (ComboboxDongleLogins.Items.Count > 1))
            {
                // Puts the combobox to the left of the subscription text: offset 90 gives a right
                // margin of 26 + 90 = 116.
                ComboboxDongleLogins.Margin = new Thickness(ComboboxDongleLogins.Margin.Left, ComboboxDongleLogins.Margin.Top, 26 + userNameWidth, ComboboxDongleLogins.Margin.Bottom);
                TextBlockSignIn.Visibility = Visibility.Hidden;
                // Continuing the example, a combobox 120 wide with no padding and a 30-wide
                // profile button gives 90 + 120 + 30 + 45 = 285 as the search box's right margin.
                userNameWidth += ViewElementSizeHelper.GetComboboxReadWidth(ComboboxDongleLogins) + ComboboxDongleLogins.Padding.Left + ComboboxDongleLogins.Padding.Right + BtnProfileContextMenu.Width + 45;

                TextBoxSearch.Margin = new Thickness(TextBoxSearch.Margin.Left, TextBoxSearch.Margin.Top, userNameWidth, TextBoxSearch.Margin.Bottom);
            }
            else if (App.Instance.User.IsAuthorized)
            {
                ComboboxDongleLogins.Visibility = Visibility.Hidden;
                TextBlockSignIn.Visibility = Visibility.Hidden;
                TextBlockUserName.Visibility = Visibility.Visible;

                // A name of zero or one characters falls back to the email.
                TextBlockUserName.Text = (App.Instance.User.Name.Length > 1) ? App.Instance.User.Name : App.Instance.User.Email;
                // The right margin grows by userNameWidth on every call through this branch; only
                // the signed-out branch resets it to 26.
                TextBlockUserName.Margin = new Thickness(TextBlockUserName.Margin.Left, TextBlockUserName.Margin.Top, TextBlockUserName.Margin.Right + userNameWidth, 
                    TextBlockUserName.Margin.Bottom);
                
                // Offset after the name: its measured width, its paddings, the profile button
                // width and 19 more.
                userNameWidth += ViewElementSizeHelper.GetTextBlockRealWidth(TextBlockUserName) + TextBlockUserName.Padding.Left + TextBlockUserName.Padding.Right + BtnProfileContextMenu.Width + 19;

                TextBoxSearch.Margin = new Thickness(TextBoxSearch.Margin.Left, TextBoxSearch.Margin.Top, userNameWidth,
                    TextBoxSearch.Margin.Bottom);
            }
            else
            {
                // Signed out: the subscription text is hidden, the name is collapsed and the
                // sign-in link is shown.
                TextBlockSub.Visibility = Visibility.Hidden;

                TextBlockUserName.Visibility = Visibility.Collapsed;
                TextBlockSignIn.Visibility = Visibility.Visible;
                // ActualWidth is 0 until WPF has laid out the link, so before the first layout
                // pass only the padding and button width count.
                userNameWidth += TextBlockSignIn.ActualWidth + TextBlockSignIn.Padding.Left + BtnProfileContextMenu.Width;

                // Puts the combobox and name margins back to their base value of 26, undoing the
                // growth from the signed-in branches.
                ComboboxDongleLogins.Margin = new Thickness(ComboboxDongleLogins.Margin.Left, ComboboxDongleLogins.Margin.Top, 26, ComboboxDongleLogins.Margin.Bottom);
                TextBoxSearch.Margin = new Thickness(TextBoxSearch.Margin.Left, TextBoxSearch.Margin.Top, userNameWidth,
                    TextBoxSearch.Margin.Bottom);
                TextBlockUserName.Margin = new Thickness(TextBlockUserName.Margin.Left, TextBlockUserName.Margin.Top, 26, TextBlockUserName.Margin.Bottom);
                TextBlockUserName.Text = "";
            }

            // Settings and sign-out menu items are only shown to a signed-in user.
            ItemSettings.Visibility = (App.Instance.User.IsAuthorized) ? Visibility.Visible : Visibility.Collapsed;
            ItemSignOut.Visibility = (App.Instance.User.IsAuthorized) ? Visibility.Visible : Visibility.Collapsed;
            Log.Logger.Log("[InvalidateAuthorization] Changed TextBoxSearch Margin to " + TextBoxSearch.Margin.Left + ";" + TextBoxSearch.Margin.Top + ";" + TextBoxSearch.Margin.Right + ";"
                    + TextBoxSearch.Margin.Bottom, Log.LogMessageLevel.Info);
            Log.Logger.Log("[InvalidateAuthorization] End", Log.LogMessageLevel.Info);
        }

        private void HyperLinkSignIn_Click(object sender, RoutedEventArgs e)
        {
            // Logs whether the sign-in popup is open, then goes to the separate sign-in page.
            Log.Logger.Log(PopupSignIn.IsOpen.ToString(), Log.LogMessageLevel.Info);
            App.Instance.Navigate(App.Instance.SignInPage);
        }

        /// <summary>
        /// Opens the button's context menu by code and passes on the button's DataContext so the
        /// menu items' bindings resolve.
        /// </summary>
        private void BtnProfileContextMenu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = e.OriginalSource as Button;
                if (btn == null)
                    return;

                btn.ContextMenu.DataContext = btn.DataContext;
                btn.ContextMenu.IsOpen = true;
            }
            catch (Exception)
            {
                // Any failure while opening the menu, such as a button without a ContextMenu, is
                // swallowed by marking the event handled.
                e.Handled = true;
            }
        }

        private void ItemSettings_Click(object sender, RoutedEventArgs e)
        {
            // Repeats the sign-in check because the menu item can still be clicked while the state
            // changes.
            if (App.Instance.User.IsAuthorized)
                App.Instance.Navigate(App.Instance.UserSettingsPage);
        }

        private async void ItemSignOut_Click(object sender, RoutedEventArgs e)
        {
            // The combobox is hidden only after sign-out has finished.
            await App.Instance.SignOut();
            HideDonglesCombobox();
        }

        private async void ItemRefreshAllLics_Click(object sender, RoutedEventArgs e)
        {
            // Awaited so that errors and completion stay on the UI context of this handler.
            await App.Instance.RefreshAllLicenses();
        }

        private void ItemCreateDonglesClientInfoZip_Click(object sender, RoutedEventArgs e)
        {
            // Saves each connected dongle's data into a new temp folder on a long task and counts
            // the saves that succeed. When at least one succeeds, it asks for a zip path and
            // archives the folder's files. The folder is then deleted whether or not the dialog
            // was confirmed.
            App.ExceptError(async () => 
            {
                // GetTempPath ends with a separator, so this gives a new subfolder named from a
                // random file name without its extension.
                string tempFolder = System.IO.Path.GetTempPath() + System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetRandomFileName());
                if (!System.IO.Directory.Exists(tempFolder))
                    System.IO.Directory.CreateDirectory(tempFolder);
                int validCount = 0;

                // validCount is changed inside the task and only read after the await, once every
                // save has finished.
                await App.RunLongTask(() =>
                {
                    foreach (LicenseManagerLib.Model.Dongle.Dongle curDongle in App.Instance.ConnectedDongles)
                    {
                        if (LicenseManagerLib.Model.Dongle.DongleDataSaver.Save(curDongle, tempFolder))
                            validCount++;
                    }
                }, false);

                if (validCount > 0)
                {
                    // The suggested file name carries the count, for example "3 dongles info".
                    SaveFileDialog saveFileDialog = new SaveFileDialog()
                    {
                        FileName = validCount.ToString() + " dongles info",
                        Filter = "Dongles info archive (*.zip)|*.zip",
                        RestoreDirectory = true
                    };

                    // Value unwraps the nullable result; Cancel or closing the dialog gives false
                    // and skips the zip.
                    if (saveFileDialog.ShowDialog().Value)
                    {
                        Ionic.Zip.ZipFile zipFile = new Ionic.Zip.ZipFile();
                        // With false and an empty folder path, the files are stored at the root of
                        // the archive without their temp folder path.
                        zipFile.AddFiles(System.IO.Directory.GetFiles(tempFolder), false, "");
                        zipFile.Save(saveFileDialog.FileName);
                    }
                }

                // Recursive delete removes the saved dongle files together with the folder.
                if (System.IO.Directory.Exists(tempFolder))
                    System.IO.Directory.Delete(tempFolder, true);
            });
        }

        /// <summary>
        /// Проверить, не были ли удалены тихо конкретные лицензии (из-за ошибки при LDATLIST) 
        ///  и подкорректировать фильтры на странице лицензий, если необходимо
        /// </summary>
        public void CheckForInvalidLics()
        {
            // Если нет CAM лицензии, то поставить все категории CAM в TRUE
            List<LicensePresenter> camLics = FilteredLics.FindAll(lic => lic.Category.Equals(LicensePresenter.CAM_CATEGORY));
            // FindAll returns an empty list rather than null, so the count decides: no CAM license
            // in the filtered set selects every filter again.
            if ((camLics != null) && (camLics.Count == 0))
            {
                // Если лицензия была тихо удалена из-за ошибки при LDATLIST
                Filter.SelectAllFilters();
            }

            // Filters again with empty search text, so text typed in the search box is not applied
            // by this pass.
            DoFilter();
        }

        /// <summary>
        /// Выполнить фильтрацию лицензий
        /// </summary>
        /// <param name="searchText"></param>
        private void DoFilter(string searchText = "")
        {
            // Filtering and splitting run on the calling thread, which may be a search task. Only
            // the changes to the bound collections go to the UI thread.
            FillFilteredLicenses(searchText);


            // FindAll builds new lists, so a later FillFilteredLicenses call cannot change what
            // the queued update adds. Licenses of any other category appear in no tree.
            var camLics = FilteredLics.FindAll(lic => lic.Category.Equals(LicensePresenter.CAM_CATEGORY));
            var containerLics = FilteredLics.FindAll(lic => lic.Category.Equals(LicensePresenter.CONTAINER_CATEGORY));

            // BeginInvoke is needed because the trees bind to these collections, and WPF only lets
            // the UI thread change them.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                CAMLics.Clear();
                MachineLics.Clear();
                PostsLics.Clear();
                OperationsLics.Clear();
                OthersLics.Clear();

                foreach (var item in camLics)
                    CAMLics.Add(item);

                foreach (var item in containerLics)
                {
                    // Container type is matched without regard to case: "postprocessor" goes to
                    // Posts, "schema" to Machines and "operation" to Operations. Anything else,
                    // for example "Schema2", goes to Others.
                    if (item.ContainerType.ToLower().Equals("postprocessor"))
                    {
                        PostsLics.Add(item);
                        continue;
                    }

                    if (item.ContainerType.ToLower().Equals("schema"))
                    {
                        MachineLics.Add(item);
                        continue;
                    }

                    if (item.ContainerType.ToLower().Equals("operation"))
                    {
                        OperationsLics.Add(item);
                        continue;
                    }

                    OthersLics.Add(item);
                }

                // Sets ItemsSource again to the same collections each time, which keeps each tree
                // tied to them.
                TreeLics.ItemsSource = CAMLics;
                TreeMachines.ItemsSource = MachineLics;
                TreePosts.ItemsSource = PostsLics;
                TreeOperations.ItemsSource = OperationsLics;
                TreeOthers.ItemsSource = OthersLics;
            }));
        }

        /// <summary>
        /// Заполнить выборку фильтрованных лицензий
        /// </summary>
        private void FillFilteredLicenses(string searchText)
        {
            // Keeps the presenters that pass the filter. When the search text is not empty, a
            // presenter must also contain it, ignoring case, in an additional product, the main
            // product, category, id, protection type, license type, status, container type or
            // container comment. For example, "12" matches id 1234.
            FilteredLics.Clear();

            foreach (var cur in Lics)
            {
                if (Filter.NeedShowLic(cur))
                {
                    if ((searchText != null) && (searchText.Length > 0))
                    {
                        searchText = searchText.ToLower();

                        if (!cur.AdditionalProducts.Exists(pr => pr.ToLower().Contains(searchText)) &&
                        !cur.MainProduct.ToLower().Contains(searchText) &&
                        !cur.Category.ToLower().Contains(searchText) && !cur.License.Id.ToString().ToLower().Contains(searchText) &&
                        !cur.License.ProtectionType.ToLower().Contains(searchText) && !cur.License.LicenseType.ToLower().Contains(searchText) &&
                        !cur.Status.ToString().ToLower().Contains(searchText) &&
                        !cur.ContainerType.ToLower().Contains(searchText) && !cur.ContainerComment.ToLower().Contains(searchText))
                            continue;

                        FilteredLics.Add(cur);
                    }
                    else
                    {
                        FilteredLics.Add(cur);
                    }
                }
            }

            // Sort order: non-containers before containers. Within each group, an empty Status
            // comes after a non-empty one, and two empty statuses compare as equal. Any other pair
            // is ordered by Id, highest first, so ids 9 and 5 give 9 then 5.
            App.ExceptError(() =>
                {
                   FilteredLics.Sort((x, y) =>
                   {
                       if ((x.License.IsContainer()) && (!y.License.IsContainer()))
                           return 1;

                       if ((y.License.IsContainer()) && (!x.License.IsContainer()))
                           return -1;

                       if ((x.Status.Length == 0) && (y.Status.Length == 0))
                           return 0;

                       if (x.Status.Length == 0)
                           return 1;

                       if (y.Status.Length == 0)
                           return -1;

                       x.Status.Trim().ToLower().Equals(y.Status.Trim().ToLower());
                       return y.License.Id.CompareTo(x.License.Id);
                   });
                });
        }

        /// <summary>
        /// Refreshes the filter before its context menu opens, so the menu shows the current filter
        /// state.
        /// </summary>
        private void BtnShowFilter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = e.OriginalSource as Button;
                if (btn == null)
                    return;

                Filter.Refresh();
                btn.ContextMenu.DataContext = btn.DataContext;
                btn.ContextMenu.IsOpen = true;
            }
            catch (Exception)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Waits 300 ms on a pool thread without blocking the UI, then reads the text.
        /// </summary>
        private async void TextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                await System.Threading.Tasks.TaskEx.Run(() => System.Threading.Thread.Sleep(300));

                string searchText = TextBoxSearch.Text.ToLower();

                // Если предыдущий поток поиска идет, то отменим его и запишем результат текущего
                if ((SearchTask != null) && (!SearchTask.IsCompleted))
                    CancellationToken.Cancel(); // Отменить выполнение потока
                
                // The new search runs DoFilter off the UI thread with the lowercased text.
                SearchTask = System.Threading.Tasks.TaskEx.Run(() => { System.Threading.Tasks.TaskEx.Delay(500); DoFilter(searchText); }, CancellationToken.Token);
                // Only waits when the task is running at this moment; otherwise the handler
                // returns and the filter finishes in the background.
                if (SearchTask.Status == System.Threading.Tasks.TaskStatus.Running)
                    SearchTask.Wait(CancellationToken.Token);
            }
            catch (Exception ex)
            {
                Log.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Активировать netlock лицензию, если это необходимо
        /// </summary>
        /// <param name="lic"></param>
        public void ReactivateNetlockLicense(LicenseManagerLib.Model.License.License lic)
        {
            // Does nothing unless the license has a local part protected by NetLock.
            if ((lic == null) || (lic.LocalLicense == null) || (lic.LocalLicense.ProtectionType != LicenseManagerLib.Model.License.ProtectionType.NetLock))
                return;

            // Sets up the activation page for NetLock server details before going to it.
            App.Instance.ActivateLicensePage.License = lic;
            App.Instance.ActivateLicensePage.PreparedForActivationNetlock = true;
            App.Instance.ActivateLicensePage.ShowNeedChangeServerInfo();
            App.Instance.Navigate(App.Instance.ActivateLicensePage);
        }

        /// <summary>
        /// Saves the active CAM presenter first so it can be refreshed after the switch. Locks the
        /// clicked presenter, then queues the work that activates it by source and makes it the
        /// active license.
        /// </summary>
        private async void BtnActivateLicense_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var button = sender as Button;
                LicensePresenter selected = button.DataContext as LicensePresenter;
                if (selected == null)
                    return;

                LicensePresenter currentActiveLic = GetActiveCamLicensePresenter();
                Log.Logger.Log("Click activate " + selected.License.Id, Log.LogMessageLevel.Info);

                selected.IsLocked = true;
                await ActivateLicensesTaskPool.Add(async () =>
                {
                    bool activateRes = false;

                    switch (selected.License.LicenseSource)
                    {
                        // A local-only license needs no server call and counts as activated.
                        case LicenseSource.Local:
                            activateRes = true;
                            break;

                        case LicenseSource.Remote:
                            activateRes = await App.Instance.ActivateLicense(selected.License);
                            break;

                        // Deletes the local file, clears LocalLicense and activates from the
                        // server. Any exception is logged and leaves the result false.
                        case LicenseSource.Both:
                            try
                            {
                                System.IO.File.Delete(selected.License.LocalLicense.FileName);
                                selected.License.LocalLicense = null;
                                activateRes = await App.Instance.ActivateLicense(selected.License);
                                // The awaited result is overwritten here, so in this case success
                                // only means that the steps above did not throw.
                                activateRes = true;
                            }
                            catch (Exception ex)
                            {
                                Log.Logger.Error(ex);
                            }
                            break;
                    }

                    // Because of short-circuiting, SetActiveLicense is only called after a
                    // successful activation.
                    if ((activateRes) && (App.Instance.SetActiveLicense(selected.License.LocalLicense)))
                    {
                        Log.Logger.Log("Activated license " + selected.License.Id, Log.LogMessageLevel.Info);

                        if (currentActiveLic != null)
                        {
                            Log.Logger.Log("Refresh previous active lic " + currentActiveLic.License.Id, Log.LogMessageLevel.Info);
                            currentActiveLic.Refresh(); // Если watchdog сменился - обновим предыдущий, что он не подсвечивался как активный
                        }
                    }

                    // Unlocked before any error dialog, so the button can be used again while the
                    // message is shown.
                    selected.IsLocked = false;

                    // An activation that succeeded but left a NetLock license inactive with a
                    // local status other than Ok sends the user to enter server details.
                    if ((activateRes) && (!selected.IsActive) && (selected.License.LocalLicense != null) &&
                         (selected.License.LocalLicense.ProtectionType == LicenseManagerLib.Model.License.ProtectionType.NetLock) &&
                         (selected.License.LocalLicense.LocalStatus != LicenseManagerLib.Model.License.LocalStatus.Ok))
                    {
                        ReactivateNetlockLicense(selected.License);
                    }
                    
                    if (!activateRes)
                    {
                        string errorMessage = selected.ReadableId + " " + Strings.MsgLicNotActivated;

                        // One reason is added: a download or parse error when nothing is
                        // downloaded and there is no local part; otherwise an inability to select
                        // it, if it is not active.
                        if ((!selected.License.IsDownloaded()) && (selected.License.LocalLicense == null))
                        {
                            errorMessage += " " + Strings.MsgDownloadOrParseLicError;
                        }
                        else
                            if (!selected.IsActive)
                            {
                                errorMessage += " " + Strings.MsgUnableSelectLic;
                            }

                        await App.ShowMetroMessageBox(Strings.MsgActivLicError, errorMessage,
                        MessageDialogStyle.Affirmative, "", "", "");
                    }
                });

                // Runs after the queued work has finished, and only in builds that support
                // subscriptions.
                if (LicenseManagerLib.Model.Common.PublicConstants.IsDistSupportSubscription)
                {
                    InvalidateSubTextBlock();
                }
            }
            catch (Exception ex)
            {
                Log.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Reads the local file again with the container or CAM parser, or drops LocalLicense if
        /// the file is gone, and then fetches the remote part again. A null result keeps the
        /// previous value.
        /// </summary>
        private async void BtnRefreshLicense_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var selected = (sender as Button).DataContext as LicensePresenter;
                if (selected == null)
                    return;

                Log.Logger.Log("Click refresh " + selected.License.Id, Log.LogMessageLevel.Info);
                selected.IsLocked = true;

                if (selected.License.LocalLicense != null)
                {
                    if (System.IO.File.Exists(selected.License.LocalLicense.FileName))
                    {
                        LocalLicense license = null;

                        // Parsing runs as a long task; the result is applied after the await, on
                        // the UI context.
                        await App.RunLongTask(() =>
                        {
                            if (selected.License.IsContainer())
                            {
                                license = DornezoLMConnector.GetContainerLicenseFromFile(selected.License.LocalLicense.FileName, App.Instance.User);
                            }
                            else
                            {
                                license = DornezoLMConnector.GetCAMLicenseFromFile(selected.License.LocalLicense.FileName, App.Instance.User);
                            }
                        }, false);

                        if (license != null)
                        {
                            selected.License.LocalLicense = license;
                        }
                    }
                    else
                    {
                        selected.License.LocalLicense = null;
                    }
                }

                if (selected.License.RemoteLicense != null)
                {
                    RemoteLicense license = null;

                    await App.RunLongTask(() =>
                    {
                        // Passes the user, the license id and 10 to the server API.
                        license = App.Instance.DornezoServerAPI.GetRemoteLicense(App.Instance.User, selected.License.Id, 10);
                    }, false);

                    if (license != null)
                    {
                        selected.License.RemoteLicense = license;
                    }
                }

                // Unlocked only after both the local and the remote part have been read again.
                selected.IsLocked = false;

                if (LicenseManagerLib.Model.Common.PublicConstants.IsDistSupportSubscription)
                {
                    InvalidateSubTextBlock();
                }
            }
            catch (Exception ex)
            {
                Log.Logger.Error(ex);
            }
        }

        private async void BtnDeleteLicense_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The button's DataContext is the presenter of the row that was clicked.
                var selected = (sender as Button).DataContext as LicensePresenter;
                if (selected == null)
                    return;
                    
                // Signed-out online users, signed-in online users deleting a remote-only license,
                // and offline users must confirm. A signed-in online user deleting a license with
                // a local part gets no prompt.
                if (await App.Instance.IsOnline())
                {
                    if (!App.Instance.User.IsAuthorized)
                    {
                        var result = await App.ShowMetroMessageBox(Strings.MsgConfirmLicActivation,
                        Strings.MsgNeedSignToActivateLic, MessageDialogStyle.AffirmativeAndNegative, Strings.BtnOk, Strings.BtnCancel, "");
                        if (result != MessageDialogResult.Affirmative)
                            return;
                    }
                    else if (selected.License.LicenseSource == LicenseSource.Remote)
                    {
                        var remDelResult = await App.ShowMetroMessageBox(Strings.MsgConfirmLicActivation,
                            Strings.MsgLicNotAwailableInThicPC, MessageDialogStyle.AffirmativeAndNegative, Strings.BtnOk, Strings.BtnCancel, "");
                        if (remDelResult != MessageDialogResult.Affirmative)
                            return;
                    }
                }
                else
                {
                    var confirmDelResult = await App.ShowMetroMessageBox(Strings.MsgConfirmLicActivation,
                        Strings.MsgNeedConnectToActivate, MessageDialogStyle.AffirmativeAndNegative, Strings.BtnOk, Strings.BtnCancel, "");
                    if (confirmDelResult != MessageDialogResult.Affirmative)
                        return;
                }

                bool needRefresh = false;

                Log.Logger.Log("Click delete " + selected.License.Id, Log.LogMessageLevel.Info);
                selected.IsLocked = true;

                // Only the local file is deleted. A license that still has a remote part stays
                // listed with LocalLicense set to null.
                if (selected.License.LocalLicense != null)
                {
                    try
                    {
                        System.IO.File.Delete(selected.License.LocalLicense.FileName);
                        selected.License.LocalLicense = null;

                        // Если это только локальная лицензия
                        if (selected.License.RemoteLicense == null) 
                        {
                            CAMLics.Remove(selected);
                            MachineLics.Remove(selected);
                            PostsLics.Remove(selected);
                            OperationsLics.Remove(selected);
                            OthersLics.Remove(selected);

                            Lics.Remove(selected);
                            App.Instance.Licenses.Remove(selected.License);

                            needRefresh = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed file delete is logged; needRefresh stays false and the
                        // presenter is unlocked below.
                        Log.Logger.Error(ex);
                    }
                }

                // The trees are refreshed only when a presenter was removed; otherwise the
                // presenter stays listed and is unlocked.
                if (needRefresh)
                {
                    TreeLics.Items.Refresh();
                    TreeMachines.Items.Refresh();
                    TreePosts.Items.Refresh();
                    TreeOperations.Items.Refresh();
                    TreeOthers.Items.Refresh();
                }
                else
                {
                    selected.IsLocked = false;
                }
            }
            catch (Exception ex)
            {
                Log.Logger.Error(ex);
            }
        }
        #endregion
    }
}
