/*
 * Edits a connection place's caption and, only when that place is its milling machine's tool
 * place, the tool holder type (milling or gripping). Init stores the place and runs PrepareUI.
 * PrepareUI registers the field handlers once, fills the dropdown with localized labels and loads
 * the current values while IsResetMode is set. After that, user edits write the caption and the
 * holder type straight to the model.
 */
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class MachineConnectorParameters : MonoBehaviour
{
	public TMP_InputField NameInputField;
	public TMP_Text ToolTypeText;
	public TMP_Dropdown ToolTypeDropdown;
	
	public UnityAction<ConnectionPlacePresenter> OnToolTypeChanged;
	
	private ConnectionPlace ConnectionPlace;
	private bool IsResetMode;
	private bool IsUIHandlersInitialized;
	
	public void Show() => gameObject.SetActive(true);
	public void Hide() => gameObject.SetActive(false);
	
	public void Init(ConnectionPlace connPlacePres)
	{
		if (!connPlacePres) Hide();
		
		ConnectionPlace = connPlacePres;
		
		PrepareUI();
	}

	public void Clear()
	{
		IsResetMode = false;
		OnToolTypeChanged = null;
	}
	
	

	/// <summary>
	/// The machine owning the place's owner, or null when that owner is not a live MillingMachine.
	/// </summary>
	private MillingMachine OwnerMechanism => ConnectionPlace.Owner.Owner is MillingMachine pres && pres ? pres : null;
	/// <summary>
	/// True only when the place and its machine exist and the place is the machine's tool place.
	/// This decides whether the tool type controls are shown.
	/// </summary>
	private bool IsTool => ConnectionPlace && OwnerMechanism ? OwnerMechanism.ToolConnectionPlace == ConnectionPlace : false;

	private async void PrepareUI()
	{
		// Stays set across the awaits, so handler calls caused by ClearOptions, AddOptions and the
		// value assignments below are ignored.
		IsResetMode = true;
		try
		{
			if (!IsUIHandlersInitialized)
			{ UIFirstInit(); }

			ToolTypeDropdown.ClearOptions();
			ToolTypeDropdown.AddOptions(new System.Collections.Generic.List<TMP_Dropdown.OptionData>()
			{
				new TMP_Dropdown.OptionData
				{
					text = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextMilling)
				},
				new TMP_Dropdown.OptionData
				{
					text = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextGripping)
				},
			});
			
			NameInputField.text = ConnectionPlace.Caption;
			if (IsTool)
			{
				ToolTypeText.gameObject.SetActive(true);
				ToolTypeDropdown.gameObject.SetActive(true);
				// A gripper holder selects index 1 and any other holder selects index 0, matching
				// the option order.
				ToolTypeDropdown.value = OwnerMechanism.ToolHolderType.Id == HolderConnectorApplicationSet.GripperToolConnector.Id ? 1 : 0;
			}
			else
			{
				ToolTypeText.gameObject.SetActive(false);
				ToolTypeDropdown.gameObject.SetActive(false);
			}
		}
		catch (System.Exception e)
		{
			// The failure is logged, and reset mode is still cleared afterwards, so later user
			// edits reach the handlers.
			MLogger.Error(e);
		}
			

		IsResetMode = false;
	}

	private void UIFirstInit()
	{
		// Stops repeated calls from adding duplicate listeners, which would apply each change more
		// than once.
		if (IsUIHandlersInitialized)
		{ return; }
		
		NameInputField.onValueChanged.AddListener(value =>
		{
			if (IsResetMode) return;

			ConnectionPlace.Caption = value;
		});

		ToolTypeDropdown.onValueChanged.AddListener(value =>
		{
			if (IsResetMode) return;

			// Indices other than 0 and 1 leave the holder type unchanged.
			if (value == 0)
			{
				OwnerMechanism.ToolHolderType = HolderConnectorApplicationSet.MillToolConnector;
			}
			else if (value == 1)
			{
				OwnerMechanism.ToolHolderType = HolderConnectorApplicationSet.GripperToolConnector;
			}
		});

		IsUIHandlersInitialized = true;
	}
}
