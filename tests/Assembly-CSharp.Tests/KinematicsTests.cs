/*
 * Each test builds by hand the UI pieces a panel would get from its prefab, attaches them to
 * presenters made by Host.Present, and then checks the joint's transform or the panel's state. The
 * tests that use the assembly call Host.Reset first, so they do not see mechanisms left by an
 * earlier test. Nodes are reached as NodePresenters[1], the presenter made for the mechanism's
 * second node, and its joint is that node's incoming connection. Start is sent by hand after the
 * fields are assigned, because the code it runs reads those fields.
 */
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.KinematicSolvers;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Simulation sliders (SimulationPanel.SliderClass over a blank slider prefab) drive the joints through
/// MechanismPresenterKinematicSolver, within the joint limits.
/// </summary>
public class KinematicsTests
{
    /// <summary>
    /// The root stays inactive while its parts are attached, and every part ends up under it, so
    /// SliderClass receives one complete object it can use as its prefab, with the Slider, input
    /// field, texts and Home marker already set.
    /// </summary>
    private static SimulationSlider SliderPrefab()
    {
        var go = new GameObject("SimulationSlider");
        go.SetActive(false);
        var slider = go.AddComponent<SimulationSlider>();
        slider.Slider = new GameObject("Slider").AddComponent<Slider>();
        var input = new GameObject("ValueInputField");
        input.AddComponent<EventTrigger>();
        input.AddComponent<InputFieldScrollHandler>();
        new GameObject("Text").AddComponent<TextMeshProUGUI>().transform.SetParent(input.transform);
        slider.ValueInputField = input.AddComponent<TMP_InputField>();
        slider.MinValueText = new GameObject("Min").AddComponent<TextMeshProUGUI>();
        slider.MaxValueText = new GameObject("Max").AddComponent<TextMeshProUGUI>();
        slider.CaptionText = new GameObject("Caption").AddComponent<TextMeshProUGUI>();
        // Home sits inside a Strip that has a RectTransform, so HomePosition has a RectTransform
        // parent like the other parts of the slider.
        var strip = new GameObject("Strip", typeof(RectTransform));
        slider.HomePosition = (RectTransform)new GameObject("Home", typeof(RectTransform)).transform;
        slider.HomePosition.SetParent(strip.transform);
        foreach (var part in new Component[] { slider.Slider, input.transform, slider.MinValueText, slider.MaxValueText, slider.CaptionText, strip.transform })
            part.transform.SetParent(go.transform);
        return slider;
    }

    /// <summary>
    /// The InputFieldValidationVis sits on the same object as the input field, which is why the Min
    /// and Max validators are later fetched from the fields with GetComponent.
    /// </summary>
    private static TMP_InputField Field(string name)
    {
        var go = new GameObject(name);
        new GameObject("Text").AddComponent<TextMeshProUGUI>().transform.SetParent(go.transform);
        new GameObject("Placeholder").AddComponent<TextMeshProUGUI>().transform.SetParent(go.transform);
        go.AddComponent<InputFieldValidationVis>();
        return go.AddComponent<TMP_InputField>();
    }

    /// <summary>
    /// Creating the object with typeof(RectTransform) replaces its plain Transform, so the cast
    /// succeeds.
    /// </summary>
    private static RectTransform Rect(string name) => (RectTransform)new GameObject(name, typeof(RectTransform)).transform;

    /// <summary>
    /// The slider made by SliderClass is activated and sent Start before it is returned, so its
    /// range and starting position are set before a test reads them.
    /// </summary>
    private static SimulationSlider SliderFor(NodePresenter node)
    {
        var slider = new SimulationPanel.SliderClass(node, SliderPrefab(), new GameObject("Sliders"), node.Node.Name).SimulationSlider;
        slider.gameObject.SetActive(true);
        slider.gameObject.SendMessage("Start");
        return slider;
    }

