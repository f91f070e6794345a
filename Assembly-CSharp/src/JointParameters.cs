/*
 * Shows and edits the type of a node's incoming connection (linear or rotary) and a multiply count
 * kept between 1 and 10. Start registers the listeners on the dropdown and the input field. Init
 * fills the dropdown with localized labels and then loads the current values. IsResetMode starts
 * true and is set again around every programmatic change, so the listeners ignore those changes. A
 * user change of type rebuilds the connection through the NodeType setter and raises
 * OnConnectionTypeChanged. A valid count raises OnMultiplyCountChanged.
 */
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using static Assets.Scripts.Model.Node;
using Assets.Scripts.Model.Presenters;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class JointParameters : MonoBehaviour
{
	
	#region External properties

	public TMP_Dropdown CBType;
	public TMP_InputField MultiplyCountField;

	public UnityAction<ConnectionType> OnConnectionTypeChanged;
	public UnityAction<int> OnMultiplyCountChanged;

	#endregion


	#region Internal properties
	
	private NodePresenter NodePresenter;
	private bool IsResetMode = true;
	
	#endregion


	#region Internal properties
	
	/// <summary>
	/// Returns the node's incoming connection only when it is movable. Yields null when there is no
	/// presenter, no incoming place or connection, or a connection that is not movable.
	/// </summary>
	private MovableConnection IncomingNodeMovableConnection
	{
		get
		{
			if (NodePresenter)
			{
				var conn = NodePresenter.Node.GetIncomingConnectionPlace();
				if (conn && conn.Connection && conn.Connection is MovableConnection lConn)
				{
					return lConn;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// The getter maps a movable incoming connection to Linear or Rotary, and anything else to
	/// Unset. The setter reconnects the child's owner to the parent's owner with the chosen type.
	/// </summary>
	private ConnectionType NodeType
	{
		get => IncomingNodeMovableConnection is Connection connection
			? connection is LinearConnection
				? ConnectionType.Linear
				: connection is RotaryConnection
					? ConnectionType.Rotary
					: ConnectionType.Unset
			: ConnectionType.Unset;
		set
		{
			var place = NodePresenter.Node.GetIncomingConnectionPlace();
			if (place && place.Connection)
			{
				// Kept so that, when both the old and the new connection are movable, the new one
				// can copy its settings from the old one.
				var oldConn = place.Connection;
				var newConn = place.Connection.Child.Owner.ConnectToNode(place.Connection.Parent.Owner, value);
				if (oldConn is MovableConnection mOldConn &&
				    newConn is MovableConnection mNewConn)
				{
					mNewConn.InitFromDonor(mOldConn);
				}
			}
		}
	}
	
	#endregion

	#region Publick methods

	public async void Init(NodePresenter nodePresenter, int multiplyCount, bool isMultiplyCountChangingEnabled = true)
	{
		NodePresenter = nodePresenter;
		
		CBType.ClearOptions();
		CBType.AddOptions(new System.Collections.Generic.List<TMP_Dropdown.OptionData>()
		{
			new TMP_Dropdown.OptionData
			{
				text = await
					Localization.GetLocalizedString(
						Localization.StringsKeys.Text.TextLinear)
			},
			new TMP_Dropdown.OptionData
			{
				text = await
					Localization.GetLocalizedString(
						Localization.StringsKeys.Text.TextRotary)
			}
		});
		
		IsResetMode = true;
		// Index 0 is Linear and index 1 is Rotary, matching the order the options were added in;
		// Unset also selects index 1.
		CBType.value = NodeType == ConnectionType.Linear ? 0 : 1;
		MultiplyCountField.text = multiplyCount.ToString();
		MultiplyCountField.interactable = isMultiplyCountChangingEnabled;
		IsResetMode = false;
	}

	#endregion

	#region Init functions

	private void Start()
	{
		CBType.onValueChanged.AddListener(value =>
		{
			if (IsResetMode) return;

			ConnectionType ct = ConnectionType.Unset;
			// Indices other than 0 and 1 leave Unset, which is still applied to the node and
			// reported.
			if (value == 0)
			{
				ct = ConnectionType.Linear;
			}
			else if (value == 1)
			{
				ct = ConnectionType.Rotary;
			}
			NodeType = ct;
			OnConnectionTypeChanged?.Invoke(ct);
		});
		
		MultiplyCountField.onValueChanged.AddListener(value => {
			if (IsResetMode) return;

			// The text is parsed as a float and truncated by the cast: "2.7" reports 2, "0" is
			// rewritten to "1" and reports 1, and "15" becomes "10". Text that cannot be parsed
			// reports nothing.
			if (value != null && MathUtils.ParseStrToFloat(value, out var tmpCount))
			{
				if (tmpCount < 1)
				{
					// Reset mode makes this listener ignore the change event raised by rewriting
					// the text.
					IsResetMode = true;
					tmpCount = 1;
					MultiplyCountField.text = "1";
					IsResetMode = false;
				}
				else if (tmpCount > 10)
				{
					IsResetMode = true;
					tmpCount = 10;
					MultiplyCountField.text = "10";
					IsResetMode = false;
				}

				OnMultiplyCountChanged?.Invoke((int) tmpCount);
			}
		});
	}

	#endregion
}
