/*
 * Edits an assembly's settings through a Unity panel and lets the caller either keep or undo those
 * edits. Init snapshots the current values into the Cached fields and then calls PreparePanel,
 * which fills every control and shows or hides control groups by assembly mode. The listeners that
 * Start attaches write user edits to AssemblyContext.Assembly.AssemblySettings and use the private
 * Set...Val helpers to keep dependent controls consistent. The shared IsResetMode flag separates
 * code-driven control changes from user input. Apply or ResetToCachedValues ends a session, and
 * both call Clear, so a new Init is needed before the next session.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Component.UI.DropDown.Extensions;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper.Data;
using Assets.Scripts.Helper.UI;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Mechanisms;

/// <summary>
/// Panel that edits the assembly settings. Most controls write to
/// AssemblyContext.Assembly.AssemblySettings immediately. The Cached fields hold the values from
/// Init so ResetToCachedValues can undo those edits. The name is the exception: it is kept in
/// CachedAssemblyName and committed only by Apply.
/// </summary>
public class AssemblySettingsPanel : MonoBehaviour
{
    /// <summary>
    /// Edits in this field only update CachedAssemblyName. Assembly.Name changes only when Apply
    /// runs.
    /// </summary>
    public TMP_InputField NameInputField;
    public TMP_Dropdown SimulationResolution;

    public GameObject FirstDelim;
    public Toggle UseArc;

    /// <summary>
    /// Each label and toggle pair here is dimmed or enabled together by the style helpers. Labels
    /// stay visible, and only their colour alpha changes.
    /// </summary>
    public TMP_Text TextUseArcsXYPlane;
    public Toggle CBUseArcsXYPlane;

    public TMP_Text TextUseArcsYZPlane;
    public Toggle CBUseArcsYZPlane;

    public TMP_Text TextUseArcsZXPlane;
    public Toggle CBUseArcsZXPlane;

    public TMP_Text TextCirclesDivision;
    public TMP_Dropdown CirclesDivision;

    public TMP_Text TextMinArcLength;
    public TMP_InputField MinArcLength;

    public TMP_Text TextMaxArcRadius;
    public TMP_InputField MaxArcRadius;

    public TMP_Text TextSpatialArcs;
    public Toggle SpatialArcs;

    public TMP_Text TextMinDistance;
    public TMP_InputField MinDistance;

    public TMP_Text TextReorientationMode;
    public TMP_Dropdown ReorientationMode;

    /// <summary>
    /// When this box is ticked, the units dropdown and value field below it are locked and show the
    /// 0.5 mm default.
    /// </summary>
    public Toggle DetectionToleranceByDefault;
    public TMP_Text TextUnits;
    public TMP_Dropdown DetectionToleranceUnits;
    public TMP_Text TextToleranceValue;
    public TMP_InputField ToleranceValue;
    public TMP_Dropdown ToolChangeOutputMode;

    /// <summary>
    /// The Available boxes for polar and cylindrical interpolation control whether the matching
    /// CNCSup box is usable. Together they also decide whether the rapid-inside-interpolation box
    /// is usable.
    /// </summary>
    public Toggle CBPolarAvailable;
    public TMP_Text TextCNCSupPolar;
    public Toggle CBCNCSupPolar;

    public Toggle CBCylindAvailable;
    public TMP_Text TextCNCSupCylind;
    public Toggle CBCNCSupCylind;

    public TMP_Text TextAllowRapidInsideCNCInterpolation;
    public Toggle CBAllowRapidInsideCNCInterpolation;

    /// <summary>
    /// The TCPM availability box dims and locks the three TCPM compensation boxes but does not
    /// change their ticks.
    /// </summary>
    public Toggle CBTCPMAvailable;
    public GameObject CompensationModeTCPMBeforeDelim;
    public TMP_Text TextTCPMIndexed5AxisCompensationMode;
    public Toggle CheckBoxIsTCPMToolTipCompensated;
    public Toggle CheckBoxIsTCPMWorkpieceZeroCompensated;
    public Toggle CheckBoxIsTCPMCoordinateAxesCompensated;
    public TMP_Text TextIsTCPMToolTipCompensated;
    public TMP_Text TextIsTCPMWorkpieceZeroCompensated;
    public TMP_Text TextIsTCPMCoordinateAxesCompensated;

    /// <summary>
    /// Visibility is switched on this dropdown's parent object, not on the dropdown itself.
    /// </summary>
    public TMP_Dropdown SelectMainRobotInAssembly;
    /// <summary>
    /// Cloned once per cached robot in PreparePanel. Each clone needs a TMP_Text on its root object
    /// and a TMP_InputField with an InputFieldValidationVis component somewhere below it.
    /// </summary>
    public GameObject RobotChannelSelectorTemplate;
    /// <summary>
    /// Besides being shown or hidden with the robot cell group, this object's sibling index is used
    /// to position the generated channel selectors.
    /// </summary>
    public GameObject FirstDelim_2;
    public Toggle SnapBaseToPositioner;
    public Toggle MoveCSWithRobotBase;
    public TMP_Dropdown RobotBaseAxisID;
    public Toggle SwapToolAndWorkpieceFrames;
    public Toggle FanucIsParallelJoints23;

    public GameObject FlipsDelim;
    public Toggle DefaultFlips;
    public Toggle FlipA1;
    public Toggle FlipA3;
    public Toggle FlipA5;

    public GameObject CompensationModeBeforeDelim;
    public TMP_Text TextIndexed5AxisCompensationMode;
    public Toggle CheckBoxIsToolTipCompensated;
    public Toggle CheckBoxIsWorkpieceZeroCompensated;
    public Toggle CheckBoxIsCoordinateAxesCompensated;

    /// <summary>
    /// Holds the pending name, not just a snapshot. Both the name field listener and the assembly's
    /// name-changed event overwrite it.
    /// </summary>
    private string CachedAssemblyName;
    /// <summary>
    /// Restored by ResetToCachedValues only when the cached robot still exists as a Unity object.
    /// </summary>
    private Robot CachedSelectMainRobotInAssembly;

    private bool CachedSnapBaseToPositioner;
    private bool CachedMoveCSWithRobotBase;
    private string CachedRobotBaseAxisID;
    private bool CachedIsFanucParallelJoints23;
    private bool CachedSwapToolAndWorkpieceFrames;
    /// <summary>
    /// Pairs each robot with the channel it had at Init, sorted by channel. These pairs are used
    /// both to create the channel selectors and to restore channels on reset.
    /// </summary>
    private List<(Robot Robot, int Channel)> CachedRobotsChannel = new List<(Robot Robot, int Channel)>();
    /// <summary>
    /// Selectors instantiated by PreparePanel, kept so Clear can destroy them.
    /// </summary>
    private List<GameObject> AddedRobotsChannelSelectors = new List<GameObject>();

    private bool CachedUseArc;
    private bool CachedSpatialArcs;
    /// <summary>
    /// The dropdown listener writes this setting through SetCirclesDivision with an index, but the
    /// cache holds and restores the setting's own string value.
    /// </summary>
    private string CachedCirclesDivision;
    private float CachedMinArcLength;
    private float CachedMaxArcRadius;
    private float CachedMinDistance;
    private bool CachedDefaultFlips;
    private bool CachedFlipA1;
    private bool CachedFlipA3;
    private bool CachedFlipA5;
    private string CachedSimulationResolution;
    private string CachedReorientationMode;
    private bool CachedPolarAvailable;
    private bool CachedCNCSupPolar;
    private bool CachedCylindAvailable;
    private bool CachedCNCSupCylind;
    private bool CachedAllowRapidInsideCNCInterpolation;
    private bool CachedTCPMAvailable;
    private bool CachedUseArcsInXYPlane;
    private bool CachedUseArcsInYZPlane;
    private bool CachedUseArcsInZXPlane;
    private bool CachedIsToolTipCompensated;
    private bool CachedIsWorkpieceZeroCompensated;
    private bool CachedIsCoordinateAxesCompensated;
    private bool CachedIsTCPMToolTipCompensated;
    private bool CachedIsTCPMWorkpieceZeroCompensated;
    private bool CachedIsTCPMCoordinateAxesCompensated;
    private string CachedToolChangeOutputMode;
    /// <summary>
    /// The tolerance is cached as separate units and value, and ResetToCachedValues restores the
    /// two in that order.
    /// </summary>
    private Assembly.Units CachedToleranceUnits;
    private float CachedToleranceValue;

    /// <summary>
    /// Outline colours for the style helpers, a mid grey of 175/255 for normal controls and a
    /// lighter grey of 215/255 for non-interactable ones.
    /// </summary>
    private UICustomStyle UICustomStyle = new UICustomStyle()
    {
        NormalOutlineColor = new Color(175f / 255f, 175f / 255f, 175f / 255f),
        NonInteractableOutlineColor = new Color(215f / 255f, 215f / 255f, 215f / 255f)
    };
    /// <summary>
    /// While true, control listeners return early. Code that sets control values sets this flag so
    /// the programmatic changes are not treated as user edits.
    /// </summary>
    private bool IsResetMode;
    /// <summary>
    /// Maps each rail dropdown option to that rail's GUID, because the dropdown itself only holds
    /// captions.
    /// </summary>
    private Dictionary<TMP_Dropdown.OptionData, string> RailsOptionDataGuids = new Dictionary<TMP_Dropdown.OptionData, string>();
    /// <summary>
    /// Set true at the end of a successful Init and set false by Clear, so Apply and
    /// ResetToCachedValues both leave it false.
    /// </summary>
    public bool IsInitialized { get; private set; } = false;

    /// <summary>
    /// The settings are reset first so that PreparePanel reloads the controls from the reset
    /// values.
    /// </summary>
    public void ResetSettings()
    {
        // The reset acts on the live settings object. The Cached fields are untouched, so a later
        // ResetToCachedValues still returns to the Init snapshot, not to the reset defaults.
        AssemblyContext.Assembly.AssemblySettings.Reset();
        // PreparePanel runs under IsResetMode, so refilling the controls does not write them back
        // through the guarded listeners.
        PreparePanel();
    }

    /// <summary>
    /// The caches of scalar settings are not cleared here. Only the robot and channel state, and
    /// the generated selectors, are dropped.
    /// </summary>
    public void Clear()
    {
        // The next ResetToCachedValues then skips the main robot restore unless Init runs again.
        CachedSelectMainRobotInAssembly = null;
        CachedRobotsChannel.Clear();

        // Unity's Destroy takes effect at the end of the current frame, but the list is emptied
        // immediately so later code does not touch the old selectors.
        foreach (GameObject itm in AddedRobotsChannelSelectors)
            Destroy(itm);
        AddedRobotsChannelSelectors.Clear();

        IsInitialized = false;
    }

    /// <summary>
    /// Caches the current state for cancel, then fills the controls. Returns false and logs the
    /// error when any step throws. Note that an exception inside PreparePanel is caught and logged
    /// there, not here.
    /// </summary>
    public bool Init(AssemblySettings settings)
    {
        // Stays true unless an exception escapes before PreparePanel is started.
        bool res = true;

        try
        {
            // Clearing first drops the selectors and channel pairs of any earlier session so they
            // are not merged into this one.
            Clear();

            // The name comes from the live assembly rather than from the settings argument. Until
            // Apply, it is changed only through the name field and the name-changed event.
            CachedAssemblyName = AssemblyContext.Assembly.Name;
            CachedSelectMainRobotInAssembly = AssemblyContext.Assembly.SelectedMainRobot;

            // Robots come from the parameters panel's AssemblyRobots list, not from GetMechanisms.
            // As an example, robots with channels 2, 0 and 1 are sorted to 0, 1, 2. List.Sort is
            // not stable, so robots that share a channel may appear in any order.
            foreach (Robot robot in UIContext.AssemblyParametersPanel.AssemblyRobots)
                CachedRobotsChannel.Add((robot, robot.GetChannel()));
            // Ascending by channel. The selectors are created in this order.
            CachedRobotsChannel.Sort((itm1, itm2) => itm1.Channel > itm2.Channel ? 1 : (itm1.Channel == itm2.Channel ? 0 : -1));

            // The scalar values are read from the settings argument. ResetToCachedValues writes
            // them into AssemblyContext.Assembly.AssemblySettings, and PreparePanel also reads
            // that object, so the argument and the live settings should be the same instance.
            CachedSnapBaseToPositioner = settings.SnapBaseToPositioner;
            CachedMoveCSWithRobotBase = settings.MoveCSWithRobotBase;
            CachedRobotBaseAxisID = settings.RobotBaseAxisID;
            CachedIsFanucParallelJoints23 = settings.IsFanucParallelJoints23;
            CachedSwapToolAndWorkpieceFrames = settings.SwapToolAndWorkpieceFrames;

            CachedUseArc = settings.UseArc;
            CachedUseArcsInXYPlane = settings.UseArcsInXYPlane;
            CachedUseArcsInYZPlane = settings.UseArcsInYZPlane;
            CachedUseArcsInZXPlane = settings.UseArcsInZXPlane;
            CachedSpatialArcs = settings.SpatialArcs;
            CachedCirclesDivision = settings.CirclesDivision;
            CachedMinArcLength = settings.MinArcLength;
            CachedMaxArcRadius = settings.MaxArcRadius;
            CachedMinDistance = settings.MinDistance;
            CachedDefaultFlips = settings.DefaultFlips;
            CachedFlipA1 = settings.FlipA1;
            CachedFlipA3 = settings.FlipA3;
            CachedFlipA5 = settings.FlipA5;
            CachedSimulationResolution = settings.SimulationResolution;
            CachedReorientationMode = settings.ReorientationMode;
            CachedPolarAvailable = settings.PolarAvailable;
            CachedCNCSupPolar = settings.CNCSupPolar;
            CachedCylindAvailable = settings.CylindAvailable;
            CachedCNCSupCylind = settings.CNCSupCylind;
            CachedAllowRapidInsideCNCInterpolation = settings.AllowRapidInsideCNCInterpolation;

            CachedIsToolTipCompensated = settings.IsToolTipCompensated;
            CachedIsWorkpieceZeroCompensated = settings.IsWorkpieceZeroCompensated;
            CachedIsCoordinateAxesCompensated = settings.IsCoordinateAxesCompensated;

            CachedTCPMAvailable = settings.TCPMAvailable;
            CachedIsTCPMToolTipCompensated = settings.IsTCPMToolTipCompensated;
            CachedIsTCPMWorkpieceZeroCompensated = settings.IsTCPMWorkpieceZeroCompensated;
            CachedIsTCPMCoordinateAxesCompensated = settings.IsTCPMCoordinateAxesCompensated;

            CachedToolChangeOutputMode = settings.ToolChangeOutputMode;
            // Units and Value are read separately, so Value is captured as expressed under the
            // units current at Init.
            CachedToleranceUnits = settings.GougeDetectionTolerance.Units;
            CachedToleranceValue = settings.GougeDetectionTolerance.Value;

            // PreparePanel is async void and is not awaited. Init can therefore return and set
            // IsInitialized while the panel is still being filled after the first phrase lookup,
            // and PreparePanel's own exceptions never reach this catch.
            PreparePanel();

            IsInitialized = true;
        }
        catch (Exception ex)
        {
            // When this path is taken, IsInitialized stays false and the Cached fields may be only
            // partly filled.
            res = false;
            MLogger.Error(ex);
        }

        return res;
    }

    /// <summary>
    /// Only the name needs committing here, since all other controls have already written to the
    /// settings live.
    /// </summary>
    public void Apply()
    {
        // CachedAssemblyName holds the latest text typed into the name field, or the latest
        // external rename, whichever came last.
        AssemblyContext.Assembly.Name = CachedAssemblyName;
        // Name changes are signalled here explicitly. The other settings were already written live
        // by the listeners.
        AssemblyContext.Assembly.InvokeDataChanged();

        // Clear drops the channel snapshot, so a later ResetToCachedValues before another Init
        // cannot restore robot channels.
        Clear();
    }

    public void ResetToCachedValues()
    {
        // Restores into the live settings object. No control is refreshed here, so the panel needs
        // another Init before it matches the restored values.
        AssemblySettings settings = AssemblyContext.Assembly.AssemblySettings;

        // A null or destroyed cached robot is skipped here, using Unity's implicit bool check on
        // objects.
        if (CachedSelectMainRobotInAssembly)
            AssemblyContext.Assembly.SelectedMainRobot = CachedSelectMainRobotInAssembly;

        // Channel selectors write to their robots as the user types, so every robot in the
        // snapshot gets its Init channel back here.
        foreach ((Robot Robot, int Channel) itm in CachedRobotsChannel)
            itm.Robot.SetChannel(itm.Channel);

        // Assembly.Name is not touched, because name edits never left CachedAssemblyName.
        settings.SnapBaseToPositioner = CachedSnapBaseToPositioner;
        settings.MoveCSWithRobotBase = CachedMoveCSWithRobotBase;
        settings.RobotBaseAxisID = CachedRobotBaseAxisID;
        settings.IsFanucParallelJoints23 = CachedIsFanucParallelJoints23;
        settings.SwapToolAndWorkpieceFrames = CachedSwapToolAndWorkpieceFrames;

        // UseArc is restored before the plane flags, but these are plain property writes and no
        // listener or helper runs between them.
        settings.UseArc = CachedUseArc;
        settings.UseArcsInXYPlane = CachedUseArcsInXYPlane;
        settings.UseArcsInYZPlane = CachedUseArcsInYZPlane;
        settings.UseArcsInZXPlane = CachedUseArcsInZXPlane;
        settings.SpatialArcs = CachedSpatialArcs;
        settings.CirclesDivision = CachedCirclesDivision;
        settings.MinArcLength = CachedMinArcLength;
        settings.MaxArcRadius = CachedMaxArcRadius;
        settings.MinDistance = CachedMinDistance;
        settings.DefaultFlips = CachedDefaultFlips;
        settings.FlipA1 = CachedFlipA1;
        settings.FlipA3 = CachedFlipA3;
        settings.FlipA5 = CachedFlipA5;
        settings.SimulationResolution = CachedSimulationResolution;
        settings.ReorientationMode = CachedReorientationMode;
        settings.PolarAvailable = CachedPolarAvailable;
        settings.CNCSupPolar = CachedCNCSupPolar;
        settings.CylindAvailable = CachedCylindAvailable;
        settings.CNCSupCylind = CachedCNCSupCylind;
        settings.AllowRapidInsideCNCInterpolation = CachedAllowRapidInsideCNCInterpolation;

        settings.IsToolTipCompensated = CachedIsToolTipCompensated;
        settings.IsWorkpieceZeroCompensated = CachedIsWorkpieceZeroCompensated;
        settings.IsCoordinateAxesCompensated = CachedIsCoordinateAxesCompensated;

        settings.TCPMAvailable = CachedTCPMAvailable;
        settings.IsTCPMToolTipCompensated = CachedIsTCPMToolTipCompensated;
        settings.IsTCPMWorkpieceZeroCompensated = CachedIsTCPMWorkpieceZeroCompensated;
        settings.IsTCPMCoordinateAxesCompensated = CachedIsTCPMCoordinateAxesCompensated;

        settings.ToolChangeOutputMode = CachedToolChangeOutputMode;
        // Units go back first, so the cached number is applied under the same units it was read
        // in.
        settings.GougeDetectionTolerance.Units = CachedToleranceUnits;
        settings.GougeDetectionTolerance.SetValue(CachedToleranceValue);

        Clear();
    }

    public void OnEnable()
    {
        // Each activation localizes the option captions of the five dropdowns, passing this panel
        // as the owner.
        CirclesDivision.LocalizeDropDown(this);
        SimulationResolution.LocalizeDropDown(this);
        ReorientationMode.LocalizeDropDown(this);
        DetectionToleranceUnits.LocalizeDropDown(this);
        ToolChangeOutputMode.LocalizeDropDown(this);
    }

    void Awake()
    {
    }

    void Start()
    {
        // An external rename replaces any pending name edit. Setting the field text below also
        // fires the name field listener, which stores the same value again.
        AssemblyContext.Assembly.OnAssemblyNameChanged += () =>
        {
            if (IsResetMode)
                return;

            CachedAssemblyName = AssemblyContext.Assembly.Name;
            NameInputField.text = AssemblyContext.Assembly.Name;
        };
        // Only the pending name changes here, so typing never renames the assembly until Apply.
        NameInputField.onValueChanged.AddListener((string value) =>
        {
            if (IsResetMode)
                return;

            CachedAssemblyName = value;
        });
        SnapBaseToPositioner.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.SnapBaseToPositioner = value;
        });
        MoveCSWithRobotBase.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.MoveCSWithRobotBase = value;
        });
        // RobotBaseAxisID may be unassigned in the inspector, so it is null-checked here and again
        // before each use.
        RobotBaseAxisID?.onValueChanged.AddListener((int value) =>
        {
            if (IsResetMode)
                return;

            // The index is turned into its option object and then into a GUID through
            // RailsOptionDataGuids. An option missing from that map leaves the setting unchanged.
            if (RobotBaseAxisID && RailsOptionDataGuids.TryGetValue(RobotBaseAxisID.options[value], out string guid))
                AssemblyContext.Assembly.AssemblySettings.RobotBaseAxisID = guid;
        });
        FanucIsParallelJoints23.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.IsFanucParallelJoints23 = value;
        });
        SwapToolAndWorkpieceFrames.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.SwapToolAndWorkpieceFrames = value;
        });
        // Order matters here. The setting is written first, then SetUseArcsBodyVal and
        // SetUseArcsVal restyle and reset the controls under IsResetMode, and finally the plane
        // flags are written to match.
        UseArc.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.UseArc = value;

            // Both helpers style and tick the plane boxes, and SetUseArcsBodyVal also resets the
            // arc length, radius, distance and mode controls when arcs go off.
            SetUseArcsBodyVal(value);
            SetUseArcsVal(value);

            // Turning arcs on always enables the XY plane and leaves YZ and ZX untouched. Turning
            // them off clears all three planes.
            if (!value)
                AssemblyContext.Assembly.AssemblySettings.UseArcsInXYPlane = AssemblyContext.Assembly.AssemblySettings.UseArcsInYZPlane = AssemblyContext.Assembly.AssemblySettings.UseArcsInZXPlane = value;
            else
                AssemblyContext.Assembly.AssemblySettings.UseArcsInXYPlane = true;
        });
        // Turning spatial arcs off shows 0.5 and the first reorientation mode in the controls.
        // MinDistance and ReorientationMode in the settings keep their stored values.
        SpatialArcs.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.SpatialArcs = value;
            SetSpaticalArcsBodyVal(value);
        });
        // Only the option index is passed, and SetCirclesDivision turns the index into the stored
        // value.
        CirclesDivision.onValueChanged.AddListener((int value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.SetCirclesDivision(value);
        });
        // Text that ParseStrToFloat rejects is ignored, so while the user types, the setting
        // follows each version of the text that parses and keeps the last accepted number
        // otherwise.
        MinArcLength.onValueChanged.AddListener((string value) =>
        {
            if (IsResetMode || !MathUtils.ParseStrToFloat(value, out float res))
                return;

            AssemblyContext.Assembly.AssemblySettings.MinArcLength = res;
        });
        MaxArcRadius.onValueChanged.AddListener((string value) =>
        {
            if (IsResetMode || !MathUtils.ParseStrToFloat(value, out float res))
                return;

            AssemblyContext.Assembly.AssemblySettings.MaxArcRadius = res;
        });
        MinDistance.onValueChanged.AddListener((string value) =>
        {
            if (IsResetMode || !MathUtils.ParseStrToFloat(value, out float res))
                return;

            AssemblyContext.Assembly.AssemblySettings.MinDistance = res;
        });
        // The three flip listeners ignore the box clearing done by SetDefaultFlipsBodyVal, because
        // that helper sets IsResetMode first.
        DefaultFlips.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.DefaultFlips = value;
            SetDefaultFlipsBodyVal(value);
        });
        FlipA1.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.FlipA1 = value;
        });
        FlipA3.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.FlipA3 = value;
        });
        FlipA5.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.FlipA5 = value;
        });
        SimulationResolution.onValueChanged.AddListener((int value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.SetSimulationResolution(value);
        });
        ReorientationMode.onValueChanged.AddListener((int value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.SetReorientationMode(value);
        });
        // Unticking keeps whatever tolerance is stored and only unlocks the controls. Ticking also
        // resets the controls outside IsResetMode, so the units and value listeners may fire as
        // well. For example, with inches selected, setting index 0 makes the units listener write
        // millimetres, and the "0.5" text is parsed and stored again through SetValue.
        DetectionToleranceByDefault.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            if (value)
            {
                // Default tolerance is 0.5 mm. SetDefaultToleranceBodyVal writes the same "0.5"
                // text with IsResetMode set.
                AssemblyContext.Assembly.AssemblySettings.GougeDetectionTolerance.SetValue(Assembly.Units.MilliMeter, 0.5f);
                DetectionToleranceUnits.value = 0;
                ToleranceValue.text = AssemblyContext.Assembly.AssemblySettings.GougeDetectionTolerance.GetValue(Assembly.Units.MilliMeter).ToString();
            }
            SetDefaultToleranceBodyVal(value); //always
        });
        // Only the units change here. The text shown afterwards comes from the tolerance object,
        // so any conversion between units is done there.
        DetectionToleranceUnits.onValueChanged.AddListener((int value) =>
        {
            if (IsResetMode)
                return;

            // Index 0 means millimetres and any other index means inches. The stored value is
            // re-displayed in the new unit without firing the value listener.
            AssemblyContext.Assembly.AssemblySettings.GougeDetectionTolerance.Units = value == 0 ? Assembly.Units.MilliMeter : Assembly.Units.Inches;
            IsResetMode = true;
            ToleranceValue.text = AssemblyContext.Assembly.AssemblySettings.GougeDetectionTolerance.Value.ToString();
            IsResetMode = false;
        });
        // SetValue gets no unit argument, and the units are chosen only by the dropdown above.
        ToleranceValue.onValueChanged.AddListener((string value) =>
        {
            if (IsResetMode || !MathUtils.ParseStrToFloat(value, out float newValue))
                return;

            AssemblyContext.Assembly.AssemblySettings.GougeDetectionTolerance.SetValue(newValue);
        });
        // The plane boxes are only interactable while UseArc is on, and each writes its own flag
        // live.
        CBUseArcsXYPlane.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.UseArcsInXYPlane = value;
        });
        CBUseArcsYZPlane.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.UseArcsInYZPlane = value;
        });
        CBUseArcsZXPlane.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.UseArcsInZXPlane = value;
        });
        // SetPolarAvailableVal runs first because it may untick the rapid box, and the check below
        // reads that box. For example, turning polar off with cylindrical off and rapid ticked:
        // the helper unticks rapid, so the setting is cleared. With cylindrical on, the rapid box
        // keeps its tick and the setting is left as it was.
        CBPolarAvailable.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            SetPolarAvailableVal(value);
            AssemblyContext.Assembly.AssemblySettings.PolarAvailable = value;

            if (!value)
            {
                AssemblyContext.Assembly.AssemblySettings.CNCSupPolar = value;

                // Turning polar off clears the rapid setting only when its box is already off.
                if (!CBAllowRapidInsideCNCInterpolation.isOn)
                    AssemblyContext.Assembly.AssemblySettings.AllowRapidInsideCNCInterpolation = value;
            }
        });
        CBCNCSupPolar.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.CNCSupPolar = value;
        });
        // Mirrors the polar listener. SetCylindAvailableVal reads the polar box to decide whether
        // the rapid box is unticked before the check below.
        CBCylindAvailable.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            SetCylindAvailableVal(value);
            AssemblyContext.Assembly.AssemblySettings.CylindAvailable = value;

            if (!value)
            {
                AssemblyContext.Assembly.AssemblySettings.CNCSupCylind = value;

                // As in the polar path above, the rapid setting is cleared only when its box is
                // off.
                if (!CBAllowRapidInsideCNCInterpolation.isOn)
                    AssemblyContext.Assembly.AssemblySettings.AllowRapidInsideCNCInterpolation = value;
            }
        });
        CBCNCSupCylind.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.CNCSupCylind = value;
        });
        // Unlike the availability paths, a direct tick writes the rapid setting even though the
        // box's usability depends on the two availability boxes.
        CBAllowRapidInsideCNCInterpolation.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.AllowRapidInsideCNCInterpolation = value;
        });
        // The dropdown index is passed through, and SetToolChangeOutputMode turns it into the
        // stored mode.
        ToolChangeOutputMode.onValueChanged.AddListener((int value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.SetToolChangeOutputMode(value);
        });
        // This listener has no IsResetMode guard, so filling the dropdown in PreparePanel also
        // sets SelectedMainRobot. The index follows GetMechanisms order, and out-of-range indices
        // are ignored.
        SelectMainRobotInAssembly.onValueChanged.AddListener((int value) =>
        {
            List<Robot> robots = AssemblyContext.Assembly.GetMechanisms<Robot>();
            if (value < robots.Count)
                AssemblyContext.Assembly.SelectedMainRobot = robots[value];
        });
        // Turning TCPM off dims the three TCPM boxes but keeps their ticks and their stored
        // settings.
        CBTCPMAvailable.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.TCPMAvailable = value;
            SetTCPMAvailableBodyVal(value);
        });
        // The three indexed 5-axis compensation boxes each write their own flag live, with no
        // effect on each other.
        CheckBoxIsToolTipCompensated.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.IsToolTipCompensated = value;
        });
        CheckBoxIsWorkpieceZeroCompensated.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.IsWorkpieceZeroCompensated = value;
        });
        CheckBoxIsCoordinateAxesCompensated.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.IsCoordinateAxesCompensated = value;
        });
        CheckBoxIsTCPMToolTipCompensated.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.IsTCPMToolTipCompensated = value;
        });
        CheckBoxIsTCPMWorkpieceZeroCompensated.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.IsTCPMWorkpieceZeroCompensated = value;
        });
        CheckBoxIsTCPMCoordinateAxesCompensated.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode)
                return;

            AssemblyContext.Assembly.AssemblySettings.IsTCPMCoordinateAxesCompensated = value;
        });
    }

    private void SetUseArcsVal(bool val)
    {
        // Only the three plane labels and boxes are styled here. SetUseArcsBodyVal covers the
        // wider arc group.
        UICustomStyle.ChangeTextsColorAlphaByBoolValue(val,
            TextUseArcsXYPlane, TextUseArcsYZPlane, TextUseArcsZXPlane);

        UICustomStyle.SetUIComponentsInteractable(val,
            CBUseArcsXYPlane, CBUseArcsYZPlane, CBUseArcsZXPlane);

        // Box changes happen under IsResetMode so they do not reach the plane listeners. The
        // UseArc listener writes the matching settings itself.
        IsResetMode = true;
        if (!val)
        {
            CBUseArcsXYPlane.isOn = CBUseArcsYZPlane.isOn = CBUseArcsZXPlane.isOn = val;
        }
        else
            CBUseArcsXYPlane.isOn = true;

        IsResetMode = false;
    }

    /// <summary>
    /// Dims and locks the cylindrical support box, and decides whether the rapid option stays
    /// usable together with the polar box.
    /// </summary>
    private void SetCylindAvailableVal(bool val)
    {
        UICustomStyle.ChangeTextsColorAlphaByBoolValue(val,
            TextCNCSupCylind);
        // The rapid option stays available while either polar or cylindrical interpolation is
        // available. It is forced off only when both are off.
        UICustomStyle.ChangeTextsColorAlphaByBoolValue(val || CBPolarAvailable.isOn,
            TextAllowRapidInsideCNCInterpolation);

        UICustomStyle.SetUIComponentsInteractable(val,
            CBCNCSupCylind);
        UICustomStyle.SetUIComponentsInteractable(val || CBPolarAvailable.isOn,
            CBAllowRapidInsideCNCInterpolation);

        // Boxes are only ever unticked here, never ticked. Turning availability back on leaves
        // them off until the user ticks them.
        IsResetMode = true;
        if (!val)
        {
            CBCNCSupCylind.isOn = val;
        }

        if (!val && !CBPolarAvailable.isOn)
        {
            CBAllowRapidInsideCNCInterpolation.isOn = false;
        }
        IsResetMode = false;
    }

    /// <summary>
    /// Same rules as SetCylindAvailableVal with the roles of polar and cylindrical swapped.
    /// </summary>
    private void SetPolarAvailableVal(bool val)
    {
        UICustomStyle.ChangeTextsColorAlphaByBoolValue(val,
            TextCNCSupPolar);
        UICustomStyle.ChangeTextsColorAlphaByBoolValue(val || CBCylindAvailable.isOn,
            TextAllowRapidInsideCNCInterpolation);

        UICustomStyle.SetUIComponentsInteractable(val,
            CBCNCSupPolar);
        UICustomStyle.SetUIComponentsInteractable(val || CBCylindAvailable.isOn,
            CBAllowRapidInsideCNCInterpolation);

        IsResetMode = true;
        if (!val)
        {
            CBCNCSupPolar.isOn = val;
        }

        if (!val && !CBCylindAvailable.isOn)
        {
            CBAllowRapidInsideCNCInterpolation.isOn = false;
        }
        IsResetMode = false;
    }

    /// <summary>
    /// The logic is inverted: ticking the default box disables the units and value controls, and
    /// unticking enables them.
    /// </summary>
    private void SetDefaultToleranceBodyVal(bool val)
    {
        UICustomStyle.ChangeTextsColorAlphaByBoolValue(!val,
            TextUnits, TextToleranceValue);

        UICustomStyle.SetUIComponentsInteractable(!val,
            DetectionToleranceUnits, ToleranceValue);

        // The controls show millimetres and 0.5 here, but the tolerance setting itself is not
        // written.
        if (val)
        {
            IsResetMode = true;
            DetectionToleranceUnits.value = 0;
            ToleranceValue.text = "0.5";
            IsResetMode = false;
        }
    }

    /// <summary>
    /// Styling only. No box value or setting changes here.
    /// </summary>
    private void SetTCPMAvailableBodyVal(bool val)
    {
        UICustomStyle.ChangeTextsColorAlphaByBoolValue(val,
            TextIsTCPMToolTipCompensated, TextIsTCPMWorkpieceZeroCompensated,
            TextIsTCPMCoordinateAxesCompensated);

        UICustomStyle.SetUIComponentsInteractable(val,
            CheckBoxIsTCPMToolTipCompensated, CheckBoxIsTCPMWorkpieceZeroCompensated,
            CheckBoxIsTCPMCoordinateAxesCompensated);
    }

    private void SetUseArcsBodyVal(bool val)
    {
        // All arc-related labels are dimmed together. SpatialArcs is handled separately below, by
        // setting its interactable flag directly.
        UICustomStyle.ChangeTextsColorAlphaByBoolValue(val, TextUseArcsXYPlane,
            TextUseArcsYZPlane, TextUseArcsZXPlane, TextCirclesDivision,
            TextMinArcLength, TextMaxArcRadius, TextMinDistance, TextSpatialArcs, TextReorientationMode);
        UICustomStyle.SetUIComponentsInteractable(val,
            CBUseArcsXYPlane, CBUseArcsYZPlane, CBUseArcsZXPlane, CirclesDivision,
            MinArcLength, MaxArcRadius, MinDistance, ReorientationMode);

        // IsResetMode is left false on return, whatever its value when this helper was called.
        IsResetMode = true;
        SpatialArcs.interactable = val;

        if (!val)
        {
            CBUseArcsXYPlane.isOn = CBUseArcsYZPlane.isOn = CBUseArcsZXPlane.isOn = val;
            // Setting -1 and then 0 makes the dropdown register a change even when it already
            // shows 0, so the shown value refreshes.
            CirclesDivision.value = -1;
            CirclesDivision.value = 0;
            // These are the default arc values shown when arcs are disabled. Only the controls
            // change here, under IsResetMode, and the settings themselves are not written.
            MinArcLength.text = "3";
            MaxArcRadius.text = "1000";
            SpatialArcs.isOn = true;
            MinDistance.text = "0.5";
            ReorientationMode.value = -1;
            ReorientationMode.value = 0;
        }
        else
            CBUseArcsXYPlane.isOn = true;

        IsResetMode = false;
    }

    /// <summary>
    /// Dims and locks the minimum distance and reorientation controls, which only matter for
    /// spatial arcs.
    /// </summary>
    private void SetSpaticalArcsBodyVal(bool val)
    {
        UICustomStyle.ChangeTextsColorAlphaByBoolValue(val, TextMinDistance, TextReorientationMode);
        UICustomStyle.SetUIComponentsInteractable(val, MinDistance, ReorientationMode);

        if (!val)
        {
            IsResetMode = true;
            MinDistance.text = "0.5";
            ReorientationMode.value = -1;
            ReorientationMode.value = 0;
            IsResetMode = false;
        }
    }

    private void SetDefaultFlipsBodyVal(bool val)
    {
        // With default flips on, the individual flips are locked and cleared on screen only. The
        // FlipA settings keep their stored values.
        UICustomStyle.SetCheckBoxsInteractableVal(!val, FlipA1, FlipA3, FlipA5);

        // This clearing uses IsResetMode, so the FlipA settings are not written.
        if (val)
        {
            IsResetMode = true;
            FlipA1.isOn = false;
            FlipA3.isOn = false;
            FlipA5.isOn = false;
            IsResetMode = false;
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Fills every control from the live settings in a fixed order and sets IsResetMode for the
    /// duration. Group visibility depends on the assembly mode, and it rebuilds the robot, channel
    /// and rail selections.
    /// </summary>
    async void PreparePanel()
    {
        try
        {
            IsResetMode = true;
            // Assigned under IsResetMode, so the name listener does not overwrite
            // CachedAssemblyName here.
            NameInputField.text = AssemblyContext.Assembly.Name;
            SimulationResolution.SetLocalizableDropDownValue(AssemblyContext.Assembly.AssemblySettings.GetSimulationResolution());

            // Only these three modes change visibility. For any other mode, each group keeps
            // whatever active state it already had.
            if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.RobotCellBuilding)
            {
                SnapBaseToPositioner.gameObject.SetActive(true);
                MoveCSWithRobotBase.gameObject.SetActive(true);
                SwapToolAndWorkpieceFrames.gameObject.SetActive(true);
                FirstDelim_2.SetActive(true);

                // The options are added in GetMechanisms order, which is also the order the
                // selection listener indexes into. If several robots are flagged as main, the last
                // one flagged is selected. If none is flagged, the dropdown keeps its previous
                // index.
                List<Robot> robots = AssemblyContext.Assembly.GetMechanisms<Robot>();
                if (robots.Count > 0)
                {
                    SelectMainRobotInAssembly.transform.parent.gameObject.SetActive(true);
                    SelectMainRobotInAssembly.options.Clear();
                    foreach (Robot robot in robots)
                    {
                        SelectMainRobotInAssembly.options.Add(new TMP_Dropdown.OptionData(robot.Caption));
                        if (robot.IsMainRobotInAssembly)
                            SelectMainRobotInAssembly.value = SelectMainRobotInAssembly.options.Count - 1;
                    }

                    SelectMainRobotInAssembly.RefreshShownValue();
                }
                else
                    SelectMainRobotInAssembly.transform.parent.gameObject.SetActive(false);

                foreach ((Robot Robot, int Channel) robotChannels in CachedRobotsChannel)
                {
                    // One channel selector is created per cached robot, placed just before
                    // FirstDelim_2. Clear destroys them, so each Init rebuilds the list instead of
                    // stacking copies.
                    GameObject robotChannelSelector = Instantiate(RobotChannelSelectorTemplate, FirstDelim_2.transform.parent);
                    robotChannelSelector.SetActive(true);
                    // Instantiate appends the clone as the last child, then this moves it in front
                    // of the element just before FirstDelim_2. For example, with FirstDelim_2 at
                    // index 5, the clone moves to 4, the old child at 4 moves to 5 and
                    // FirstDelim_2 to 6. A second clone then goes to 5, so the clones keep cache
                    // order.
                    robotChannelSelector.transform.SetSiblingIndex(FirstDelim_2.transform.GetSiblingIndex() - 1);
                    AddedRobotsChannelSelectors.Add(robotChannelSelector);

                    TMP_Text robotName = robotChannelSelector.GetComponent<TMP_Text>();
                    // This await yields while IsResetMode is still true, so listeners on the other
                    // controls ignore user edits until the remaining setup finishes.
                    robotName.text = await PhraseResolver.ResolvePhrase(Localization.StringsKeys.Text.TextRobotChannel, robotChannels.Item1.Caption.CheckLength(17, true));
                    TMP_InputField tmpInputField = robotChannelSelector.GetComponentInChildren<TMP_InputField>();
                    InputFieldValidationVis validator = tmpInputField.GetComponent<InputFieldValidationVis>();
                    // The field shows the robot's current channel. The text is set before the
                    // listener is attached, so this first fill does not call SetChannel.
                    tmpInputField.text = robotChannels.Item1.GetChannel().ToString();
                    // Channel edits write straight to the robot and bypass IsResetMode. An empty
                    // or non-integer text leaves the channel unchanged and only marks the field
                    // invalid.
                    tmpInputField.onValueChanged.AddListener((string value) =>
                    {
                        // Examples: "12" sets channel 12 and marks the field valid, "-3" parses
                        // and is applied as -3, while "" and "1a" leave the channel unchanged and
                        // mark the field invalid. int.TryParse also accepts leading and trailing
                        // spaces.
                        bool isOk = value != null && value.Length > 0;
                        if (int.TryParse(value, out int val))
                            robotChannels.Item1.SetChannel(val);
                        else
                            isOk = false;

                        validator.ChangeVisual(isOk);
                    });
                }

                // In robot cell mode, the flip group and the indexed compensation group are shown.
                // The CNC interpolation and TCPM groups are hidden.
                FlipsDelim.gameObject.SetActive(true);
                DefaultFlips.gameObject.SetActive(true);
                FlipA1.gameObject.SetActive(true);
                FlipA3.gameObject.SetActive(true);
                FlipA5.gameObject.SetActive(true);

                FirstDelim.gameObject.SetActive(true);
                CBPolarAvailable.gameObject.SetActive(false);
                CBCNCSupPolar.gameObject.SetActive(false);
                CBCylindAvailable.gameObject.SetActive(false);
                CBCNCSupCylind.gameObject.SetActive(false);
                CBAllowRapidInsideCNCInterpolation.gameObject.SetActive(false);

                CompensationModeBeforeDelim.SetActive(true);
                TextIndexed5AxisCompensationMode.gameObject.SetActive(true);
                CheckBoxIsToolTipCompensated.gameObject.SetActive(true);
                CheckBoxIsWorkpieceZeroCompensated.gameObject.SetActive(true);
                CheckBoxIsCoordinateAxesCompensated.gameObject.SetActive(true);

                CBTCPMAvailable.gameObject.SetActive(false);
                CompensationModeTCPMBeforeDelim.SetActive(false);
                TextTCPMIndexed5AxisCompensationMode.gameObject.SetActive(false);
                CheckBoxIsTCPMToolTipCompensated.gameObject.SetActive(false);
                CheckBoxIsTCPMWorkpieceZeroCompensated.gameObject.SetActive(false);
                CheckBoxIsTCPMCoordinateAxesCompensated.gameObject.SetActive(false);
            }
            else if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.MillingMachineBuilding)
            {
                // Milling mode hides every robot-specific control and shows the CNC interpolation
                // and TCPM groups instead of the indexed compensation group.
                SnapBaseToPositioner.gameObject.SetActive(false);
                MoveCSWithRobotBase.gameObject.SetActive(false);
                SwapToolAndWorkpieceFrames.gameObject.SetActive(false);
                FirstDelim_2.SetActive(false);
                SelectMainRobotInAssembly.transform.parent.gameObject.SetActive(false);
                FlipsDelim.gameObject.SetActive(false);
                DefaultFlips.gameObject.SetActive(false);
                FlipA1.gameObject.SetActive(false);
                FlipA3.gameObject.SetActive(false);
                FlipA5.gameObject.SetActive(false);

                FirstDelim.gameObject.SetActive(true);
                CBPolarAvailable.gameObject.SetActive(true);
                CBCNCSupPolar.gameObject.SetActive(true);
                CBCylindAvailable.gameObject.SetActive(true);
                CBCNCSupCylind.gameObject.SetActive(true);
                CBAllowRapidInsideCNCInterpolation.gameObject.SetActive(true);

                CompensationModeBeforeDelim.SetActive(false);
                TextIndexed5AxisCompensationMode.gameObject.SetActive(false);
                CheckBoxIsToolTipCompensated.gameObject.SetActive(false);
                CheckBoxIsWorkpieceZeroCompensated.gameObject.SetActive(false);
                CheckBoxIsCoordinateAxesCompensated.gameObject.SetActive(false);

                CBTCPMAvailable.gameObject.SetActive(true);
                CompensationModeTCPMBeforeDelim.SetActive(true);
                TextTCPMIndexed5AxisCompensationMode.gameObject.SetActive(true);
                CheckBoxIsTCPMToolTipCompensated.gameObject.SetActive(true);
                CheckBoxIsTCPMWorkpieceZeroCompensated.gameObject.SetActive(true);
                CheckBoxIsTCPMCoordinateAxesCompensated.gameObject.SetActive(true);
            }
            else if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding)
            {
                // Swiss-type mode shows only the TCPM group from the mode-dependent sets, and it
                // also hides FirstDelim.
                SnapBaseToPositioner.gameObject.SetActive(false);
                MoveCSWithRobotBase.gameObject.SetActive(false);
                SwapToolAndWorkpieceFrames.gameObject.SetActive(false);
                FirstDelim_2.SetActive(false);
                SelectMainRobotInAssembly.transform.parent.gameObject.SetActive(false);
                FlipsDelim.gameObject.SetActive(false);
                DefaultFlips.gameObject.SetActive(false);
                FlipA1.gameObject.SetActive(false);
                FlipA3.gameObject.SetActive(false);
                FlipA5.gameObject.SetActive(false);

                FirstDelim.gameObject.SetActive(false);
                CBPolarAvailable.gameObject.SetActive(false);
                CBCNCSupPolar.gameObject.SetActive(false);
                CBCylindAvailable.gameObject.SetActive(false);
                CBCNCSupCylind.gameObject.SetActive(false);
                CBAllowRapidInsideCNCInterpolation.gameObject.SetActive(false);

                CompensationModeBeforeDelim.SetActive(false);
                TextIndexed5AxisCompensationMode.gameObject.SetActive(false);
                CheckBoxIsToolTipCompensated.gameObject.SetActive(false);
                CheckBoxIsWorkpieceZeroCompensated.gameObject.SetActive(false);
                CheckBoxIsCoordinateAxesCompensated.gameObject.SetActive(false);

                CBTCPMAvailable.gameObject.SetActive(true);
                CompensationModeTCPMBeforeDelim.SetActive(true);
                TextTCPMIndexed5AxisCompensationMode.gameObject.SetActive(true);
                CheckBoxIsTCPMToolTipCompensated.gameObject.SetActive(true);
                CheckBoxIsTCPMWorkpieceZeroCompensated.gameObject.SetActive(true);
                CheckBoxIsTCPMCoordinateAxesCompensated.gameObject.SetActive(true);
            }

            // Values are loaded into every control whether or not it is visible in the current
            // mode.
            SnapBaseToPositioner.isOn = AssemblyContext.Assembly.AssemblySettings.SnapBaseToPositioner;
            FanucIsParallelJoints23.isOn = AssemblyContext.Assembly.AssemblySettings.IsFanucParallelJoints23;
            MoveCSWithRobotBase.isOn = AssemblyContext.Assembly.AssemblySettings.MoveCSWithRobotBase;
            SwapToolAndWorkpieceFrames.isOn = AssemblyContext.Assembly.AssemblySettings.SwapToolAndWorkpieceFrames;
            CirclesDivision.SetLocalizableDropDownValue(AssemblyContext.Assembly.AssemblySettings.GetCirclesDivision());
            MinArcLength.text = MathUtils.FloatToString(AssemblyContext.Assembly.AssemblySettings.MinArcLength);
            MaxArcRadius.text = MathUtils.FloatToString(AssemblyContext.Assembly.AssemblySettings.MaxArcRadius);
            // Spatial arcs show as on only while arcs are enabled overall. This keeps the
            // dependent fields consistent with UseArc before the body setters run.
            SpatialArcs.isOn = AssemblyContext.Assembly.AssemblySettings.SpatialArcs && AssemblyContext.Assembly.AssemblySettings.UseArc;
            MinDistance.text = MathUtils.FloatToString(AssemblyContext.Assembly.AssemblySettings.MinDistance);
            ReorientationMode.SetLocalizableDropDownValue(AssemblyContext.Assembly.AssemblySettings.GetReorientationMode());
            // UseArc is set before the body helpers so their calls below can read UseArc.isOn.
            UseArc.isOn = AssemblyContext.Assembly.AssemblySettings.UseArc;
            // SetUseArcsBodyVal resets the arc fields to their defaults when arcs are off. The
            // plane boxes are set only after it, so stored plane values are not overwritten by
            // that reset.
            SetUseArcsBodyVal(UseArc.isOn);
            // Minimum distance and reorientation are enabled only when both arcs and spatial arcs
            // are on.
            SetSpaticalArcsBodyVal(UseArc.isOn && SpatialArcs.isOn);
            CBUseArcsXYPlane.isOn = AssemblyContext.Assembly.AssemblySettings.UseArcsInXYPlane;
            CBUseArcsYZPlane.isOn = AssemblyContext.Assembly.AssemblySettings.UseArcsInYZPlane;
            CBUseArcsZXPlane.isOn = AssemblyContext.Assembly.AssemblySettings.UseArcsInZXPlane;

            CheckBoxIsToolTipCompensated.isOn = AssemblyContext.Assembly.AssemblySettings.IsToolTipCompensated;
            CheckBoxIsWorkpieceZeroCompensated.isOn = AssemblyContext.Assembly.AssemblySettings.IsWorkpieceZeroCompensated;
            CheckBoxIsCoordinateAxesCompensated.isOn = AssemblyContext.Assembly.AssemblySettings.IsCoordinateAxesCompensated;

            // All five interpolation boxes are filled before either availability helper runs.
            CBPolarAvailable.isOn = AssemblyContext.Assembly.AssemblySettings.PolarAvailable;
            CBCNCSupPolar.isOn = AssemblyContext.Assembly.AssemblySettings.CNCSupPolar;
            CBCylindAvailable.isOn = AssemblyContext.Assembly.AssemblySettings.CylindAvailable;
            CBCNCSupCylind.isOn = AssemblyContext.Assembly.AssemblySettings.CNCSupCylind;
            CBAllowRapidInsideCNCInterpolation.isOn = AssemblyContext.Assembly.AssemblySettings.AllowRapidInsideCNCInterpolation;
            // These setters run after all interpolation boxes are filled, because each one reads
            // the other family's box to decide whether the rapid option stays available.
            SetPolarAvailableVal(CBPolarAvailable.isOn);
            SetCylindAvailableVal(CBCylindAvailable.isOn);

            CheckBoxIsTCPMToolTipCompensated.isOn = AssemblyContext.Assembly.AssemblySettings.IsTCPMToolTipCompensated;
            CheckBoxIsTCPMWorkpieceZeroCompensated.isOn = AssemblyContext.Assembly.AssemblySettings.IsTCPMWorkpieceZeroCompensated;
            CheckBoxIsTCPMCoordinateAxesCompensated.isOn = AssemblyContext.Assembly.AssemblySettings.IsTCPMCoordinateAxesCompensated;
            // The TCPM boxes are filled first, then styled by availability. Dimming does not clear
            // their ticks.
            CBTCPMAvailable.isOn = AssemblyContext.Assembly.AssemblySettings.TCPMAvailable;
            SetTCPMAvailableBodyVal(CBTCPMAvailable.isOn);

            DefaultFlips.isOn = AssemblyContext.Assembly.AssemblySettings.DefaultFlips;
            // Flips must be set after this call. With defaults on, the call clears all three, and
            // the stored values then override that.
            SetDefaultFlipsBodyVal(DefaultFlips.isOn);
            FlipA1.isOn = AssemblyContext.Assembly.AssemblySettings.FlipA1;
            FlipA3.isOn = AssemblyContext.Assembly.AssemblySettings.FlipA3;
            FlipA5.isOn = AssemblyContext.Assembly.AssemblySettings.FlipA5;

            // The default box is ticked only for exactly 0.5 millimetres. The same length given in
            // inches counts as a custom value.
            DetectionToleranceByDefault.isOn = AssemblyContext.Assembly.AssemblySettings.GougeDetectionTolerance.Value == 0.5f && AssemblyContext.Assembly.AssemblySettings.GougeDetectionTolerance.Units == Assembly.Units.MilliMeter;
            // For a stored 0.5 mm tolerance, the box is ticked and the locked controls show index
            // 0 and 0.5. For a stored 0.5 in tolerance, the box stays off and the unlocked
            // controls show index 1 and 0.5.
            SetDefaultToleranceBodyVal(DetectionToleranceByDefault.isOn);
            // Index 0 is millimetres and index 1 is inches, the same mapping the units listener
            // uses.
            DetectionToleranceUnits.SetLocalizableDropDownValue(AssemblyContext.Assembly.AssemblySettings.GougeDetectionTolerance.Units == Assembly.Units.MilliMeter ? 0 : 1);
            ToleranceValue.text = MathUtils.FloatToString(AssemblyContext.Assembly.AssemblySettings.GougeDetectionTolerance.Value);
            SimulationResolution.SetLocalizableDropDownValue(AssemblyContext.Assembly.AssemblySettings.GetSimulationResolution());
            if (RobotBaseAxisID)
            {
                // Options are created anew on each fill, so the old option keys could never match
                // again and are dropped.
                RailsOptionDataGuids.Clear();
                List<Rail1LinearAxis> rails = AssemblyContext.Assembly.GetMechanisms<Rail1LinearAxis>();
                if (rails.Count > 0)
                {
                    // With exactly one rail the dropdown is filled but its active state is left as
                    // it already was. It is shown only when there are two or more rails, and
                    // hidden when there are none.
                    if (rails.Count > 1)
                        RobotBaseAxisID.gameObject.SetActive(true);

                    RobotBaseAxisID.options.Clear();
                    foreach (Rail1LinearAxis rail in rails)
                    {
                        TMP_Dropdown.OptionData option = new TMP_Dropdown.OptionData(rail.Caption);
                        RobotBaseAxisID.options.Add(option);
                        // Each option is selected as it is added, so when no rail's GUID matches
                        // the stored RobotBaseAxisID, the last rail ends up selected. The code
                        // below then writes that rail's GUID back into the settings.
                        RobotBaseAxisID.value = RobotBaseAxisID.options.Count - 1; //set last value by default
                        int newIndex = RobotBaseAxisID.options.IndexOf(option);
                        // The GUID is keyed by the option object itself, so two rails with the
                        // same caption still map to their own GUIDs.
                        RailsOptionDataGuids.Add(option, rail.GUID);
                        if (newIndex >= 0 && rail.GUID.Equals(AssemblyContext.Assembly.AssemblySettings.RobotBaseAxisID))
                            RobotBaseAxisID.value = newIndex;
                    }

                    // The shown selection is written back to the settings, so opening the panel
                    // can change RobotBaseAxisID even though the user made no edit.
                    TMP_Dropdown.OptionData selectedOption = RobotBaseAxisID.options[RobotBaseAxisID.value];
                    if (RailsOptionDataGuids.ContainsKey(selectedOption))
                        AssemblyContext.Assembly.AssemblySettings.RobotBaseAxisID = RailsOptionDataGuids[selectedOption];
                }
                else
                    RobotBaseAxisID.gameObject.SetActive(false);
            }
            // The Fanuc option is shown whenever the assembly contains any Fanuc robot, in every
            // mode.
            FanucIsParallelJoints23.gameObject.SetActive(AssemblyContext.Assembly.GetRobotsByType(RobotType.Fanuc).Count > 0);
            ToolChangeOutputMode.SetLocalizableDropDownValue(AssemblyContext.Assembly.AssemblySettings.GetToolChangeOutputMode());

            // This is skipped when an exception is thrown above, which leaves IsResetMode true.
            // Every guarded listener then ignores input until some later call clears the flag.
            IsResetMode = false;
        }
        catch (Exception ex)
        {
            // On this path the controls may be only partly filled, and any selectors created so
            // far stay in AddedRobotsChannelSelectors until Clear destroys them.
            MLogger.Error(ex);
        }
    }
}