    [Fact]
    public void RotarySliderTurnsTheJointWithinItsLimits()
    {
        Host.Reset();
        var table = Mechanism.CreateMechanism(typeof(RotaryTable1Axis));
        AssemblyContext.Assembly.AddMechanism(table);
        var presenter = Host.Present(table);
        var axis = presenter.NodePresenters[1];
        var joint = (RotaryConnection)axis.Node.GetIncomingConnectionPlace().Connection;
        joint.IsLimitsEnabled = true;
        joint.Min = -90;
        joint.Max = 90;
        // Home is given a value different from DesignTimeValue, so the first angle check shows the
        // slider starts the joint at home rather than at its design value.
        joint.Home = 10;
        joint.DesignTimeValue = 0;

        // With limits enabled, the slider's range comes from the joint's Min and Max.
        var slider = SliderFor(axis);
        Assert.Equal(-90, slider.Slider.minValue);
        Assert.Equal(90, slider.Slider.maxValue);
        // Created at home: the joint is turned by the home value about its local Y axis.
        Assert.Equal(Quaternion.Euler(0, -10, 0).eulerAngles.y, axis.NodeGO.transform.localEulerAngles.y, 3);

        // Angles are compared through Quaternion.Euler(...).eulerAngles.y because localEulerAngles
        // reports values in 0..360, so a turn of -45 reads as 315.
        slider.Slider.value = 45;
        Assert.Equal(Quaternion.Euler(0, -45, 0).eulerAngles.y, axis.NodeGO.transform.localEulerAngles.y, 3);
        // Moving the slider also writes the value into the input field as text.
        Assert.Equal("45", slider.ValueInputField.text);

        // The joint's placement as the scheme stores it (right-handed) converts back to the same matrix.
        var placed = axis.NodeGO.transform.localToWorldMatrix;
        // Converting to right-handed and back must give the original matrix, checked entry by
        // entry to four decimals.
        var back = MathUtils.Convert_Matrix_RightToLeft(MathUtils.Convert_Matrix_LeftToRight(placed));
        for (int i = 0; i < 16; i++)
            Assert.Equal(placed[i], back[i], 4);
        // Two unit quaternions for the same rotation have a dot product of +1 or -1 (q and -q
        // describe the same rotation), hence the Abs.
        Assert.Equal(1f, Mathf.Abs(Quaternion.Dot(axis.NodeGO.transform.rotation, MathUtils.ExtractRotationFromMatrix(placed))), 4);

        // Past the limit the slider stops at it, and so does the joint.
        slider.Slider.value = 150;
        // 150 lies beyond Max, so the slider clamps it to 90 and the joint stops at -90.
        Assert.Equal(90, slider.Slider.value);
        Assert.Equal(Quaternion.Euler(0, -90, 0).eulerAngles.y, axis.NodeGO.transform.localEulerAngles.y, 3);

        // An inverted axis turns the other way; the axis scale multiplies the offset.
        joint.IsInverted = true;
        // Worked example: a value of 20 times a Scale of 2 gives 40. Inverting flips -40 to +40,
        // so localEulerAngles.y reads 40 directly.
        axis.Node.AxisParameters.Scale = 2;
        MechanismPresenterKinematicSolver.SetRotaryNodePosition(axis, 20);
        Assert.Equal(40, axis.NodeGO.transform.localEulerAngles.y, 3);
    }

    /// <summary>Two positions compare equal (MathUtils.V3Equal) only when they lie within a hundredth of each other.</summary>
    [Theory]
    [InlineData(0.001f, true)]
    [InlineData(20f, false)]
    public void PositionsCompareEqualOnlyWhenClose(float apart, bool equal)
    {
        var position = new Vector3(10, 20, 30);
        // The offset is only along X, so the distance between the two points equals apart.
        Assert.Equal(equal, position.V3Equal(position + new Vector3(apart, 0, 0)));
    }

    [Fact]
    public void LinearSliderMovesTheCarriageAlongTheAxis()
    {
        Host.Reset();
        var rail = Mechanism.CreateMechanism(typeof(Rail1LinearAxis));
        AssemblyContext.Assembly.AddMechanism(rail);
        var presenter = Host.Present(rail);
        var carriage = presenter.NodePresenters[1];
        var joint = (LinearConnection)carriage.Node.GetIncomingConnectionPlace().Connection;
        joint.IsLimitsEnabled = true;
        joint.Min = 0;
        joint.Max = 2000;
        joint.Home = 0;
        joint.DesignTimeValue = 0;
        // The rest position is taken before the slider is made, so the displacement below is
        // measured from where the carriage started.
        var rest = carriage.Node.Location.Position;

        var slider = SliderFor(carriage);
        // A range of 500 or more moves in steps of 10.
        slider.Slider.value = 1234;
        // The range 0..2000 is 500 or more, so the slider uses steps of 10 and 1234 lands on 1230.
        Assert.Equal(1230, slider.Slider.value);
        var moved = carriage.NodeGO.transform.localPosition - rest;
        Assert.Equal(1230f, moved.magnitude, 2);
        // The carriage moves against the joint's Direction, so the expected unit vector is the
        // negated one.
        Assert.Equal(-joint.Direction.normalized, moved.normalized);
    }

