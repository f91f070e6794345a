/*
 * Builds the list of licence filter menu items and decides, from their checked states, whether a
 * licence presenter is shown. The constructor fills Filters once, with null entries splitting the
 * items into groups, and every loop skips those nulls. NeedShowLic walks the same list and matches
 * each item by its Type, so a licence is hidden when any checked-state rule that applies to it
 * fails. Refresh and SelectAllFilters act on every non-null item; setting IsChecked also stores
 * the value in the settings.
 */
using LicenseManagerGUI.Helpers.ViewConverters;
using LicenseManagerGUI.Model.Presenters;
using LicenseManagerLocalizer.Properties;
using System.Collections.ObjectModel;

namespace LicenseManagerGUI.Model.Filter
{
    /// <summary>
    /// Custom Filter
    /// </summary>
    public class CustomFilter {
        /// <summary>
        /// Gets / Sets Filter
        /// </summary>
        public ObservableCollection<FilterMenuItem> Filters { get; set; }
        /// <summary>
        /// Custom Filter
        /// </summary>
        /// <param name="fCallBack">callback</param>
        public CustomFilter(FilterMenuItem.FilterCallBack fCallBack) 
        {
            // Each item's starting checked state is loaded from the settings, with the value given
            // here used as the default, so Invalid and Expired start unchecked unless a saved
            // value says otherwise. All items share the same callback.
            Filters = new ObservableCollection<FilterMenuItem>
            {
                new FilterMenuItem(FilterType.TelbeRa, DistNameConverter.ConvertReservedName("%s"), true, fCallBack),
                new FilterMenuItem(FilterType.Postprocessors, Strings.MItemPostprocessors, true, fCallBack),
                new FilterMenuItem(FilterType.Machines, Strings.MItemMachines, true, fCallBack),
                new FilterMenuItem(FilterType.Other, Strings.MItemOther, true, fCallBack),
                null,
                new FilterMenuItem(FilterType.Trial, Strings.MItemTrials, true, fCallBack),
                new FilterMenuItem(FilterType.Commercial, Strings.MItemCommercials, true, fCallBack),
                new FilterMenuItem(FilterType.Education, Strings.MItemEducations, true, fCallBack),
                null,
                new FilterMenuItem(FilterType.Software, Strings.MItemSoftware, true, fCallBack),
                new FilterMenuItem(FilterType.Dongle, Strings.MItemDongle, true, fCallBack),
                new FilterMenuItem(FilterType.Account, Strings.MItemAccount, true, fCallBack),
                new FilterMenuItem(FilterType.Netlock, Strings.MItemNetlock, true, fCallBack),
                null,
                new FilterMenuItem(FilterType.OnlyMy, Strings.MItemOnlyMy, true, fCallBack),
                new FilterMenuItem(FilterType.NotActivated, Strings.MItemNotActivated, true, fCallBack),
                new FilterMenuItem(FilterType.Unchecked, Strings.MItemUnavailable, true, fCallBack),
                new FilterMenuItem(FilterType.Invalid, Strings.MItemInvalid, false, fCallBack),
                new FilterMenuItem(FilterType.Expired, Strings.MItemExpired, false, fCallBack)
            };
        }

        /// <summary>
        /// Does Refresh
        /// </summary>
        public void Refresh() {
            // Raises change notifications on each item so bound views re-read IsChecked and
            // Visible.
            foreach (FilterMenuItem filter in this.Filters) {
                if (filter != null) {
                    filter.RaiseRefreshed();
                }
            }
        }

