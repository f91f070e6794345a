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
        var strip = new GameObject("Strip", typeof(RectTransform));
        slider.HomePosition = (RectTransform)new GameObject("Home", typeof(RectTransform)).transform;
        slider.HomePosition.SetParent(strip.transform);
        foreach (var part in new Component[] { slider.Slider, input.transform, slider.MinValueText, slider.MaxValueText, slider.CaptionText, strip.transform })
            part.transform.SetParent(go.transform);
        return slider;
    }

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
        joint.Home = 10;
        joint.DesignTimeValue = 0;

        var slider = SliderFor(axis);
        Assert.Equal(-90, slider.Slider.minValue);
        Assert.Equal(90, slider.Slider.maxValue);
        // Created at home: the joint is turned by the home value about its local Y axis.
        Assert.Equal(Quaternion.Euler(0, -10, 0).eulerAngles.y, axis.NodeGO.transform.localEulerAngles.y, 3);

        slider.Slider.value = 45;
        Assert.Equal(Quaternion.Euler(0, -45, 0).eulerAngles.y, axis.NodeGO.transform.localEulerAngles.y, 3);
        Assert.Equal("45", slider.ValueInputField.text);

        // The joint's placement as the scheme stores it (right-handed) converts back to the same matrix.
        var placed = axis.NodeGO.transform.localToWorldMatrix;
        var back = MathUtils.Convert_Matrix_RightToLeft(MathUtils.Convert_Matrix_LeftToRight(placed));
        for (int i = 0; i < 16; i++)
            Assert.Equal(placed[i], back[i], 4);
        Assert.Equal(1f, Mathf.Abs(Quaternion.Dot(axis.NodeGO.transform.rotation, MathUtils.ExtractRotationFromMatrix(placed))), 4);

        // Past the limit the slider stops at it, and so does the joint.
        slider.Slider.value = 150;
        Assert.Equal(90, slider.Slider.value);
        Assert.Equal(Quaternion.Euler(0, -90, 0).eulerAngles.y, axis.NodeGO.transform.localEulerAngles.y, 3);

        // An inverted axis turns the other way; the axis scale multiplies the offset.
        joint.IsInverted = true;
        axis.Node.AxisParameters.Scale = 2;
        MechanismPresenterKinematicSolver.SetRotaryNodePosition(axis, 20);
        Assert.Equal(40, axis.NodeGO.transform.localEulerAngles.y, 3);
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
        var rest = carriage.Node.Location.Position;

        var slider = SliderFor(carriage);
        // A range of 500 or more moves in steps of 10.
        slider.Slider.value = 1234;
        Assert.Equal(1230, slider.Slider.value);
        var moved = carriage.NodeGO.transform.localPosition - rest;
        Assert.Equal(1230f, moved.magnitude, 2);
        Assert.Equal(-joint.Direction.normalized, moved.normalized);
    }
}
