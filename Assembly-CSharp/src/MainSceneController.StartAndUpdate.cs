/*
 * Sets up the main scene once and then drives it frame by frame. Start caches the camera, builds
 * the mechanism and end-effector trees, and subscribes handlers to the transform panel, the
 * parameter panels, mechanism load and removal, screen resizing, geometry import and the SSAO
 * setting. It then holds the UI until the license configuration is ready, and only then calls
 * OnStart. Update raises OnScreenSizeChanged when the window size changes and sends per-frame work
 * to a method chosen by MainSceneMode. The handlers share SelectedMechanism, MainSceneMode and
 * AssemblyContext.Assembly, and most of them end by redrawing the floor or notifying the assembly.
 */
using Assets.Scripts.Model.Presenters;
using System;
using UnityEngine;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.Data;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Controller.Common;
using System.Threading.Tasks;
using static Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys;

public partial class MainSceneController : MonoBehaviour
{
	#region Main

	private async void Start()
	{
		MainCamera = Camera.main;
		// CameraOrbit is cached here because the screen-size handler uses it to switch the
		// viewport layout.
		CameraOrbit = MainCamera.GetComponent<CameraOrbit>();

		// Any exception thrown during setup goes to Error, and Start still carries on to the
		// window and license steps below.
		try
		{
			PrepareMechanismsTree();
			PrepareSTMEndEffectorsTree();

			// Clearing assembly data can change whether the Swiss-type end-effector tree should be
			// shown, so its visibility is recomputed.
			AssemblyContext.Assembly.OnAssemblyDataCleared += ChangeSTMEndEffectorsTreeViewVisibility;

			SelectedMechanismPanel.EditTransformPanel.InitUI();
			SelectedMechanismPanel.EditTransformPanel.OnTransformEdited += (target, transformMode) =>
			{
				// The base node matrix is read before and after the presenter transform is pushed
				// into the model. The TCP compensation then receives both the old and the new base
				// location.
				if (SelectedMechanism && SelectedMechanism.Mechanism is EndEffector endEffector)
				{
					var tcpPositionMatrix = endEffector.BaseNode.VisualModel.Location.Matrix;
					SelectedMechanism.Set_BaseTransform_FromPresenterToModel();

					var newTcpPositionMatrix = endEffector.BaseNode.VisualModel.Location.Matrix;
					endEffector.CompensateTCPLocationByNewBaseLocation(tcpPositionMatrix, newTcpPositionMatrix);

					if (endEffector is CompositeEndEffector)
					{
						// Composite end effectors also move their cloned nodes by the same
						// old-to-new base change.
						SelectedMechanism.CompensateClonedNodes(tcpPositionMatrix, newTcpPositionMatrix);
					}

					Helper.CheckMechanismAdditionalConnectorsVisualization(SelectedMechanism, true);
				}
				else if (SelectedMechanism)
				{
					// Moving any other mechanism invalidates the calibration flag on every
					// connection place of every node.
					foreach (var node in SelectedMechanism.Mechanism.Nodes)
					{
						foreach (var connection in node.ConnectionPlaces)
						{
							if (connection.IsCalibrated)
							{
								connection.IsCalibrated = false;
							}
						}
					}

					// Plain Euler editing discards the stored calibration rotation. In a relative
					// mode, the target connection place is marked calibrated instead, because the
					// mechanism was placed against it.
					if (transformMode == EditTransformPanel.TransformPanelRotationMode.DefaultEuler)
					{
						SelectedMechanism.Mechanism.CalibrationData.ClearRotation();
					}
					else if (RelativeTargetConnectionPlace && RelativeTargetConnectionPlace.ConnectionPlace)
					{
						RelativeTargetConnectionPlace.ConnectionPlace.IsCalibrated = true;
					}

					// SelectedMechanism is known to be set in this branch, since the else-if above
					// already tested it.
					SelectedMechanism?.Set_BaseTransform_FromPresenterToModel();

					if (SelectedMechanism.Mechanism is Robot)
					{
						Helper.CheckMechanismAdditionalConnectorsVisualization(SelectedMechanism, true);
					}
				}

				// The floor is redrawn and a data change is announced on both branches, and also
				// when nothing is selected.
				Floor.DrawFloor(AssemblyRootGO);
				AssemblyContext.Assembly?.InvokeDataChanged();
			};
			// The flag is true when the relative base changes and false when the relative target
			// changes.
			SelectedMechanismPanel.EditTransformPanel.OnRelativeBaseChanged += baseTransform => ChangeRotationMode(baseTransform, true);
			SelectedMechanismPanel.EditTransformPanel.OnRelativeTargetChanged += targetTransform => ChangeRotationMode(targetTransform, false);

			SelectedMechanismPanel.EditTransformPanel.OnRotationModeChanged += mode =>
			{
				// if SelectedMainRobot, do NOT changing its base position
				if (SelectedMechanism?.Mechanism == AssemblyContext.Assembly.SelectedMainRobot)
					return;

				// For relative modes, the main robot's base transform is found so it can be chosen
				// as the relative base.
				if (mode != EditTransformPanel.TransformPanelRotationMode.DefaultEuler)
				{
					// we looking to base link to exclude from relative moving (for moved not first robot)
					MechanismPresenter mainRobot = Mechanisms.Find(r => r.Mechanism == AssemblyContext.Assembly.SelectedMainRobot);
					if (!mainRobot)
					{
						MLogger.Log("SelectedMechanismPanel.EditTransformPanel.OnRotationModeChanged: SelectedMainRobot is null", LogLevels.Error);
						SelectedMechanismPanel.EditTransformPanel.ResetObjectRotationAndPosition(false);
						return;
					}

					Transform baseTransformToExclude = null;
					if (mainRobot)
					{
						// Only a Robot6Axes main robot supplies a base. When
						// IsDifferentBaseLocation holds, it is the real base connection's
						// GameObject; otherwise it is the incoming base connection place's
						// VisualObject.
						if (mainRobot.Mechanism is Robot6Axes r6)
						{
							if (r6.IsDifferentBaseLocation())
							{
								ConnectionPlacePresenter realBaseConnection = Helper.GetRobotRealBaseConnectionPlacePresenter(mainRobot);
								if (realBaseConnection && realBaseConnection.GameObject)
								{
									baseTransformToExclude = realBaseConnection.GameObject.transform;
								}
							}
							else
							{
								if (mainRobot.IncomingBaseConnectionPlacePres && mainRobot.IncomingBaseConnectionPlacePres.GameObject)
								{
									baseTransformToExclude = mainRobot.IncomingBaseConnectionPlacePres.VisualObject.transform;
								}
							}

							Helper.UpdateRobotBaseCSVisualization(mainRobot, true);
						}
					}

					if (baseTransformToExclude)
					{
						SelectedMechanismPanel.EditTransformPanel.SelectRelativeBase(baseTransformToExclude);
					}
				}

				// The object's rotation and position are reset on every path that does not return
				// early, DefaultEuler included.
				SelectedMechanismPanel.EditTransformPanel.ResetObjectRotationAndPosition(false);
			};

			// Reports a target as calibrated only when it is the relative target's own GameObject
			// and that connection place is calibrated. The result is false when there is no
			// relative target.
			SelectedMechanismPanel.EditTransformPanel.IsRelativeTargetCalibrated += target => RelativeTargetConnectionPlace ? RelativeTargetConnectionPlace.GameObject == target.gameObject && RelativeTargetConnectionPlace.ConnectionPlace && RelativeTargetConnectionPlace.ConnectionPlace.IsCalibrated : false;

			// The scene mode follows the first component found on the new panel, tested in this
			// order. A panel with none of these components leaves the mode unchanged.
			MechanismParametersPanel.OnPanelChanged += panel =>
			{
				var editor = panel.Panel.GetComponent<EditMechanism3DModelPanel>();
				var editTCPPanel = panel.Panel.GetComponent<EditTCPPanel>();
				var editKinem = panel.Panel.GetComponent<EditMechanismKinematicPanel>();
				var simulation = panel.Panel.GetComponent<SimulationPanel>();
				var style = panel.Panel.GetComponent<EditMechanismStylePanel>();
				var stmEditTCP = panel.Panel.GetComponent<STM_EditTCPPanel>();

				if (editor)
				{
					SwitchSceneMode(SceneMode.Edit3DModel);
				}
				else if (editTCPPanel)
				{
					SwitchSceneMode(SceneMode.EditTCP);
				}
				else if (editKinem)
				{
					SwitchSceneMode(SceneMode.EditKinematic);
				}
				else if (simulation)
				{
					SwitchSceneMode(SceneMode.MechanismSimulation);
				}
				else if (style)
				{
					SwitchSceneMode(SceneMode.EditStyle);
				}
				else if (stmEditTCP)
				{
					SwitchSceneMode(SceneMode.STM_EditTCP);
				}
			};

			MechanismParametersPanel.OnApplyChanges += (targetMech, mode) =>
			{
				SwitchSceneMode(SceneMode.Main);

				// Clearing NeedCalculateInitPosition means the intersection check runs only once
				// per mechanism, and only while AutoAlign is on.
				if (targetMech && targetMech.Mechanism.NeedCalculateInitPosition && SettingsContext.Instance.Settings.AutoAlign)
				{
					CheckIfMechanismIntersectMechanism(targetMech);
					targetMech.Mechanism.NeedCalculateInitPosition = false;
				}
			};

			MechanismParametersPanel.OnCancelChanges += async (targetMech, mode) =>
			{
				// Cancelling in Add mode removes the mechanism that was just added, then refreshes
				// and re-sorts both trees.
				if (mode == MechanismParametersPanel.Mode.Add)
				{
					await RemoveMechanismFromAssembly(targetMech);
					AssemblyContext.Assembly.InvokeDataCleared();

					MechanismsTree.Refresh();
					MechanismsTree.SortDrawersByOriginHierarchy();

					STM_EndEffectorsTreeView.Refresh();
					STM_EndEffectorsTreeView.SortDrawersByOriginHierarchy();
				}

				SwitchSceneMode(SceneMode.Main);
			};

			STM_ParametersPanel.OnPanelChanged += panel =>
			{
				var editor = panel.Panel.GetComponent<EditMechanism3DModelPanel>();
				var editKinem = panel.Panel.GetComponent<STM_EditKinematicPanel>();
				var nodeTools = panel.Panel.GetComponent<STM_EditNodesTools>();
				var simulation = panel.Panel.GetComponent<SimulationPanel>();
				var style = panel.Panel.GetComponent<EditMechanismStylePanel>();

				if (editor)
				{
					SwitchSceneMode(SceneMode.STM_Edit3DModel);
				}
				else if (editKinem)
				{
					SwitchSceneMode(SceneMode.STM_EditKinematic);
				}
				else if (nodeTools)
				{
					SwitchSceneMode(SceneMode.STM_AxesTools);
				}
				else if (simulation)
				{
					SwitchSceneMode(SceneMode.STM_Simulation);
				}
				else if (style)
				{
					SwitchSceneMode(SceneMode.STM_EditStyle);
				}
			};

			STM_ParametersPanel.OnApplyChanges += (targetMech, mode) =>
			{
				SwitchSceneMode(SceneMode.Main);

				if (targetMech && targetMech.Mechanism.NeedCalculateInitPosition && SettingsContext.Instance.Settings.AutoAlign)
				{
					CheckIfMechanismIntersectMechanism(targetMech);
					targetMech.Mechanism.NeedCalculateInitPosition = false;
				}
			};

			// Unlike the mechanism panel, this cancel path does not refresh the trees itself.
			STM_ParametersPanel.OnCancelChanges += async (targetMech, mode) =>
			{
				if (mode == STM_ParametersPanel.Mode.Add)
				{
					await RemoveMechanismFromAssembly(targetMech);
					AssemblyContext.Assembly.InvokeDataCleared();
				}

				SwitchSceneMode(SceneMode.Main);
			};

			// Both apply and cancel on the assembly panel simply return the scene to Main mode.
			UIContext.AssemblyParametersPanel.OnApplyChanges += () =>
			{
				SwitchSceneMode(SceneMode.Main);
			};

			UIContext.AssemblyParametersPanel.OnCancelChanges += () =>
			{
				SwitchSceneMode(SceneMode.Main);
			};

			OnMechanismLoaded += mech =>
			{
				// An end effector in Swiss-type machine building mode goes to the STM end-effector
				// tree; every other case goes to the main mechanisms tree.
				if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding && mech.Mechanism is EndEffector)
				{
					STM_EndEffectorsTreeView.Refresh();
					STM_EndEffectorsTreeView.SortDrawersByOriginHierarchy();
					STM_EndEffectorsTreeView.SetIconToTranform(mech.HierarchyGO.transform, ResourcesLoader.LoadMechanismSprite(mech.Mechanism));

					if (mech.Mechanism is EndEffector endEffector)
					{
						var parent = endEffector.GetParentMechanism();
						if (parent)
						{
							// An attached but inactive effector is hidden. An effector with no
							// parent gets its second option disabled.
							if (!endEffector.IsActiveEffector)
							{
								mech.Hide();
							}
						}
						if (!parent)
						{
							STM_EndEffectorsTreeView.ChangeSecondOptionEnabledParam(mech.HierarchyGO.transform, false);
						}
						// The second option acts as an activation switch. Switching it off is
						// undone by forcing it back on, while switching it on enables this
						// effector, selects its tree item and notifies the assembly.
						STM_EndEffectorsTreeView.SetSecondOptionCallback(mech.HierarchyGO.transform, state =>
							{
								if (!state)
								{
									STM_EndEffectorsTreeView.ChangeSecondOptionState(mech.HierarchyGO.transform, true);
									return;
								}

								Helper.EnableEndEffector(endEffector);
								STM_EndEffectorsTreeView.Select(mech.HierarchyGO.transform);

								Floor.DrawFloor(AssemblyRootGO);
								AssemblyContext.Assembly?.InvokeDataChanged();
							},
							endEffector.IsActiveEffector,
							endEffector.IsActiveEffector && endEffector.GetParentMechanism());

						Helper.AddAditionalTransformToTCP(mech);
						// In the STM branch every end effector is hidden after setup, whether or
						// not it is active.
						mech.Hide();
					}

					// The third option removes the mechanism. The presenter check skips removal if
					// the presenter was destroyed after the callback was set.
					STM_EndEffectorsTreeView.SetThirdOptionCallback(mech.HierarchyGO.transform, async () =>
					{
						if (mech)
						{
							await RemoveMechanismFromAssembly(mech, true);
						}
					});
				}
				else
				{
					MechanismsTree.Refresh();
					MechanismsTree.SortDrawersByOriginHierarchy();
					MechanismsTree.SetIconToTranform(mech.HierarchyGO.transform, ResourcesLoader.LoadMechanismSprite(mech.Mechanism));

					if (mech.Mechanism is EndEffector endEffector)
					{
						var parent = endEffector.GetParentMechanism();
						if (parent)
						{
							if (!endEffector.IsActiveEffector)
							{
								mech.Hide();
							}
						}
						if (!parent)
						{
							MechanismsTree.ChangeSecondOptionEnabledParam(mech.HierarchyGO.transform, false);
						}
						MechanismsTree.SetSecondOptionCallback(mech.HierarchyGO.transform, state =>
						{
							if (!state)
							{
								MechanismsTree.ChangeSecondOptionState(mech.HierarchyGO.transform, true);
								return;
							}

							Helper.EnableEndEffector(endEffector);
							MechanismsTree.Select(mech.HierarchyGO.transform);

							Floor.DrawFloor(AssemblyRootGO);
							AssemblyContext.Assembly?.InvokeDataChanged();
						},
						endEffector.IsActiveEffector,
						endEffector.IsActiveEffector && endEffector.GetParentMechanism());

						Helper.AddAditionalTransformToTCP(mech);
					}
					else
					{
						// For a mechanism that is not an end effector, the first option toggles
						// its visibility recursively. Its initial state is taken from
						// mech.IsVisible().
						MechanismsTree.SetFirstOptionCallback(mech.HierarchyGO.transform, state =>
							{
								ChangeMechanismVisibilityRecursive(mech, state);
								Floor.DrawFloor(AssemblyRootGO);

								AssemblyContext.Assembly?.InvokeDataChanged();
							},
							mech.IsVisible(),
							!mech.IsVisible());
					}

					// Cloned node presenters are removed and then initialized again, so they are
					// rebuilt from scratch on each load.
					mech.RemoveClonedNodesPresenters();
					mech.InitClonedNodesPresenters();

					MechanismsTree.SetThirdOptionCallback(mech.HierarchyGO.transform, async () =>
					{
						if (mech)
						{
							await RemoveMechanismFromAssembly(mech, true);
						}
					});
				}

				// Both branches end by redrawing the floor and re-evaluating whether the STM tree
				// is shown.
				Floor.DrawFloor(AssemblyRootGO);

				ChangeSTMEndEffectorsTreeViewVisibility();
			};

			// After a removal, both trees are re-sorted and the STM tree visibility is recomputed.
			OnMechanismRemoved += () =>
			{
				MechanismsTree.SortDrawersByOriginHierarchy();
				STM_EndEffectorsTreeView.SortDrawersByOriginHierarchy();
				ChangeSTMEndEffectorsTreeViewVisibility();
			};

			OnScreenSizeChanged += size =>
			{
				// Main mode uses the main viewport rect. Other modes switch to the edit rect only
				// outside Swiss-type machine building, and the view-mode panel is repositioned in
				// every case.
				if (MainSceneMode == SceneMode.Main)
				{
					CameraOrbit.SwitchViewportRectToMainMode();
				}
				else if (AssemblyContext.Assembly.Mode != Assembly.AssemblyMode.SwissTypeMachineBuilding)
				{
					CameraOrbit.SwitchViewportRectToEditMode();
				}

				AdjustViewModePanelPosition();
			};

			Floor.DrawFloor(AssemblyRootGO);

			ApplicationContext.OnImportGeometries += importCommandFn =>
			{
				// Imports are ignored while the license is inactive or the configuration is
				// invalid.
				if (ApplicationContext.InactiveLicenseOrInvalidConfiguration)
				{
					return;
				}

				// The type picker and the add run on the main thread. When no type is chosen,
				// nothing else happens.
				ThreadDispatcher.Instance.InvokeInMainThread(async () =>
				{
					var type = await UIContext.ImportGeometryPanel.SelectImportMechanismType();
					if (type != null)
					{
						// Before the new mechanism is added, any open editing session is cancelled
						// through the panel that owns the current mode, and the current selection
						// is cleared.
						if (MainSceneMode != SceneMode.Main)
						{
							if (MainSceneMode == SceneMode.AssemblySimulation
								|| MainSceneMode == SceneMode.AssemblySettings)
							{
								UIContext.AssemblyParametersPanel.BtnCancelClick();
							}
							else if (MainSceneMode == SceneMode.Edit3DModel
								|| MainSceneMode == SceneMode.EditTCP
								|| MainSceneMode == SceneMode.EditKinematic
								|| MainSceneMode == SceneMode.MechanismSimulation
								|| MainSceneMode == SceneMode.EditStyle
								|| MainSceneMode == SceneMode.STM_EditTCP)
							{
								MechanismParametersPanel.CancelEditMechanismChanged();
							}
							else if (MainSceneMode == SceneMode.STM_Edit3DModel
								|| MainSceneMode == SceneMode.STM_EditKinematic
								|| MainSceneMode == SceneMode.STM_AxesTools
								|| MainSceneMode == SceneMode.STM_EditStyle
								|| MainSceneMode == SceneMode.STM_Simulation)
							{
								STM_ParametersPanel.CancelEditMechanismChanged();
							}
						}
						UnSelectMechanism();
						await AddMechanism(type, importCommandFn);
					}
				});
			};

			SettingsPanel.OnSSAOChanged += value =>
			{
				// The SSAO component is looked up on each change and is skipped when there is no
				// main camera.
				if (MainCamera)
				{
					MainCamera.GetComponent<SSSAO.SimpleScreenSpaceAmbientOcclusion>().enabled = value;
				}
			};
		}
		catch (Exception ex)
		{
			Error(ex);
		}

