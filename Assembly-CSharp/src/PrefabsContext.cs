/*
 * Keeps the prefab and material assets assigned in the Inspector and exposes them through a static
 * Instance. Awake registers the first instance only, and Start then logs one info message for each
 * reference left unassigned. A missing asset therefore shows up in the log at startup rather than
 * only when something first instantiates it.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using UnityEngine;

public class PrefabsContext : MonoBehaviour
{
    public Material OSDMaterialPrefab;
	public Material OSDTransparentMaterialPrefab;
	public Material OSDLineMaterialPrefab;
	public OSDObjectPresenter OSDObjectPrefab;
    public ConnectionPlacement ConnectionPlacePrefab;
    public CSAxes RightAxesPrefab;
    public GameObject MillToolPrefab;
	public GameObject CuttingToolPrefab;
	public GameObject SocketPrefab;
	public GameObject Socket2Prefab;
	public GameObject PartPrefab;
	public GameObject ToolTipContentPrefab;
	public Material OutlineMaterialPrefab;

	public static PrefabsContext Instance { get; private set; }

	private void Awake()
	{
		// Only the first awakened instance becomes Instance; later copies keep their fields but
		// are not reachable through the property.
		if (!Instance)
		{
			Instance = this;
		}
	}

	private void Start()
	{
		CheckPrefabs();
	}

	#region Private methods

	/// <summary>
	/// Each check uses Unity's object truthiness, so a reference to a destroyed asset counts as
	/// unset too.
	/// </summary>
	private void CheckPrefabs()
	{
		if (!OSDMaterialPrefab)
		{
			NotLoadedMessage("OSDMaterialPrefab");
		}

		if (!OSDTransparentMaterialPrefab)
		{
			NotLoadedMessage("OSDTransparentMaterialPrefab");
		}

		if (!OSDLineMaterialPrefab)
		{
			NotLoadedMessage("OSDLineMaterialPrefab");
		}

		if (!OSDObjectPrefab)
		{
			NotLoadedMessage("OSDObjectPrefab");
		}

		if (!ConnectionPlacePrefab)
		{
			// The logged name differs from the field name here, so search the log for
			// BaseConnectionPlacePrefab.
			NotLoadedMessage("BaseConnectionPlacePrefab");
		}

		if (!RightAxesPrefab)
		{
			NotLoadedMessage("RightAxes");
		}

		if (!MillToolPrefab)
		{
			NotLoadedMessage("MillToolPrefab");
		}

		if (!CuttingToolPrefab)
		{
			NotLoadedMessage("CuttingToolPrefab");
		}

		if (!SocketPrefab)
		{
			NotLoadedMessage("SocketPrefab");
		}

		if (!Socket2Prefab)
		{
			NotLoadedMessage("Socket2Prefab");
		}

		if (!PartPrefab)
		{
			NotLoadedMessage("PartPrefab");
		}

		if (!ToolTipContentPrefab)
		{
			NotLoadedMessage("ToolTipContentPrefab");
		}

		if (!OutlineMaterialPrefab)
		{
			NotLoadedMessage("OutlineMaterialPrefab");
		}
	}

	private void NotLoadedMessage(string name)
	{
		MLogger.Log("PrefabsContext: " + name + " not setted", LogLevels.Info, true);
	}

	#endregion
}
