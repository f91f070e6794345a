/*
 * Applies the assembly mode picked in a dropdown to the assembly model, saves it to app settings
 * when asked, and shows the preview image for that mode. User picks come through the listener
 * added in Awake. Code-driven changes go through ChangeAssemblyMode, which sets the dropdown while
 * IsResetMode is raised so the listener skips, and then applies the mode itself. Both paths end in
 * ChangeAssemblyModeInternal, which touches settings and images only after the model accepts the
 * change.
 */
using Assets.Scripts.Controller.Component.UI.DropDown.Extensions;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Model.Assembly;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Controller.Tools
{
	public class AssemblyModeController : MonoBehaviour
    {
        public TMP_Dropdown CBAssemblyMode;

        public GameObject ImageRobot;
        public GameObject ImageMillMachine;
        public GameObject ImageSTMachine;
        
        private bool IsResetMode;
        
        private bool IsDropdownLocalized;
        
        private bool IsDropdownLocalizationStarted;
        
        private bool m_interactable = true;
        /// <summary>
        /// Setting this also sets the dropdown's interactable flag, so CBAssemblyMode must be
        /// assigned before the first write.
        /// </summary>
        public bool interactable
        {
            get => m_interactable;
            set
            {
                m_interactable = value;
                CBAssemblyMode.interactable = m_interactable;
            }
        }


        public void Show()
        {            
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
        
        private void Awake()
        {
            // Programmatic value changes are skipped through IsResetMode, so only user choices
            // pass through this handler.
            CBAssemblyMode.onValueChanged.AddListener(async value => {
                if( IsResetMode){ return; }
                // The warning is shown only after the dropdown texts are localized, so the message
                // matches the visible labels.
                if (value == (int)Model.Assembly.Assembly.AssemblyMode.SwissTypeMachineBuilding && IsDropdownLocalized) {
                    // The mode change waits here until the message box is closed and then runs
                    // whatever the user answered, so this box is only a warning.
                    await UIContext.MessageBox.Show(
						await Assets.Scripts.Controller.Context.Localization.Localization.GetLocalizedString(Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Message.MBAppModeIsNotStable),
                        await Assets.Scripts.Controller.Context.Localization.Localization.GetLocalizedString(Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Message.MBWarning),
                        null, await Assets.Scripts.Controller.Context.Localization.Localization.GetLocalizedString(Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Message.MBOk));
                }

                // The option index is cast straight to the enum, so the dropdown options must
                // follow the enum's value order.
                ChangeAssemblyModeInternal((Model.Assembly.Assembly.AssemblyMode)value);
                

            });
        }

        public void ChangeAssemblyMode(Model.Assembly.Assembly.AssemblyMode mode, bool updateSettings = true) {
            // SetLocalizableDropDownValue may raise onValueChanged; the flag stops the listener
            // from running the mode change twice.
            IsResetMode = true;
            CBAssemblyMode.SetLocalizableDropDownValue((int)mode);          
            if (!IsDropdownLocalizationStarted)
            {
                // Localization starts only once, on the first mode change.
                IsDropdownLocalizationStarted = true;
                CBAssemblyMode.LocalizeDropDown(this, () => { IsDropdownLocalized = true; });
            }
            IsResetMode = false;
            // Runs after IsResetMode is cleared; with updateSettings false the mode is applied and
            // the image updated, but settings are not saved.
            ChangeAssemblyModeInternal(mode, updateSettings);
        }

        /// <summary>
        /// Callers do not wait for this method; settings and images change only once ChangeMode has
        /// finished.
        /// </summary>
        private async void ChangeAssemblyModeInternal(
			Model.Assembly.Assembly.AssemblyMode mode, 
			bool updateSettings = true
        ) {
			bool changeModeResult = await AssemblyContext.Assembly.ChangeMode(mode);
			// A failed change leaves the saved settings and preview image as they were.
			if (!changeModeResult) {
				//handled in inner method
				return;
            } 
			
			if (updateSettings) {
                // The mode is saved as its int value and written to disk at once.
                SettingsContext.Instance.Settings.AssemblyMode = (int)mode;
                SettingsContext.Instance.SaveAppSettings();
            }
            UpdateImage(mode);
        }

        /// <summary>
        /// For each of the three named modes exactly one image is shown; any other mode hides all
        /// three.
        /// </summary>
        private void UpdateImage(Model.Assembly.Assembly.AssemblyMode mode) {
            ImageRobot.gameObject.SetActive(mode == Model.Assembly.Assembly.AssemblyMode.RobotCellBuilding);
            ImageMillMachine.gameObject.SetActive(mode == Model.Assembly.Assembly.AssemblyMode.MillingMachineBuilding);
            ImageSTMachine.gameObject.SetActive(mode == Model.Assembly.Assembly.AssemblyMode.SwissTypeMachineBuilding);
        }

    }
}
