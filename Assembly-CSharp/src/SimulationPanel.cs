/*
 * Builds, drives and tears down a panel of joint sliders for a set of mechanism presenters.
 * StartSimulation walks the presenters and, for each supported kind, adds a title row with Home,
 * Start demo and Stop demo buttons, and one slider per engine-driven joint. In edit mode it also
 * adds a footer and, in debug builds, a collision-ignore matrix, then records everything in a
 * MechanismSimulation entry. Demos chain per-slider CoroutineTasks (min, max, home) and then move
 * on to the next slider, while a DemoGeneration counter lets a stop cancel a demo that has not
 * begun yet. StopSimulation stops demos, returns sliders home, waits until every mechanism has
 * finished, then destroys the created UI. Apply writes the matrix's ignore choices into the
 * assembly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.KinematicSolvers;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Panel state lives in the lists below. While MechanismSimulationList is non-empty, a second
/// StartSimulation is refused, so StopSimulation must run before the panel can be rebuilt.
/// </summary>
public class SimulationPanel : MonoBehaviour
{
    /// <summary>
    /// Every row the panel creates is instantiated under this transform, in the order
    /// StartSimulation creates it.
    /// </summary>
    public GameObject ContentPanel;

    public GameObject CaptionPrefab;
    public GameObject TitlePrefab;
    public SimulationSlider SliderPrefab;
    public GameObject FooterPrefab;
    public GameObject SpaceTemplate;
    public NodeCollisionField NodeCollisionFieldPrefab;
    /// <summary>
    /// Holds only the footer created most recently, since each edit-mode mechanism overwrites it.
    /// RemoveSliders destroys whatever it holds.
    /// </summary>
    private GameObject FooterObject;

    /// <summary>
    /// Created only in edit mode when Application.version is "debug". Otherwise it stays null,
    /// which is why StopSimulation null-checks it and CollisionsMatrixHeader.
    /// </summary>
    private GameObject CollisionIgnoreCaptionObject;
    private NodeCollisionField CollisionsMatrixHeader;
    /// <summary>
    /// Holds one entry per mechanism that got a panel section. A non-empty list means a simulation
    /// is showing.
    /// </summary>
    private readonly List<MechanismSimulation> MechanismSimulationList = new List<MechanismSimulation>();
    /// <summary>
    /// Holds one field per non-cloned node of a debug edit-mode mechanism. Both collision callbacks
    /// search all of them, and Apply reads them.
    /// </summary>
    private List<NodeCollisionField> CollisionFields = new List<NodeCollisionField>();
    public List<Assembly.IgnoredCollision> MechanismIgnoreCollisionList { get; } = new List<Assembly.IgnoredCollision>();

    /// <summary>
    /// Spacer rows kept so StopSimulation can destroy them.
    /// </summary>
    private List<GameObject> AddedSpaces = new List<GameObject>();
    /// <summary>
    /// Prevents a second StopSimulation from running while an earlier one is still awaiting its
    /// resets.
    /// </summary>
    private bool IsStopProcessStarted;

    /// <summary>
    /// Returns false only for an empty input or an already running simulation. Otherwise it returns
    /// true, even if no presenter was of a supported kind and nothing was added.
    /// </summary>
    public async Task<bool> StartSimulation(List<MechanismPresenter> Mechanisms, bool editMode)
    {
        if (Mechanisms.Count == 0 || MechanismSimulationList.Count > 0)
        {
            return false;
        }

        foreach (var MechanismPresenter in Mechanisms)
        {
            // Outside edit mode, composite end effectors in a Swiss-type machine building assembly
            // are skipped before EnableVisualProperties, so they get no visual changes and no
            // section.
            if (!editMode && AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding && MechanismPresenter.Mechanism is CompositeEndEffector)
                continue;

            MechanismPresenter.EnableVisualProperties();

            // Robot6Axes and SwissTypeMachine are tested with is, so types derived from them
            // qualify. The others compare GetType() exactly, so a subclass of, say,
            // Rail2LinearAxes would get no section.
            var needToAddSimulation =
                MechanismPresenter.Mechanism is Robot6Axes ||
                MechanismPresenter.Mechanism.GetType() == typeof(CompositeEndEffector) ||
                MechanismPresenter.Mechanism.GetType() == typeof(Cobot6Axes) ||
                MechanismPresenter.Mechanism.GetType() == typeof(RotaryTable1Axis) ||
                MechanismPresenter.Mechanism.GetType() == typeof(RotaryTable2Axes) ||
                MechanismPresenter.Mechanism.GetType() == typeof(Rail1LinearAxis) ||
                MechanismPresenter.Mechanism.GetType() == typeof(Rail2LinearAxes) ||
                MechanismPresenter.Mechanism.GetType() == typeof(Rail3LinearAxes) ||
                MechanismPresenter.Mechanism is SwissTypeMachine ||
                MechanismPresenter.Mechanism.GetType() == typeof(MillingMachine);
            if (needToAddSimulation)
            {
                var mechCaptionObject = Instantiate(TitlePrefab, ContentPanel.transform);
                var mechanismCaptionRectTransform = mechCaptionObject.GetComponent<RectTransform>();
                var simulationSliderRectTransform = SliderPrefab.GetComponent<RectTransform>();
                var mechTxtTitle = mechCaptionObject.GetComponentInChildren<TextMeshProUGUI>();
                // The null check lets a title prefab without a text component still work; the
                // caption is passed through CheckLength(24, false) first.
                if (mechTxtTitle)
                    mechTxtTitle.text = MechanismPresenter.Mechanism.Caption.CheckLength(24, false);
                
                var currentMechanismSliderClassList = new List<SliderClass>();
                // Sliders follow NodePresenters order. A node gets one only if it is not a clone,
                // has an incoming connection place, that connection is a MovableConnection with an
                // engine, and the node is not the mechanism's base.
                foreach (var pair in MechanismPresenter.NodePresenters)
                {
                    if (pair.Node.IsClonedNode)
                        continue;

                    var connectionPlace = pair.Node.GetIncomingConnectionPlace();
                    if (!connectionPlace)
                        continue;

                    // hasEngine stays false for connections that are not MovableConnection. This
                    // keeps those nodes out, which is also what makes the casts in SliderClass and
                    // in the Set as home handler succeed.
                    var hasEngine = false;
                    if (connectionPlace.Connection is MovableConnection)
                        hasEngine = ((MovableConnection) connectionPlace.Connection).HasEngine;

                    var shouldAdd = MechanismPresenter.Base != pair && connectionPlace && hasEngine;
                    if (shouldAdd)
                    {
                        currentMechanismSliderClassList.Add(new SliderClass(pair, SliderPrefab, ContentPanel, pair.Node.GetShortName()));
                    }
                }

                if (editMode)
                {
                    FooterObject = Instantiate(FooterPrefab, ContentPanel.transform);
                    var _new_rectTransform = FooterObject.GetComponent<RectTransform>();

                    // The handler iterates MechanismSimulationList at click time, so one click
                    // stores the current slider value as Home for every slider of every mechanism,
                    // not only this one. It also moves each slider's home marker to match.
                    FooterObject.FindObject("BtnSetAsHome").GetComponent<Button>().ResetAndAddOnClickEvent(() =>
                    {
                        foreach (var mechanismSimulation in MechanismSimulationList)
                        foreach (var sliderClass in mechanismSimulation.SliderClassList)
                        {
                            var conn = (MovableConnection) sliderClass.SimulationSlider.NodePresenter.Node.GetIncomingConnectionPlace().Connection;
                            conn.Home = sliderClass.SimulationSlider.Slider.value;
                            sliderClass.SimulationSlider.HomeValue = conn.Home;
                            sliderClass.SimulationSlider.CalculateHomeImagePosition(conn.Home);
                        }
                    });

                    if (Application.version == "debug")
                    {
                        CollisionIgnoreCaptionObject = Instantiate(CaptionPrefab, ContentPanel.transform);
                        var collisionIgnoreCaptionRectTransform = CollisionIgnoreCaptionObject.GetComponent<RectTransform>();
                        collisionIgnoreCaptionRectTransform.sizeDelta = new Vector2(collisionIgnoreCaptionRectTransform.sizeDelta.x, 30f);

                        var collisionIgnoreCaption = CollisionIgnoreCaptionObject.GetComponentInChildren<TextMeshProUGUI>();
                        if (mechTxtTitle != null)
                        {
                            // This await can resume on a later frame, before this mechanism has
                            // been added to MechanismSimulationList.
                            collisionIgnoreCaption.text = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextCollisionIgnore);
                            collisionIgnoreCaption.color = new Color(0, 0, 0, 1);
                            collisionIgnoreCaption.fontSize = 10.5f;
                            collisionIgnoreCaption.fontStyle = FontStyles.Bold;
                        }

                        // The header row comes first, then one NodeCollisionField per non-cloned
                        // node, so the matrix rows sit under it in node order.
                        CollisionsMatrixHeader = Instantiate(NodeCollisionFieldPrefab, ContentPanel.transform);
                        CollisionsMatrixHeader.InitHeader(MechanismPresenter.NodePresenters);
                        
                        foreach (var pair in MechanismPresenter.NodePresenters)
                        {
                            if (pair.Node.IsClonedNode)
                                continue;
                            
                            var nodeCollisionField = Instantiate(NodeCollisionFieldPrefab, ContentPanel.transform);
                            CollisionFields.Add(nodeCollisionField);
                            
                            var script_nextNodeCollisionField = nodeCollisionField.GetComponent<NodeCollisionField>();
                            if (script_nextNodeCollisionField)
                            {
                                // These delegates let each field call back into the panel: one
                                // mirrors a toggled pair onto its counterpart entry, the other
                                // recolours joints that still collide elsewhere.
                                NodeCollisionField.SyncronizeCollisionDelegate sync = SyncronizeCollisionMatrix;
                                NodeCollisionField.IsJointInAnotherCollisionDelegate isJointInclict = IsJointInAnotherCollision;

                                
                                script_nextNodeCollisionField.Init(pair, MechanismPresenter.NodePresenters, sync, isJointInclict);
                            }
                        }
                    }
                }

                // A spacer closes each mechanism section and is tracked so StopSimulation can
                // remove it.
                var spaceObject = Instantiate(SpaceTemplate, ContentPanel.transform);
                spaceObject.SetActive(true);
                AddedSpaces.Add(spaceObject);

                var btn_home = mechCaptionObject.FindObject("BtnHome");
                var btn_start_demo = mechCaptionObject.FindObject("BtnStartDemo");
                var btn_stop_demo = mechCaptionObject.FindObject("BtnStopDemo");
                var btn_home_button = btn_home.GetComponent<Button>();
                var btn_start_button = btn_start_demo.GetComponent<Button>();
                var btn_stop_button = btn_stop_demo.GetComponent<Button>();

                // The button lambdas below capture this specific entry, so each title row only
                // controls its own mechanism.
                var mechanismSimulation = new MechanismSimulation(MechanismPresenter, mechCaptionObject, currentMechanismSliderClassList, btn_home_button, btn_start_button, btn_stop_button);
                MechanismSimulationList.Add(mechanismSimulation);
                
                btn_home_button.ResetAndAddOnClickEvent(() =>
                {
                    ResetToHomePositions(mechanismSimulation, true);
                });
                
                btn_start_button.ResetAndAddOnClickEvent(() =>
                {
                    StartDemo(mechanismSimulation);
                });

                btn_stop_button.ResetAndAddOnClickEvent(() =>
                {
                    // Stopping cancels the demo tasks first and only then eases every slider back
                    // to home.
                    StopDemo(mechanismSimulation);
                    ResetToHomePositions(mechanismSimulation, true);
                });
            }
        }

        return true;
    }

    /// <summary>
    /// Finds the first entry anywhere in the matrix for which IsMirrorCollision holds and copies
    /// the toggled ignore flag onto it. It then redraws that entry and recolours its first joint.
    /// It stops after that one match, and does nothing if there is none.
    /// </summary>
    private void SyncronizeCollisionMatrix(NodeCollisionField.JointsCollision jointsCollision)
    {
        foreach (var nodeCollisionField in CollisionFields)
        foreach (var jointsCollision_iter in nodeCollisionField.jointsCollisionList)
        {
            if (jointsCollision_iter.IsMirrorCollision(jointsCollision))
            {
                jointsCollision_iter.IsIgnored = jointsCollision.IsIgnored;
                jointsCollision_iter.UpdateCollisionMatrixImage();
                jointsCollision_iter.UpdateFirstJointColor(IsJointInAnotherCollision(jointsCollision_iter));
                return;
            }
        }
    }

    /// <summary>
    /// Returns true when some other entry that is not a mirror of this one, not ignored, and has
    /// status Collision involves this entry's first joint on either side. Example: for entry (A,B),
    /// an un-ignored collision (C,A) gives true, while a collision on (B,A) alone gives false. Only
    /// FirstJoint of the argument is checked, and result is never changed from false.
    /// </summary>
    private bool IsJointInAnotherCollision(NodeCollisionField.JointsCollision jointCollision)
    {
        bool result = false;
        
        foreach (var nodeCollisionField in CollisionFields)
        foreach (var jointsCollision_iter in nodeCollisionField.jointsCollisionList)
        {
            if (jointsCollision_iter != jointCollision && 
                !jointsCollision_iter.IsMirrorCollision(jointCollision) && 
                !jointsCollision_iter.IsIgnored &&
                jointsCollision_iter.CollisionStatus == NodeCollisionField.CollisionStatus.Collision)
            {
                if (jointCollision.FirstJoint == jointsCollision_iter.FirstJoint || jointCollision.FirstJoint == jointsCollision_iter.SecondJoint)
                {
                    return true;
                }
            }
        }
        
        return result;
    }
    
    /// <summary>
    /// Places _mRect at the parent's world position, sets anchors to (1,0)-(0,1) with a centred
    /// pivot, copies the parent's rect size into sizeDelta, and only then reparents it.
    /// </summary>
    public void SetAndStretchToParentSize(RectTransform _mRect, RectTransform _parent)
    {
        _mRect.anchoredPosition = _parent.position;
        _mRect.anchorMin = new Vector2(1, 0);
        _mRect.anchorMax = new Vector2(0, 1);
        _mRect.pivot = new Vector2(0.5f, 0.5f);
        _mRect.sizeDelta = _parent.rect.size;
        _mRect.transform.SetParent(_parent);
    }
    
    /// <summary>
    /// Pushes every matrix entry into the assembly. Ignored pairs are added unless the two nodes
    /// are neighbours, so neighbour pairs are never added here. Pairs not ignored have any existing
    /// record looked up and removed from IgnoreCollisionList.
    /// </summary>
    public void Apply()
    {
        foreach (var nodeCollisionField in CollisionFields)
        foreach (var jointsCollision in nodeCollisionField.jointsCollisionList)
        {
            var firstNodeItem = jointsCollision.FirstJoint.Node;
            var secondNodeItem = jointsCollision.SecondJoint.Node;

            if (jointsCollision.IsIgnored)
            {
                if (!firstNodeItem.IsNeighbourNode(secondNodeItem))
                {
                    AssemblyContext.Assembly.AddIgnoreCollision(firstNodeItem, secondNodeItem);
                }
            }
            else
            {
                var ignoredCollision = AssemblyContext.Assembly.GetCollisionInAssemblyByNodes(firstNodeItem, secondNodeItem);

                if (ignoredCollision != null)
                {
                    AssemblyContext.Assembly.IgnoreCollisionList.Remove(ignoredCollision);
                }
            }
        }
    }
    
    /// <summary>
    /// Because this is async void, callers cannot await it and must rely on callback. If a stop is
    /// already in progress, the call returns at once and its callback never runs.
    /// </summary>
    public async void StopSimulation(bool smoothEnabled, UnityAction callback = null)
    {
        if (IsStopProcessStarted)
            return;
        
        IsStopProcessStarted = true;
        
        try
        {
            var allMechanismsCount = MechanismSimulationList.Count;
            var totalStopedMechanismsCount = 0;

            foreach (var mechanismSimulation in MechanismSimulationList)
            {
                StopDemo(mechanismSimulation);//must be before reset mechanism position otherwise it could leads to collision where no collision is

                // The counter rises inside each reset callback. Without smoothing, the callbacks
                // run synchronously, so the count already equals the total. With smoothing, for
                // three mechanisms the count is 0 here and the loop below yields each frame until
                // it reaches 3.
                ResetToHomePositions(mechanismSimulation, smoothEnabled, () =>
                {
                    RemoveSliders(mechanismSimulation);
                    totalStopedMechanismsCount++;
                });
            }
            
            var remainWaitingFor = allMechanismsCount != totalStopedMechanismsCount;
            // The wait has no timeout; it ends only when every mechanism's reset callback has run.
            while (remainWaitingFor)
            {
                await Task.Yield();
                if (allMechanismsCount == totalStopedMechanismsCount)
                    remainWaitingFor = false;
            }
            
            // Emptying the list is what lets StartSimulation accept a new run.
            MechanismSimulationList.Clear();

            foreach (var addedSpace in AddedSpaces)
            {
                Destroy(addedSpace);
            }
            foreach (var collisionField in CollisionFields)
            {
                Destroy(collisionField.gameObject);
            }

            if (CollisionIgnoreCaptionObject != null)
                Destroy(CollisionIgnoreCaptionObject);
            if (CollisionsMatrixHeader != null)
                Destroy(CollisionsMatrixHeader.gameObject);

            CollisionFields.Clear();
            
            callback?.Invoke();
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }

        // Placed after the catch so the guard is cleared whether the body finished or threw.
        IsStopProcessStarted = false;
    }

    /// <summary>
    /// Swaps the buttons, remembers the current DemoGeneration, and eases all sliders home. Only
    /// then does it build and start the chain. Example with sliders S1, S2, S3: S1 runs min, max,
    /// home; S1's home finishing starts S2's min; and so on. S3's home finishing calls StopDemo.
    /// </summary>
    public void StartDemo(MechanismSimulation mechanismSimulation)
    {
        mechanismSimulation.StartDemoButton.gameObject.SetActive(false);
        mechanismSimulation.StopDemoButton.gameObject.SetActive(true);

        var demoGeneration = mechanismSimulation.DemoGeneration;
        ResetToHomePositions(mechanismSimulation, true, () =>
        {
            // StopDemo increments DemoGeneration. If it ran while the sliders were still easing
            // home, this stale callback exits instead of starting a demo nobody wants.
            if (demoGeneration != mechanismSimulation.DemoGeneration)
                return;

            foreach (var sliderClass in mechanismSimulation.SliderClassList)
                mechanismSimulation.CoroutineTaskList.Add(sliderClass.SliderDemoCoroutineTask());

            // Stops at Count - 1 because the last slider has no successor. Each hand-off happens
            // only when Finished reports manual as false.
            for (var i = 0; i < mechanismSimulation.CoroutineTaskList.Count - 1; i++)
            {
                var nextTask = mechanismSimulation.CoroutineTaskList[i + 1];
                mechanismSimulation.CoroutineTaskList[i].ToHomePosTask.Finished += (manual) =>
                {
                    if (!manual)
                    {
                        nextTask.ToMinPosTask.Start();
                    }
                };
            }
            
            // When the last slider's return home finishes, StopDemo restores the buttons and
            // clears the task list.
            if (mechanismSimulation.CoroutineTaskList.Count > 0)
                mechanismSimulation.CoroutineTaskList[mechanismSimulation.CoroutineTaskList.Count - 1].ToHomePosTask.Finished += (manual) => 
                { 
                    if (!manual) 
                    { 
                        StopDemo(mechanismSimulation); 
                    }
                };

            // With no sliders, nothing starts here, and the Stop button stays shown until it is
            // pressed.
            if (mechanismSimulation.CoroutineTaskList.Count > 0)
                mechanismSimulation.CoroutineTaskList[0].ToMinPosTask.Start();
        });
    }

    /// <summary>
    /// Increments DemoGeneration before anything else so any pending StartDemo callback sees a
    /// mismatch. It then stops all three tasks of every slider and clears the list so the next
    /// StartDemo builds fresh ones. With no demo running, it only bumps the counter and resets the
    /// buttons.
    /// </summary>
    private void StopDemo(MechanismSimulation mechanismSimulation)
    {
        mechanismSimulation.DemoGeneration++;
        foreach (var sliderDemoCoroutineTask in mechanismSimulation.CoroutineTaskList)
        {
            sliderDemoCoroutineTask.ToMinPosTask.Stop();
            sliderDemoCoroutineTask.ToMaxPosTask.Stop();
            sliderDemoCoroutineTask.ToHomePosTask.Stop();
        }

        mechanismSimulation.CoroutineTaskList.Clear();
        
        mechanismSimulation.StartDemoButton.gameObject.SetActive(true);
        mechanismSimulation.StopDemoButton.gameObject.SetActive(false);

    }


    /// <summary>
    /// Runs the parallel move-home routine as one CoroutineTask. The callback fires on Finished
    /// whatever the manual flag is.
    /// </summary>
    private void ResetToHomePositionsWithCoroutines(MechanismSimulation mechanismSimulation, UnityAction callback = null)
    {
        var ctResetToHome = ResetAllToHomeCoroutineTask(mechanismSimulation);
        if (callback != null)
        {
            ctResetToHome.Finished += (manual) =>
            {
                callback?.Invoke();
            };
        }

        ctResetToHome.Start();
    }
    
    private CoroutineTask ResetAllToHomeCoroutineTask(MechanismSimulation mechanismSimulation)
    {
        return new CoroutineTask(MoveAllToHomeCoroutine(mechanismSimulation));
    }

    /// <summary>
    /// Same as the home variant, but targets each slider's DesignTimeValue.
    /// </summary>
    private void ResetToDesignTimeValuePositionsWithCoroutines(MechanismSimulation mechanismSimulation, UnityAction callback = null)
    {
        var ctResetToDesignTimeValue = ResetAllToDesignTimeValueCoroutineTask(mechanismSimulation);
        if (callback != null)
        {
            ctResetToDesignTimeValue.Finished += (manual) =>
            {
                callback();
            };
        }

        ctResetToDesignTimeValue.Start();
    }
    
    private CoroutineTask ResetAllToDesignTimeValueCoroutineTask(MechanismSimulation mechanismSimulation)
    {
        return new CoroutineTask(MoveAllToDesignTimeValueCoroutine(mechanismSimulation));
    }

    /// <summary>
    /// Starts one task per slider at once so all joints move together, then polls each frame until
    /// none is still running. With no sliders, it ends without yielding.
    /// </summary>
    public IEnumerator MoveAllToHomeCoroutine(MechanismSimulation mechanismSimulation)
    {
        var coroutineTaskList = new List<CoroutineTask>();
        foreach (var sliderClass in mechanismSimulation.SliderClassList)
        {
            var newTask = new CoroutineTask(sliderClass.MoveToHomePos());
            coroutineTaskList.Add(newTask);
            newTask.Start();
        }
        
        while (!IsCoroutineTasksFinished(coroutineTaskList))
            yield return null;
    }
    
    public IEnumerator MoveAllToDesignTimeValueCoroutine(MechanismSimulation mechanismSimulation)
    {
        var coroutineTaskList = new List<CoroutineTask>();
        foreach (var sliderClass in mechanismSimulation.SliderClassList)
        {
           var newTask = new CoroutineTask(sliderClass.MoveToDesignTimeValuePos());
            coroutineTaskList.Add(newTask);
            newTask.Start();
        }
        
        while (!IsCoroutineTasksFinished(coroutineTaskList))
            yield return null;
    }

    /// <summary>
    /// Returns true when no task reports Running, including when the list is empty.
    /// </summary>
    private bool IsCoroutineTasksFinished(List<CoroutineTask> CoroutineTaskList)
    {
        foreach (var coroutineTask in CoroutineTaskList)
        {
            if (coroutineTask.Running)
                return false;
        }
        return true;
    }
    
    /// <summary>
    /// First copies each slider's current value into its input field, so the field shows the
    /// pre-reset value. With smoothing, sliders ease home over frames and the callback fires on
    /// completion. Without it, values jump to HomeValue and the callback runs before this method
    /// returns.
    /// </summary>
    public void ResetToHomePositions(MechanismSimulation mechanismSimulation, bool smoothEnabled, UnityAction callback = null)
    {
        foreach (var sliderClass in mechanismSimulation.SliderClassList)
        {
            sliderClass.SimulationSlider.ValueInputField.text = sliderClass.SimulationSlider.Slider.value.ToString();
        }

        if (smoothEnabled)
            ResetToHomePositionsWithCoroutines(mechanismSimulation, callback);
        else
        {
            foreach (var sliderClass in mechanismSimulation.SliderClassList)
            {
                sliderClass.SimulationSlider.Slider.value = sliderClass.SimulationSlider.HomeValue;
            }
            callback?.Invoke();
        }
    }
    
    /// <summary>
    /// Like ResetToHomePositions but targets DesignTimeValue, and it leaves the input fields
    /// untouched.
    /// </summary>
    public void ResetToDesignTimeValuePositions(MechanismSimulation mechanismSimulation, bool smoothEnabled, UnityAction callback = null)
    {
        if (smoothEnabled)
            ResetToDesignTimeValuePositionsWithCoroutines(mechanismSimulation, callback);
        else
        {
            foreach (var sliderClass in mechanismSimulation.SliderClassList)
            {
                sliderClass.SimulationSlider.Slider.value = sliderClass.SimulationSlider.DesignTimeValue;
            }
            callback?.Invoke();
        }
    }

    /// <summary>
    /// Destroys this mechanism's slider rows and title, and empties its list so later resets on the
    /// entry move nothing. It also destroys the shared footer if one is held.
    /// </summary>
    private void RemoveSliders(MechanismSimulation mechanismSimulation)
    {
        foreach (var sliderClass in mechanismSimulation.SliderClassList)
        {
            Destroy(sliderClass.SimulationSlider.gameObject); // Remove slider
        }

        mechanismSimulation.SliderClassList.Clear();
        Destroy(mechanismSimulation.MechanismTitle);

        if (FooterObject)
            Destroy(FooterObject);
    }

    /// <summary>
    /// Per-mechanism record that ties the presenter to its title row, buttons, sliders and running
    /// demo tasks.
    /// </summary>
    public class MechanismSimulation
    {
        public MechanismPresenter MechanismPresenter;
        public List<SliderClass> SliderClassList;
        public GameObject MechanismTitle;
        public Button HomeButton;
        public Button StartDemoButton;
        public Button StopDemoButton;
        /// <summary>
        /// Filled by StartDemo with one entry per slider, and cleared by StopDemo.
        /// </summary>
        public List<SliderDemoCoroutineTask> CoroutineTaskList = new List<SliderDemoCoroutineTask>();
        /// <summary>
        /// Only StopDemo increments this; StartDemo compares it to detect a stop that happened
        /// during its initial reset.
        /// </summary>
        public int DemoGeneration;
        
        public MechanismSimulation (MechanismPresenter MechanismPresenter, GameObject MechanismTitle, List<SliderClass> SliderClassList, Button HomeButton, Button StartDemoButton, Button StopDemoButton)
        {
            this.MechanismPresenter = MechanismPresenter;
            this.MechanismTitle = MechanismTitle;
            this.SliderClassList = SliderClassList;
            this.HomeButton = HomeButton;
            this.StartDemoButton = StartDemoButton;
            this.StopDemoButton = StopDemoButton;
        }
    }
    
    /// <summary>
    /// The three stages of one slider's demo. The stages are linked to each other in
    /// SliderClass.SliderDemoCoroutineTask, and StartDemo links stages across sliders.
    /// </summary>
    public class SliderDemoCoroutineTask
    {
        public CoroutineTask ToMinPosTask { get; set; }
        public CoroutineTask ToMaxPosTask { get; set; }
        public CoroutineTask ToHomePosTask { get; set; }

        public SliderDemoCoroutineTask (CoroutineTask ToMinPosTask, CoroutineTask ToMaxPosTask, CoroutineTask ToHomePosTask)
        {
            this.ToMinPosTask = ToMinPosTask;
            this.ToMaxPosTask = ToMaxPosTask;
            this.ToHomePosTask = ToHomePosTask;
        }
    }

    /// <summary>
    /// Owns the SimulationSlider instantiated for one joint and connects its value changes to the
    /// kinematic solver.
    /// </summary>
    public class SliderClass
    {
        public SimulationSlider SimulationSlider { get; set; }

        /// <summary>
        /// Returns early, leaving SimulationSlider null, when the node has no incoming connection
        /// place. The cast assumes a MovableConnection, which StartSimulation's filter guarantees.
        /// </summary>
        public SliderClass(NodePresenter nodePresenter, SimulationSlider simulationSliderPrefab, GameObject parent, string caption)
        {
            {
                var connectionPlace = nodePresenter.Node.GetIncomingConnectionPlace();
                if (!connectionPlace)
                    return;
                var conn = connectionPlace.Connection;
                var moveableConn = (MovableConnection) conn;

                SimulationSlider = Instantiate(simulationSliderPrefab, parent.transform);
                SimulationSlider.NodePresenter = nodePresenter;
                SimulationSlider.CaptionText.text = caption;
                
                // Without limits, the range shown is minus to plus PublicConstants.Infinity.
                SimulationSlider.MinValueText.text = moveableConn.IsLimitsEnabled ? moveableConn.Min.ToString() : (-PublicConstants.Infinity).ToString();
                SimulationSlider.MaxValueText.text = moveableConn.IsLimitsEnabled ? moveableConn.Max.ToString() : PublicConstants.Infinity.ToString();
                
                // Without limits, the slider cannot be dragged by the user.
                SimulationSlider.Slider.interactable = moveableConn.IsLimitsEnabled;
                SimulationSlider.Slider.minValue = moveableConn.IsLimitsEnabled ? moveableConn.Min : -PublicConstants.Infinity;
                SimulationSlider.Slider.maxValue = moveableConn.IsLimitsEnabled ? moveableConn.Max : PublicConstants.Infinity;
                // Snaps to whole numbers only when the node has AxisParameters and its control is
                // Indexed.
                SimulationSlider.Slider.wholeNumbers = nodePresenter.Node.AxisParameters ? nodePresenter.Node.AxisParameters.Control == AxisParameters.AxisControl.Indexed : false;
                // The range is set before the value because a Unity Slider clamps value into the
                // current min and max.
                SimulationSlider.Slider.value = moveableConn.Home;
                SimulationSlider.DesignTimeValue = moveableConn.DesignTimeValue;
                SimulationSlider.HomeValue = moveableConn.Home;
                SimulationSlider.PreviousValue = SimulationSlider.Slider.value;
                
                SimulationSlider.ValueInputField.text = SimulationSlider.Slider.value.ToString();
                
                SimulationSlider.t = 0f;
                
                //move to home
                MechanismPresenterKinematicSolver.SetNodeHomePosition(SimulationSlider.NodePresenter);

                // Dispatches on the exact connection type. A MovableConnection that is neither
                // RotaryConnection nor LinearConnection moves nothing.
                SimulationSlider.OnSliderValueChanged += (val) =>
                {
                    if (conn.GetType() == typeof(RotaryConnection))
                    {
                        MechanismPresenterKinematicSolver.SetRotaryNodePosition(nodePresenter, val);
                    } else if (conn.GetType() == typeof(LinearConnection))
                    {
                        MechanismPresenterKinematicSolver.SetLinearNodePosition(nodePresenter, val);
                    }
                };
            }
        }

        /// <summary>
        /// t grows by Time.deltaTime, so the move takes about one second, and the break at t &gt;=
        /// 1 ends it exactly on the target because Mathf.Lerp clamps t. An unbounded minimum is
        /// replaced by -360. Example: from 30 towards -90 at 0.02 s per frame, after 10 frames t is
        /// 0.2 and the value is 6.
        /// </summary>
        public IEnumerator MoveToMinPos(bool delayAfterComplete = false)
        {
            //call only itself coroutine
            var initPos = SimulationSlider.Slider.value;
            if (initPos != SimulationSlider.Slider.minValue)
            {
                var minValue = SimulationSlider.Slider.minValue;
                if (SimulationSlider.Slider.minValue <= -PublicConstants.Infinity)
                    minValue = -360f;
                // The t <= 2 bound never ends the loop, since the check at 1 breaks first. The
                // move is skipped when already at the minimum.
                for (var t = 0f; t <= 2f; t += Time.deltaTime)
                {
                    SimulationSlider.SetSliderValue(Mathf.Lerp(initPos, minValue, t));
                    if (t >= 1.0f)
                        break;
                    yield return null;
                }
            }

            if (delayAfterComplete)
                yield return new WaitForSeconds(0.3f);
        }

        /// <summary>
        /// Mirror of MoveToMinPos: about one second towards maxValue, with 360 used in place of an
        /// unbounded maximum.
        /// </summary>
        public IEnumerator MoveToMaxPos(bool delayAfterComplete = false)
        {
            var initPos = SimulationSlider.Slider.value;
            if (initPos != SimulationSlider.Slider.maxValue)
            {
                var maxValue = SimulationSlider.Slider.maxValue;
                if (SimulationSlider.Slider.maxValue >= PublicConstants.Infinity)
                    maxValue = 360f;
                for (var t = 0f; t <= 2f; t += Time.deltaTime)
                {
                    SimulationSlider.SetSliderValue(Mathf.Lerp(initPos, maxValue, t));
                    if (t >= 1.0f)
                        break;
                    yield return null;
                }
            }

            if (delayAfterComplete)
                yield return new WaitForSeconds(0.3f);
        }

        /// <summary>
        /// Moves at twice the rate, about half a second. A slider with an unbounded maximum jumps
        /// straight to HomeValue instead, since only maxValue is checked.
        /// </summary>
        public IEnumerator MoveToHomePos(bool delayAfterComplete = false)
        {
            //call only itself coroutine
            var initPos = SimulationSlider.Slider.value;
            if (initPos != SimulationSlider.HomeValue)
            {
                if (SimulationSlider.Slider.maxValue >= PublicConstants.Infinity)
                    SimulationSlider.SetSliderValue(SimulationSlider.HomeValue);
                else
                {
                    for (var t = 0f; t <= 2f; t += Time.deltaTime * 2.0f)
                    {
                        SimulationSlider.SetSliderValue(Mathf.Lerp(initPos, SimulationSlider.HomeValue, t));
                        if (t >= 1f)
                            break;
                        yield return null;
                    }
                }
            }

            if (delayAfterComplete)
                yield return new WaitForSeconds(0.3f);
        }
        
        /// <summary>
        /// Same timing and unbounded-range jump as MoveToHomePos, aimed at DesignTimeValue.
        /// </summary>
        public IEnumerator MoveToDesignTimeValuePos(bool delayAfterComplete = false)
        {
            //call only itself coroutine
            var initPos = SimulationSlider.Slider.value;
            if (initPos != SimulationSlider.DesignTimeValue)
            {
                if (SimulationSlider.Slider.maxValue >= PublicConstants.Infinity)
                    SimulationSlider.SetSliderValue(SimulationSlider.DesignTimeValue);
                else
                {
                    for (var t = 0f; t <= 2f; t += Time.deltaTime * 2.0f)
                    {
                        SimulationSlider.SetSliderValue(Mathf.Lerp(initPos, SimulationSlider.DesignTimeValue, t));
                        if (t >= 1f)
                            break;
                        yield return null;
                    }
                }
            }

            if (delayAfterComplete)
                yield return new WaitForSeconds(0.3f);
        }

        /// <summary>
        /// Calling an iterator method does not run its body, so each stage reads Slider.value only
        /// when its task starts. Max therefore starts from where Min ended. Min finishing starts
        /// Max, and Max finishing starts Home, each only when manual is false.
        /// </summary>
        public SliderDemoCoroutineTask SliderDemoCoroutineTask()
        {
            var sliderMinPosCoroutine = MoveToMinPos(true);
            var sliderMaxPosCoroutine = MoveToMaxPos(true);
            var sliderHomePosCoroutine = MoveToHomePos(true);

            var ctMinPos = new CoroutineTask(sliderMinPosCoroutine);
            var ctMaxPos = new CoroutineTask(sliderMaxPosCoroutine);
            var ctHomePos = new CoroutineTask(sliderHomePosCoroutine);

            ctMinPos.Finished += (manual) =>
            {
                if (!manual)
                {
                    ctMaxPos.Start();
                }
            };
            ctMaxPos.Finished += (manual) =>
            {
                if (!manual)
                {
                    ctHomePos.Start();
                }
            };
            // This handler does nothing; StartDemo attaches its own handler to the Home stage.
            ctHomePos.Finished += (manual) =>
            {
            };

            return new SliderDemoCoroutineTask(ctMinPos, ctMaxPos, ctHomePos);
        }

    }

    /// <summary>
    /// Wraps one presenter in a list and always uses edit mode, so the edit-mode skip never
    /// applies. EnableVisualProperties is then called again inside the main overload.
    /// </summary>
    public async Task<bool> StartSimulation(MechanismPresenter Mechanism)
    {
        var mechanismPresenterList = new List<MechanismPresenter>();
        mechanismPresenterList.Add(Mechanism);
        Mechanism.EnableVisualProperties();
        return await StartSimulation(mechanismPresenterList, true);
    }
}
