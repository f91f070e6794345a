/*
 * Edits the 3D geometry of one mechanism: it loads either the mechanism's stored imported files or
 * clones of its current node images under a single root object, lets the user attach images to
 * per-node objects by clicking, and moves the whole geometry relative to a base coordinate system.
 * Init must run first, because it sets IsEditStarted and creates AllImages and BaseCS; AddFile,
 * AddFromCommandFile and the input handled in Update then change the scene, and Apply writes
 * grouped per-node visuals and matrices back to the mechanism. Clear is the teardown and returns
 * every field to its starting state. IsResetMode is a shared guard, raised while the code itself
 * changes controls so that their listeners ignore those changes. Every transform edit ends in
 * EditTransformPanel_OnTransformEdited, which keeps ImportedFilesDataObject.SavedMatrix equal to
 * the placement of AllImages relative to BaseCS or to the robot flange.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Builder;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Converters;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper;
using Assets.Scripts.Helper.Data;
using Assets.Scripts.Helper.Material;
using Assets.Scripts.Helper.Transformations;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.OSD;
using Assets.Scripts.Model.VisualModels;
using Assets.Scripts.Model.Presenters;
using SFB;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Components;
using UnityEngine.UI;
using Material = UnityEngine.Material;

/// <summary>
/// Unity component whose public fields are scene references set in the inspector; all editing state
/// lives in the private fields below, which Init fills and Clear resets.
/// </summary>
public class EditMechanism3DModelPanel : MonoBehaviour
{
    #region Serialized fields
    public RectTransform Content;
    public ToolHolderApplicationsPanel ToolHolderApplicationsPanel;
    [Space]
    public TMP_InputField CaptionInput;
    public TMP_Dropdown RobotTypeDropDown;
    public TMP_Dropdown ToolTypeDropDown;
    public Toggle SaveCADFileToggle;
    public Toggle CBBaseTransformEditingMode;
    [Space]
    public KinematicJoint KinematicConnectionPlacePrefab;
    public JointFields JointFieldPrefab;
    [Space]
    public Button BtnReImport3DModels;
    public Button BtnAddNode;
    public Button BtnSelectTemplate;
    public Button BtnSelectToolApplications;
    #endregion

    #region Private fields
    /// <summary>
    /// Tree of the AllImages hierarchy, rebuilt by Parse after each import and used by Alt group
    /// selection; null before the first import and after Clear.
    /// </summary>
    public GroupedGeometryData GroupedGeometryRoot;
    //временное хранение родителей прицепленных образов
    //они уже не являются дочерним элементом AllImages
    //иначе при удалении AllImages пропадут и открепленные образы
    //в словарь будем добавлять те из них, которые выводили из сцены 
    //чтобы можно было вернуть их назад
    private Dictionary<OSDObjectPresenter, Transform> LastImageParent = new Dictionary<OSDObjectPresenter, Transform>();
    /// <summary>
    /// Image currently under the cursor; Update clears IsMouseOvered on the previous one before
    /// setting it on a new one, so at most one image is marked as hovered.
    /// </summary>
    private OSDObjectPresenter LastMouseOveredObject;
    private OutlineRenderer OutlineRenderer;
    /// <summary>
    /// Node object that clicked images are attached to; it is changed only through
    /// ChangeSelectedNode.
    /// </summary>
    private GameObject SelectedNode;
    /// <summary>
    /// Last clicked image, the one outlined by OutlineRenderer; the Delete key and the arrow keys
    /// act on it.
    /// </summary>
    private OSDObjectPresenter SelectedObject;
    /// <summary>
    /// Root of every image and node object shown during editing; its local matrix is the geometry
    /// offset that is stored as SavedMatrix.
    /// </summary>
    private GameObject AllImages;
    /// <summary>
    /// Parent of the flange and TCP axes in robot end-effector mode, placed at RobotFlangeWCS.
    /// </summary>
    private GameObject TCPBase;
    /// <summary>
    /// Base coordinate system of the mechanism; in base-transform mode it is dragged to a new
    /// origin, otherwise it stays at the world origin or at the robot flange.
    /// </summary>
    private KinematicJoint BaseCS;
    private CSAxes FlangeCS;
    private CSAxes TCP_CS;
    private CSAxes GeometryCS;

    /// <summary>
    /// Keyed by node index; Apply stores each joint row's opacity here, AddNodeFields reads it back
    /// for the rows it creates, and PrepareUI then clears it. Being static, it is shared by every
    /// instance of the panel.
    /// </summary>
    private static readonly Dictionary<int, float> StoredNodesOpacity = new();
    #endregion

    #region Public fields
    #endregion

    #region Events
    /// <summary>
    /// Raised after the caption is edited or the robot type changes.
    /// </summary>
    public event UnityAction OnValuesChanged;
    #endregion


    #region Fields for models
    /// <summary>
    /// One object per mechanism node, in the same order as Mechanism.Nodes; that shared index is
    /// the only link between them (GetAddedNodeGOByNode, GetNodeByAddedNodeGO, Apply). Image-tagged
    /// children of an object are the images attached to that node.
    /// </summary>
    private List<GameObject> AddedNodes = new List<GameObject>();
    /// <summary>
    /// Joint rows, index-aligned with AddedNodes; ReorderAddedNodesColors relies on this alignment.
    /// </summary>
    private List<JointFields> AddedJointsFields = new List<JointFields>();
    /// <summary>
    /// Files loaded in this session; a non-empty list makes Apply rebuild node visuals from files
    /// instead of reconciling cloned images.
    /// </summary>
    private List<ImportedFile> ImportedFiles = new List<ImportedFile>();
    /// <summary>
    /// Filled only when the mechanism had no stored files: the source node, its node object and the
    /// cloned image. Removing a node in milling mode sets Item2 to null, which Apply then treats as
    /// a new part.
    /// </summary>
    private List<(Node, GameObject, OSDObjectPresenter)> CopiedFromMechanismImages = new List<(Node, GameObject, OSDObjectPresenter)>();
    /// <summary>
    /// Undo stack for the Delete key: each deleted image with the object that was its parent,
    /// popped by Ctrl+Z in Update.
    /// </summary>
    private List<(OSDObjectPresenter, GameObject)> RemovedImages = new List<(OSDObjectPresenter, GameObject)>();

    /// <summary>
    /// One loaded file: its root object and the graphic objects parsed from it. CADFile and OSDFile
    /// both derive from it.
    /// </summary>
    public class ImportedFile
    {
        public string FileName = "";
        public GameObject GameObject;
        public List<GraphicGameObject> GraphicGameObjects = new List<GraphicGameObject>();

        /// <summary>
        /// Matches by reference against the objects parsed from this file.
        /// </summary>
        public bool ContainsGO(GameObject gameObject)
        {
            foreach (var curGO in GraphicGameObjects)
                if (curGO.GameObject == gameObject)
                    return true;
            return false;
        }

        /// <summary>
        /// Returns null when the object did not come from this file.
        /// </summary>
        public OSDParseResult GetParseResultByImageGO(GameObject gameObject)
        {
            foreach (var curGO in GraphicGameObjects)
                if (curGO.GameObject == gameObject)
                    return curGO.ParseResult;
            return null;
        }
    }
    /// <summary>
    /// File converted to OSD geometry through CADConverter; the converter writes its output to a
    /// temporary folder derived from the file name.
    /// </summary>
    public class CADFile : ImportedFile
    {
        /// <summary>
        /// The converter reports progress as a percent and a status text through OnProgressChanged.
        /// GameObject first holds a placeholder named after the file and is then replaced by the
        /// converted parent; every converted image is reset to the default colour.
        /// </summary>
        public async Task Init(string fileName, Func<int, string, bool> OnProgressChanged)
        {
            FileName = fileName;
            TempCADFilesFolder = MakeFolderToCADFiles(fileName);
            GameObject = new GameObject(Path.GetFileName(fileName));
            (var parent, var graphics) = await CADConverter.ConvertCADToOSD(FileName, TempCADFilesFolder, SettingsContext.Instance.Settings.SimplifyCADModels, OnProgressChanged);
            GameObject = parent;
            GraphicGameObjects = graphics;
            //Снимаем скин с объектов
            SetDefaultColor(GraphicGameObjects);
        }
        /// <summary>
        /// Set by Init; AddFile adds it to the mechanism's CacheFolders.
        /// </summary>
        public string TempCADFilesFolder { get; private set; } = "";
        /// <summary>
        /// Builds the path as temp path + file name + "_TEMPFILES"; for "C:\models\arm.step" it
        /// gives "&lt;temp&gt;arm.step_TEMPFILES". An existing folder of that name is deleted
        /// recursively so a re-import starts empty, a failed delete is only logged, and the folder
        /// is not created here.
        /// </summary>
        string MakeFolderToCADFiles(string pathToCADFile)
        {
            string tempFolder = System.IO.Path.GetTempPath() + Path.GetFileName(pathToCADFile) + "_TEMPFILES";
            try
            {
                if (Directory.Exists(tempFolder))
                    Directory.Delete(tempFolder, true);
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }
            return tempFolder;
        }
    }
    /// <summary>
    /// Wraps one already loaded OSD graphic object as an imported file.
    /// </summary>
    public class OSDFile : ImportedFile
    {
        /// <summary>
        /// The file name is taken from the parse result, so the parse result must not be null here.
        /// </summary>
        public OSDFile(GraphicGameObject graphicGameObject)
        {
            FileName = graphicGameObject.ParseResult.FileName;
            GameObject = graphicGameObject.GameObject;
            this.GraphicGameObjects.Add(graphicGameObject);
            SetDefaultColor(GraphicGameObjects);
        }
    }

    /// <summary>
    /// Base image placement when editing began: the base node image location if no files were
    /// imported, otherwise the saved matrix. Apply compares it with the current saved matrix to
    /// decide whether fixed connection places need compensation.
    /// </summary>
    private Matrix4x4 CachedBaseImageMatrix = Matrix4x4.identity;
    /// <summary>
    /// Set by Init and cleared by Clear; Clear and Apply do nothing while it is false.
    /// </summary>
    bool IsEditStarted;
    bool IsResetMode;
    bool IsBaseTransformEditingMode;

    /// <summary>
    /// Node of a tree that mirrors the AllImages hierarchy. For a leaf image, SelectedGroups lists,
    /// in order, the ancestors already taken in by successive Alt selections.
    /// </summary>
    public class GroupedGeometryData
    {
        public GameObject GameObject { get; private set; }
        public GroupedGeometryData Parent { get; private set; }
        public List<GroupedGeometryData> Childs { get; private set; } = new List<GroupedGeometryData>();
        public List<GroupedGeometryData> SelectedGroups { get; private set; } = new List<GroupedGeometryData>();
        public GroupedGeometryData(GroupedGeometryData parent, GameObject gameObject)
        {
            Parent = parent;
            GameObject = gameObject;
        }
        /// <summary>
        /// Walks upward and returns the nearest ancestor that has more than one child and is not in
        /// excludeItems. Example: a leaf under A (one child) under B (three children) returns B; if
        /// B is excluded the walk goes on above B, and it returns null at the root.
        /// </summary>
        public GroupedGeometryData GetParentWithChilds(List<GroupedGeometryData> excludeItems)
        {
            if (Parent != null)
            {
                if (Parent.Childs.Count > 1)
                    if (excludeItems == null || excludeItems != null && !excludeItems.Contains(Parent))
                        return Parent;
                var findedParent = Parent.GetParentWithChilds(excludeItems);
                if (findedParent != null)
                    return findedParent;
            }
            return null;
        }       
        /// <summary>
        /// Depth-first; with recursive set it descends into every child whether or not that child
        /// matched the tag.
        /// </summary>
        public List<GroupedGeometryData> GetChildsByTag(string tag, bool recursive)
        {
            var result = new List<GroupedGeometryData>();
            foreach (var item in Childs)
            {
                if (item.GameObject.CompareTag(tag))
                    result.Add(item);
                if (recursive == true)
                    result.AddRange(item.GetChildsByTag(tag, recursive));
            }
            return result;
        }
        /// <summary>
        /// Depth-first search by reference among descendants only; the node it is called on is
        /// never returned.
        /// </summary>
        public GroupedGeometryData FindCADFileItem(GameObject go)
        {
            foreach (var item in Childs)
            {
                if (item.GameObject == go)
                    return item;

                var res = item.FindCADFileItem(go);
                if (res != null)
                    return res;
            }
            return null;
        }
    }
    #endregion

    #region Props
    /// <summary>
    /// Null whenever no mechanism presenter is being edited.
    /// </summary>
    Mechanism Mechanism 
    {
        get 
        {
            return this.CurrentMechanism?.Mechanism;
        }
    }
    /// <summary>
    /// The Parent of the TempMechanismPresenter being edited, such as the robot an end effector
    /// belongs to; null when there is none.
    /// </summary>
    MechanismPresenter ParentMechanismPresenter;
    MechanismPresenter CurrentMechanism;
    /// <summary>
    /// The STM parameters panel's transform editor is used only in Swiss-type building mode for
    /// mechanisms that are not end effectors; every other case uses the mechanism parameters
    /// panel's editor.
    /// </summary>
    private EditTransformPanel EditTransformPanel
    {
        get
        {
            if (AssemblyContext.Assembly.Mode != Assembly.AssemblyMode.SwissTypeMachineBuilding
                || Mechanism is EndEffector)
                return UIContext.MechanismParametersPanel.EditTransformPanel;
            else
                return UIContext.STM_ParametersPanel.EditTransformPanel;
        }
    }
    //матрица трансформаций картинок до их изменения на панели
    Matrix4x4 AllImagesLocal
    {
        // Scale is ignored (always one). The parent is BaseCS in end-effector mode and none
        // otherwise, so outside that mode this is the world placement of AllImages.
        get
        {
            return Matrix4x4.TRS(AllImages.transform.localPosition,
                                 AllImages.transform.localRotation,
                                 Vector3.one);
        }
    }

    //матрица BaseCS в мировых координатах
    Matrix4x4 BaseCSWorld
    {
        // Reads the live transform, so it changes while BaseCS is dragged.
        get
        {
            return BaseCS.transform.localToWorldMatrix;
        }
    }
    //матрицы концевика и фланца в мировых координатах
    Matrix4x4 EndEffectorConnectorWCS = Matrix4x4.identity;
    /// <summary>
    /// Flange placement: the Joint6 connector world matrix followed by the robot's additional tool
    /// rotation; identity when not editing an end effector on a 6-axis robot.
    /// </summary>
    Matrix4x4 RobotFlangeWCS = Matrix4x4.identity;
    //матрица дополнительного вращения фланца
    Matrix4x4 RobotFlangeAdditionalTransform { get { return EndEffectorConnectorWCS.inverse * RobotFlangeWCS; } }
    /// <summary>
    /// True only for an end effector edited on a parent presenter whose mechanism is a Robot.
    /// </summary>
    bool IsRobotEndEffectorEditingMode
    {
        get
        {
            return CurrentMechanism.Mechanism is EndEffector && ParentMechanismPresenter && ParentMechanismPresenter.Mechanism is Robot;
        }
    }
    /// <summary>
    /// Also true for any end effector whatever the assembly mode; CheckIfOneNode depends on it.
    /// </summary>
    bool IsRobotCellBuildingMode
    {
        get
        {
            return (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.RobotCellBuilding ||
                   (Mechanism is EndEffector));
        }
    }
    bool IsMillMachineBuildingMode
    {
        get
        {
            return AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.MillingMachineBuilding;
        }
    }
    bool IsSwissTypeMachineBuildingMode
    {
        get
        {
            return AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding;
        }
    }
    #endregion

    #region Private
    /// <summary>
    /// Application.runInBackground keeps the player running while the window is unfocused, so long
    /// imports go on; every caller must reach UnBlockUI, including on exceptions.
    /// </summary>
    private void BlockUI()
    {
        CameraOrbit.IsDisabled = true;
        UIContext.LoadingImage.gameObject.SetActive(true);
        Application.runInBackground = true;
    }
    /// <summary>
    /// Undoes every change BlockUI made.
    /// </summary>
    private void UnBlockUI()
    {
        CameraOrbit.IsDisabled = false;
        UIContext.LoadingImage.gameObject.SetActive(false);
        Application.runInBackground = false;
    }
    /// <summary>
    /// The floor fits the parent robot base when there is a parent presenter, otherwise the edited
    /// geometry.
    /// </summary>
    private void RedrawFloor()
    {
        UIContext.MainScene?.Floor.DrawFloor(ParentMechanismPresenter ? ParentMechanismPresenter.Base.NodeGO : AllImages);
    }
    /// <summary>
    /// Teardown for a session: destroys everything the panel created, restores the parent
    /// presenter, unsubscribes from the transform panel and resets fields. IsResetMode stays up
    /// throughout so that listeners ignore the control resets made here.
    /// </summary>
    public void Clear()
    {
        if (!IsEditStarted)
            return;
        IsResetMode = true;
        // Hidden first so the user never sees a half-destroyed scene; Unity's Destroy only takes
        // effect at the end of the frame.
        AllImages.SetActive(false);

        foreach (var child in AllImages.GetChilds())
            Destroy(child);

        // Deleted images were unparented by the Delete key, so destroying AllImages would not
        // reach them.
        foreach (var removedImage in RemovedImages)
            Destroy(removedImage.Item1.gameObject);

        // File roots can sit outside AllImages, so they are destroyed separately.
        foreach (var file in ImportedFiles)
            Destroy(file.GameObject);

        for (int i = 0; i < AddedJointsFields.Count; i++)
            Destroy(AddedJointsFields[i].gameObject);
        AddedJointsFields.Clear();

        AddedNodes.Clear();
        RemovedImages.Clear();
        ImportedFiles.Clear();
        CopiedFromMechanismImages.Clear();

        ToolHolderApplicationsPanel.Clear();
        Destroy(AllImages);
        Destroy(TCPBase);
        if (BaseCS)
            Destroy(BaseCS.gameObject);
        if (FlangeCS)
            Destroy(FlangeCS.gameObject);
        if (TCP_CS)
            Destroy(TCP_CS.gameObject);
        if (GeometryCS)
            Destroy(GeometryCS.gameObject);

        // Init moved the parent robot's base to the origin and made it translucent; here its
        // material and stored base location are restored before it is hidden.
        if (ParentMechanismPresenter)
        {
            ParentMechanismPresenter.ChangeVisMode(OSDMaterialHelper.OSDMaterials.OSDDefault, false);
            ParentMechanismPresenter.Base.NodeGO.transform.SetTransformFromLocalMatrix(ParentMechanismPresenter.Base.Node.Location);
            ParentMechanismPresenter.HideVisual();
            ParentMechanismPresenter = null;
        }
        UIContext.MainScene.WorldAxes.Show();
        EditTransformPanel.ClearSelection();
        EditTransformPanel.ClearRelativeObjects();
        // Must mirror the subscriptions in PrepareUI; otherwise the next Init would add a second
        // handler to the same panel.
        EditTransformPanel.OnTransformEdited -= EditTransformPanel_OnTransformEdited;
        EditTransformPanel.OnRelativeBaseChanged -= EditTransformPanel_OnRelativeBaseChanged;
        RobotTypeDropDown.transform.parent.gameObject.SetActive(false);
        ToolTypeDropDown.transform.parent.gameObject.SetActive(false);

        if (!IsSwissTypeMachineBuildingMode) //для СПС эти параметры не нужны
        {
            UIContext.MainScene.MechanismParametersPanel.ChangeRelativeOptionVisibility(false); 
        }

        // References are dropped so that the next Init and Unity's destroyed-object checks start
        // from nothing.
        AllImages = null;
        TCPBase = null;
        SelectedNode = null;
        SelectedObject = null;
        LastMouseOveredObject = null;
        BaseCS = null;
        FlangeCS = null;
        TCP_CS = null;
        GeometryCS = null;
        GroupedGeometryRoot = null;
        EndEffectorConnectorWCS = Matrix4x4.identity;
        RobotFlangeWCS = Matrix4x4.identity;
        CachedBaseImageMatrix = Matrix4x4.identity;
        IsEditStarted = false;
        UIContext.MainScene.Floor.ClearPivotTransform();

        //Clear STM defaults
        UIContext.STM_TemplatePreview.Hide();

        //Clear Mill defaults
        ToolHolderApplicationsPanel.Hide();
        ChangeBaseTransformMode(false);
        // Returns to the default key; Init replaces it with the localized text.
        MachineCSLocalizedString = "MachineCS";
        CBBaseTransformEditingMode.isOn = false;

        // Lowered only after the toggle reset above, so CBBaseTransformEditingModeStateChanged
        // returned early for it.
        IsResetMode = false;
    }

    /// <summary>
    /// Builds one node object per mechanism node, then fills them either by reloading the stored
    /// imported files and reassigning images by file name, or by cloning each node's current image.
    /// </summary>
    async Task PrepareNodes(MechanismPresenter mechanism)
    {
        // Current node images return to full opacity before their copies are made.
        foreach(NodePresenter nodePres in CurrentMechanism.NodePresenters)
        {
            nodePres.SetImageColorAlpha(1f);
        }

        // Each node object starts active or inactive according to its visual model's Visibility.
        foreach (var curNode in mechanism.Mechanism.Nodes)
            AddNewNodeGO().SetActive(curNode.VisualModel.Visibility);

        if (AddedNodes.Count > 0)
            ChangeSelectedNode(AddedNodes[0]);

        // Stored files exist: they are reloaded and attached to nodes by the file names saved for
        // each node index.
        if (mechanism.Mechanism.ImportedFilesDataObject.OSDFiles.Count > 0)
        {
            await AddFile(Mechanism.ImportedFilesDataObject.OSDFiles.ToArray());
            ReassignNodesImages(Mechanism.ImportedFilesDataObject.NodesImages);

            //Если робот был уже трансформирован, производим обратную операцию
            if (Mechanism.ImportedFilesDataObject.SavedMatrix != Matrix4x4.zero)
            {
                // При включении режима редакитрования можно всегда исходить из того, что базовое звено в нуле
                AllImages.transform.SetTransformFromLocalMatrix(Mechanism.ImportedFilesDataObject.SavedMatrix);
                // The saved offset is put back on AllImages and the transform panel is refreshed
                // to match it.
                EditTransformPanel.ResetObjectRotationAndPosition(false);
            }
        }
        else
        {
            // Each clone is parented to the previous one, so the clones form a chain whose root is
            // the first clone; world matrices are set afterwards, so the chain does not change
            // where they appear.
            GameObject parentGO = null;
            for(int i = 0; i < mechanism.Mechanism.Nodes.Count; i++)
            {
                // The index i is shared by Nodes, NodePresenters and AddedNodes; skipping cloned
                // nodes keeps the three aligned.
                NodePresenter nodePres = mechanism.NodePresenters[i];
                if (nodePres.Node.IsClonedNode)
                    continue;
                GameObject nodeGO = AddedNodes[i];
                OSDObjectPresenter originalOSDPres = nodePres.ImageGO.GetComponent<OSDObjectPresenter>();
                //Если для базового узла есть точки привязки изображения, то им улетят такие же точки и у AllImages
                //Поэтому нужно удалить их у родителя при клонировании
                if (originalOSDPres.SnapPointsPivot)
                    originalOSDPres.SnapPointsPivot.transform.parent = null;
                // The snap-point pivot is detached from the source during Instantiate so the clone
                // gets no copy of it, then reattached to the source.
                OSDObjectPresenter pres = Instantiate(originalOSDPres, parentGO?.transform);
                pres.Init(nodePres.Node.VisualModel.SnapObjects, nodePres.Node.VisualModel.FileName);
                if (originalOSDPres.SnapPointsPivot)
                    originalOSDPres.SnapPointsPivot.transform.parent = originalOSDPres.transform;
                pres.Show();
                // The next clone becomes a child of this one.
                parentGO = pres.gameObject;
                CopiedFromMechanismImages.Add((nodePres.Node, nodeGO, pres));

                // все образы двигаем в локальную систему координат
                pres.gameObject.transform.SetTransformFromWorldMatrix(nodePres.Node.IsBaseNode() ? nodePres.Node.VisualModel.Location.Matrix :
                    Mechanism.GetNodeLocationFromBase(nodePres.Node) * nodePres.Node.VisualModel.Location.Matrix);
            }
            // Setting the chain root to identity moves every clone with it; after each clone is
            // moved under AllImages, giving AllImages the captured root matrix puts them back in
            // their original places, so the base image offset now lives on AllImages.
            Matrix4x4 tempMatrix = CopiedFromMechanismImages[0].Item3.transform.localToWorldMatrix;
            CopiedFromMechanismImages[0].Item3.transform.SetTransformFromWorldMatrix(Matrix4x4.identity);
            foreach (var copied in CopiedFromMechanismImages)
            {
                // Assigning transform.parent keeps the world placement, which the previous step
                // has made relative to the identity root.
                copied.Item3.transform.parent = AllImages.transform;
                // Clones whose source visual model is not loaded stay hidden and unattached.
                if (copied.Item1.VisualModel.IsLoaded())
                    AttachImageToNode(copied.Item3, copied.Item2);
                else
                    copied.Item3.Hide();
            }
            // With nothing changed yet, this equals the base node image location, which Init
            // stored in CachedBaseImageMatrix.
            AllImages.transform.SetTransformFromLocalMatrix(tempMatrix);
            EditTransformPanel.ResetObjectRotationAndPosition(false);
        }
    }

    /// <summary>
    /// Starts an edit session. The order matters: CurrentMechanism is set before the Mechanism
    /// property is read, BaseCS exists before PrepareNodes and PrepareUI use it, and
    /// CachedBaseImageMatrix is captured before anything moves. IsResetMode stays up for the whole
    /// call.
    /// </summary>
    public async Task Init(MechanismPresenter mechanismPres)
    {
        IsEditStarted = true;
        IsResetMode = true;
        UIContext.MainScene.WorldAxes.Hide();
        CurrentMechanism = mechanismPres;
        CurrentMechanism.HideVisual();
        // The argument must be a TempMechanismPresenter; any other presenter makes this cast throw
        // InvalidCastException.
        ParentMechanismPresenter = ((TempMechanismPresenter)mechanismPres).Parent;

        //Машена для заготовки
        MachineCSLocalizedString = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextMachineCS);

        // The outline renderer sits on the root so it can highlight any image below it.
        AllImages = new GameObject("All_ImagesObject");
        this.OutlineRenderer = AllImages.AddComponent<OutlineRenderer>();

        //CS основания
        BaseCS = Instantiate(KinematicConnectionPlacePrefab);
        // The tooltip shows the localized machine coordinate system text in milling mode and the
        // base text otherwise.
        BaseCS.name = "WorldCS";
        BaseCS.AxesAlwaysVisible = false;
        BaseCS.SetToolTipText(IsMillMachineBuildingMode ? MachineCSLocalizedString : await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextBase));
        if (IsMillMachineBuildingMode)
        {
            BaseCS.LocalCS.CSCaptionEnabled = true;
            BaseCS.ShowCSCaption(MachineCSLocalizedString);
        }
        // The joint's first image stays hidden; ChangeBaseTransformMode shows it only while the
        // base is being edited.
        if (BaseCS.Images.Length > 0)
            BaseCS.Images[0].gameObject.SetActive(false);

        // Zero saved matrices are read as identity through GetValidSavedMechanismMatrix.
        CachedBaseImageMatrix = Mechanism.ImportedFilesDataObject.IsEmpty ?
                                Mechanism.BaseNode.VisualModel.Location :
                                GetValidSavedMechanismMatrix();

        // Node objects and images must exist before PrepareUI creates the rows and selects
        // AllImages.
        await PrepareNodes(mechanismPres);

        PrepareUI(CurrentMechanism);

        TempMechanismPresenter tempMechanismPresenter = (TempMechanismPresenter)mechanismPres;
        // End effectors get axes on the geometry, plus flange and TCP axes when mounted on a
        // suitable robot.
        if (tempMechanismPresenter.Mechanism is EndEffector endEffector)
        {
            GeometryCS = CS($"{await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextGeometryCS)}", AllImages.transform, true);
            BaseCS.AxesAlwaysVisible = false;
            if (ParentMechanismPresenter)
            {
                // Only a 6-axis robot whose Joint6 has more than one connection place gets the
                // flange layout; every other end effector gets just the geometry axes.
                if (ParentMechanismPresenter.Mechanism is Robot6Axes robot && robot.Joint6.ConnectionPlaces.Count > 1)
                {
                    BaseCS.HideAxes();
                    // The robot base is moved to the world origin and the robot drawn translucent
                    // at 0.15 opacity, so the flange matrices and the geometry share one frame.
                    ParentMechanismPresenter.Base.NodeGO.transform.SetTransformFromWorldMatrix(Matrix4x4.identity);
                    ParentMechanismPresenter.ShowVisual();
                    ParentMechanismPresenter.ChangeVisMode(OSDMaterialHelper.OSDMaterials.TransparentDefault, true, true, 0.15f);
                    //Матрицы концевика и фланца
                    EndEffectorConnectorWCS = ParentMechanismPresenter.GetNodePresenter(robot.Joint6).NodeGO.transform.localToWorldMatrix;
                    // RobotFlangeAdditionalTransform, EndEffectorConnectorWCS inverse times
                    // RobotFlangeWCS, therefore reduces to this extra tool rotation alone.
                    RobotFlangeWCS = EndEffectorConnectorWCS * Matrix4x4.Rotate(robot.AditionalToolTransform.EulerToQuaternion(false));

                    // TCPBase sits on the flange so the flange and TCP axes are placed relative to
                    // it.
                    TCPBase = new GameObject("TCPBase");
                    TCPBase.transform.SetTransformFromWorldMatrix(RobotFlangeWCS);
                    FlangeCS = CS($"{await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextFlange)}", TCPBase.transform, true);
                    TCP_CS = CS($"{await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextTCP)}", TCPBase.transform, true);
                    FlangeCS.Show();
                    GeometryCS.Hide();
                    TCP_CS.Hide();
                    TCPTransformHelper.SetTCPGameObjectTransform(TCP_CS.transform, endEffector, robot.RobotType);
                    BaseCS.transform.SetTransformFromWorldMatrix(RobotFlangeWCS);
                    // The current offset is carried over onto the connector, then AllImages
                    // becomes a child of BaseCS, which is at the flange; its local matrix is then
                    // relative to the flange.
                    AllImages.transform.SetTransformFromWorldMatrix(EndEffectorConnectorWCS * AllImages.transform.localToWorldMatrix);
                    AllImages.transform.parent = BaseCS.transform;
                    if (!IsSwissTypeMachineBuildingMode)//для СПС эти параметры не нужны
                    {
                        UIContext.MainScene.MechanismParametersPanel.ChangeRelativeOptionVisibility(true);
                    }
                    // Relative bases and targets left from the default setup in PrepareUI are
                    // removed before the end-effector ones are added.
                    EditTransformPanel.ClearRelativeObjects();//Очищаем старые выпадающие списки
                    // Keeps EditTransformPanel_OnRelativeBaseChanged from reacting to the
                    // selections made while bases are added.
                    IsResetMode = true;
                    // Bases are added under their English names; Flange is added as selected, and
                    // BaseCS is the base for the geometry coordinate system choice.
                    EditTransformPanel.AddRelativeBase(Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextFlange), FlangeCS.transform, true);
                    EditTransformPanel.AddRelativeBase(Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextTCP), TCP_CS.transform, false);
                    EditTransformPanel.AddRelativeBase(Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextGeometryCS), BaseCS.transform, false);
                    // EndEffector Base CS is the selected target, so the transform panel moves
                    // BaseCS and AllImages follows as its child.
                    EditTransformPanel.AddRelativeTarget("All Geometries", AllImages.transform, false);
                    EditTransformPanel.AddRelativeTarget("EndEffector Base CS", BaseCS.transform, true);
                    IsResetMode = false;
                    EditTransformPanel.Select(BaseCS.transform);
                }
                else
                {
                    GeometryCS = CS($"{await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextGeometryCS)}", AllImages.transform, true);
                }
            }
            else
            {
                GeometryCS = CS($"{await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextGeometryCS)}", AllImages.transform, true);
            }
        }
        // Runs after any robot base was moved, so the floor fits the final layout.
        RedrawFloor();

        IsResetMode = false;
    }
    /// <summary>
    /// Imports geometry and coordinate systems listed in a command file. The geometry goes under a
    /// temporary object that is then placed under AllImages; the coordinate system marked IsBaseCS
    /// gives the base matrix, and the others become TCP or connection place locations depending on
    /// the mechanism type. A failed import is cleaned up, the UI unblocked and the exception
    /// rethrown.
    /// </summary>
    public async Task AddFromCommandFile(string commandFile)
    {
        BlockUI();

        // The progress bar is optional; every use checks it first.
        var progressbar = UIContext.LoadingImage.InfiniteProgressBar;
        if (progressbar)
        {
            progressbar.Infinite = false;
            progressbar.Progress = 0;
        }

        // Hidden so half-imported geometry is not drawn.
        AllImages.SetActive(false);
        // Collects every imported object so they can all be moved under AllImages in one step.
        GameObject pseudoParent = new GameObject("ImportGeometries");
        List<GraphicGameObject> gameObjects;
        CADConverter.CS[] results;
        try
        {
            (gameObjects, results) = await CADConverter.ImportGeometriesByCommandFile(pseudoParent, commandFile, (progress, status) =>
            {
                // Progress 100 switches the bar to infinite mode for the final step; the callback
                // always returns true.
                if (progressbar)
                {
                    progressbar.Infinite = progress == 100;
                    progressbar.Progress = progress;
                    progressbar.Status = status;
                }
                return true;
            });
        }
        catch
        {
            // The temporary parent and everything already imported under it are thrown away before
            // rethrowing.
            if (progressbar)
                progressbar.ResetToDefaults(true);
            Destroy(pseudoParent);
            AllImages.SetActive(true);
            UnBlockUI();
            throw;
        }

        if (progressbar)
            progressbar.ResetToDefaults(true);

        // worldPositionStays false with an identity local matrix puts the imported geometry
        // exactly on AllImages' frame.
        pseudoParent.transform.SetParent(AllImages.transform, false);
        pseudoParent.transform.SetTransformFromLocalMatrix(Matrix4x4.identity);
        if (gameObjects != null || results != null)
        {
            Matrix4x4 baseCSMatrix = Matrix4x4.identity;
            // When no coordinate system is marked as base, the base matrix stays identity.
            var baseCS = results.ToList().Find(c => c.IsBaseCS == true);
            if (baseCS != null)
                baseCSMatrix = baseCS.Matrix.DoubleArray16ToMatrix();

            // End effector on a 6-axis robot with no base coordinate system in the file: the
            // flange is taken to be at the file origin.
            if (IsRobotEndEffectorEditingMode)
            {
                if (ParentMechanismPresenter && ParentMechanismPresenter.Mechanism is Robot6Axes robot && baseCSMatrix == Matrix4x4.identity)
                {
                    //Если у файла нет базового CS, то считаем, что фланец находится в нуле системы координат
                    
                    //Выравниваем трансформацию фланца в нулевое положение
                    AllImages.transform.SetTransformFromLocalMatrix(Matrix4x4.identity);
                    // The handler recomputes SavedMatrix from the new identity placement.
                    EditTransformPanel.ResetObjectRotationAndPosition(false);
                    EditTransformPanel_OnTransformEdited(null, EditTransformPanel.TransformPanelRotationMode.DefaultEuler);

                    //Так как применение коммандного файла приводит к сбросу Base матриц, переносим их заново
                    CachedBaseImageMatrix = Mechanism.ImportedFilesDataObject.SavedMatrix;
                }
            }

            // Fixed objects have no TCP to align with the imported coordinate systems.
            if (Mechanism is FixedObject == false)//у неподвижного объекта нет tcp, которым нужно быть совмещенным с объектом
            {
                // A replaced end effector takes its TCP locations from the file's non-base
                // coordinate systems.
                if (Mechanism is EndEffector endEffector) //концевик заменился и ему нужно прописать TCP файла
                {
                    // Pairs of converted matrix and coordinate system name.
                    List<(Matrix4x4, string)> loadedTCPs = new();
                    foreach (var gm in results)
                    {
                        if (gm.IsBaseCS == false)
                        {
                            // Each coordinate system matrix goes through the project's handedness
                            // conversion helpers before it is used as a TCP location.
                            Matrix4x4 matrix = (gm.Matrix.DoubleArray16ToMatrix() * Matrix4x4.identity.Convert_Matrix_LeftToRight()).Convert_Matrix_RightToLeft();
                            loadedTCPs.Add((matrix, gm.Name));
                        }
                    }
                    if (loadedTCPs.Count > 0)
                    {
                        // Swiss-type building: every loaded TCP becomes one outgoing connection
                        // place of one node.
                        if(AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding)
                        {
                            // Stays null unless the end effector is a CompositeEndEffector.
                            CompositeEndEffector compositeEndEffector = null;
                            if(endEffector is CompositeEndEffector tempEndEffector)
                                compositeEndEffector = tempEndEffector;
                            // A composite end effector carries its TCPs on SpotAxis; any other end
                            // effector carries them on its base node.
                            Node node = compositeEndEffector ? compositeEndEffector.SpotAxis : endEffector.BaseNode;
                            List<ConnectionPlace> nodeCPs = node.GetOutcomingConnectionPlaces(true);
                            // Missing connection places are added until there is one per loaded
                            // TCP; a surplus of places is left as is and only as many places as
                            // there are loadedTCPs are set below.
                            if (nodeCPs.Count < loadedTCPs.Count)
                            {
                                node.AddNewEmptyConnectionPlaces(loadedTCPs.Count - nodeCPs.Count);
                            }
                            // Re-read so the list includes the places just added.
                            nodeCPs = node.GetOutcomingConnectionPlaces(true);
                            // Captions come out as "TCP", "TCP 2", "TCP 3" for three loaded TCPs.
                            int cnt = 1;
                            for (int i = 0; i < Math.Min(nodeCPs.Count, loadedTCPs.Count); i++)
                            {
                                nodeCPs[i].Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextTCP) + ((cnt > 1) ? " " + cnt : "");
                                nodeCPs[i].IsFixedLocation = true;
                                // For a composite end effector the location is made relative to
                                // SpotAxis by premultiplying with its inverse.
                                nodeCPs[i].Location.Matrix = (compositeEndEffector) ?
                                    compositeEndEffector.SpotAxis.Location.Matrix.inverse * loadedTCPs[i].Item1 :
                                    loadedTCPs[i].Item1;
                                cnt++;
                            }
                        }
                        else //Станок
                        {
                            // Machine building: only the first loaded TCP is used, on the end
                            // effector's TCP connection place.
                            Mechanism detailingMechanism = ParentMechanismPresenter ? ParentMechanismPresenter.Mechanism : null;
                            Robot robot = detailingMechanism && detailingMechanism is Robot ? (Robot)detailingMechanism : null;
                            // Universal is the robot type used when there is no parent robot.
                            RobotType robotType = robot ? robot.RobotType : RobotType.Universal;
                            endEffector.TCPConnectionPlace.Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextTCP);
                            endEffector.TCPConnectionPlace.IsFixedLocation = true;
                            endEffector.TCPConnectionPlace.Location.Matrix = loadedTCPs[0].Item1;
                            // Calibration data is derived from the TCP just set, so this call must
                            // follow the location assignment.
                            endEffector.SetValuesFromTCPConnectionPlaceToCalibrationData(robotType);

                            // TCP axes exist only in the flange layout built by Init.
                            if (TCP_CS != null)
                            {
                                TCPTransformHelper.SetTCPGameObjectTransform(TCP_CS.transform, endEffector, robotType);
                            }
                        }
                    }
                }
                else if (!(Mechanism is Robot)) //нет смысла изменять tcp робота
                {

                    // Every non-base coordinate system becomes one fixed connection place.
                    List<CADConverter.CS> geometryCSs = new List<CADConverter.CS>();
                    foreach (var cs in results)
                    {
                        if (cs.IsBaseCS == false)
                            geometryCSs.Add(cs);
                    }
                    // The target node is Joint6 for a 6-axis robot and the last node otherwise.
                    Node nodeToApplyTCPCS = Mechanism is Robot6Axes robot6 ? robot6.Joint6 : Mechanism.LastNode; //Присоединяем объекты к tcp
                    List<ConnectionPlace> newCPs = nodeToApplyTCPCS.GetEmptyConnectionPlaces();
                    // Empty connection places are added up to the number of geometry CSs; the loop
                    // below sets as many newCPs as there are geometryCSs, by the same index.
                    if (newCPs.Count < geometryCSs.Count)
                    {
                        nodeToApplyTCPCS.AddNewEmptyConnectionPlaces(geometryCSs.Count - newCPs.Count);
                    }
                    // Re-read so the list includes the places just added.
                    newCPs = nodeToApplyTCPCS.GetEmptyConnectionPlaces();

                    for (int i = 0; i < Math.Min(newCPs.Count, geometryCSs.Count); i++)
                    {
                        // Both the geometry and base matrices pass through the same handedness
                        // conversion.
                        Matrix4x4 trans1 = (geometryCSs[i].Matrix.DoubleArray16ToMatrix() * Matrix4x4.identity.Convert_Matrix_LeftToRight()).Convert_Matrix_RightToLeft();
                        Matrix4x4 trans2 = (baseCSMatrix * Matrix4x4.identity.Convert_Matrix_LeftToRight()).Convert_Matrix_RightToLeft();
                        // The new local location is inverse(converted base × place location from
                        // base) × converted geometry matrix; that location is read before the
                        // place's location is overwritten.
                        Matrix4x4 trans1to2 = trans2 * Mechanism.GetConnectionPlaceLocationFromBase(newCPs[i]);
                        newCPs[i].IsFixedLocation = true;
                        newCPs[i].Location.Matrix = trans1to2.inverse * trans1;
                    }
                }
            }

            // Every imported graphic object becomes its own OSDFile, so Apply treats it like any
            // other loaded OSD file.
            foreach (var image in gameObjects)
            {
                ImportedFiles.Add(new OSDFile(image));
            }
        }
        // The tree is rebuilt after the import, before AllImages is shown again.
        GroupedGeometryRoot = Parse(AllImages);
        AllImages.SetActive(true);

        // A single-node mechanism gets every image attached to it automatically.
        CheckIfOneNode();
        UnBlockUI();
        RedrawFloor();
        // End effectors keep the current view, which stays on the robot.
        if (!(CurrentMechanism.Mechanism is EndEffector))
            Camera.main.GetComponent<CameraOrbit>().ZoomExtents();
    }
    /// <summary>
    /// Duplicate check for OSD files: the loaded file counts as already added when it shares a size
    /// group with an imported file and both meshes compare equal by vertices. ImportedFiles also
    /// holds files added earlier in the same AddFile call, so duplicates in one selection are
    /// caught too.
    /// </summary>
    bool CheckIfSameOSDAlreadyAdded(List<StructuresExtensions.OSDFileSizeGroup> groupedBySize, GraphicGameObject parseResult)
    {
        // Missing input counts as not a duplicate.
        if (groupedBySize == null || parseResult == null)
            return false;
        try
        {
            // Groups come from the file sizes computed before loading; a file in no group is never
            // a duplicate.
            var findedGroup = groupedBySize.Find(g => g.Files.Contains(parseResult.ParseResult.FileName));
            if (findedGroup != null)
            {
                var curOSDPres = parseResult.GameObject.GetComponent<OSDObjectPresenter>();
                if (curOSDPres)
                    foreach (var file in ImportedFiles.FindAll(f => findedGroup.Files.Contains(f.FileName)))
                    {
                        if (file.GameObject == null)
                            continue;
                        var maybeEqual = file.GameObject.GetComponent<OSDObjectPresenter>();
                        // The vertex comparison runs only when both objects carry an
                        // OSDObjectPresenter.
                        if (maybeEqual && curOSDPres.MeshFilter.sharedMesh.IsEqualMeshByVert(maybeEqual.MeshFilter.sharedMesh))
                        {
                            MLogger.Log("[CheckIfSameOSDAlreadyAdded] Same mesh in " + maybeEqual.FileName, LogLevels.Info, true);
                            return true;
                        }
                    }
            }
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }
        return false;
    }
    /// <summary>
    /// Loads OSD and CAD files, asking with a file dialog when none are passed. If any node already
    /// has images, the new roots wait under an inactive temporary parent and are moved under
    /// AllImages afterwards; otherwise AllImages is reset to zero and they go straight under it. A
    /// failed load still moves what was loaded under AllImages before rethrowing.
    /// </summary>
    public async Task AddFile(string[] files = null)
    {
        BlockUI();
        // Opens the dialog with the supported extensions and multi-select.
        if(files == null || files.Length == 0)
        {
            string title = await Localization.GetLocalizedString(Localization.StringsKeys.OpenFileDialog.OFDTextSelectFile);
            var extensions = await PublicConstants.GetAllSupportedFilesExt();
            files = StandaloneFileBrowser.OpenFilePanel(title, "", extensions, true);
        }
        // An empty result is a cancelled dialog or a failed one.
        if (files == null || files.Length == 0)
        {
            UnBlockUI();
            return; //либо пользователь не выбрал файл, либо произошла ошибка
        }

        // True once at least one node object has an image child.
        bool isAttachedImagesToNodes = GetNotAssignedNodes().Count != AddedNodes.Count;

        if (!isAttachedImagesToNodes)
        {
            //если образы еще не привязаны к узлам, временно сбрасываем в ноль, чтобы позиции новых образов не вставали в неправильное положение (смещенное) при которой они уже были трансформированы
            AllImages.transform.localPosition = Vector3.zero;
            // Zeroing AllImages first keeps new images from taking on an offset that was meant for
            // earlier geometry.
            AllImages.transform.localRotation = Quaternion.identity;
        }

        //это все нужно для установки родителя новых образов всех одновременно 
        GameObject tempParent = new GameObject();
        // Both stay inactive while loading so partial geometry is not drawn.
        AllImages.SetActive(false);
        tempParent.SetActive(false);

        // Size groups are computed once for all selected files and then used by the duplicate
        // check.
        var groupedOSDBySize = files.GetGroupedOSDFilesBySize();

        try
        {
            foreach (string file in files)
            {
                // Missing or empty files are skipped with no message.
                if (!FileUtils.IsFileNotExistsOrEmpty(file))
                {
                    // The counter starts at zero for each file, so the test passes and the method
                    // yields a frame after every added OSD file.
                    int loadOSDRefreshCnt = 0;
                    // The extension is compared in lower case, so ".OSD" also matches.
                    if (Path.GetExtension(file.ToLower()).Equals(".osd"))
                    {
                        // The file is parsed into a graphic object before the duplicate check,
                        // which needs its mesh.
                        var loadedOSD = await GraphicGameObjectMaker.MakeGraphicGameObj(file);
                        if (CheckIfSameOSDAlreadyAdded(groupedOSDBySize, loadedOSD))
                        {
                            MLogger.Log($"Found already added osd file {file}", LogLevels.Info, true);
                            //В результате парса были созданы Uri (для развязи) и таким образом, ресурс osd файла заблокируется к моменту, когда третий файл попытается его загрузить.
                            //Поэтому нужно разорвать связи с GO
                            loadedOSD.ParseResult?.RemoveLinks();
                            // The duplicate's links are removed before its object is destroyed.
                            Destroy(loadedOSD.GameObject);
                        }
                        else
                        {
                            OSDFile addedOSD = new OSDFile(loadedOSD);
                            // worldPositionStays false keeps the file's own local placement under
                            // its new parent.
                            addedOSD.GameObject.transform.SetParent(isAttachedImagesToNodes ? tempParent.transform : AllImages.transform, false);
                            ImportedFiles.Add(addedOSD);
                            if (loadOSDRefreshCnt++ / 10 == 0)
                                await Task.Yield();
                        }
                    }
                    else
                    {
                        // For a robot the caption follows the file name; "My Arm.step" gives the
                        // caption "My Arm" and, if the assembly still has its default name, the
                        // assembly name "My_Arm".
                        if (Mechanism && Mechanism is Robot)
                        {
                            Mechanism.Caption = Path.GetFileNameWithoutExtension(file);
                            CaptionInput.text = Mechanism.Caption;
                            Robot currentRobot = Mechanism as Robot;
                            if (currentRobot != null && AssemblyContext.Assembly.IsDefaultName) //Должно применяться только для Робота, не для всех элементов сборки
                                AssemblyContext.Assembly.Name = currentRobot.Caption.Replace(" ", "_");
                        }
                        // Every extension other than .osd goes through CAD conversion.
                        var addedCADFile = new CADFile();
                        var progressbar = UIContext.LoadingImage.InfiniteProgressBar;
                        if (progressbar)
                        {
                            progressbar.Infinite = false;
                            progressbar.Progress = 0;
                        }
                        // The progress bar mirrors the conversion progress the same way as in
                        // AddFromCommandFile.
                        await addedCADFile.Init(file, (progress, status) =>
                        {
                            if (progressbar)
                            {
                                progressbar.Infinite = progress == 100;
                                progressbar.Progress = progress;
                                progressbar.Status = status;
                            }
                            return true;
                        });
                        if (progressbar)
                            progressbar.ResetToDefaults(true);

                        // Placed like the OSD files above.
                        addedCADFile.GameObject.transform.SetParent(isAttachedImagesToNodes ? tempParent.transform : AllImages.transform, false);
                        ImportedFiles.Add(addedCADFile);
                        // The conversion folder is recorded among the mechanism's cache folders.
                        Mechanism.ImportedFilesDataObject.CacheFolders.Add(addedCADFile.TempCADFilesFolder);
                    }
                }
            }
        }
        catch
        {
            // Everything already loaded is kept: roots held under the temporary parent move under
            // AllImages and the tree is rebuilt before rethrowing.
            var progressbar = UIContext.LoadingImage.InfiniteProgressBar;
            if (progressbar)
                progressbar.ResetToDefaults(true);
            foreach (var image in tempParent.GetChilds())
                image.transform.SetParent(AllImages.transform, false);
            GroupedGeometryRoot = Parse(AllImages);
            AllImages.SetActive(true);
            Destroy(tempParent);
            UnBlockUI();
            throw;
        }

        if (isAttachedImagesToNodes) //если есть уже привязанные образы к узлам, сбрасываем в ноль позиции новых образов и не трогаем позицию AllImages, если же их нет позицию нужно сохранить во всех случаях
            foreach (var image in tempParent.GetChilds())
                image.transform.SetParent(AllImages.transform, false);

        // On a 6-axis robot, AllImages is aligned to Joint6 followed by the tool rotation, so new
        // end-effector geometry starts on the flange.
        if (IsRobotEndEffectorEditingMode)
        {
            if (ParentMechanismPresenter && ParentMechanismPresenter.Mechanism is Robot6Axes robot)
            {
                // Both factors are taken from the robot model, not from the scene objects.
                AllImages.transform.SetTransformFromWorldMatrix(robot.GetNodeLocationFromBase(robot.Joint6) *
                    Matrix4x4.Rotate(robot.AditionalToolTransform.EulerToQuaternion(false)));
                EditTransformPanel.ResetObjectRotationAndPosition(false);
            }
        }

        // Parse runs once per import, after every new root has its final parent.
        GroupedGeometryRoot = Parse(AllImages);
        AllImages.SetActive(true);
        tempParent.SetActive(true);
        // By now the temporary parent has no children left.
        Destroy(tempParent);

        // Runs after Parse so the auto-attach acts on the new images.
        CheckIfOneNode();
        UnBlockUI();
        RedrawFloor();
        if (!(CurrentMechanism.Mechanism is EndEffector))
            Camera.main.GetComponent<CameraOrbit>().ZoomExtents();
    }
    /// <summary>
    /// Returns true when every node has an image or the user chose to continue, false when the user
    /// cancels, and null when help was requested, which opens the tutorial video and keeps the
    /// panel open.
    /// </summary>
    public async Task<bool?> CanClosePanel()
    {
        // Node objects with no image children.
        var notAssignedNodes = GetNotAssignedNodes();
        if (notAssignedNodes.Count > 0)
        {
            var messageBox = UIContext.MessageBox;
            // The node's name is put into the message only when exactly one node is empty.
            var messageBoxText = (notAssignedNodes.Count == 1 ? await PhraseResolver.ResolvePhrase(Localization.StringsKeys.Message.MBIsEmpty, notAssignedNodes[0].name) : "") + " " + await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBPleaseSelectJoint);
            var buttonResult = await messageBox.Show(messageBoxText,
                                        await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning),
                                        await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBCancel),
                                        await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBContinue),
                                        null,
                                        null,
                                        null,
                                        true,
                                        true,
                                        false,
                                        true);
            // The left button carries the Cancel text.
            if (buttonResult == MessageBoxPanel.MessageBoxResult.LeftButtonClick)
            {
                UnBlockUI();
                return false;
            }
            else if (buttonResult == MessageBoxPanel.MessageBoxResult.HelpButtonClick)
            {
                Process.Start(PublicConstants.TUTORIAL_VIDEO_URL);
                return null; //не закрывать панель
            }
        }
        //do apply
        return true;
    }
    /// <summary>
    /// Builds the selection tree: image-tagged objects are leaves, and node-tagged objects are
    /// skipped with their whole subtree, so images already attached to nodes never take part in
    /// group selection.
    /// </summary>
    GroupedGeometryData Parse(GameObject rootGO, GroupedGeometryData parent = null)
    {
        GroupedGeometryData newItem = new GroupedGeometryData(parent, rootGO);
        // Images keep no inner hierarchy in the tree.
        if (!rootGO.CompareTag(PublicConstants.imageTag)) //у образов иерархия не нужна
        {
            foreach (GameObject child in rootGO.GetChilds())
            {
                if (!child.CompareTag(PublicConstants.resultNodeTag))
                {
                    newItem.Childs.Add(Parse(child, newItem));
                }
            }
        }
        return newItem;
    }

    /// <summary>
    /// Если при работе с инструментом мы выделяем: базовую СК или СК геометрии - то нужно синхронизировать начальную позицию OSD изимения изменений информации о вращение, которую делаем после операции с выделенным обектом, производим после операций с выделенными объектами
    /// </summary>
    void SynchronizeEndEffectorImageAndWorld()
    {
        if (IsRobotEndEffectorEditingMode == false)
            return;

        // World placement of the geometry is captured before its parent BaseCS moves, then
        // reapplied, so only the parent moves.
        Matrix4x4 localTransform = AllImages.transform.localToWorldMatrix;
        // Puts BaseCS back on the flange.
        BaseCS.transform.SetTransformFromWorldMatrix(RobotFlangeWCS);
        AllImages.transform.SetTransformFromWorldMatrix(localTransform);
        // Recomputes SavedMatrix for the new parent placement.
        EditTransformPanel_OnTransformEdited(null, EditTransformPanel.TransformPanelRotationMode.DefaultEuler);
    }

    /// <summary>
    /// Writes the session back to the mechanism. With imported files it regroups each node's images
    /// into one OSD file and builds a new visual model per node; without them it reconciles cloned
    /// images with their nodes. In both cases fixed connection places are then adjusted if the base
    /// image placement changed.
    /// </summary>
    public async Task Apply()
    {
        if (!IsEditStarted)
            return;
        BlockUI();

        // Keys are node indices; PrepareUI clears the dictionary after the rows are rebuilt.
        for(int i = 0; i < AddedNodes.Count; i++)
        {
            StoredNodesOpacity.Add(i, AddedJointsFields[i].GetOpacityFromField());
        }

        // Hidden while node visuals are rebuilt.
        AllImages.SetActive(false);
        CurrentMechanism.HideVisual();

        // End-effector mode always ends with base editing off and BaseCS on the flange, which the
        // matrix maths below expects.
        if(IsRobotEndEffectorEditingMode)
        {
            // Setting isOn can run the toggle's listener, which restores the normal layout before
            // the sync.
            CBBaseTransformEditingMode.isOn   = false;
            SynchronizeEndEffectorImageAndWorld();
        }

        if (ImportedFiles.Count > 0)
        {
            // Both lists are rebuilt from scratch from this session's files.
            Mechanism.ImportedFilesDataObject.OSDFiles.Clear();

            Mechanism.ImportedFilesDataObject.NodesImages.Clear();

            foreach (var file in ImportedFiles)
            {
                if(file is CADFile cadFile)
                {
                    // CAD file paths are kept only when copying to the scheme folder is enabled,
                    // and never twice.
                    if (Mechanism.ImportedFilesDataObject.NeedCopyCADFilesToSchemeDir && !Mechanism.ImportedFilesDataObject.CADFiles.Contains(cadFile.FileName))
                        Mechanism.ImportedFilesDataObject.CADFiles.Add(cadFile.FileName);
                }
                foreach (var go in file.GraphicGameObjects)
                    if (go.ParseResult != null)
                        Mechanism.ImportedFilesDataObject.OSDFiles.Add(go.ParseResult.FileName);
            }

            // One group request per node object, named after it and listing the file names of its
            // images.
            List<CADParseData> nodesCADData = new List<CADParseData>();
            foreach (var curNode in AddedNodes)
            {
                var parseData = new CADParseData(curNode.name);
                nodesCADData.Add(parseData);
                // A cloned image takes the file of its source node when that node's model is
                // loaded; any other image takes its parse result file if that file exists.
                foreach (var curImage in curNode.GetImages())
                {
                    (Node copiedNode, GameObject copiedGO, OSDObjectPresenter copiedPres) = GetCopiedSourceByImage(curImage);
                    string imageFileName = null;
                    if ((copiedNode != null || copiedGO != null || copiedPres != null) && copiedNode.VisualModel.IsLoaded())
                    {
                        imageFileName = copiedNode.VisualModel.FileName;
                    }
                    else
                    {
                        OSDParseResult imageParseResult = FindOSDParseResultByImageGO(curImage);
                        if (imageParseResult != null && imageParseResult.FileName != null && File.Exists(imageParseResult.FileName))
                        {
                            imageFileName = imageParseResult.FileName;
                        }
                    }
                    // Images with no file on disk are left out of the group.
                    if (imageFileName != null)
                    {
                        // The stored node image list uses the node object's index, which matches
                        // Mechanism.Nodes.
                        Mechanism.ImportedFilesDataObject.AddNodeImage(AddedNodes.FindIndex(n => n == curNode), imageFileName);
                        parseData.Objects.Add(imageFileName);
                    }
                }
            }

            // The grouped files go into a fresh temporary folder that is recorded among the cache
            // folders.
            var tempFolder = FileUtils.CreateRandomTempDir();
            Mechanism.ImportedFilesDataObject.CacheFolders.Add(tempFolder);
            // Results come back in node order; index i is used against Mechanism.Nodes, relying on
            // the alignment with AddedNodes.
            var groupResults = await CADConverter.GroupOSDFiles(tempFolder, nodesCADData);
            for (int i = 0; i < groupResults.Count; i++)
            {
                OSDParseResult groupResult = groupResults[i];
                // A missing result file leaves the node with an empty visual model in the else
                // branch.
                if (groupResult != null && groupResult.FileName != null && File.Exists(groupResult.FileName))
                {
                    // The node's old visual file is queued for deletion only when both files exist
                    // and the paths differ case-insensitively.
                    if (Mechanism.Nodes[i].VisualModel && Mechanism.Nodes[i].VisualModel.IsLoaded() && !Mechanism.Nodes[i].VisualModel.FileName.ToLower().Equals(groupResult.FileName.ToLower()) && File.Exists(Mechanism.Nodes[i].VisualModel.FileName) && File.Exists(groupResult.FileName))
                    {
                        MLogger.Log($"Added cache file to delete: {Mechanism.Nodes[i].VisualModel.FileName}", LogLevels.Info, true);
                        MLogger.Log($"New image file path: {groupResult.FileName}", LogLevels.Info, true);
                        Mechanism.ImportedFilesDataObject.CacheFiles.Add(Mechanism.Nodes[i].VisualModel.FileName);
                    }
                    Matrix4x4 nodeImageTransform_Parent;
                    // The base node image is placed relative to identity, any other node image
                    // relative to the inverse of that node's world matrix.
                    if (Mechanism.Nodes[i] == Mechanism.BaseNode)
                        nodeImageTransform_Parent = Matrix4x4.identity;
                    else
                    {
                        Matrix4x4 nodeMatrix = Mechanism.GetNodeWorld(Mechanism.Nodes[i]);
                        nodeImageTransform_Parent = nodeMatrix.inverse;
                    }
                    Matrix4x4 AllImagesTransformation_Parent;
                    // The geometry offset is taken relative to BaseCS, or in end-effector mode
                    // relative to the flange's extra rotation.
                    if (IsRobotEndEffectorEditingMode == false)
                    {
                        AllImagesTransformation_Parent = BaseCSWorld.inverse * AllImagesLocal;
                    }
                    else
                    {
                        AllImagesTransformation_Parent = RobotFlangeAdditionalTransform.inverse * AllImagesLocal;
                    }
                    // Result matrices go through the right-to-left conversion helper before they
                    // are combined.
                    Matrix4x4 localImgPos = AllImagesTransformation_Parent * groupResult.SavedMatrix.Convert_Matrix_RightToLeft();
                    Matrix4x4 AllImages_ObjOriginalSystem = nodeImageTransform_Parent * localImgPos;
                    // Links of the old model are removed before it is replaced.
                    Mechanism.Nodes[i].VisualModel?.RemoveLinks();
                    // Skin colour and visibility carry over from the old model; without one, the
                    // default colour and visible are used.
                    Mechanism.Nodes[i].VisualModel = new VisualModel(Mechanism.Nodes[i].VisualModel ? Mechanism.Nodes[i].VisualModel.SkinColor : PublicConstants.OSDDefaultColor,
                        groupResult.SubMeshesColors,
                        0f, //применяется ко всем объектам, а нужно по отдельности уже записанное
                        Mechanism.Nodes[i].VisualModel ? Mechanism.Nodes[i].VisualModel.Visibility : true,
                        groupResult.FileName,
                        new Location(AllImages_ObjOriginalSystem),
                        groupResult.SnapObjects,
                        groupResult.Lines.ToOSDLines(),
                        groupResult.Mesh);

                    // Each node visual is reloaded right after its model is replaced.
                    await CurrentMechanism.ReloadNodeVisual(Mechanism.Nodes[i]);
                }
                else //файл не найден, или не корректный формат
                {
                    // A fresh VisualModel drops the old image.
                    Mechanism.Nodes[i].VisualModel = new VisualModel();//удаляем старый файл визуализации
                    await CurrentMechanism.ReloadNodeVisual(Mechanism.Nodes[i]);
                }
            }
        }
        else
        {
            // Records the previous model of every node that received another node's image, so a
            // swap can hand that model on.
            List<(Node, VisualModel)> oldNodesImageFileNames = new List<(Node, VisualModel)>();
            // Four cases per clone: removed from every node, moved to another node, a part added
            // from another mechanism, or unchanged.
            foreach (var tuple in CopiedFromMechanismImages)
            {
                var sourceNode = tuple.Item1;
                var copiedFrom = tuple.Item2;
                var image = tuple.Item3;

                // A clone left directly under AllImages or with no parent belongs to no node, so
                // its source node loses its image and the old file is queued for deletion.
                if (image.transform.parent == AllImages.transform || image.transform.parent == null) //исключен из иерархии. образ не показываем
                {
                    if (sourceNode.VisualModel.IsLoaded())
                    {
                        MLogger.Log($"Added cache file to delete: {sourceNode.VisualModel.FileName}", LogLevels.Info, true);
                        Mechanism.ImportedFilesDataObject.CacheFiles.Add(sourceNode.VisualModel.FileName);
                        sourceNode.VisualModel?.RemoveLinks();
                    }
                    sourceNode.VisualModel = new VisualModel();
                    await CurrentMechanism.ReloadNodeVisual(tuple.Item1);
                }
                else if (copiedFrom && copiedFrom != image.transform.parent) //если образ копия из другого звена и принадлежит другому звену нужно подменить на копию с этим образом
                {
                    // The node index comes from the clone's current parent object.
                    int gameObjectIndex = AddedNodes.FindIndex(n => n == image.transform.parent.gameObject);
                    if (gameObjectIndex >= 0 && gameObjectIndex < Mechanism.Nodes.Count)
                    {
                        Node connectedToNode = Mechanism.Nodes[gameObjectIndex];
                        if (sourceNode.VisualModel && sourceNode.VisualModel.FileName != null && File.Exists(sourceNode.VisualModel.FileName))
                        {
                            // Example: A's image moved to B and B's image to A. The first pass
                            // records B's old model and gives B A's model; the second pass finds B
                            // in the record and gives A B's old model, so the swap holds.
                            var tm = oldNodesImageFileNames.Find(n => n.Item1 == sourceNode);
                            if (tm.Item1 != null || tm.Item2 != null)
                            {
                                connectedToNode.VisualModel = tm.Item2;
                            }
                            else
                            {
                                oldNodesImageFileNames.Add((connectedToNode, connectedToNode.VisualModel));
                                connectedToNode.VisualModel = sourceNode.VisualModel;
                            }
                            await CurrentMechanism.ReloadNodeVisual(connectedToNode);
                            // The location is recomputed for the node that now holds the model.
                            CurrentMechanism.ReloadNodeVisualModelLocation(connectedToNode, GetValidVisualModelMatrix(connectedToNode, sourceNode.VisualModel));
                        }
                    }
                }
                else if (sourceNode && sourceNode.Owner != Mechanism && copiedFrom == null && image.transform.parent) //добавлена новая деталь
                {
                    // Case where the source node was removed (copiedFrom is null) and the source
                    // belongs to another mechanism.
                    int gameObjectIndex = AddedNodes.FindIndex(n => n == image.transform.parent.gameObject);
                    if (gameObjectIndex >= 0 && gameObjectIndex < Mechanism.Nodes.Count)
                    {
                        Node connectedToNode = Mechanism.Nodes[gameObjectIndex];
                        // Applied only when the clone is the target node's only image.
                        if (image.transform.parent.gameObject.GetImages().Count == 1)
                        {
                            connectedToNode.VisualModel = sourceNode.VisualModel;
                            await CurrentMechanism.ReloadNodeVisual(connectedToNode);
                            CurrentMechanism.ReloadNodeVisualModelLocation(connectedToNode, GetValidVisualModelMatrix(connectedToNode, connectedToNode.VisualModel));
                        }
                    }
                }
                else //образ тот же самый, требует синхронизации
                {
                    // The image stayed with its node; only its location follows the geometry
                    // offset.
                    CurrentMechanism.ReloadNodeVisualModelLocation(sourceNode, GetValidVisualModelMatrix(sourceNode, sourceNode.VisualModel));
                }
            }
        }

        //после отсоединения образов перемещаем звенья в нормальное положение
        bool isTCPCompensated = false;
        // A fixed-location TCP of an end effector on a parent is handled by the end effector's own
        // compensation.
        if (ParentMechanismPresenter)
        {
            var endEffector = Mechanism as EndEffector;
            if (endEffector && endEffector.TCPConnectionPlace.IsFixedLocation && IsCachedBaseImageAndMechanizmSavedMatrixNotEqual)
            {
                // Receives the placement at edit start and the current one.
                endEffector.CompensateTCPLocationByNewBaseLocation(CachedBaseImageMatrix, GetValidSavedMechanismMatrix(), ParentMechanismPresenter.Mechanism);
                isTCPCompensated = true;
            }
        }
        if (!isTCPCompensated)
        {
            // Otherwise every fixed-location connection place is shifted to match the base image
            // change.
            foreach(var node in Mechanism.GetConnectionPlacesWithFixedLocation())
            {
                if (IsCachedBaseImageAndMechanizmSavedMatrixNotEqual)
                {
                    Location loc = node.Location;
                    // difMat = cached base placement × inverse of the current saved placement; it
                    // is identity when nothing changed, but that case is skipped by the check
                    // above.
                    Matrix4x4 difMat = CachedBaseImageMatrix * GetValidSavedMechanismMatrix().inverse;
                    Matrix4x4 fMat = difMat * (Mechanism.GetConnectionPlaceLocationFromBase(node) * node.Location.Matrix.inverse);
                    // The new location is the inverse of (difMat × place location from base ×
                    // inverse own location) multiplied by the place location from base.
                    loc.Matrix = fMat.inverse * Mechanism.GetConnectionPlaceLocationFromBase(node);
                }
            }
        }
        // Re-enables the visual properties on the presenter after the edit.
        CurrentMechanism.EnableVisualProperties();
        // Notifies listeners that assembly data changed.
        AssemblyContext.Assembly?.InvokeDataChanged();
        UnBlockUI();
    }

    /// <summary>
    /// A zero saved matrix means none was stored and is read as identity, as is the case with no
    /// mechanism.
    /// </summary>
    private Matrix4x4 GetValidSavedMechanismMatrix()
    {
        if (!Mechanism)
            return Matrix4x4.identity;
        if (Mechanism.ImportedFilesDataObject.SavedMatrix == Matrix4x4.zero)
            return Matrix4x4.identity;
        return Mechanism.ImportedFilesDataObject.SavedMatrix;
    }

    /// <summary>
    /// Starting folder for the re-import dialog: the first CAD file, or the only OSD file,
    /// otherwise empty.
    /// </summary>
    private string GetPathOfImportedFile()
    {
        if (Mechanism.ImportedFilesDataObject.CADFiles.Count > 0)
            return Mechanism.ImportedFilesDataObject.CADFiles[0];
        if (Mechanism.ImportedFilesDataObject.OSDFiles.Count == 1)
            return Mechanism.ImportedFilesDataObject.OSDFiles[0];
        return "";
    }

    /// <summary>
    /// Instantiates the axes prefab under parent and names the object after the caption; the
    /// caption is drawn at size 18 only when enabled.
    /// </summary>
    internal static CSAxes CS(string name, Transform parent, bool csCaptionEnabled)
    {
        CSAxes axes = Instantiate(PrefabsContext.Instance.RightAxesPrefab, parent);
        axes.CSCaptionEnabled = csCaptionEnabled;
        if (csCaptionEnabled)
            axes.UpdateCaption(name, 18f);
        axes.name = name;
        return axes;
    }

    /// <summary>
    /// Toggles the tool holder applications panel; it opens only for end effectors.
    /// </summary>
    private void EditHolderNodeApplication()
    {
        if(ToolHolderApplicationsPanel.IsVisible())
        {
            ToolHolderApplicationsPanel.Hide();
        }
        else
        {
            if(Mechanism is EndEffector endEffector)
            {
                ToolHolderApplicationsPanel.Edit(endEffector);
            }
        }
    }

    /// <summary>
    /// Keeps ToolTypeDropDown in step with the end effector's holder type after the applications
    /// panel changes it.
    /// </summary>
    private void ToolHolderApplicationsPanel_OnHolderApplicationModified()
    {
        if ((Mechanism is EndEffector) == false)
            return;

        // Same order as the options PrepareUI adds: workpiece connector first, then the tool
        // connectors.
        var holderTypes = new List<HolderConnectorApplication>();
        holderTypes.Add(HolderConnectorApplicationSet.WorkpieceConnector);
        holderTypes.AddRange(HolderConnectorApplicationSet.AwailableToolConnectors);

        // The match is selected inside IsResetMode so the dropdown listener does not assign the
        // holder type again.
        for (int i = 0; i < holderTypes.Count; i++)
        {
            if (((EndEffector)Mechanism).HolderType.IsEqualsId(holderTypes[i].Id))
            {
                IsResetMode = true;
                ToolTypeDropDown.value = i;
                IsResetMode = false;
                return;
            }
        }
        
        // With no match the last option is selected outside IsResetMode, so the dropdown listener
        // can apply that connector.
        ToolTypeDropDown.value = holderTypes.Count - 1;
    }
    /// <summary>
    /// Replaces all geometry with newly chosen files: every image, clone and file root is
    /// destroyed, base matrices go back to identity, and AddFile loads the selection.
    /// </summary>
    private async void ButtonClickReImport3DModel()
    {
        // The hovered image is about to be destroyed, so the reference is dropped first.
        LastMouseOveredObject = null;

        string title = await Localization.GetLocalizedString(Localization.StringsKeys.OpenFileDialog.OFDTextSelectFile);
        // The dialog opens where the current geometry came from.
        var path = GetPathOfImportedFile();
        var extensions = await PublicConstants.GetAllSupportedFilesExt();
        string[] files = StandaloneFileBrowser.OpenFilePanel(title, path, extensions, true);
        if (files.Length == 0)
            return;

        // Outlines are cleared before the images they point at are destroyed.
        this.OutlineRenderer.ClearRenderers();
        ChangeSelectedNode(AddedNodes[0]);

        // Images under node objects are destroyed by name.
        foreach (var node in AddedNodes)
        {
            foreach (var image in node.GetImages())
            {
                Destroy(image);
            }
        }
        // Clones are detached first so they return to their remembered parent and colour before
        // being destroyed.
        foreach (var copiedSource in CopiedFromMechanismImages)
        {
            DetachImageToDefaultParent(copiedSource.Item3);
            Destroy(copiedSource.Item3.gameObject);
        }
        CopiedFromMechanismImages.Clear();
        foreach (var file in ImportedFiles)
            if (file.GameObject)
            {
                Destroy(file.GameObject);
            }
        ImportedFiles.Clear();

        // With both matrices at identity, Apply sees no base change, so fixed connection places
        // are not compensated.
        CachedBaseImageMatrix = Matrix4x4.identity;
        Mechanism.ImportedFilesDataObject.SavedMatrix = Matrix4x4.identity;

        // New geometry is loaded with no leftover offset.
        AllImages.transform.SetTransformFromLocalMatrix(Matrix4x4.identity);
        EditTransformPanel.ResetObjectRotationAndPosition(false);

        await AddFile(files);

        // An offset set by AddFile, such as the flange alignment, becomes the saved matrix.
        if (AllImagesLocal != Matrix4x4.identity)
            Mechanism.ImportedFilesDataObject.SavedMatrix = AllImagesLocal;
        CheckIfOneNode();
    }
    /// <summary>
    /// Adds a node; it works only in milling-machine building mode.
    /// </summary>
    private async void ButtonClickAddNode()
    {
        if (IsMillMachineBuildingMode)
        {
            // Without the CNC_Milling license, adding stops at four nodes.
            if (AddedNodes.Count == 4 && ApplicationContext.LicenseConfiguration.CNC_Milling == false)
            {
                string message = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBMillMachinesRestriction);
                await UIContext.MessageBox.Show(message,
                    await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning),
                    leftBtnText: null,
                    rightBtnText: await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBOk));
                return;
            }
            else if (AddedNodes.Count == 6)
            {
                // Six node objects is the hard limit.
                string text1 = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBCannotAddMore5Axes);
                await UIContext.MessageBox.Show(text1,
                    await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning),
                    leftBtnText: null,
                    rightBtnText: await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBOk));
                return;
            }
            // The node object is created first so the mechanism node gets its generated name.
            GameObject addedNodeGO = AddNewNodeGO();           
            Node newNode = CurrentMechanism.Mechanism.AddNode(addedNodeGO.name);
            if(newNode)
            {
                // A new movable connection gets its direction from AxisX converted from
                // right-handed to left-handed coordinates.
                ConnectionPlace cp = newNode.GetIncomingConnectionPlace();
                if (cp && cp.Connection)
                {
                    MovableConnection movableCon = cp.Connection as MovableConnection;
                    if (movableCon)
                        movableCon.Direction = MathUtils.ConvertAnglesRightCS2LeftCS(MathUtils.AxisX);
                }
                // The row is created only when the mechanism returned a node.
                AddNodeFields(newNode);
            }
            await CurrentMechanism.AddNewNodePresenter(newNode);
            ChangeSelectedNode(addedNodeGO);
            // Scrolls the row list so the new row is visible.
            StartCoroutine(Content.GetComponentInParent<ScrollRect>().ScrollToBottom());
        }
    }
    private void ButtonClickSelectTemplate()
    {

    }
    /// <summary>
    /// Switches base editing on or off. SavedMatrix is refreshed from the current state first, then
    /// the mode changes.
    /// </summary>
    private void CBBaseTransformEditingModeStateChanged(bool value)
    {
        // Programmatic resets, such as the one in Clear, must not change the scene.
        if (IsResetMode)
            return;
        EditTransformPanel_OnTransformEdited(null, EditTransformPanel.TransformPanelRotationMode.DefaultEuler);
        ChangeBaseTransformMode(value);
        EditTransformPanel.ClearSelection();
        if (IsBaseTransformEditingMode)
        {
            // In end-effector mode the geometry is unparented, keeping its world placement, so
            // dragging BaseCS does not drag the geometry; the robot is hidden.
            if (IsRobotEndEffectorEditingMode)
            {
                EditTransformPanel.SelectRelativeBase(BaseCS.transform);
                GeometryCS.Hide();
                BaseCS.ShowAxes();
                ParentMechanismPresenter.HideVisual();
                AllImages.transform.parent = null;
            }
            // The floor would hide drag targets while the base is edited.
            UIContext.MainScene.Floor.Hide();
            EditTransformPanel.ClearSelection();
            EditTransformPanel.Select(BaseCS.transform);
        }
        else
        {
            // Leaving base editing on an end effector: BaseCS returns to the flange and the
            // geometry is placed at flange × saved matrix.
            if (IsRobotEndEffectorEditingMode)
            {
                BaseCS.HideAxes();
                if (BaseCS && BaseCS.Images.Length > 0)
                    BaseCS.Images[0].gameObject.SetActive(false);
                ParentMechanismPresenter.ShowVisual();
                BaseCS.transform.SetTransformFromWorldMatrix(RobotFlangeWCS);
                AllImages.transform.SetParent(BaseCS.transform);
                AllImages.transform.SetTransformFromWorldMatrix(RobotFlangeWCS * Mechanism.ImportedFilesDataObject.SavedMatrix);
                // The saved matrix is then recomputed from the restored placement.
                Mechanism.ImportedFilesDataObject.SavedMatrix = BaseCSWorld.inverse * RobotFlangeAdditionalTransform.inverse * AllImagesLocal;
            }
            else
            {
                // Other mechanisms: BaseCS returns to the origin and the geometry takes the saved
                // matrix as its world placement. Example: BaseCS dragged to (1,0,0) with geometry
                // at identity gives a saved translation of (-1,0,0), so the picked point ends at
                // the origin.
                BaseCS.transform.SetTransformFromWorldMatrix(Matrix4x4.identity);
                AllImages.transform.SetTransformFromWorldMatrix(Mechanism.ImportedFilesDataObject.SavedMatrix);
            }
            // The floor comes back only when the floor setting is on and the mode is not
            // Swiss-type.
            if (SettingsContext.Instance.Settings.FloorVisibility == true && AssemblyContext.Assembly.Mode != Assembly.AssemblyMode.SwissTypeMachineBuilding)
                UIContext.MainScene.Floor.Show();
            
            EditTransformPanel.ClearSelection();
            // Selections are rebuilt for the normal layout: the flange base for end effectors,
            // BaseCS and AllImages otherwise.
            if (IsRobotEndEffectorEditingMode)
            {
                EditTransformPanel.SelectRelativeBase(FlangeCS.transform);
            }
            else
            {
                EditTransformPanel.SelectRelativeBase(BaseCS.transform);
                EditTransformPanel.SelectRelativeTarget(AllImages.transform);
                EditTransformPanel.Select(AllImages.transform);
            }
            RedrawFloor();
            Camera.main.GetComponent<CameraOrbit>().ZoomExtents();
        }
    }
    /// <summary>
    /// Creates the row for one node and wires its events; the handlers capture this node and its
    /// node object.
    /// </summary>
    private void AddNodeFields(Node node)
    {
        if (!node)
            return;
        // The node object is found by the node's index in Mechanism.Nodes.
        GameObject addedNodeGO = GetAddedNodeGOByNode(node);
        JointFields addedJointFields = Instantiate(JointFieldPrefab, Content);
        AddedJointsFields.Add(addedJointFields);
        addedJointFields.Init(node, addedNodeGO, GetColorByNode(addedNodeGO), node.IsBaseNode());
        // Opacity stored by Apply is restored for the same node index.
        if (StoredNodesOpacity.TryGetValue(AddedNodes.IndexOf(addedNodeGO), out float storedOpacity))
            addedJointFields.ChangeOpacity(storedOpacity);
        // Selecting a row selects its node object, unless it is already selected.
        addedJointFields.OnSelected += nd =>
        {
            if (SelectedNode == addedNodeGO)
                return;
            ChangeSelectedNode(addedNodeGO);
        };
        addedJointFields.OnNodeNameChanged += (name) =>
        {
            CurrentMechanism.RenameNode(node, name);
        };
        // Hiding a node hides its object and writes the visibility into its visual model.
        addedJointFields.OnNodeVisibilityChanged += (nd, vis) =>
        {
            addedNodeGO.SetActive(vis);
            nd.VisualModel.Visibility = vis;
        };
        // Removal works only in milling mode: images are detached, the presenter and node removed,
        // then the object and row destroyed.
        addedJointFields.OnRemoved += nd =>
        {
            if (IsMillMachineBuildingMode)
            {
                // Detached images return to their remembered parent and the default colour.
                foreach (var obt in addedNodeGO.GetImages())
                {
                    DetachImageToDefaultParent(obt.GetComponent<OSDObjectPresenter>());
                }

                CurrentMechanism.RemoveNodePresenter(nd);

                CurrentMechanism.Mechanism.RemoveNode(nd);

                if (CopiedFromMechanismImages.Count > 0)
                {
                    // Find returns an all-null tuple when no clone belongs to this node; the check
                    // below tells the two apart.
                    var tp = CopiedFromMechanismImages.Find(p => p.Item1 == nd);
                    if (tp.Item1 != null || tp.Item2 != null || tp.Item3 != null)
                    {
                        // Value tuples are copies, so the entry is removed and re-added with Item2
                        // cleared; Apply then treats the clone as a new part.
                        CopiedFromMechanismImages.Remove(tp);
                        tp.Item2 = null;
                        CopiedFromMechanismImages.Add(tp);
                    }
                }

                AddedNodes.Remove(addedNodeGO);
                Destroy(addedNodeGO);

                AddedJointsFields.Remove(addedJointFields);
                Destroy(addedJointFields.gameObject);

                // The last remaining node becomes selected.
                ChangeSelectedNode(AddedNodes.Last());

                // Indices shifted, so row colours and image colours are recomputed from the new
                // positions.
                ReorderAddedNodesColors();
            }
        };
    }
    /// <summary>
    /// Colour depends only on a node object's index, so this restores colours after a removal.
    /// </summary>
    private void ReorderAddedNodesColors()
    {
        for (int i = 0; i < AddedJointsFields.Count; i++)
            AddedJointsFields[i].ChangeColor(GetColorByNode(AddedNodes[i]));

        for (int i = 0; i < AddedNodes.Count; i++)
        {
            foreach (GameObject child in AddedNodes[i].GetImages())
            {
                OSDObjectPresenter pres = child.GetComponent<OSDObjectPresenter>();
                if (pres && pres.MeshRenderer)
                {
                    OSDMaterialHelper.SetColorToAllMaterials(pres.MeshRenderer, GetColorByNode(AddedNodes[i]));
                }
            }
        }
    }
    /// <summary>
    /// While base editing is on: node, re-import and save-CAD controls are disabled, the relative
    /// base dropdown is locked, axes are fixed, the floor is hidden and BaseCS's first image is
    /// shown.
    /// </summary>
    private void ChangeBaseTransformMode(bool enabled)
    {
        UIContext.ViewModePanel.ChangeVisibilityForBtnFloorVis(!enabled);
        if (enabled)
            UIContext.MainScene.Floor.Hide();
        else
            UIContext.MainScene.Floor.Show();
        EditTransformPanel.Parameters.IsFixedAxes = enabled;
        IsBaseTransformEditingMode = enabled;
        BtnReImport3DModels.interactable = 
        BtnAddNode.interactable = 
        SaveCADFileToggle.interactable = 
        EditTransformPanel.DropDownRelativeBase.interactable = !enabled;
        foreach (var field in AddedJointsFields)
            field.interactable = !enabled;
        // Snap markers left from dragging are hidden on every switch.
        HideAllSnapObjects();

        if (BaseCS)
        {
            KinematicJoint jnt = BaseCS.GetComponent<KinematicJoint>();
            if (jnt && jnt.Images.Length > 0)
                jnt.Images[0].gameObject.SetActive(enabled);
        }
    }

    /// <summary>
    /// Applies the change in geometry offset since editing began to a visual model location. For
    /// the base node the result is baseTrans × change × model location; for other nodes the change
    /// is applied in base space by conjugating with the node location from base.
    /// </summary>
    private Matrix4x4 GetValidVisualModelMatrix(Node nd, VisualModel visModel)
    {
        Matrix4x4 nodeMat = Mechanism.GetNodeLocationFromBase(nd);
        
        Matrix4x4 VisModMat = visModel.Location.Matrix;
        // AllImagesLocal × inverse cached matrix is the offset change; when nothing moved and
        // BaseCS is at identity it is identity and the model location comes back unchanged.
        Matrix4x4 AddTransCoeff = AllImagesLocal * CachedBaseImageMatrix.inverse;
        Matrix4x4 baseTrans = BaseCSWorld.inverse;

        if (IsRobotEndEffectorEditingMode)
        {
            // In end-effector mode the flange's extra rotation is removed, and BaseCS is not taken
            // into account.
            AddTransCoeff = RobotFlangeAdditionalTransform.inverse * AllImagesLocal * CachedBaseImageMatrix.inverse;
            baseTrans = Matrix4x4.identity;
        }

        if (nd.IsBaseNode() == true)
        {
            return baseTrans * AddTransCoeff * VisModMat;

        }
        else
        {
            // nodeMat inverse … nodeMat cancels when the inner factors are identity.
            return nodeMat.inverse * baseTrans * AddTransCoeff * nodeMat * VisModMat;
        }
    }

    /// <summary>
    /// Sets up the transform panel, caption, type dropdowns, buttons and one row per node for the
    /// mechanism being edited.
    /// </summary>
    private void PrepareUI(MechanismPresenter mechanismPres) //подготовливаем интерфейс
    {
        Mechanism mechanism = mechanismPres.Mechanism;

        // The checkbox label reads machine coordinate system in milling mode and base coordinate
        // system otherwise.
        var locEvent = CBBaseTransformEditingMode.GetComponentInChildren<LocalizeStringEvent>();
        if (locEvent)
        {
            locEvent.StringReference.SetReference(PublicConstants.LocalizationTableName, IsMillMachineBuildingMode ? Localization.StringsKeys.Text.TextMachineCSTransformMode.ToString() : Localization.StringsKeys.Text.TextBaseCSTransformMode.ToString());
            locEvent.StringReference.RefreshString();
        }

        EditTransformPanel.Show();
        // Default layout: BaseCS is the only relative base and AllImages the only target, so the
        // panel moves the whole geometry.
        EditTransformPanel.AddRelativeBase(Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextDefault), BaseCS.transform, true);
        EditTransformPanel.AddRelativeTarget("AllImages", AllImages.transform, selectAddedWorld: true);//ограничиваем список выбора текущим образом
        EditTransformPanel.Select(AllImages.transform);
        // Clear removes these handlers.
        EditTransformPanel.OnTransformEdited += EditTransformPanel_OnTransformEdited;
        EditTransformPanel.OnRelativeBaseChanged += EditTransformPanel_OnRelativeBaseChanged;

        // An empty caption is replaced by "New mechanism".
        if (mechanism.Caption == null || mechanism.Caption.Length == 0)
        {
            mechanism.Caption = "New mechanism";
            mechanismPres.UpdateInfo();
        }
        CaptionInput.text = mechanism.Caption;       

        // The type check is exact, so only these two types get this brand list.
        if (mechanism.GetType() == typeof(Robot6Axes) || mechanism.GetType() == typeof(Robot6AxesHeavyDuty))
        {
            // Old listeners are removed because PrepareUI runs again on each Init.
            RobotTypeDropDown.onValueChanged.RemoveAllListeners();
            RobotTypeDropDown.transform.parent.gameObject.SetActive(true);
            RobotTypeDropDown.options.Clear();
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Abb.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Cloos.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Comau.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.CRP.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Denso.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Epson.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Estun.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Ever.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Fanuc.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Hiwin.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Hyundai.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Kawasaki.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Kuka.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Manutec.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Mitsubishi.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Motoman.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Nachi.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Newker.ToString()));
            // Underscores in enum names are shown as spaces; InitRobotTypeDropDown applies the
            // same replacement when it matches text back to a RobotType.
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.OTC_Daihen.ToString().Replace("_", " ")));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Panasonic.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Staubli.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.SunLiFia.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Toshiba.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Turin.ToString()));

            // Selects the robot's current type and adds the change listener.
            InitRobotTypeDropDown(mechanismPres);
        }
        else if (mechanism.GetType() == typeof(Cobot6Axes))
        {
            // Cobots get their own shorter list.
            RobotTypeDropDown.onValueChanged.RemoveAllListeners();
            RobotTypeDropDown.transform.parent.gameObject.SetActive(true);
            RobotTypeDropDown.options.Clear();
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Aubo.ToString()));
            RobotTypeDropDown.options.Add(new TMP_Dropdown.OptionData(RobotType.Universal.ToString()));
            InitRobotTypeDropDown(mechanismPres);
        }
        else if (mechanism is EndEffector endEffector)
        {
            // End effectors choose a holder application instead of a robot type.
            ToolTypeDropDown.onValueChanged.RemoveAllListeners();
            ToolTypeDropDown.transform.parent.gameObject.SetActive(true);
            ToolTypeDropDown.options.Clear();
            // Each option is appended after its caption is localized, and the option matching the
            // current holder type id, compared case-insensitively, becomes the selected one.
            async void AddOption(HolderConnectorApplication curApp)
            {
                string captionHolder = await Localization.GetLocalizedStringByValue(curApp.Caption);
                TMP_Dropdown.OptionData option = new TMP_Dropdown.OptionData(captionHolder);
                ToolTypeDropDown.options.Add(option);
                if (curApp.Id.Equals(endEffector.HolderType.Id, StringComparison.OrdinalIgnoreCase))
                {
                    ToolTypeDropDown.value = ToolTypeDropDown.options.FindIndex((TMP_Dropdown.OptionData o) => o == option);
                    ToolTypeDropDown.RefreshShownValue();
                }
            }
            AddOption(HolderConnectorApplicationSet.WorkpieceConnector);
            foreach (var curApp in HolderConnectorApplicationSet.AwailableToolConnectors)
            {
                AddOption(curApp);
            }
            // Index 0 is the workpiece connector; index i above 0 maps to
            // AwailableToolConnectors[i - 1].
            ToolTypeDropDown.onValueChanged.AddListener((int idx) =>
            {
                if (IsResetMode)
                    return;
                // Choosing the workpiece connector also turns on both workpiece compensation
                // settings of the assembly.
                if (idx == 0)
                {
                    endEffector.HolderType = HolderConnectorApplicationSet.WorkpieceConnector.Clone();
                    if (!AssemblyContext.Assembly.AssemblySettings.IsWorkpieceZeroCompensated)
                        AssemblyContext.Assembly.AssemblySettings.IsWorkpieceZeroCompensated = true;
                    if (!AssemblyContext.Assembly.AssemblySettings.IsCoordinateAxesCompensated)
                        AssemblyContext.Assembly.AssemblySettings.IsCoordinateAxesCompensated = true;
                }
                else if (idx - 1 < HolderConnectorApplicationSet.AwailableToolConnectors.Length)
                {
                    // A clone is assigned, not the shared set entry.
                    endEffector.HolderType = HolderConnectorApplicationSet.AwailableToolConnectors[idx - 1].Clone();
                }
                // An open applications panel redraws its fields for the new type.
                if (ToolHolderApplicationsPanel.IsVisible())
                {
                    ToolHolderApplicationsPanel.UpdateFieldsVisual(true);
                }
            });
        }
        // The add-node button is shown only for milling machines.
        BtnAddNode.gameObject.SetActive(Mechanism is MillingMachine);
        if (Mechanism is SwissTypeMachine)
        {
            UIContext.STM_TemplatePreview.Show();
            UIContext.STM_TemplatePreview.ChangeImage(SwissTypeMachine.STM_NodeType.Base);
        }
        BtnSelectTemplate.gameObject.SetActive(false);
        // Rows are created in node order, matching AddedNodes.
        foreach (var curNode in mechanism.Nodes)
            AddNodeFields(curNode);
        // Stored opacities have been applied by now, so they are discarded.
        StoredNodesOpacity.Clear();
    }
    /// <summary>
    /// In robot end-effector mode, chooses what the transform panel moves when the relative base
    /// changes: the flange or TCP choice moves BaseCS, and the geometry choice moves AllImages.
    /// </summary>
    private void EditTransformPanel_OnRelativeBaseChanged(Transform target)
    {
        // Ignored while the code itself changes the selection, and outside end-effector mode.
        if (IsResetMode || !IsRobotEndEffectorEditingMode)
            return;
        // Flange: BaseCS returns to the flange and becomes the target, so edits move base and
        // geometry together.
        if (FlangeCS && target == FlangeCS.transform)
        {
            SynchronizeEndEffectorImageAndWorld();

            // The target is changed inside IsResetMode so this handler is not entered again.
            IsResetMode = true;
            EditTransformPanel.SelectRelativeTarget(BaseCS.transform);
            IsResetMode = false;
            EditTransformPanel.Select(BaseCS.transform);
            TCP_CS.Hide();
            FlangeCS.Show();
            GeometryCS.Hide();
            if (BaseCS && BaseCS.Images.Length > 0)
                BaseCS.Images[0].gameObject.SetActive(false);
        }
        else if (TCP_CS && target == TCP_CS.transform)
        {
            // TCP: BaseCS moves onto the TCP axes while the geometry keeps its world placement.
            Matrix4x4 localTransform = AllImages.transform.localToWorldMatrix;
            BaseCS.transform.SetTransformFromWorldMatrix(TCP_CS.transform.localToWorldMatrix, false);
            AllImages.transform.SetTransformFromWorldMatrix(localTransform);

            IsResetMode = true;
            EditTransformPanel.SelectRelativeTarget(BaseCS.transform);
            IsResetMode = false;
            EditTransformPanel.Select(BaseCS.transform);
            TCP_CS.Show();
            FlangeCS.Hide();
            GeometryCS.Hide();
            if (BaseCS && BaseCS.Images.Length > 0)
                BaseCS.Images[0].gameObject.SetActive(false);
        }
        else
        {
            // Geometry: BaseCS is put back on the flange, then the geometry axes are placed on the
            // geometry and AllImages becomes the target.
            SynchronizeEndEffectorImageAndWorld();
            GeometryCS.transform.SetTransformFromWorldMatrix(AllImages.transform.localToWorldMatrix, false);

            IsResetMode = true;
            EditTransformPanel.SelectRelativeTarget(AllImages.transform);
            IsResetMode = false;
            EditTransformPanel.Select(AllImages.transform);
            
            TCP_CS?.Hide();
            FlangeCS?.Hide();
            GeometryCS?.Show();
            if (BaseCS && BaseCS.Images.Length > 0)
                BaseCS.Images[0].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Selects the robot's current type and adds a listener that changes the robot's type and
    /// kinematics when the user picks another one.
    /// </summary>
    private void InitRobotTypeDropDown(MechanismPresenter mech)
    {
        Robot robotMech = mech.Mechanism as Robot;
        if (robotMech == null)
            return;
        // Stays -1 when no option matches; the listener uses it to restore the old choice.
        int defaultRobotTypeValue = -1;
        // Matching compares case-insensitively, with underscores in the enum name turned into
        // spaces.
        for (int i = 0; i < RobotTypeDropDown.options.Count; i++)
        {
            if (RobotTypeDropDown.options[i].text.Equals(robotMech.RobotType.ToString().Replace("_", " "), StringComparison.OrdinalIgnoreCase))
            {
                RobotTypeDropDown.value = i;
                defaultRobotTypeValue = i;
                break;
            }
        }
        RobotTypeDropDown.onValueChanged.AddListener(async (val) =>
        {
            // Programmatic selection changes are ignored.
            if (IsResetMode == true)
                return;

            // With more than one robot in the assembly the dropdown is reset to the old brand, and
            // the type change below is skipped.
            if (AssemblyContext.Assembly.GetMechanisms<Robot>().Count > 1)
            {
                string text1 = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBOnlySameBrands);
                await UIContext.MessageBox.Show(text1,
                    await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning),
                    leftBtnText: null,
                    rightBtnText: await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBOk));
                IsResetMode = true;
                RobotTypeDropDown.value = defaultRobotTypeValue;
                IsResetMode = false;
                return;
            }

            // The chosen text is matched back to a RobotType value the same way.
            foreach (var curType in Enum.GetValues(typeof(RobotType)))
            {
                if (RobotTypeDropDown.options[val].text.Equals(curType.ToString().Replace("_", " "), StringComparison.OrdinalIgnoreCase))
                {
                    // The skin is checked before the type changes.
                    MechanismSkinsContext.Instance.CheckIfNeedChangeRobotSkin(robotMech, (RobotType)curType);
                    robotMech.ChangeRobotTypeAndKinematics((RobotType)curType);
                    // Cached limit field values from the kinematic panel are cleared because they
                    // belong to the old kinematics.
                    EditMechanismKinematicPanel.LimitsFieldsCacheValues.Clear();
                    break;
                }
            }
            // Raised even when no enum value matched the text.
            OnValuesChanged?.Invoke();
        });
    }
    /// <summary>
    /// Resets every image of the given objects to the default OSD colour.
    /// </summary>
    public static void SetDefaultColor(List<GraphicGameObject> loadedObjects)
    {
        foreach (var curObj in loadedObjects)
            foreach (var image in curObj.GameObject.GetImages())
            {
                var imgMatrerial = image.GetComponent<MeshRenderer>();
                OSDMaterialHelper.SetColorToAllMaterials(imgMatrerial, PublicConstants.OSDDefaultColor, true);
            }
    }
    /// <summary>
    /// Keeps SavedMatrix equal to the geometry placement after any transform edit. Example: outside
    /// end-effector mode, with BaseCS at identity and AllImages moved to (0,0,2), the saved matrix
    /// is a translation by (0,0,2).
    /// </summary>
    private void EditTransformPanel_OnTransformEdited(Transform arg0, EditTransformPanel.TransformPanelRotationMode arg1) //панель задающая положения объекта изменена
    {
        // While the base is edited on an end effector, the geometry is unparented and the offset
        // is taken relative to BaseCS.
        if (IsRobotEndEffectorEditingMode && IsBaseTransformEditingMode)
        {
            Mechanism.ImportedFilesDataObject.SavedMatrix = BaseCSWorld.inverse * AllImagesLocal;
        }
        else if (IsRobotEndEffectorEditingMode && !IsBaseTransformEditingMode)
        {
            // Normal end-effector layout: the geometry is a child of BaseCS on the flange, so only
            // the flange's extra rotation is removed.
            Mechanism.ImportedFilesDataObject.SavedMatrix = RobotFlangeAdditionalTransform.inverse * AllImagesLocal;
        }
        else
        {
            Mechanism.ImportedFilesDataObject.SavedMatrix = BaseCSWorld.inverse * AllImagesLocal;
        }
        // The floor follows every transform edit.
        RedrawFloor();
    }

    /// <summary>
    /// Null when the node is not in the mechanism or has no object yet.
    /// </summary>
    private GameObject GetAddedNodeGOByNode(Node node)
    {
        int index = Mechanism.Nodes.IndexOf(node);
        if (index >= 0 && index < AddedNodes.Count)
            return AddedNodes[index];
        return null;
    }
    /// <summary>
    /// Index-based inverse of GetAddedNodeGOByNode.
    /// </summary>
    private Node GetNodeByAddedNodeGO(GameObject go)
    {
        if (!go)
            return null;
        int index = AddedNodes.IndexOf(go);
        if (index >= 0 && index < Mechanism.Nodes.Count)
            return Mechanism.Nodes[index];
        return null;
    }
    /// <summary>
    /// Colour by node object index: Swiss-type machines use their own table, with the default
    /// colour outside its range; other mechanisms ask ConstantsContext, which also receives -1 when
    /// the object is not found.
    /// </summary>
    private Color GetColorByNode(GameObject nodeObj)
    {
        if (!nodeObj)
            return PublicConstants.OSDDefaultColor;
        int count = AddedNodes.FindIndex((GameObject n) => n != null && n.Equals(nodeObj));
        if(Mechanism is SwissTypeMachine)
        {
            if (count < 0 || count >= ConstantsContext.Instance.STM_NodesColors.Length)
                return PublicConstants.OSDDefaultColor;
            return ConstantsContext.Instance.STM_NodesColors[count];
        }
        else
        {
            return ConstantsContext.Instance.GetNodeColor(count);
            
        }
    }
    /// <summary>
    /// First match by file name, compared case-insensitively.
    /// </summary>
    private GameObject GetImageGO_ByFileName(string fileName)
    {
        foreach (var file in ImportedFiles)
            foreach (var curObj in file.GraphicGameObjects)
                if (curObj.ParseResult.FileName.ToLower().Equals(fileName.ToLower()))
                    return curObj.GameObject;
        return null;
    }
    /// <summary>
    /// Returns null for images that are not from an imported file, such as clones.
    /// </summary>
    private OSDParseResult FindOSDParseResultByImageGO(GameObject image)
    {
        foreach (var file in ImportedFiles)
            if (file.ContainsGO(image))
                return file.GetParseResultByImageGO(image);           
        return null;
    }
    /// <summary>
    /// Returns an all-null tuple when the image is not a clone.
    /// </summary>
    private (Node, GameObject, OSDObjectPresenter) GetCopiedSourceByImage(GameObject image)
    {
        foreach (var tuple in CopiedFromMechanismImages)
            if (tuple.Item3 == image)
                return tuple;
        return (null, null, null);
    }
    /// <summary>
    /// Creates a node-tagged object under AllImages and appends it to AddedNodes. Parse skips
    /// node-tagged objects.
    /// </summary>
    private GameObject AddNewNodeGO()
    {
        string PrepareNodeName()
        {
            // Names: the first node is "Base" and later ones "Joint n" with n the current count,
            // plus a suffix if taken. Example: Base, Joint 1, Joint 3 present gives "Joint 3_1".
            if (AddedNodes.Count == 0)
                return "Base";
            var preparedName = $"Joint {AddedNodes.Count}";
            var temp = preparedName;
            List<string> names = new List<string>();
            foreach (var curGO in AddedNodes)
                names.Add(curGO.name);
            for (int i = 1; names.Contains(temp); i++)
                temp = preparedName + "_" + i;
            return temp;
        }
        GameObject nodeGO = new GameObject(PrepareNodeName()) { tag = PublicConstants.resultNodeTag };
        nodeGO.transform.parent = AllImages.transform;
        AddedNodes.Add(nodeGO);
        return nodeGO;
    }
    /// <summary>
    /// With exactly one node in robot-cell or end-effector mode, every loaded image is attached to
    /// it, so no manual assignment is needed.
    /// </summary>
    private void CheckIfOneNode()
    {
        if (IsRobotCellBuildingMode)
        {
            if (AddedNodes.Count == 1)
            {
                foreach (var file in ImportedFiles)
                {
                    if (file is CADFile)///////////////////////////////CAD
                    {
                        // A CAD file's images are all presenters below its root.
                        foreach (var image in file.GameObject.GetComponentsInChildren<OSDObjectPresenter>())
                            AttachImageToNode(image, AddedNodes[0]);
                    }
                    else if (file is OSDFile)///////////////////////////////OSD
                    {
                        // An OSD file's image is the presenter on its root.
                        OSDObjectPresenter image = file.GameObject.GetComponent<OSDObjectPresenter>();
                        if (image)
                            AttachImageToNode(image, AddedNodes[0]);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Marks the row of the given node object as selected and every other row as not selected.
    /// </summary>
    private void ChangeSelectedNode(GameObject node)
    {
        SelectedNode = node;
        foreach (var gobj in AddedJointsFields)
        {
            if (gobj.NodeGO == SelectedNode)
            {
                gobj.Select(false);
                //Если СПС - то меняем картинку в панели
                if(Mechanism is SwissType2FBMachine searcedMachine)
                {
                    // On Swiss-type machines the template preview shows the selected node's type.
                    UIContext.STM_TemplatePreview.ChangeImage(searcedMachine.GetNodeTypeByNode(gobj.Node));
                }
            }
            else
                gobj.UnSelect();
        }
    }
    /// <summary>
    /// Moves an image under a node object and colours it with the node's colour and the row's
    /// opacity. Only image-tagged objects with a MeshRenderer are accepted.
    /// </summary>
    private void AttachImageToNode(OSDObjectPresenter image, GameObject node)
    {
        if (image == null || image.CompareTag(PublicConstants.imageTag) == false)
            return;
        MeshRenderer matrerial = image.GetComponent<MeshRenderer>();
        if (matrerial == null)
            return;
        // Only the first parent seen is remembered, so repeated attaches keep the image's original
        // parent.
        Color col = GetColorByNode(node);
        {
            //Добавляем родителя картинки в словарь, если она имеет родителя, и где бы она ни была
            //мы его можем опознать и вернуть назад
            if (image.transform.parent != null && LastImageParent.ContainsKey(image) == false)
                LastImageParent.Add(image, image.transform.parent);
        }
        image.transform.parent = node.transform;
        OSDMaterialHelper.SetColorToAllMaterials(matrerial, col);
        // Row opacity is a percent; 40 gives alpha 0.4.
        var jointField = AddedJointsFields.Find(f => f.NodeGO == node);
        if (jointField)
            image.ChangeColorAlphaValue(jointField.GetOpacityFromField()/100f);
    }
    /// <summary>
    /// Returns an image to its remembered parent, if any, and to the default colour at full
    /// opacity; without a remembered parent the image stays where it is.
    /// </summary>
    private void DetachImageToDefaultParent(OSDObjectPresenter image)
    {
        if (image == null || image.CompareTag(PublicConstants.imageTag) == false)
            return;

        MeshRenderer matrerial = image.GetComponent<MeshRenderer>();
        if (matrerial == null)
            return;

        if (LastImageParent.ContainsKey(image) && LastImageParent.TryGetValue(image, out Transform imParent) && imParent != null)
        {
            image.transform.parent = imParent;
        }

        OSDMaterialHelper.SetColorToAllMaterials(matrerial, PublicConstants.OSDDefaultColor);
        image.ChangeColorAlphaValue(1f);
    }
    /// <summary>
    /// True only when the image's parent is this node's object and is node-tagged.
    /// </summary>
    private bool IsAlreadyAttachedToNode(OSDObjectPresenter image, GameObject node)
    {
        if (image == null ||
            node == null ||
            image.transform.parent == null)
            return false;
        return image.transform.parent.CompareTag(PublicConstants.resultNodeTag) && image.transform.parent == node.transform;
    }
    /// <summary>
    /// Out-of-range indices are ignored. The selected image is attached to the newly selected node,
    /// so stepping through nodes with the keys carries the image along.
    /// </summary>
    private void SelectNode(int index)
    {
        if (index < 0)
            return;
        if (index > AddedNodes.Count - 1)
            return;
        ChangeSelectedNode(AddedNodes[index]);
        if (SelectedObject != null)
            AttachImageToNode(SelectedObject, SelectedNode);
    }
    /// <summary>
    /// Wraps around: with three nodes, index 2 goes to 0; with no selected node the last one is
    /// chosen.
    /// </summary>
    private void SelectNextNode()
    {
        if (AddedNodes.Count < 1)
            return;
        int current = AddedNodes.IndexOf(SelectedNode);
        int next = AddedNodes.Count - 1;// last
        if (current >= 0)
        {
            next = current + 1;
            if (next > AddedNodes.Count - 1)
                next = 0;
        }
        SelectNode(next);
    }
    /// <summary>
    /// Wraps around: index 0 goes to the last; with no selected node the first is chosen.
    /// </summary>
    private void SelectPrevNode()
    {
        if (AddedNodes.Count < 1)
            return;
        int current = AddedNodes.IndexOf(SelectedNode);
        int prev = 0;// first
        if (current >= 0)
        {
            prev = current - 1;
            if (prev < 0)
                prev = AddedNodes.Count - 1;
        }
        SelectNode(prev);
    }
    /// <summary>
    /// Entries with an out-of-range node index are skipped; file names are found in ImportedFiles
    /// case-insensitively.
    /// </summary>
    private void ReassignNodesImages(List<NodeImages> nodesImages)
    {
        foreach (var s in nodesImages)
            if (s.NodeIndex >=0 && s.NodeIndex < AddedNodes.Count)
            {
                GameObject node = AddedNodes[s.NodeIndex];
                foreach (var assignedImage in s.ImagesFileNames)
                {
                    GameObject imageGO = GetImageGO_ByFileName(assignedImage);
                    if (imageGO)
                    {
                        OSDObjectPresenter osdPresenter = imageGO.GetComponent<OSDObjectPresenter>();
                        if (osdPresenter)
                        {
                            AttachImageToNode(osdPresenter, node);
                        }
                    }
                }
            }
    }

    /// <summary>
    /// False before the first Parse, or when the object is not in the tree, for example when
    /// already attached to a node.
    /// </summary>
    private bool TryGetCADFileItemByGameObject(GameObject go, out GroupedGeometryData cadFileItem)
    {
        cadFileItem = null;
        if (GroupedGeometryRoot != null)
        {
            cadFileItem = GroupedGeometryRoot.FindCADFileItem(go);
            return cadFileItem != null;
        }
        return false;
    }

    /// <summary>
    /// Node objects with no image children.
    /// </summary>
    List<GameObject> GetNotAssignedNodes()
    {
        return AddedNodes.FindAll(n => n.GetImages().Count == 0);
    }
    #region input
    /// <summary>
    /// Keyboard shortcuts in Update are skipped while any field of the panel has focus or a
    /// dropdown is open.
    /// </summary>
    private bool IsUIFocused()
    {
        return (IsSwissTypeMachineBuildingMode ? UIContext.STM_ParametersPanel.EditTransformPanel.IsFieldsFocused : EditTransformPanel.IsFieldsFocused) || 
            CaptionInput.isFocused || 
                RobotTypeDropDown.IsExpanded || 
                    ToolTypeDropDown.IsExpanded || 
                        IsJointsFieldsFocused;
    }
    private bool IsJointsFieldsFocused
    {
        get
        {
            foreach (var jointFields in AddedJointsFields)
                if (jointFields.IsFocused)
                    return true;
            return false;
        }
    }
    #endregion
    #endregion

    #region Core
    /// <summary>
    /// Wires the buttons and fields once for the component's lifetime; edit sessions reuse these
    /// listeners.
    /// </summary>
    private void Awake()
    {
        BtnSelectToolApplications.onClick.AddListener(EditHolderNodeApplication);
        ToolHolderApplicationsPanel.OnHolderApplicationModified += ToolHolderApplicationsPanel_OnHolderApplicationModified;
        BtnReImport3DModels.onClick.AddListener(ButtonClickReImport3DModel);
        BtnAddNode.onClick.AddListener(ButtonClickAddNode);
        BtnSelectTemplate.onClick.AddListener(ButtonClickSelectTemplate);
        CBBaseTransformEditingMode.onValueChanged.AddListener(CBBaseTransformEditingModeStateChanged);
        // Writes straight to the mechanism, except during programmatic resets.
        SaveCADFileToggle.onValueChanged.AddListener(value =>
        {
            if (IsResetMode)
                return;
            Mechanism.ImportedFilesDataObject.NeedCopyCADFilesToSchemeDir = value;
        });
        // Caption edits rename the mechanism at once and refresh its presenter.
        CaptionInput.onValueChanged.AddListener(val =>
        {
            if (IsResetMode)
                return;
            Mechanism.Caption = val;
            CurrentMechanism.UpdateInfo();

            OnValuesChanged?.Invoke();
        });
    }
    /// <summary>
    /// Plain selection toggles the clicked image: detached if already attached to the selected
    /// node, otherwise attached. Group selection (Alt) climbs one more level each time, attaching
    /// every image under the next ancestor with several children. With onlySelection only the
    /// highlight changes.
    /// </summary>
    void SelectTargetObject(OSDObjectPresenter currentImage, bool onlySelection, bool useGroupsSelectingMethod)
    {
        if (!currentImage)
            return;
        // Group attaches never toggle off an image already on the node.
        bool needDetachLastSelectedObject = true;
        List<OSDObjectPresenter> selectedImages = new List<OSDObjectPresenter>();
        selectedImages.Add(currentImage);
        // In group mode the clicked image itself is dropped from the list; when no further
        // ancestor exists, nothing is attached.
        if (useGroupsSelectingMethod && TryGetCADFileItemByGameObject(currentImage.gameObject, out GroupedGeometryData cadFileItem))
        {
            selectedImages.Remove(currentImage);
            GroupedGeometryData parentWithChildsItem = cadFileItem.GetParentWithChilds(cadFileItem.SelectedGroups);
            if (parentWithChildsItem != null)
            {
                needDetachLastSelectedObject = false;
                // The clicked leaf records the group it just took in, so the next press climbs
                // past it.
                cadFileItem.SelectedGroups.Add(parentWithChildsItem);
                foreach (var child in parentWithChildsItem.GetChildsByTag(PublicConstants.imageTag, true))
                {
                    // Other images in the group lose their own group history.
                    if (child != cadFileItem)
                        child.SelectedGroups.Clear();
                    OSDObjectPresenter child_v2 = child.GameObject.GetComponent<OSDObjectPresenter>();
                    if (child_v2)
                        selectedImages.Add(child_v2);
                }
            }
        }
        foreach (var selectedImage in selectedImages)
        {
            if (!onlySelection)
            {
                if (IsAlreadyAttachedToNode(selectedImage, SelectedNode) && needDetachLastSelectedObject)
                {
                    DetachImageToDefaultParent(selectedImage);
                }
                else
                {
                    // Detaching first restores the original colour and parent before attaching
                    // with the node colour.
                    DetachImageToDefaultParent(selectedImage);
                    AttachImageToNode(selectedImage, SelectedNode);
                }
            }
        }
        // The outline moves to the clicked image only when it changes.
        if (currentImage != SelectedObject)
        {
            this.OutlineRenderer.UnHighLightImage(SelectedObject);
            this.OutlineRenderer.HighLightImage(currentImage);
            SelectedObject = currentImage;
        }
    }
    /// <summary>
    /// Plain mode detaches the clicked image only. Group mode undoes the clicked leaf's last group
    /// step: images of the last group are detached, except the clicked leaf and those already in
    /// the group before it.
    /// </summary>
    void UnSelectTargetObject(OSDObjectPresenter currentImage, bool useGroupsUnSelectingMethod)
    {
        if (!currentImage)
            return;

        List<OSDObjectPresenter> selectedImages = new List<OSDObjectPresenter>();
        selectedImages.Add(currentImage);

        if (useGroupsUnSelectingMethod && TryGetCADFileItemByGameObject(currentImage.gameObject, out GroupedGeometryData cadFileItem) && cadFileItem.SelectedGroups.Count > 0)
        {
            GroupedGeometryData lastGroup = cadFileItem.SelectedGroups.Last();
            List<GroupedGeometryData> childs = lastGroup.GetChildsByTag(PublicConstants.imageTag, true);
            selectedImages.Remove(currentImage);
            childs.Remove(cadFileItem);
            // Images of the previous group stay attached.
            if (cadFileItem.SelectedGroups.Count > 1)
                foreach (var vv1 in cadFileItem.SelectedGroups[cadFileItem.SelectedGroups.Count - 2].GetChildsByTag(PublicConstants.imageTag, true))
                {
                    childs.Remove(vv1);
                }
            foreach (var child in childs)
            {
                OSDObjectPresenter child_v2 = child.GameObject.GetComponent<OSDObjectPresenter>();
                if (child_v2)
                    selectedImages.Add(child_v2);
            }
            // The next undo steps back one more level.
            cadFileItem.SelectedGroups.Remove(lastGroup);
        }
        foreach (var selectedImage in selectedImages)
        {
            DetachImageToDefaultParent(selectedImage);
        }
        if (currentImage != SelectedObject)
        {
            this.OutlineRenderer.UnHighLightImage(SelectedObject);
            this.OutlineRenderer.HighLightImage(currentImage);
            SelectedObject = currentImage;
        }
    }
    /// <summary>
    /// Per-frame input. In base editing, Ctrl plus left mouse drags BaseCS onto surfaces and snap
    /// points, and the saved matrix follows. Otherwise keys switch nodes, delete and restore
    /// images, and mouse clicks attach or detach the image under the cursor.
    /// </summary>
    void Update()
    {
        KeyCode ctrlButton1 = KeyCode.LeftControl;
        KeyCode ctrlButton2 = KeyCode.RightControl;
        var mPos = Input.mousePosition;
        // Base editing only reacts to Left Ctrl; releasing it ends the drag.
        if (IsBaseTransformEditingMode)
        {
            if (Input.GetKey(KeyCode.LeftControl))//move base
            {
                if (!IsDraggingNow)
                {
                    EnterDragMode();
                }
                // Without the mouse button BaseCS stays put but drag mode remains active.
                if (Input.GetMouseButton(0))//switch to rotation base relative to normal of other object
                {
                    // The first hit gives the drop point for BaseCS.
                    RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(mPos));
                    if (hits.Length != 0)
                    {
                        RaycastHit ht = hits[0];
                        Vector3 point = ht.point;
                        BaseCS.transform.position = point;
                        Vector3 screenPos = Camera.main.WorldToScreenPoint(point);
                        screenPos.z = 0;
                        // The first image that shows a snap point within the given screen radii
                        // moves BaseCS onto that point and stops the search.
                        foreach (OSDObjectPresenter osdPres in AllImages.GetComponentsInChildren<OSDObjectPresenter>())
                        {
                            if (osdPres && osdPres.ShowNearSnapPoints(screenPos, 10f, 15f, out Vector3 pos, out Vector3 normal, out float distance) && distance >= 0)
                            {
                                BaseCS.transform.position = pos;
                                if (normal != default && osdPres.SnapPointsPivot)
                                {
                                    // The orientation comes from the snap normal, taken in the
                                    // snap pivot's frame, with an extra -90 degree turn about X.
                                    Quaternion rot = osdPres.SnapPointsPivot.transform.rotation * Quaternion.LookRotation(normal) * Quaternion.Euler(-90f, 0f, 0f);
                                    if (rot != BaseCS.transform.rotation)
                                    {
                                        BaseCS.transform.rotation = rot;
                                    }
                                }
                                break;
                            }
                            // An image without a nearby snap point leaves BaseCS on the raw hit
                            // point.
                            BaseCS.transform.position = point;
                            continue;
                        }

                        // The tooltip appears when a hit collider belongs to BaseCS.
                        foreach (RaycastHit hit in hits)
                        {
                            if (hit.collider.transform.parent && hit.collider.transform.parent == BaseCS.transform)
                            {
                                BaseCS.GetComponent<KinematicJoint>().ShowToolTip(mPos);
                            }
                        }
                    }
                    else
                    {
                        // With no hit, BaseCS follows the mouse at its current screen depth.
                        BaseCS.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(mPos.x, mPos.y,
                            Camera.main.WorldToScreenPoint(BaseCS.transform.position).z));
                    }
                    // The saved matrix is updated every drag frame so the geometry offset stays
                    // relative to the moved base.
                    Mechanism.ImportedFilesDataObject.SavedMatrix = BaseCSWorld.inverse * AllImagesLocal;
                    EditTransformPanel.ResetObjectRotationAndPosition(false);
                }
                // In base editing with Ctrl held, image picking is skipped.
                return;
            }
            else if (IsDraggingNow)
            {
                // Releasing Ctrl ends drag mode and hides the snap markers.
                ExitDragMode();
            }
        }
        else
        {
            if (!IsUIFocused())
            {
                // Shift selects the previous node; Ctrl or Tab selects the next.
                if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))
                {
                    SelectPrevNode();
                }
                if (Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl) || Input.GetKeyDown(KeyCode.Tab))
                {
                    SelectNextNode();
                }
                // Delete hides and unparents the selected image and pushes it, with its parent,
                // onto the undo stack.
                if (Input.GetKeyDown(KeyCode.Delete))
                {
                    if (SelectedObject != null && SelectedObject.transform.parent != null)//remove image
                    {
                        SelectedObject.Hide();
                        RemovedImages.Add((SelectedObject, SelectedObject.transform.parent.gameObject));
                        SelectedObject.transform.parent = null;
                    }
                }
                // Ctrl held while Z is released restores the last deleted image.
                if (RemovedImages.Count > 0)
                    if (Input.GetKey(ctrlButton1) || Input.GetKey(ctrlButton2))
                    {
                        if (Input.GetKeyUp(KeyCode.Z))
                        {
                            (OSDObjectPresenter, GameObject) last = RemovedImages[RemovedImages.Count - 1];
                            if (last.Item1)
                            {
                                last.Item1.Show();
                                RemovedImages.Remove(last);
                                // The image goes back to the node it came from, or to its
                                // remembered parent when that node no longer exists.
                                if (last.Item2)
                                    AttachImageToNode(last.Item1, last.Item2);
                                else
                                    DetachImageToDefaultParent(last.Item1);
                            }
                        }
                    }
                // Escape only removes the highlight; attachments stay as they are.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if (SelectedObject != null)//clear selection
                    {
                        this.OutlineRenderer.UnHighLightImage(SelectedObject);
                        SelectedObject = null;
                    }
                }
                // Down undoes the selected image's last group step; Up adds one more group level.
                if (Input.GetKeyUp(KeyCode.DownArrow))//remove selection
                {
                    UnSelectTargetObject(SelectedObject, true);
                }
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    SelectTargetObject(SelectedObject, false, true);
                }
            }

            // No image picking while the pointer is over UI.
            if (EventSystem.current.IsPointerOverGameObject())//user looks ui
                return;

            //single image selection
            var unsortedHits = Physics.RaycastAll(Camera.main.ScreenPointToRay(mPos));
            // Hits are sorted by distance and filtered to the image tag, so the nearest image is
            // picked.
            var hits = StructuresExtensions.SortHitsByDistance(unsortedHits, PublicConstants.imageTag, true);
            List<OSDObjectPresenter> selectedImages = new List<OSDObjectPresenter>();
            foreach (RaycastHit hit in hits)
            {
                if (hit.collider && hit.collider.gameObject)
                {
                    OSDObjectPresenter image = hit.collider.gameObject.GetComponent<OSDObjectPresenter>();
                    if (image)
                        selectedImages.Add(image);
                }
            }
            if (selectedImages.Count > 0)
            {
                OSDObjectPresenter currentImage = selectedImages[0];
                // Only the newly hovered image is marked.
                if (LastMouseOveredObject != currentImage)
                {
                    if (LastMouseOveredObject)
                        LastMouseOveredObject.IsMouseOvered = false;
                    LastMouseOveredObject = currentImage;
                    LastMouseOveredObject.IsMouseOvered = true;
                }
                // A right release within 0.1 of the press position counts as a click, so
                // right-drags do not detach images.
                if (Input.GetMouseButtonDown(1))
                {
                    cachedMousePos = mPos;
                }
                if (Input.GetMouseButtonUp(1) && cachedMousePos.V3Equal(mPos, 0.1f))//remove selected image
                {            
                    UnSelectTargetObject(currentImage, Input.GetKey(KeyCode.LeftAlt));
                }
                // Left click attaches or toggles; holding Left Alt selects by group.
                if (Input.GetMouseButtonDown(0))//select image
                {
                    SelectTargetObject(currentImage, false, Input.GetKey(KeyCode.LeftAlt));
                }
            }
            else
            {
                if (LastMouseOveredObject)
                {
                    LastMouseOveredObject.IsMouseOvered = false;
                    LastMouseOveredObject = null;
                }
                // Left click on empty space clears the highlight.
                if (Input.GetMouseButtonDown(0))
                {
                    this.OutlineRenderer.UnHighLightImage(SelectedObject);
                    SelectedObject = null;
                }
            }
        }
    }
    /// <summary>
    /// Selects the base joint so it is drawn as active while dragging.
    /// </summary>
    void EnterDragMode()
    {
        IsDraggingNow = true;
        BaseCS.GetComponent<KinematicJoint>()?.Select();
    }
    /// <summary>
    /// Ends dragging: the tooltip is hidden, the joint unselected, the caption shown again in
    /// milling mode, and snap markers cleared.
    /// </summary>
    void ExitDragMode()
    {
        IsDraggingNow = false;
        KinematicJoint geometryCSConnector = BaseCS.GetComponent<KinematicJoint>();
        geometryCSConnector?.HideToolTip();
        geometryCSConnector?.UnSelect();
        if (IsMillMachineBuildingMode)
            BaseCS?.ShowCSCaption(MachineCSLocalizedString);
        HideAllSnapObjects();
    }
    /// <summary>
    /// Does nothing before Init creates AllImages or after Clear.
    /// </summary>
    void HideAllSnapObjects()
    {
        if (!AllImages)
            return;
        foreach (GameObject go in AllImages.GetImages())
            foreach (var pres in go.GetComponentsInChildren<OSDObjectPresenter>())
            {
                pres?.HideAllSnapObjects();
            }
    }
    #region Executable fields
    /// <summary>
    /// True when the base image placement at edit start differs from the current saved placement, a
    /// zero saved matrix being read as identity; Apply uses it to decide on compensation.
    /// </summary>
    bool IsCachedBaseImageAndMechanizmSavedMatrixNotEqual //за 2 математические операции посчитать уже не кэшированную матрицу быстрее, чем искать объект
    {
        get
        {
            return (CachedBaseImageMatrix != GetValidSavedMechanismMatrix());
        }
    }
    /// <summary>
    /// Set by EnterDragMode and cleared by ExitDragMode; Update uses it so each drag is entered and
    /// left once.
    /// </summary>
    bool IsDraggingNow = false;
    /// <summary>
    /// Default key; Init replaces it with localized text and Clear restores it.
    /// </summary>
    string MachineCSLocalizedString = "MachineCS";
    /// <summary>
    /// Mouse position at the last right-button press, compared on release.
    /// </summary>
    Vector3 cachedMousePos;
    #endregion

    #endregion
}
