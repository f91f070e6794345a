/*
 * Panel for the mechanism presenter that is currently selected: an editable name, a transform
 * editor, and buttons to save to or remove from the library, flip and reset. Select loads the
 * presenter into the controls under IsResetMode, so that filling the name field does not write the
 * text back into the model. SetRelative fills the transform editor's lists of relative bases and
 * targets from the scene. The listeners registered in Start act on SelectedMechanism and report
 * model changes through InvokeDataChanged. Library operations block the UI while they run and then
 * switch which of the save and remove buttons is visible. Update resizes the panel at intervals to
 * the height of the header plus the editor.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using Assets.Scripts.Serialization.MechanismData;
using System;
using System.IO;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SelectedMechanismPanel : MonoBehaviour
{
    #region UI

    public RectTransform Header;
    public TMP_InputField MechanismNameInputField;
    public InputFieldValidationVis MechanismNameInputFieldValidator;
    public EditTransformPanel EditTransformPanel;
    public Button BtnSaveToLibrary;
    public Button BtnRemoveFromLibrary;
    public Button BtnFlip;
    public Button BtnSetOnFloor;
    public Button BtnReset;

    #endregion

    #region Private fields

    // True, if UI is being updated.
    private bool IsResetMode = false;

    /// Selected mechanism.
    private MechanismPresenter SelectedMechanism;

    /// <summary>
    /// Cached the first time Update needs it rather than in Start.
    /// </summary>
    private RectTransform RectTransform;
    private RectTransform EditTransformPanelRT;
    /// <summary>
    /// Seconds since the last size check; Update sets it back to zero after each check, which
    /// happens about every 0.08 s.
    /// </summary>
    private float PassedTimeAfterRefresh = 0f;

    #endregion

    #region Properties

    public bool IsFieldsFocused
    {
        get
        {
            return EditTransformPanel.IsFieldsFocused;
        }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Shows mechanism panel.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides mechanism panel.
    /// </summary>
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Selects mechanism.
    /// </summary>
    public async void Select(MechanismPresenter mechanismPresenter)
    {
        // Stored before the try, so the listeners act on the new presenter even if filling the
        // controls fails part way.
        SelectedMechanism = mechanismPresenter;

        IsResetMode = true;
        try
        {
            // IsResetMode is already true here, so the name field's onValueChanged listener
            // returns early and neither renames the mechanism nor raises InvokeDataChanged.
            MechanismNameInputField.text = SelectedMechanism.Mechanism.Caption;

            if (SelectedMechanism.Mechanism is EndEffector)
            {
                // End effectors edit the transform of their image object; every other mechanism
                // edits its node object and passes robot context to the editor.
                EditTransformPanel.Select(SelectedMechanism.Base.ImageGO.transform);
            }
            else
            {
                Robot mainRobot = Assets.Scripts.Controller.Context.AssemblyContext.Assembly.SelectedMainRobot;
                // Stays null when there is no main robot or when the selected mechanism is the
                // main robot itself.
                RobotType? mainRobotType = null;
                if (mainRobot && SelectedMechanism.Mechanism != mainRobot)
                {
                    mainRobotType = mainRobot.RobotType;
                }

                // Becomes true if any mechanism returned by GetChildMechanisms(false) is a robot
                // flagged as the main robot in the assembly.
                bool isRobotMechanism = false;
                foreach (Mechanism childMech in SelectedMechanism.Mechanism.GetChildMechanisms(false))
                {
                    if (childMech is Robot childRobot && childRobot.IsMainRobotInAssembly)
                    {
                        isRobotMechanism = true;
                    }
                }

                EditTransformPanel.Select(SelectedMechanism.Base.NodeGO.transform,
                                         mainRobotType,
                                         SelectedMechanism.Mechanism.CalibrationData,
                                         isRobotMechanism);
            }

            // The library lookup by GUID decides which button is shown: remove if the mechanism is
            // already saved, save if it is not, never both.
            bool alreadyExistsInLibrary = await Assets.Scripts.Controller.Context.MechanismsLibraryContext.Instance.IsMechanismAlreadyExistsInLibrary(mechanismPresenter.Mechanism.GUID);
            BtnSaveToLibrary.gameObject.SetActive(!alreadyExistsInLibrary);
            BtnRemoveFromLibrary.gameObject.SetActive(alreadyExistsInLibrary);

            // Reached only when nothing above threw; after an error the exception is logged and
            // the panel's visibility is left as it was.
            Show();
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }
        // Placed after the catch, so the flag is cleared even when filling the controls fails.
        IsResetMode = false;
    }

    /// <summary>
    /// Clears mechanism panel.
    /// </summary>
    public void ClearSelection()
    {
        EditTransformPanel.ClearSelection();
        Hide();
    }

    /// <summary>
    /// Rebuilds the transform editor's relative bases and targets for the given presenter. An end
    /// effector attached to a parent gets only its incoming connection place as base and its model
    /// as target. Any other mechanism gets targets from its own connection places, and bases from
    /// the world axes and from every other mechanism in the scene.
    /// </summary>
    public async void SetRelative(MechanismPresenter mechanism)
    {
        // Cleared first, so entries from a previously selected mechanism do not pile up.
        EditTransformPanel.ClearRelativeObjects();
        if ((mechanism.Mechanism is EndEffector) &&
            (bool)mechanism.Mechanism.GetParentMechanism())
        {
            EditTransformPanel.AddRelativeBase(mechanism.Base.Node.Name,
                                          mechanism.Base.GetIncomingConnectionPlacePresenter().GameObject.transform,
                                          true);

            EditTransformPanel.AddRelativeTarget(await Assets.Scripts.Controller.Context.Localization.Localization.GetLocalizedString(Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextEndEffectorModel),
                                                 mechanism.Base.ImageGO.transform, true);
        }
        else
        {
            // For non-end-effectors, the incoming base connection place is the first target.
            EditTransformPanel.AddRelativeTarget(mechanism.Mechanism.IncomingBaseConnectionPlace.Caption,
                                                 mechanism.IncomingBaseConnectionPlacePres.GameObject.transform, true);

            Robot robot = mechanism.Mechanism as Robot;
            if (robot != null)
            {
                // Only the assembly's selected main robot adds a TCP target, and only if its TCP
                // object is found; other robots add no further targets.
                if (robot == Assets.Scripts.Controller.Context.AssemblyContext.Assembly.SelectedMainRobot)
                {
                    GameObject tcpGO = Assets.Scripts.Controller.Context.UI.UIContext.MainScene.Helper.FindRobotTCP_GameObject(mechanism);
                    if (tcpGO)
                    {
                        EditTransformPanel.AddRelativeTarget(await Assets.Scripts.Controller.Context.Localization.Localization.GetLocalizedString(Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextTCP), tcpGO.transform, false);
                    }
                }
            }
            else
            {
                // Mechanisms that are not robots add one target for each outgoing connection place
                // of their last node.
                foreach (ConnectionPlacePresenter outcomingConnPlacePres in mechanism.LastNode.GetOutcomingConnectionPlacePresenters())
                {
                    EditTransformPanel.AddRelativeTarget(outcomingConnPlacePres.ConnectionPlace.Caption, outcomingConnPlacePres.GameObject.transform, false);
                }
            }

            // The world axes object is shown because its transform is offered as the world
            // coordinate system base.
            Assets.Scripts.Controller.Context.UI.UIContext.MainScene.WorldAxes.Show();
            EditTransformPanel.AddRelativeBase(await Assets.Scripts.Controller.Context.Localization.Localization.GetLocalizedString(Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextWorldCS),
                                               Assets.Scripts.Controller.Context.UI.UIContext.MainScene.WorldAxes.transform, true);

            // The mechanism itself and any mechanism it contains are skipped; each remaining
            // mechanism adds its bases under a title with its caption.
            foreach (MechanismPresenter curMech in Assets.Scripts.Controller.Context.UI.UIContext.MainScene.Mechanisms)
            {
                if ((curMech != mechanism) &&
                    !mechanism.Mechanism.ContainsChild(curMech.Mechanism, true))
                {
                    var mechBases = await Assets.Scripts.Controller.Context.UI.UIContext.MainScene.Helper.GetMechanismBases(curMech);
                    // A mechanism with no bases adds no title either, so no empty group appears.
                    if (mechBases.Count > 0)
                    {
                        EditTransformPanel.AddRelativeBaseOptionTitle(curMech.Mechanism.Caption);
                        foreach ((string, Transform) mechBase in mechBases)
                        {
                            EditTransformPanel.AddRelativeBase(mechBase.Item1, mechBase.Item2, false);
                        }
                    }
                }
            }

            // When the mechanism hangs from a parent through a non-empty incoming connection
            // place, the matching connection place on the parent side is preselected as the base.
            if ((bool)mechanism.Mechanism.GetParentMechanism() &&
                (bool)mechanism.Mechanism.IncomingBaseConnectionPlace &&
                !mechanism.Mechanism.IncomingBaseConnectionPlace.IsEmpty())
            {
                // Connection.Parent is the parent's connection place in the model; the helper maps
                // it to its presenter in the scene.
                ConnectionPlacePresenter incomingConnPlacePres = Assets.Scripts.Controller.Context.UI.UIContext.MainScene.Helper.FindConnectionPlacePresenterByConnPlace(mechanism.Mechanism.IncomingBaseConnectionPlace.Connection.Parent);
                if ((bool)incomingConnPlacePres)
                {
                    EditTransformPanel.SelectRelativeBase(incomingConnPlacePres.GameObject.transform);
                }
            }
        }
    }


    #endregion

    #region Service methods

    private void Start()
    {
        // Ignored during IsResetMode. The validator marks an empty name as invalid, but the
        // caption is still written, even when it is empty.
        MechanismNameInputField.onValueChanged.AddListener((string value) =>
        {
            if (IsResetMode)
            {
                return;
            }

            MechanismNameInputFieldValidator.ChangeVisual(value.Length > 0);
            if (SelectedMechanism)
            {
                SelectedMechanism.Mechanism.Caption = value;
                SelectedMechanism.UpdateInfo();
                // Tells the assembly that its data changed after the caption and the presenter
                // info have been updated.
                Assets.Scripts.Controller.Context.AssemblyContext.Assembly.InvokeDataChanged();
            }
        });

        // Blocks the UI, picks a free file name in the library folder, resolves a GUID clash with
        // an existing library entry, then serializes the mechanism. On success it switches to the
        // remove button.
        BtnSaveToLibrary.onClick.AddListener(async () =>
        {
            Assets.Scripts.Controller.Context.UI.UIContext.MainScene.BlockUI();
            bool success = false;

            try
            {
                // Checks if mechanism with the same GUID is already saved in the library.
                var allLocalMechs = await Assets.Scripts.Controller.Context.MechanismsLibraryContext.Instance.GetAllLocalMechanismsInfoFromLibrary();

                // Generates new mechanism file name.
                string resMechFn = PublicConstants.MechanismsLibraryPath + Assets.Scripts.Common.Utils.FileUtils.GetStringWithoutIllegalChars(SelectedMechanism.Mechanism.Caption);
                // The candidate is library path + caption with illegal characters removed +
                // extension. If it exists, a counter is added: for caption "Arm", it tries "Arm" +
                // ext, then "Arm 1" + ext, then "Arm 2" + ext, and so on.
                string checkedMechFn = resMechFn + Assets.Scripts.Controller.Context.MechanismsLibraryContext.Instance.SerializedMechanismExt;
                int counter = 1;
                while (File.Exists(checkedMechFn))
                {
                    checkedMechFn = resMechFn + " " + counter++ + Assets.Scripts.Controller.Context.MechanismsLibraryContext.Instance.SerializedMechanismExt;
                }

                // Looks for a library entry with the same non-null GUID; only a local entry leads
                // to the question below.
                AbstractMechanismInfo alreadySavedMech = allLocalMechs.Find(m => (m.Guid != null) && (m.Guid == SelectedMechanism.Mechanism.GUID));
                if (alreadySavedMech)
                {
                    if (alreadySavedMech is LocalMechanismInfo alreadySavedMechInfo)
                    {
                        MessageBoxPanel.MessageBoxResult msgBoxRes = await Assets.Scripts.Controller.Context.UI.UIContext.MessageBox.Show(
                        await Assets.Scripts.Controller.Context.Localization.Localization.GetLocalizedString(
                            Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Message.MBMechAlreadyExists),
                        await Assets.Scripts.Controller.Context.Localization.Localization.GetLocalizedString(
                            Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Message.MBWarning),
                        await Assets.Scripts.Controller.Context.Localization.Localization.GetLocalizedString(
                            Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Message.MBNo),
                        await Assets.Scripts.Controller.Context.Localization.Localization.GetLocalizedString(
                            Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Message.MBYes));
                        // LeftButtonClick gives the mechanism a new GUID, so it is saved as a
                        // separate entry under the unique name found above. RightButtonClick
                        // reuses the existing entry's file name, which overwrites it. Any other
                        // result aborts.
                        if (msgBoxRes == MessageBoxPanel.MessageBoxResult.LeftButtonClick)
                        {
                            SelectedMechanism.Mechanism.RegenerateGUID();
                        }
                        else if (msgBoxRes == MessageBoxPanel.MessageBoxResult.RightButtonClick)
                        {
                            checkedMechFn = alreadySavedMechInfo.SerializedMechanismFn;
                        }
                        else
                        {
                            // The abort returns early, which skips the UnBlockUI call below, so
                            // the UI is unblocked here.
                            Assets.Scripts.Controller.Context.UI.UIContext.MainScene.UnBlockUI();
                            BtnSaveToLibrary.interactable = true;
                            return;
                        }
                    }
                }

                if (checkedMechFn != null && checkedMechFn.Length > 0)
                {
                    if (await MechanismDataSerializer.SerializeMechanism(SelectedMechanism,
                                                                        checkedMechFn))
                    {
                        MLogger.Log("Saved mechanism " + SelectedMechanism.Mechanism.Caption + " to " + checkedMechFn, LogLevels.Info, true);
                        // Updates the mechanism items in the library.
                        if (alreadySavedMech)
                        {
                            // The old entry is replaced in the fetched list, and the library
                            // panel's cached local info is cleared.
                            allLocalMechs.Remove(alreadySavedMech);
                        }
                        allLocalMechs.Add(Assets.Scripts.Controller.Context.MechanismsLibraryContext.Instance.GetMechanismInfo(checkedMechFn));
                        Assets.Scripts.Controller.Context.UI.UIContext.MainScene.MechanismsLibraryPanel.ClearLocalMechanismsInfo();
                        success = true;
                    }
                }
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }

            // Runs after success, failure or a caught exception, so the UI is never left blocked
            // on those paths.
            Assets.Scripts.Controller.Context.UI.UIContext.MainScene.UnBlockUI();

            // The buttons switch only after a successful serialization; otherwise the save button
            // stays visible.
            if (success)
            {
                await Task.Yield();
                BtnSaveToLibrary.gameObject.SetActive(false);
                BtnRemoveFromLibrary.gameObject.SetActive(true);
            }
        });

        // Deletes the file of the local library entry whose GUID matches, clears the library
        // caches, and selects the mechanism again in the tree.
        BtnRemoveFromLibrary.onClick.AddListener(async () =>
        {
            Assets.Scripts.Controller.Context.UI.UIContext.MainScene.BlockUI();

            try
            {
                var allLocalMechs = await Assets.Scripts.Controller.Context.MechanismsLibraryContext.Instance.GetAllLocalMechanismsInfoFromLibrary();
                AbstractMechanismInfo found = allLocalMechs.Find(m => (m.Guid != null) && (m.Guid == SelectedMechanism.Mechanism.GUID));
                if (found)
                {
                    if (found is LocalMechanismInfo foundMechLocalInfo)
                    {
                        // Deleted only if the file is still there; the caches below are cleared
                        // either way.
                        if (File.Exists(foundMechLocalInfo.SerializedMechanismFn))
                        {
                            File.Delete(foundMechLocalInfo.SerializedMechanismFn);

                        }
                        // Updates the mechanism items in the library.
                        Assets.Scripts.Controller.Context.MechanismsLibraryContext.Instance.ClearMechanismCache(foundMechLocalInfo);
                        Assets.Scripts.Controller.Context.UI.UIContext.MainScene.MechanismsLibraryPanel.ClearLocalMechanismsInfo();
                        Assets.Scripts.Controller.Context.UI.UIContext.MainScene.ResetLastSelectedMechanismTime();
                        Assets.Scripts.Controller.Context.UI.UIContext.MainScene.MechanismsTree.Select(SelectedMechanism.HierarchyGO.transform);
                    }
                }
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }

            Assets.Scripts.Controller.Context.UI.UIContext.MainScene.UnBlockUI();
            // These toggles run whether or not an entry was found or removed.
            BtnSaveToLibrary.gameObject.SetActive(true);
            BtnRemoveFromLibrary.gameObject.SetActive(false);
        });

        BtnFlip.onClick.AddListener(() =>
        {
            if (SelectedMechanism)
            {
                // A 180° rotation about Z; multiplying on the right applies it in the object's own
                // frame.
                Quaternion rotQuat = Quaternion.Euler(0f, 0f, 180f);
                // An end effector whose visual model is loaded has its stored model rotation
                // turned and copied to its image. Any other mechanism has its node turned, and the
                // node transform is then pushed back to the model.
                if (SelectedMechanism.Base.Node.VisualModel &&
                   SelectedMechanism.Base.Node.VisualModel.IsLoaded() &&
                   SelectedMechanism.Mechanism is EndEffector)
                {
                    SelectedMechanism.Base.Node.VisualModel.Location.Rotation *= rotQuat;
                    SelectedMechanism.Base.ImageGO.transform.localRotation = SelectedMechanism.Base.Node.VisualModel.Location.Rotation;
                }
                else
                {
                    SelectedMechanism.Base.NodeGO.transform.rotation *= rotQuat;
                    SelectedMechanism.Set_BaseTransform_FromPresenterToModel();
                }

                // Refreshes the editor's fields so they show the rotation that was just applied.
                EditTransformPanel.ResetObjectRotationAndPosition(true);
                Assets.Scripts.Controller.Context.AssemblyContext.Assembly?.InvokeDataChanged();
            }
        });

        BtnSetOnFloor.onClick.AddListener(() =>
        {

        });

        BtnReset.onClick.AddListener(() =>
        {
            if (SelectedMechanism)
            {
                // Resets the editor inputs, and only while a mechanism is selected.
                EditTransformPanel.ResetInputs();
            }
        });
    }

    /// <summary>
    /// Checks at most about every 0.08 s whether the panel height matches the content. The target
    /// height is editor height + header height + 16.5. For example, an editor of 300 and a header
    /// of 40 give a height of 356.5.
    /// </summary>
    private void Update()

    {
        /// Updates size of mechanism panel to be synchronized with content size.
        PassedTimeAfterRefresh += Time.deltaTime;
        if (PassedTimeAfterRefresh > 0.08f)
        {
            if (!RectTransform)
            {
                RectTransform = GetComponent<RectTransform>();
            }

            if (!EditTransformPanelRT)
            {
                EditTransformPanelRT = EditTransformPanel.GetComponent<RectTransform>();
            }

            PassedTimeAfterRefresh = 0f;
            if (RectTransform.sizeDelta.y != EditTransformPanelRT.sizeDelta.y + Header.sizeDelta.y)
            {
                RectTransform.sizeDelta = new Vector2(RectTransform.sizeDelta.x, EditTransformPanelRT.sizeDelta.y + Header.sizeDelta.y + 16.5f);
            }
        }
    }

    #endregion
}