        /// <summary>
        /// Selects All Filters
        /// </summary>
        public void SelectAllFilters() {
            // Setting IsChecked goes through the property setter, so each filter's true value is
            // also saved to the settings.
            foreach (FilterMenuItem filter in this.Filters) {
                if (filter != null) {
                    filter.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Checks whether the license should be shown
        /// </summary>
        /// <param name="license">license</param>
        public bool NeedShowLic(LicensePresenter license) 
        {
            // Every flag starts true, so a category whose filter does not apply to this licence
            // never hides it.
            bool shNotActivated = true, shTrials = true, shCommercials = true, shEducations = true, shSoftware = true, shDongle = true, shAccount = true,
                shNetlock = true, shTelbeRa = true, shPostprocessors = true, shMachines = true, shOther = true, shUnchecked = true, shInvalid = true, shExpired = true, 
                shMy = true;

            // Each case uses continue when the licence does not belong to the filter's category,
            // leaving that flag true; otherwise the flag takes the filter's checked state, so an
            // unchecked filter hides matching licences.
            foreach (FilterMenuItem filter in this.Filters) {
                if (filter != null) {
                    switch (filter.Type) {
                        case FilterType.NotActivated:
                            // Only licences that are not active are governed by the NotActivated
                            // filter.
                            if (license.IsActive) { continue; }
                            shNotActivated = filter.IsChecked;
                            break;

                        case FilterType.TelbeRa:
                            // Category must equal CAM_CATEGORY exactly; Equals here is
                            // case-sensitive.
                            if (!license.Category.Equals(LicensePresenter.CAM_CATEGORY)) { continue; }
                            shTelbeRa = filter.IsChecked;
                            break;

                        case FilterType.Postprocessors:
                            // ContainerType is lowercased before comparing, so "Postprocessor" and
                            // "POSTPROCESSOR" both match.
                            if (!license.License.IsContainer() || !license.ContainerType.ToLower().Equals("postprocessor")) { continue; }
                            shPostprocessors = filter.IsChecked;
                            break;

                        case FilterType.Machines:
                            if (!license.License.IsContainer() || !license.ContainerType.ToLower().Equals("schema")) { continue; }
                            shMachines = filter.IsChecked;
                            break;

                        case FilterType.Other:
                            // && binds tighter than ||, so this applies to any non-container
                            // licence, to installer, operation or telbera containers, and to
                            // containers with an empty type.
                            if (!license.License.IsContainer() || !license.ContainerType.ToLower().Equals("installer") && 
                                !license.ContainerType.ToLower().Equals("operation") && !license.ContainerType.ToLower().Equals("telbera") &&
                                license.ContainerType.Length != 0) { continue; }
                            shOther = filter.IsChecked;
                            break;

                        case FilterType.Trial:
                            // filter.Name is the lowercased FilterType name, so this tests whether
                            // the lowercased licence type contains "trial"; the commercial and
                            // education cases below work the same way with their own names.
                            if (!license.License.LicenseType.ToLower().Contains(filter.Name)) { continue; }
                            shTrials = filter.IsChecked;
                            break;

                        case FilterType.Commercial:
                            if (!license.License.LicenseType.ToString().ToLower().Contains(filter.Name)) { continue; }
                            shCommercials = filter.IsChecked;
                            break;

                        case FilterType.Education:
                            if (!license.License.LicenseType.ToString().ToLower().Contains(filter.Name)) { continue; }
                            shEducations = filter.IsChecked;
                            break;

                        case FilterType.Software:
                            // The Software, Account and Netlock cases test whether the lowercased
                            // protection type contains the filter's name.
                            if (!license.License.ProtectionType.ToLower().Contains(filter.Name)) { continue; }
                            shSoftware = filter.IsChecked;
                            break;

                        case FilterType.Dongle:
                            // Dongle differs from the other protection checks by requiring the
                            // lowercased protection type to start with "dongle" rather than merely
                            // contain it.
                            if (!license.License.ProtectionType.ToLower().StartsWith(filter.Name)) { continue; }
                            shDongle = filter.IsChecked;
                            break;

                        case FilterType.Account:
                            if (!license.License.ProtectionType.ToLower().Contains(filter.Name)) { continue; }
                            shAccount = filter.IsChecked;
                            break;

                        case FilterType.Netlock:
                            if (!license.License.ProtectionType.ToLower().Contains(filter.Name)) { continue; }
                            shNetlock = filter.IsChecked;
                            break;

                        case FilterType.Unchecked:
                            // The Unchecked, Invalid and Expired cases test whether the lowercased
                            // status text contains "unchecked", "invalid" or "expired"
                            // respectively.
                            if (!license.Status.ToLower().Contains(filter.Name)) { continue; }
                            shUnchecked = filter.IsChecked;
                            break;

                        case FilterType.Invalid:
                            if (!license.Status.ToLower().Contains(filter.Name)) { continue; }
                            shInvalid = filter.IsChecked;
                            break;

                        case FilterType.Expired:
                            if (!license.Status.ToLower().Contains(filter.Name)) { continue; }
                            shExpired = filter.IsChecked;
                            break;

                        case FilterType.OnlyMy:

                            // OnlyMy works the other way round: when checked, only licences whose
                            // container the current user owns pass; when unchecked, the flag stays
                            // true and every licence passes.
                            if (filter.IsChecked) {
                                shMy = license.CurUserIsContainerOwner;
                            }

                            break;
                    }
                }
            }

            // All flags must hold, so a licence that is, say, both a trial and expired is hidden
            // if either of those two filters is unchecked.
            return shNotActivated && shTrials && shCommercials && shEducations && shSoftware && shDongle && shAccount && 
                shNetlock && shTelbeRa && shPostprocessors && shMachines && shOther && shUnchecked && shInvalid && shExpired && shMy;
        }
    }
}
