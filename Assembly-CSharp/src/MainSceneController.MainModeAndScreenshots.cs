/*
 * Handles per-frame input in the main assembly mode and takes screenshots and preview images of
 * the scheme. UpdateInMainMode reads Delete, Ctrl, Alt and the left mouse button. With Ctrl or Alt
 * held it picks connection places or images, drags the selected object across a floor plane, and
 * on release with Ctrl joins the selected mechanism to the nearest suitable connection place.
 * Without them it handles plain selection by clicking. ChangeRotationMode chooses the rotation
 * format of the transform panel from the chosen base and target places. MakeScreenShoot switches
 * to a separate camera, renders to a PNG file, and then restores the cameras, floor, axes and
 * selection.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper.Scene;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using Assets.Scripts.Serialization.MachineScheme;
using Newtonsoft.Json;
using SFB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class MainSceneController : MonoBehaviour {

	/// <summary>
	/// Scene mechanisms that MakeScreenShoot walks through to hide every mechanism except the
	/// target and to show them again afterwards.
	/// </summary>
	public List<MechanismPresenter> Mechanisms = new List<MechanismPresenter>();

	private readonly float DoubleClickInterval = 0.5f;

	/// <summary>
	/// Runs once per frame in main mode. Ctrl enters connection mode and Alt enters move mode,
	/// while mouse down, mouse up and the held-button drag are each handled in the same frame.
	/// </summary>
	private async Task UpdateInMainMode() {
		// Delete only removes the mechanism when the settings menu is closed and no field of the
		// selected-mechanism panel has focus. This keeps a Delete typed into a text field from
		// removing the mechanism.
		if (!UIContext.ToolBarPanel.IsSettingsMenuOpened && !SelectedMechanismPanel.IsFieldsFocused && SelectedMechanism) {
			if (Input.GetKeyDown(KeyCode.Delete)) {
				await RemoveSelectedMechanism();
				return;
			}
		}

		bool isLeftCtrlHolded = Input.GetKey(KeyCode.LeftControl);
		bool isLeftAltHolded = Input.GetKey(KeyCode.LeftAlt);

		// The IsDragAndDropModeEnabled guard makes the visibility switch run once, when the key is
		// first held, and not on every frame. If Ctrl and Alt are both held, Ctrl wins because it
		// is tested first.
		if (!IsDragAndDropModeEnabled && isLeftCtrlHolded) {                                                            // Ctrl - connection mode
			IsDragAndDropModeEnabled = true;
			ChangeVisibilityConnectionPlacesOrWorldAxes(true);
		} else if (!IsDragAndDropModeEnabled && isLeftAltHolded) {                                                      // Alt - mechanism moving mode
			IsDragAndDropModeEnabled = true;
			ChangeVisibilityConnectionPlacesOrWorldAxes(false);
		}

		if (isLeftCtrlHolded || isLeftAltHolded) {
			if (Input.GetMouseButtonDown(0)) {                                                                         
				UIContext.ContextMenu.Hide();
				Ray ray = MainCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit[] hits = Physics.RaycastAll(ray);
				if (hits.Length > 0) {
					// RaycastAll returns every collider along the ray, so a connection place
					// behind an image is still found. Connection places take priority over images.
					if (hits.ContainsTag(PublicConstants.kinematicJointTag, out _) || 
							hits.ContainsTag(PublicConstants.kinematicJointImageTag, out _)) {                          // Click on connection places (bases and tcp)
						await CheckForBusyConnectionPlaces(hits);
					} else if (!EventSystem.current.IsPointerOverGameObject() && hits.ContainsTag(PublicConstants.imageTag, out _)) {
						CheckIfMaySelectImage(hits, isLeftCtrlHolded);
					}
				}
			}

			if (Input.GetMouseButtonUp(0)) {                                                                             // Selected mechanism unholding
				// On release after a Ctrl drag, the connection places are shown again with the
				// held flag now false, which returns their display to the non-dragging state.
				if (isLeftCtrlHolded && IsSelectedMechanismMouseLeftHolded) {
					IsSelectedMechanismMouseLeftHolded = false;
					Helper.ChangeConnectionPlacesVisibility(true,
						SelectedMechanism, IsSelectedMechanismMouseLeftHolded, GetRelativeGameObjects());             // Switch to Holding
				}

				IsSelectedMechanismMouseLeftHolded = false;
				SelectedGameObject = null;

				if (isLeftCtrlHolded && SelectedMechanism) {

					// The selected mechanism's own hovered place and the nearest target place on
					// another mechanism must both be found, and the pointer must not be over UI,
					// before the two mechanisms are joined.
					ConnectionPlacePresenter targetConnPlace = Helper.FindSuitableConnectionToOtherMechanism(SelectedMechanism, out ConnectionPlacePresenter hoveredConnPlace); // ctrl - nearest target connection place
					if (!EventSystem.current.IsPointerOverGameObject() && targetConnPlace && hoveredConnPlace) {
						MechanismPresenter preferedParent = SelectedMechanism;
						MechanismPresenter preferedChild = targetConnPlace.Owner.Owner;
						if (preferedParent.HierarchyGO && preferedChild.HierarchyGO) {
							// The selected mechanism's hierarchy node is moved under the target
							// mechanism's node, so the tree matches the new connection.
							preferedParent.HierarchyGO.transform.parent = preferedChild.HierarchyGO.transform;
						}
						// When an end effector lands on a robot, its axes are shown again. They
						// were hidden while dragging it near the robot.
						if (hoveredConnPlace.Owner.Owner.Mechanism is EndEffector && targetConnPlace.Owner.Owner.Mechanism is Robot) {
							hoveredConnPlace?.VisualObject?.ShowAxes();
						}
						ConnectMechanismToParent(preferedParent, preferedChild, targetConnPlace);
						NearestConnectionPlace.Clear();
					}
				}
			}

			if (IsSelectedMechanismMouseLeftHolded && SelectedGameObject) {

				Ray ray = MainCamera.ScreenPointToRay(Input.mousePosition);
				Vector3 floorPlaneNormal = Floor.transform.up;
				// The int cast truncates, so a value of 0.999 becomes 0. This branch is taken only
				// when the camera looks exactly along the floor's forward axis, and then the drag
				// plane turns to face the camera.
				if ((int)Mathf.Abs(Vector3.Dot(Floor.transform.forward, MainCamera.transform.forward)) == 1) {
					floorPlaneNormal = Floor.transform.forward;
				} else if ((int)Mathf.Abs(Vector3.Dot(Floor.transform.right, MainCamera.transform.forward)) == 1) {
					floorPlaneNormal = Floor.transform.right;
				}

				// The plane passes through the world origin and not through the object, so the
				// cursor is projected onto that plane.
				Plane plane = new Plane(floorPlaneNormal, Vector3.zero);  // floor
				if (plane.Raycast(ray, out float insideDistance)) {                  // calcucation of position of point on floor using ray
					Vector3 newIntersect = ray.GetPoint(insideDistance);
					// Only the x and z parts of the cursor's movement are applied. startIntersect
					// is moved to the new point, so each frame adds only the movement since the
					// last frame. For example, moving from (1,0,2) to (1.5,0,2) adds 0.5 on x.
					Vector3 delta = new Vector3((newIntersect - startIntersect).x, 0, (newIntersect - startIntersect).z);
					startIntersect = newIntersect;
					SelectedGameObject.transform.Translate(MathUtils.GetRoundedVector3(delta), Space.World);            // set new position of object

					// Any subscriber to data changes is notified on each frame the object moves.
					AssemblyContext.Assembly?.InvokeDataChanged();
				}

				if (SelectedMechanismPanel.EditTransformPanel.SelectedTarget) {
					// When a target is shown in the transform panel, its displayed position and
					// rotation are refreshed to follow the drag.
					SelectedMechanismPanel.EditTransformPanel.ResetObjectRotationAndPosition(true);
				}

				if ((isLeftCtrlHolded || isLeftAltHolded) && SelectedMechanism) {
					// Copies the dragged transform into the model before searching for
					// connections, so the search uses the current position.
					SelectedMechanism.Set_BaseTransform_FromPresenterToModel();
					if (isLeftCtrlHolded) {
						ConnectionPlacePresenter nearestTarget = Helper.FindSuitableConnectionToOtherMechanism(SelectedMechanism, out ConnectionPlacePresenter hoveredConnPlace); 
						if (nearestTarget && hoveredConnPlace) {
							if (hoveredConnPlace.Owner.Owner.Mechanism is EndEffector && nearestTarget.Owner.Owner.Mechanism is Robot) {
								hoveredConnPlace.VisualObject.HideAxes();
							}
							// Draws the indicator line from the hovered place to the candidate
							// target. When there is no candidate, the line is cleared and axes
							// hidden for the robot case are shown again.
							NearestConnectionPlace.ChangeConnections(hoveredConnPlace.GameObject.transform, nearestTarget.GameObject.transform);
						} else {
							hoveredConnPlace?.VisualObject?.ShowAxes();
							NearestConnectionPlace.Clear();
						}
					}
				}

				// The floor is redrawn around the assembly root after each drag frame, so it
				// follows the moved objects.
				Floor.DrawFloor(AssemblyRootGO);
			}
		} else {
			// With neither key held, the connection indicator is always cleared. Leaving drag mode
			// also hides the context menu and the connection places.
			NearestConnectionPlace.Clear();
			if (IsDragAndDropModeEnabled) {
				UIContext.ContextMenu.Hide();
				IsDragAndDropModeEnabled = false;
				ChangeVisibilityConnectionPlacesOrWorldAxes(false);
			}
			if (!EventSystem.current.IsPointerOverGameObject() && Input.GetMouseButtonDown(0)) {
				if (PublicConstants.IsTestingMode) {
					ContextMenu.ShowTestMenu();
				}
				Ray ray = MainCamera.ScreenPointToRay(Input.mousePosition);
				// Unlike the Ctrl/Alt path, only the first hit counts here. A hit that is not
				// linked to a mechanism image keeps the current selection, and clicking empty
				// space clears it.
				if (Physics.Raycast(ray, out RaycastHit hit)) {
					GameObject g = hit.collider.gameObject;
					MechanismPresenter mp = Helper.FindMechanismByAttachedImage(g);
					if (mp) {
						MechanismsTree.Select(mp.HierarchyGO.transform);
					}
				} else {
					UnSelectMechanism();
				}
			}

			if (Input.GetMouseButtonUp(0)) {                                                                             
				IsSelectedMechanismMouseLeftHolded = false;
			}
		}
	}

	private void UpdateInEdit3DModelMode() {
	}

	private void UpdateInEditKinematicMode() {
	}

	private void ChangeVisibilityConnectionPlacesOrWorldAxes(bool flag) {
		// true shows the connection places for connecting. false hides them and refreshes the
		// display of the selected mechanism's extra connectors.
		Helper.ChangeConnectionPlacesVisibility(flag, SelectedMechanism, IsSelectedMechanismMouseLeftHolded, GetRelativeGameObjects());
		if (!flag && SelectedMechanism) {
			Helper.CheckMechanismAdditionalConnectorsVisualization(SelectedMechanism, true);
		}
	}

	private void CenterCameraOnMechanism(bool checkCondition) {
		// When checkCondition is set, the camera does not move while an end effector is selected.
		// In every other case it zooms to fit with a factor of 1.5.
		if (checkCondition && SelectedMechanism && SelectedMechanism.Mechanism is EndEffector) {
			return;
		}
		CameraOrbit.ZoomExtents(false, true, 1.5f);
	}

	// changes the title of the assembly to the title of the mechanism if the title was default
	internal static void UpdateDefaultSchemeName(Mechanism mechanism) {
		if (AssemblyContext.Assembly.IsDefaultName && mechanism.Caption != null && mechanism.Caption.Length > 0) {
			// Spaces become underscores before illegal file-name characters are stripped, so a
			// caption of "Arm 1" gives the name "Arm_1". An empty or null caption leaves the name
			// unchanged.
			string newSchemeName = FileUtils.GetStringWithoutIllegalChars(mechanism.Caption.Replace(" ", "_"));
			MLogger.Log("Changed name from " + AssemblyContext.Assembly.Name + " to " + newSchemeName, LogLevels.Info, true);
			AssemblyContext.Assembly.Name = newSchemeName;
		}
	}

	// checks if the class contains Abstract Mechanism in its parents
	internal static bool IsAbstractMechanismGeneric(Type type) {
		if (type == null) {
			return false;
		}
		// Walks up the base types one step per call and is true only on reaching Mechanism itself,
		// which must derive straight from object. A type outside that chain runs out at object,
		// whose BaseType is null, and returns false.
		if (type.BaseType == typeof(object) && type == typeof(Mechanism)) {    // reached the end of the parent hierarchy
			return true;
		}
		return IsAbstractMechanismGeneric(type.BaseType);
	}

	// set the panel position for the additional calibration model in clutched calibration mode
	private void ChangeRotationMode(Transform connPlaceTransform, bool isBase) {
		// When a target place is chosen and a robot is selected, the robot's TCP object stays
		// active only if it is the chosen place itself.
		if (!isBase) {                                                 // show TCP of robot if robot selected for target 
			if (SelectedMechanism) {
				if (SelectedMechanism.Mechanism is Robot robot) {
					MechanismPresenter robotPresenter = Helper.FindMechanismPresenterByMechanism(robot);
					if (robotPresenter) {
						GameObject tcpGO = Helper.FindRobotTCP_GameObject(robotPresenter);
						if (tcpGO) {
							tcpGO.SetActive(tcpGO == connPlaceTransform.gameObject);
						}
					}
				}
			}
		}

		// Choosing the world axes as the base drops any relative base place. Choosing any other
		// base hides the world axes.
		if (connPlaceTransform == WorldAxes.transform) {
			RelativeBaseConnectionPlace?.VisualObject?.Hide();
			RelativeBaseConnectionPlace = null;
			WorldAxes.Show();
		} else if (isBase) {
			WorldAxes.Hide();
		}

		// The previously chosen place of the same kind is hidden before the new one is stored.
		// This leaves at most one visible base place and one visible target place.
		if (isBase) {
			RelativeBaseConnectionPlace?.VisualObject?.Hide();
		} else {
			RelativeTargetConnectionPlace?.VisualObject?.Hide();
		}

		ConnectionPlacePresenter connectionPlacePresenter = Helper.FindConnectionPlacePresenterByConnPlaceGameObject(connPlaceTransform.gameObject);
		if (connectionPlacePresenter) {
			if (!connectionPlacePresenter.VisualObject) {
				// The visual object is created lazily on first use. Whether the place is an
				// incoming base place is passed in when it is created.
				connectionPlacePresenter.InitVisualObject(connectionPlacePresenter.GameObject.transform, connectionPlacePresenter.Owner.Node.Owner.IsIncomingBaseConnectionPlace(connectionPlacePresenter.ConnectionPlace));
			}

			Mechanism parentMechanism = SelectedMechanism.Mechanism.GetParentMechanism();
			// The visual is shown in every case except an end effector whose parent is a robot.
			if (!(SelectedMechanism.Mechanism is EndEffector) ||
					(SelectedMechanism.Mechanism is EndEffector && !parentMechanism) ||
						(SelectedMechanism.Mechanism is EndEffector && !(parentMechanism is Robot))) {
				connectionPlacePresenter.VisualObject.Show();
			}

			if (isBase) {
				RelativeBaseConnectionPlace = connectionPlacePresenter;
			} else {
				RelativeTargetConnectionPlace = connectionPlacePresenter;
			}
		}
		
		// pos calib
		// если это робот, работа с реальной базой, и это не то расположение, которое считалось неправильным
		if (!SelectedMechanism || !(SelectedMechanism.Mechanism is Robot)) {
			if (RelativeBaseConnectionPlace) {
				if (RelativeBaseConnectionPlace.Owner.Owner.Mechanism is Robot6Axes robot6Axes) {
					if (robot6Axes.IsDifferentBaseLocation()) {
						ConnectionPlacePresenter realBaseConnectionPlacePresenter = Helper.GetRobotRealBaseConnectionPlacePresenter(RelativeBaseConnectionPlace.Owner.Owner);
						// With a differing base location, the quaternion calibration format is
						// used only when the chosen base is the robot's real base. Any other base
						// place gets DefaultEuler.
						SelectedMechanismPanel.EditTransformPanel.ChangeRotationMode(realBaseConnectionPlacePresenter == RelativeBaseConnectionPlace ? EditTransformPanel.TransformPanelRotationMode.CalibrationQuaternion : EditTransformPanel.TransformPanelRotationMode.DefaultEuler);
						return;
					} else {
						if (RelativeBaseConnectionPlace.ConnectionPlace && !robot6Axes.IsDifferentBaseLocation() && RelativeBaseConnectionPlace.ConnectionPlace.Owner.Owner.IsIncomingBaseConnectionPlace(RelativeBaseConnectionPlace.ConnectionPlace)) {
							EditTransformPanel.TransformPanelRotationMode mode = EditTransformPanel.TransformPanelRotationMode.CalibrationEuler;
							// The incoming base of a robot uses calibration Euler by default,
							// quaternions for Abb and radians for Universal.
							switch (robot6Axes.RobotType) {
								case RobotType.Abb:
									mode = EditTransformPanel.TransformPanelRotationMode.CalibrationQuaternion;
									break;
								case RobotType.Universal: 
									mode = EditTransformPanel.TransformPanelRotationMode.CalibrationRads;
									break;
							}
							SelectedMechanismPanel.EditTransformPanel.ChangeRotationMode(mode);
							return;
						}
					}
				}
			}
		}

		SelectedMechanismPanel.EditTransformPanel.ChangeRotationMode(EditTransformPanel.TransformPanelRotationMode.DefaultEuler);
	}

	private async void OnStart() {
        // Nothing runs when this flag is set: no mode restore, no tutorial, no schema import and
        // no pipe server.
        if (ApplicationContext.InactiveLicenseOrInvalidConfiguration) {
			return;
		}
		UIContext.ToolBarPanel.AssemblyModeController.ChangeAssemblyMode((Assembly.AssemblyMode)SettingsContext.Instance.Settings.AssemblyMode, false);

		if (SettingsContext.Instance.Settings.PromptTutorial) {
			await PromtTutorial();
		}

		if (AssemblyContext.Assembly.XMLFileName == null ||
				AssemblyContext.Assembly.XMLFileName.Length == 0) {
			// The preferred schema is imported only into a fresh, unsaved and empty assembly. It
			// is cleared before the import, so it is used at most once even if the file is
			// missing.
			if (AssemblyContext.Assembly.Mechanisms.Count == 0) {
				string schemaFN = ApplicationContext.PrefferedSchema;
				ApplicationContext.PrefferedSchema = null;
				if (File.Exists(schemaFN)) {
					await ImportFromXML(schemaFN, true);
				}
			}
		}
		// The pipe API server is opened whether or not a schema was imported.
		ApplicationContext.OpenPipeAPIServerStream();
	}

	/// <summary>
	/// Renders a square image of resolution by resolution pixels, for example 256 by 256 by
	/// default. Returns false after reporting the exception, and true once the PNG is written.
	/// </summary>
	public bool MakeScreenShoot(string pathToFile, MechanismPresenter target = null, int resolution = 256) {
		try {
			MechanismPresenter selectedOnScene = null;
			// The selection is cleared for the shot and the same mechanism is selected again after
			// the file is saved.
			if (SelectedMechanism) {
				selectedOnScene = SelectedMechanism;
				UnSelectMechanism();
			}

			MainCamera.gameObject.SetActive(false);
			UIContext.ScreenShotCamera.gameObject.SetActive(true);
			CameraOrbit cameraOrbit = UIContext.ScreenShotCamera.GetComponent<CameraOrbit>();
			cameraOrbit.ResetToDefaultState();
			// The orbit parent and camera transforms are saved here and written back after the
			// file is saved. If an exception is thrown before that point, the catch block does not
			// restore them, but it does restore the cameras, floor and hidden mechanisms.
			Transform cameraOrbitParentTransform = cameraOrbit.gameObject.transform.parent;
			Vector3 cameraOrbitParentPosition = cameraOrbitParentTransform.transform.position;
			Quaternion cameraOrbitParentRotation = cameraOrbitParentTransform.transform.rotation;
			Vector3 cameraOrbitPosition = cameraOrbit.transform.position;
			Quaternion cameraOrbitRotation = cameraOrbit.transform.rotation;
			WorldAxes.gameObject.SetActive(false);
			Floor.Hide();
			if (target) {
				foreach (MechanismPresenter item in Mechanisms) {
					if (item != target && item.IsVisible()) {
						item.HideVisual();
					}
				}
				target.ShowVisual();
				// The camera orbit is aligned to the target's first base connection place and then
				// turned 30 and -45 degrees for an angled view. End effectors are also turned 180
				// degrees about two axes.
				Transform basePlaceTransform = target.Base.ConnectionPlacePresenters[0].GameObject.transform;
				cameraOrbitParentTransform.transform.SetPositionAndRotation(basePlaceTransform.position, basePlaceTransform.rotation);
				cameraOrbit.transform.position = basePlaceTransform.position;
				cameraOrbit.transform.rotation = basePlaceTransform.rotation;

				cameraOrbit.transform.Rotate(30, -45, 0);

				if (target.Mechanism is EndEffector) {
					cameraOrbit.transform.Rotate(0, 180, 180);
				}

				// A single target gets a zoom factor of 1.1, while the whole scene without a
				// target uses 0.9.
				cameraOrbit.ZoomExtents(true, false, 1.1f);
			} else {
				cameraOrbit.ZoomExtents(true, false, 0.9f);
			}
			int width = resolution;
			int height = resolution;
			// The 24 is the depth buffer bit count. ReadPixels copies from RenderTexture.active,
			// so the texture must be made active after Render and before the read.
			RenderTexture renderTexture = new RenderTexture(width, height, 24);
			UIContext.ScreenShotCamera.targetTexture = renderTexture;
			Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
			UIContext.ScreenShotCamera.Render();
			RenderTexture.active = renderTexture;
			screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			UIContext.ScreenShotCamera.targetTexture = null;
			RenderTexture.active = null;
			Destroy(renderTexture);

			string directory = Path.GetDirectoryName(pathToFile);
			// Creates any missing folders in the path, so writing to a new folder does not fail.
			if (!Directory.Exists(directory)) {
				Directory.CreateDirectory(directory);
			}
			File.WriteAllBytes(pathToFile, screenShot.EncodeToPNG());
			cameraOrbitParentTransform.transform.position = cameraOrbitParentPosition;
			cameraOrbitParentTransform.transform.rotation = cameraOrbitParentRotation;
			cameraOrbit.transform.position = cameraOrbitPosition;
			cameraOrbit.transform.rotation = cameraOrbitRotation;
			WorldAxes.gameObject.SetActive(true);
			Floor.Show();
			UIContext.ScreenShotCamera.gameObject.SetActive(false);
			MainCamera.gameObject.SetActive(true);
			if (target) {
				foreach (MechanismPresenter item in Mechanisms) {
					if (item != target && item.IsVisible()) {
						item.ShowVisual();
					}
				}
				if (!target.IsVisible()) {
					target.HideVisual();
				}
			}
			if (selectedOnScene) {
				SelectMechanism(selectedOnScene.Mechanism);
			}
		} catch (Exception e) {
			UIContext.ScreenShotCamera.targetTexture = null;
			RenderTexture.active = null;
			WorldAxes.gameObject.SetActive(true);
			Floor.Show();
			UIContext.ScreenShotCamera.gameObject.SetActive(false);
			MainCamera.gameObject.SetActive(true);
			if (target) {
				foreach (MechanismPresenter item in Mechanisms) {
					if (item != target && item.IsVisible()) {
						item.ShowVisual();
					}
				}
				if (!target.IsVisible()) {
					target.HideVisual();
				}
			}
			Error(e);
			return false;
		}
		return true;
	}

	public bool MakeMechanismScreenShoot(MechanismPresenter mechanismPres, string pathToFile, Action finishCallback = null) {
		bool res = false;
		try {
			// Mechanism previews are rendered at 512 pixels. The callback runs even when the
			// screenshot returns false, and an exception thrown by the callback is reported
			// without changing the returned result.
			res = MakeScreenShoot(pathToFile, mechanismPres, 512);
			if (finishCallback != null) {
				finishCallback();
			}
		} catch (Exception e) {
			Error(e);
		}
		return res;
	}

	public async void SelectCustomPreview() {
		try {
			string title = await Localization.GetLocalizedString(Localization.StringsKeys.OpenFileDialog.OFDTextSelectPreview);
			string[] paths = StandaloneFileBrowser.OpenFilePanel(title, "", await PublicConstants.GetImageSupportedExt(), false);

			// Cancelling the dialog returns no paths and leaves the current preview unchanged.
			if (paths.Length > 0) {
				AssemblyContext.Assembly.PreviewPictureFileName = paths[0];
			}

			// The preview is moved next to the scheme only when the scheme already exists on disk.
			if (AssemblyContext.Assembly.XMLFileName.Length > 0 && File.Exists(AssemblyContext.Assembly.XMLFileName)) {
				CheckPreviewFileName();
			}

		} catch (Exception e) {
			Error(e);
		}
	}

	private void CheckPreviewFileName() {
		string xmlFolder = Path.GetDirectoryName(AssemblyContext.Assembly.XMLFileName);
		// A preview outside the scheme's folder is copied there under the scheme's name with a
		// .png extension, replacing any existing file. For example, a scheme C:\a\cell.xml with a
		// preview in D:\img gets C:\a\cell.png. The file contents are copied unchanged, whatever
		// their format.
		if (!xmlFolder.Equals(Path.GetDirectoryName(AssemblyContext.Assembly.PreviewPictureFileName))) {
			string previewFileName = xmlFolder + "\\" + Path.GetFileNameWithoutExtension(AssemblyContext.Assembly.XMLFileName) + ".png";
			File.Copy(AssemblyContext.Assembly.PreviewPictureFileName, previewFileName, true);
			AssemblyContext.Assembly.PreviewPictureFileName = previewFileName;
		}
	}
}
