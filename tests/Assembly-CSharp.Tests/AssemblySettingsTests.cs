using System.Threading.Tasks;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Serialization.MachineScheme;
using UnityEngine;
using Xunit;
using Units = Assets.Scripts.Model.Assembly.Assembly.Units;

public class AssemblySettingsTests
{
    [Theory]
    [InlineData(Units.MilliMeter, 0.5f, Units.Inches, 0.01969f)]
    [InlineData(Units.Inches, 1f, Units.MilliMeter, 25.4f)]
    [InlineData(Units.MilliMeter, 1500f, Units.Meter, 1.5f)]
    [InlineData(Units.Meter, 1.5f, Units.MilliMeter, 1500f)]
    [InlineData(Units.Meter, 1f, Units.Inches, 39.37008f)]
    [InlineData(Units.Inches, 39.37008f, Units.Meter, 1f)]
    [InlineData(Units.Inches, 2f, Units.Inches, 2f)]
    public void ValueConvertsBetweenUnits(Units from, float value, Units to, float expected)
    {
        var converted = new ConvertableUnitsValue(from, value);
        Assert.Equal(expected, converted.GetValue(to), 3);
        // Switching the units converts the stored value.
        converted.Units = to;
        Assert.Equal(expected, converted.Value, 3);
    }

    /// <summary>The assembly settings panel's values go into the scheme on save and come back on open.</summary>
    [Fact]
    public async Task AssemblySettingsAreSavedWithTheSchemeAndLoaded()
    {
        Assert.NotNull(Host.Scene);
        var settings = AssemblyContext.Assembly.AssemblySettings;
        settings.Reset();
        settings.SetCirclesDivision(1);
        settings.MinArcLength = 5f;
        settings.UseArcsInYZPlane = true;
        settings.GougeDetectionTolerance.SetValue(Units.Inches, 0.02f);
        await MachineSchemeTests.NewAndSave(Assembly.AssemblyMode.MillingMachineBuilding, Mechanism.CreateMechanism(typeof(MillingMachine)), "Mill settings");

        settings.Reset();
        MachineSchemeDataConverter.LoadAssemblySettings(AssemblyContext.LoadSession.MachineCollectionItem);
        settings = AssemblyContext.Assembly.AssemblySettings;
        Assert.Equal("Quadrants", settings.CirclesDivision);
        Assert.Equal(1, settings.GetCirclesDivision());
        Assert.Equal(5f, settings.MinArcLength);
        Assert.True(settings.UseArcsInYZPlane);
        // Stored in millimetres.
        Assert.Equal(0.508f, settings.GougeDetectionTolerance.GetValue(Units.MilliMeter), 3);
        Assert.Equal(0.02f, settings.GougeDetectionTolerance.GetValue(Units.Inches), 4);
    }

    /// <summary>Cancel puts back the gouge tolerance the panel's fields wrote into the settings while it was open.</summary>
    [Fact]
    public void CancelRestoresTheGougeTolerance()
    {
        Assert.NotNull(Host.Scene);
        // Init lists the robots the parameters window holds, found under the canvas.
        var parameters = new GameObject("AssemblyParametersPanel");
        parameters.SetActive(false);
        parameters.transform.SetParent(GameObject.Find("Canvas").transform);
        parameters.AddComponent<AssemblyParametersPanel>();
        var settings = AssemblyContext.Assembly.AssemblySettings;
        settings.Reset();
        var holder = new GameObject("AssemblySettingsPanel");
        holder.SetActive(false);
        var panel = holder.AddComponent<AssemblySettingsPanel>();
        Assert.True(panel.Init(settings));

        // What the units and value fields write as the user changes them.
        settings.GougeDetectionTolerance.Units = Units.Inches;
        settings.GougeDetectionTolerance.SetValue(0.1f);
        panel.ResetToCachedValues();

        Assert.Equal(Units.MilliMeter, settings.GougeDetectionTolerance.Units);
        Assert.Equal(0.5f, settings.GougeDetectionTolerance.Value, 4);
    }

    /// <summary>Clicking a row of the leads panel hands the row's own transform to the listeners.</summary>
    [Fact]
    public void SelectedLeadRowIsHandedOn()
    {
        var row = new GameObject("LeadField").AddComponent<LeadField>();
        row.LeadName = new GameObject("Name").AddComponent<TMPro.TextMeshProUGUI>();
        row.LeadCommand = new GameObject("Command").AddComponent<TMPro.TextMeshProUGUI>();
        row.BtnRemove = new GameObject("BtnRemove").AddComponent<UnityEngine.UI.Button>();
        row.Init(new ApproachLead("G0 Z100", "Approach"));
        Transform selected = null;
        row.OnLeadSelected += target => selected = target;

        row.Select();
        Assert.Same(row.transform, selected);
    }
}