		FullScreenForce.MaximizeAppWindow();
		if (ApplicationContext.LicenseConfiguration == false)
		{
			// While LicenseConfiguration is false the UI stays blocked. It first waits, yielding
			// once per loop, for localization so the checking message can be localized, then polls
			// the license roughly every 100 ms.
			BlockUI("Loading...");
			while (Localization.IsInitialized != true)
			{
				await Task.Yield();
			}
			BlockUI(await Localization.GetLocalizedString(Message.MBLicenseChecking));
			while (ApplicationContext.LicenseConfiguration == false)
			{
				await Task.Yield();
				await Task.Delay(100);
			}
			UnBlockUI();
		}
		// OnStart runs only after the license wait ends, or straight away when no wait was needed.
		OnStart();
	}

	private async void Update()
	{
		// The cached size is compared with the screen every frame, so any change fires
		// OnScreenSizeChanged once with the new size.
		if (LastScreenSize.x != Screen.width || LastScreenSize.y != Screen.height)
		{
			LastScreenSize.x = Screen.width;
			LastScreenSize.y = Screen.height;
			OnScreenSizeChanged?.Invoke(LastScreenSize);
		}

		// Only Main, Edit3DModel and EditKinematic have per-frame work. Update is async void, so
		// Unity does not wait for UpdateInMainMode; the next frame's Update can begin before the
		// awaited call has finished.
		switch (MainSceneMode)
		{
			case SceneMode.Main:
				await UpdateInMainMode();
				break;
			case SceneMode.Edit3DModel:
				UpdateInEdit3DModelMode();
				break;
			case SceneMode.EditKinematic:
				UpdateInEditKinematicMode();
				break;
		}
	}

	#endregion
}