    [Fact]
    public void NodeParametersValidateTheLimitsOfTheNodeShown()
    {
        Host.Reset();
        // These presenters are never added to the assembly; the panel is only given their nodes.
        var rail = Host.Present(Mechanism.CreateMechanism(typeof(Rail1LinearAxis)));
        var table = Host.Present(Mechanism.CreateMechanism(typeof(RotaryTable1Axis)));
        var railJoint = (LinearConnection)rail.NodePresenters[1].Node.GetIncomingConnectionPlace().Connection;
        railJoint.IsLimitsEnabled = true;
        railJoint.Max = 2000;
        var tableJoint = (RotaryConnection)table.NodePresenters[1].Node.GetIncomingConnectionPlace().Connection;
        tableJoint.IsLimitsEnabled = true;
        tableJoint.Min = -90;
        tableJoint.Max = 90;

        // Every field the panel touches is assigned before Init. The Min and Max fields carry
        // validators, which decide IsFieldsValid.
        var panel = new GameObject("MachineNodeParameters", typeof(RectTransform)).AddComponent<MachineNodeParameters>();
        panel.NameInputField = Field("Name");
        panel.AxisTypeDropDown = new GameObject("AxisType").AddComponent<TMP_Dropdown>();
        panel.AddressInputField = Field("Address");
        panel.TextCoordinate = new GameObject("Coordinate").AddComponent<TextMeshProUGUI>();
        panel.TextAddress = new GameObject("AddressText").AddComponent<TextMeshProUGUI>();
        panel.LinearDirectionDropDown = new GameObject("Direction").AddComponent<TMP_Dropdown>();
        panel.UnlimitedToggle = new GameObject("Unlimited").AddComponent<Toggle>();
        panel.InvertDirectionToggle = new GameObject("Invert").AddComponent<Toggle>();
        panel.MainParamsRect = Rect("Main");
        panel.OrientationRect = Rect("Orientation");
        panel.LimitsRect = Rect("Limits");
        panel.IncrementScaleRect = Rect("IncrementScale");
        panel.XInputField = Field("X");
        panel.YInputField = Field("Y");
        panel.ZInputField = Field("Z");
        panel.DesignTimeInputField = Field("DesignTime");
        panel.MinInputField = Field("Min");
        panel.MaxInputField = Field("Max");
        panel.MinValidator = panel.MinInputField.GetComponent<InputFieldValidationVis>();
        panel.MaxValidator = panel.MaxInputField.GetComponent<InputFieldValidationVis>();
        panel.IncrementField = Field("Increment");
        panel.ScaleField = Field("Scale");

        // A Min above Max typed for the carriage marks the fields invalid...
        panel.Init(rail.NodePresenters[1]);
        // 1000000 is above the carriage's Max of 2000, so the limit fields turn invalid.
        panel.MinInputField.text = "1000000";
        Assert.False(panel.IsFieldsValid);
        // ...and a node with valid limits shown next is valid again.
        panel.Init(table.NodePresenters[1]);
        Assert.True(panel.IsFieldsValid);
    }

    [Fact]
    public void LimitsRowFollowsLimitsEnabledAgain()
    {
        Host.Reset();
        // A ConstantsContext is added only when none exists yet, so running tests one after
        // another keeps a single instance.
        if (!ConstantsContext.Instance)
            new GameObject("ConstantsContext").AddComponent<ConstantsContext>();
        var table = Host.Present(Mechanism.CreateMechanism(typeof(RotaryTable1Axis)));
        var joint = (RotaryConnection)table.NodePresenters[1].Node.GetIncomingConnectionPlace().Connection;
        joint.IsLimitsEnabled = false;

        var row = new GameObject("JointLimitsFields").AddComponent<JointLimitsFields>();
        row.NodeName = new GameObject("NodeName").AddComponent<TextMeshProUGUI>();
        row.JointImage = new GameObject("JointImage").AddComponent<Image>();
        row.MinField = Field("Min");
        row.MaxField = Field("Max");
        row.InvertToggleButton = new GameObject("Invert").AddComponent<ToggleButton>();
        row.InvertToggleButton.Button = new GameObject("Button").AddComponent<Button>();
        row.InvertToggleButton.ImageStateOne = new GameObject("One");
        row.InvertToggleButton.ImageStateTwo = new GameObject("Two");
        row.UnlimitEnabledToggle = new GameObject("Unlimited").AddComponent<Toggle>();
        row.BtnEditAxisParams = new GameObject("EditAxis").AddComponent<Button>();
        // Start runs before Init here, the same order as in the ToolPlaceShowsItsTool test.
        row.gameObject.SendMessage("Start");

        // With limits disabled, the Unlimited toggle is on and the Min field cannot be edited.
        row.Init(table.NodePresenters[1].Node, false);
        Assert.True(row.UnlimitEnabledToggle.isOn);
        Assert.False(row.MinField.interactable);

        // The model's limits are enabled again (an undo), and the row is refreshed from it.
        joint.IsLimitsEnabled = true;
        // The joint was changed directly on the model, so the row shows it only after
        // SetValuesFromNodeToPanel reads it back. The final assertion checks that this refresh
        // leaves the model's flag as it was.
        row.SetValuesFromNodeToPanel(false);
        Assert.False(row.UnlimitEnabledToggle.isOn);
        Assert.True(row.MinField.interactable);
        Assert.True(row.MaxField.interactable);
        Assert.True(joint.IsLimitsEnabled);
    }
}
