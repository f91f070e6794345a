/*
 * Shows the details of one mechanism. Show clears the panel, stores the info and fills the name,
 * type, brand, model and axes texts right away. It also chooses which add button is visible and
 * starts two unawaited loads, one for the preview image and one for the extra parameters. Each
 * load fetches inside Task.Run and posts its UI work to the main thread through ThreadDispatcher.
 * There, a result is discarded when MechanismInfo no longer refers to the mechanism it was
 * requested for, so a reply arriving after another Show or a Hide does not fill the panel. The add
 * and remove buttons report the current MechanismInfo through their events.
 */
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model.Mechanisms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MechanismInfoPanel : MonoBehaviour
{
    public RawImage PreviewImage;

    public GameObject LoadingImage;

    public TMP_Text TextName;

    public TMP_Text TextBrand;

    public TMP_Text TextModel;

    public TMP_Text TextType;

    public TMP_Text TextAxes;

    public TMP_Text TextWeight;

    public TMP_Text TextPayload;

    public TMP_Text TextReach;
    
    public TMP_Text TextRepeat;

    public Button BtnAdd;

    public Button BtnAddEndEffector;

    public Button BtnRemove;

    /// <summary>
    /// Raised by a BtnAdd click with whatever MechanismInfo holds at click time, which is null
    /// after Hide.
    /// </summary>
    public UnityAction<AbstractMechanismInfo> OnAddMechanism;

    public UnityAction<AbstractMechanismInfo> OnRemoveMechanism;

    /// <summary>
    /// Set and cleared inside the background task, and read on the main thread.
    /// </summary>
    private bool IsPreviewLoadingStarted = false;

    private bool IsMechanismParamsLoadingStarted = false;

    private AbstractMechanismInfo MechanismInfo = null;

    /// <summary>
    /// The texture this panel last created for the preview. It is destroyed when a newer preview
    /// replaces it.
    /// </summary>
    private Texture2D PreviewTexture = null;

    public void BlockUI()
    {
        BtnAdd.interactable = false;
        BtnAddEndEffector.interactable = false;
        BtnRemove.interactable = false;
    }

    public void UnBlockUI()
    {
        BtnAdd.interactable = true;
        BtnRemove.interactable = true;
    }

    public void Show(AbstractMechanismInfo mechInfo)
    {
        // Clears first so values and parameter rows from the previous mechanism are hidden while
        // the new loads run.
        ClearPanel();

        MechanismInfo = mechInfo;

        // For unknown types and Robot subclasses the name reads "Brand Model", for example "B M".
        // Other known types show only the model.
        bool mechInfoTypeIsKnown = Mechanism.TryConvertToMechanismType(MechanismInfo.Type, out Type mechanismType);

        TextName.text = !mechInfoTypeIsKnown || mechanismType.IsSubclassOf(typeof(Robot))
            ? mechInfo.Brand + " " + mechInfo.Model
            : mechInfo.Model;

        TextType.text = MechanismsLibraryPanel.GetReadableMechanismTypeName(mechInfo.Type);
        TextBrand.text = mechInfo.Brand;
        TextModel.text = mechInfo.Model;
        // A count of 0 or less leaves the field empty.
        TextAxes.text = mechInfo.AxesCount > 0 ? mechInfo.AxesCount.ToString() : "";

        gameObject.SetActive(true);

        // Only local mechanism infos can be removed, so the remove button shows just for them.
        BtnRemove.gameObject.SetActive(mechInfo is LocalMechanismInfo);

        // An end effector, or a subclass of one, shown in robot cell building mode while the
        // assembly holds no robots gets the end-effector add button instead of BtnAdd. Every other
        // case shows BtnAdd.
        if (Mechanism.TryConvertToMechanismType(MechanismInfo.Type, out Type type) && (type.IsSubclassOf(typeof(EndEffector)) || type == typeof(EndEffector)) &&
            !AssemblyContext.Assembly.ContainsRobotMechanisms() &&
            AssemblyContext.Assembly.Mode == Assets.Scripts.Model.Assembly.Assembly.AssemblyMode.RobotCellBuilding)
        {
            BtnAdd.gameObject.SetActive(false);
            BtnAddEndEffector.gameObject.SetActive(true);
        }
        else
        {
            BtnAdd.gameObject.SetActive(true);
            BtnAddEndEffector.gameObject.SetActive(false);
        }

        // Both are async void and not awaited, so Show returns before any preview or parameter
        // arrives. Failures inside their tasks are logged.
        LoadPreview(mechInfo);
        LoadParameters(mechInfo);
    }

    public void Hide()
    {
        gameObject.SetActive(false);

        // Clearing the reference makes any pending main-thread callbacks see a mismatch and drop
        // their results.
        MechanismInfo = null;

        ClearPanel();

        // These branches only log. The background tasks carry on, and their results are dropped by
        // the reference check.
        if (IsPreviewLoadingStarted)
        {
            Debug.Log("Stop loading preview");
        }

        if (IsMechanismParamsLoadingStarted)
        {
            Debug.Log("Stop loading parameters");
        }
    }

    private void ClearPanel()
    {
        PreviewImage.gameObject.SetActive(false);
        LoadingImage.gameObject.SetActive(false);

        ResetFields();
    }

    private void ResetFields()
    {
        TextName.text = "";
        TextBrand.text = "";
        TextModel.text = "";
        TextType.text = "";
        TextAxes.text = "";
        TextWeight.text = "";
        TextPayload.text = "";
        TextRepeat.text = "";
        TextReach.text = "";

        // Each optional value lives in a parent row that stays hidden until
        // CheckIfNeedShowAditionalField sees a non-empty value for it.
        TextWeight.transform.parent.gameObject.SetActive(false);
        TextPayload.transform.parent.gameObject.SetActive(false);
        TextRepeat.transform.parent.gameObject.SetActive(false);
        TextReach.transform.parent.gameObject.SetActive(false);
    }

    private void CheckIfNeedShowAditionalField(TMP_Text field)
    {
        if (!field)
        {
            return;
        }

        // Null or empty text leaves the row as it is. This method only ever shows rows, and
        // ResetFields hides them.
        if (field.text != null && field.text.Length > 0)
        {
            field.transform.parent.gameObject.SetActive(true);
        }
    }

    private async void LoadPreview(AbstractMechanismInfo mechInfo)
    {
        Action activeLoadingImage = null;
        Action deactiveLoadingImage = null;

        if (!mechInfo)
        {
            PreviewImage.gameObject.SetActive(false);
            return;
        }

        if (!IsPreviewLoadingStarted)
        {
            await Task.Yield();
        }

        // The fetch runs off the main thread. Every Unity object access is posted back through
        // InvokeInMainThread, because Unity APIs must be called on the main thread.
        await Task.Run(async () =>
        {
            ThreadDispatcher.Instance.InvokeInMainThread(activeLoadingImage ??=
                delegate
                {
                    LoadingImage.gameObject.SetActive(true);
                });

            IsPreviewLoadingStarted = true;
            try
            {
                byte[] content = await MechanismsLibraryContext.Instance.GetMechanismPreviewContent(mechInfo, false);
                // An empty result leaves the preview hidden. Only the loading indicator is
                // switched off afterwards.
                if (content.Length > 0)
                {
                    ThreadDispatcher.Instance.InvokeInMainThread(
                         delegate
                         {
                             if (mechInfo != MechanismInfo)
                             {
                                 return;
                             }

                             // The 512×512 size is only the starting size, because LoadImage
                             // replaces the size and format with those of the encoded image.
                             Texture2D tex = new Texture2D(512, 512);
                             tex.LoadImage(content);
                             if (PreviewTexture != null)
                             {
                                 // Unity textures are not freed by garbage collection, so the
                                 // previous preview is destroyed explicitly.
                                 Destroy(PreviewTexture);
                             }
                             PreviewTexture = tex;
                             PreviewImage.texture = tex;
                             PreviewImage.gameObject.SetActive(true);
                         });
                }
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }

            // Sits outside the try, so the indicator goes off after success, an empty result or a
            // logged failure.
            ThreadDispatcher.Instance.InvokeInMainThread(deactiveLoadingImage ??=
                delegate
                {
                    LoadingImage.gameObject.SetActive(false);
                });

            IsPreviewLoadingStarted = false;
        });
    }

    private async void LoadParameters(AbstractMechanismInfo mechInfo)
    {
        if (!mechInfo)
        {
            ResetFields();
            return;
        }

        if (IsMechanismParamsLoadingStarted)
        {
            await Task.Yield();
        }

        await Task.Run(async () =>
        {
            IsMechanismParamsLoadingStarted = true;

            try
            {
                List<MechanismParameter> parameters = await MechanismsLibraryContext.Instance.GetPreLoadMechanismParameters(mechInfo);

                // The fetched list is applied on the main thread, after the same staleness check
                // used for the preview.
                ThreadDispatcher.Instance.InvokeInMainThread(
                    delegate
                    {
                        if (mechInfo != MechanismInfo)
                        {
                            return;
                        }

                        foreach (MechanismParameter param in parameters)
                        {
                            string paramName = "";
                            // Parameters without a name become "" and fall through to the default
                            // case.
                            if (param.Name != null)
                            {
                                paramName = param.Name.ToLower();
                            }

                            // Matching is case-insensitive through ToLower, so "Payload" maps to
                            // TextPayload. Other names are ignored, and for a repeated name the
                            // last value wins.
                            switch (paramName)
                            {
                                case "reach":
                                    TextReach.text = param.Value;
                                    CheckIfNeedShowAditionalField(TextReach);
                                    break;
                                case "repeat":
                                    TextRepeat.text = param.Value;
                                    CheckIfNeedShowAditionalField(TextRepeat);
                                    break;
                                case "payload":
                                    TextPayload.text = param.Value;
                                    CheckIfNeedShowAditionalField(TextPayload);
                                    break;
                                case "weight":
                                    TextWeight.text = param.Value;
                                    CheckIfNeedShowAditionalField(TextWeight);
                                    break;
                                default:
                                    break;
                            }
                        }
                    });
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }

            IsMechanismParamsLoadingStarted = false;
        });
    }

    public void InvokeButtonAddClick()
    {
        // Does nothing while the end-effector button is shown in place of BtnAdd.
        if (BtnAdd.gameObject.activeSelf)
        {
            BtnAdd.onClick.Invoke();
        }
    }

    private void Start()
    {
        // Reads MechanismInfo at click time, not at subscription time.
        BtnAdd.onClick.AddListener(delegate
        {
            OnAddMechanism?.Invoke(MechanismInfo);
        });

        BtnRemove.onClick.AddListener(delegate
        {
            OnRemoveMechanism?.Invoke(MechanismInfo);
        });
    }

    private void Update()
    {
        
    }
}
