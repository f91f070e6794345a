using System.Threading.Tasks;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Serialization.MachineScheme;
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
}
