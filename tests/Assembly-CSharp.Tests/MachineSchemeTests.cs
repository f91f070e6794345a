using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Serialization.MachineScheme;
using Assets.Scripts.Serialization.MachineScheme.MachineSchemeData;
using SFB;
using Xunit;

/// <summary>
/// New, save and open of a scheme. "New" is the assembly-mode switch with an empty assembly; saving is
/// MainSceneController.SaveAssembly (validation, then the mode's Save*Assembly, the folder asked through the file
/// dialog); opening reads the file as MainSceneController.ImportFromXML does (its scene and UI steps aside).
/// The machine templates are the app's own Resources (Assembly-CSharp/src/Assets/Resources), read through the engine stand-in.
/// </summary>
public class MachineSchemeTests
{
    internal static async Task<string> NewAndSave(Assembly.AssemblyMode mode, Mechanism mechanism, string name)
    {
        var scene = Host.Scene;
        Host.Reset();
        await Host.ChangeMode(mode);
        AssemblyContext.Assembly.AddMechanism(mechanism);
        scene.Mechanisms.Add(Host.Present(mechanism));
        AssemblyContext.Assembly.Name = name;

        var folder = Host.TempFolder();
        StandaloneFileBrowser.Answers.Enqueue(new[] { folder });
        Assert.True(await scene.SaveAssembly(true, false, true), string.Join("\n", Host.Errors));
        var file = Path.Combine(folder, name + ".xml");
        Assert.Equal(file, AssemblyContext.Assembly.XMLFileName);

        AssemblyContext.LoadSession.Start();
        AssemblyContext.LoadSession.SetSCCollectionItems(MachineSchemeDeserializer.LoadSCCollectionItemsFromPath(file, false), file);
        Assert.Equal(name, AssemblyContext.LoadSession.MachineCollectionItem.Caption);
        Assert.Equal(AssemblyContext.Assembly.Guid, AssemblyContext.LoadSession.MachineCollectionItem.GetChildByType("GUID").DefaultValue);
        return file;
    }

    [Fact]
    public async Task RobotCellSchemeIsSavedAndOpened()
    {
        Assert.NotNull(Host.Scene);
        var robot = Mechanism.CreateMechanism(typeof(Robot6Axes));
        await NewAndSave(Assembly.AssemblyMode.RobotCellBuilding, robot, "Cell one");

        Assert.True(MachineSchemeDataConverter.IsSchemeContainsRobotMechanism(AssemblyContext.LoadSession.Schema));
        var loaded = new List<Mechanism>();
        foreach (var child in AssemblyContext.LoadSession.Schema.Childs)
            loaded.AddRange(await MachineSchemeDataConverter.LoadMechanismFromXML(child, AssemblyContext.LoadSession.XMLSchemeFolder));
        var loadedRobot = Assert.IsType<Robot6Axes>(Assert.Single(loaded));
        Assert.Equal(robot.GUID, loadedRobot.GUID);
        Assert.Equal(robot.Nodes.Count, loadedRobot.Nodes.Count);
    }

    /// <summary>Two nodes whose model files have the same name in different folders keep their own models when saved.</summary>
    [Fact]
    public void ModelFilesWithTheSameNameAreCopiedApart()
    {
        var robot = Mechanism.CreateMechanism(typeof(Robot6Axes));
        var first = Path.Combine(Host.TempFolder(), "part.osd");
        var second = Path.Combine(Host.TempFolder(), "part.osd");
        File.WriteAllText(first, "first");
        File.WriteAllText(second, "second");
        robot.Nodes[1].VisualModel.FileName = first;
        robot.Nodes[2].VisualModel.FileName = second;

        var copied = MachineSchemeDataConverter.CopyImagesToDestinationFolder(robot, Host.TempFolder() + Path.DirectorySeparatorChar);
        Assert.NotEqual(copied[robot.Nodes[1]], copied[robot.Nodes[2]]);
        Assert.Equal("first", File.ReadAllText(copied[robot.Nodes[1]]));
        Assert.Equal("second", File.ReadAllText(copied[robot.Nodes[2]]));
    }

    [Fact]
    public async Task MillingMachineSchemeIsSavedAndOpened()
    {
        Assert.NotNull(Host.Scene);
        var mill = Mechanism.CreateMechanism(typeof(MillingMachine));
        await NewAndSave(Assembly.AssemblyMode.MillingMachineBuilding, mill, "Mill one");

        Assert.False(MachineSchemeDataConverter.IsSchemeContainsRobotMechanism(AssemblyContext.LoadSession.Schema));
        Assert.False(SwissTypeMachineData.IsSchemeContainsSwissType2FBMachine(AssemblyContext.LoadSession.Schema));
        var loaded = await MachineSchemeDataConverter.LoadMechanismFromXML(AssemblyContext.LoadSession.Schema, AssemblyContext.LoadSession.XMLSchemeFolder, true);
        var loadedMill = Assert.IsType<MillingMachine>(Assert.Single(loaded));
        Assert.Equal(mill.GUID, loadedMill.GUID);
    }

    [Fact]
    public async Task SwissTypeSchemeIsSavedAndOpened()
    {
        Assert.NotNull(Host.Scene);
        var swiss = Mechanism.CreateMechanism(typeof(SwissType2FBMachine));
        await NewAndSave(Assembly.AssemblyMode.SwissTypeMachineBuilding, swiss, "Swiss one");

        Assert.True(SwissTypeMachineData.IsSchemeContainsSwissType2FBMachine(AssemblyContext.LoadSession.Schema));
        var loaded = await SwissTypeMachineData.LoadSwissTypeMachineFromXML(AssemblyContext.LoadSession);
        var loadedSwiss = Assert.IsType<SwissType2FBMachine>(loaded[0]);
        Assert.Equal(swiss.Caption, loadedSwiss.Caption);
        Assert.Equal(swiss.Nodes.Select(n => n.Name), loadedSwiss.Nodes.Select(n => n.Name));
    }

    /// <summary>
    /// Scheme values with inline offsets, as ChangeBaseLocationZPos appends them, read as base plus offsets: a decimal
    /// number plus an offset, and a dimension reference with two offsets.
    /// </summary>
    [Fact]
    public void SchemeValuesWithOffsetsAreRead()
    {
        var dimensions = new SCType("MachineDimensions") { Id = "MachineDimensions" };
        dimensions.AddChildType("Base", "Base", "Object").AddChildType("Z", "Z", "Float").DefaultValue = "50";
        Assert.Equal(15.5f, SCTypeExtensions.GetFloatDefaultValue("12.5 + 3"), 3);
        Assert.Equal(200f, SCTypeExtensions.GetFloatDefaultValue("[MachineDimensions.Base.Z] + 100 + 50", dimensions), 3);
    }

    /// <summary>
    /// A scheme without the mechanism its mode needs fails validation: the user is told in the message box, and
    /// saving asks and writes nothing.
    /// </summary>
    [Theory]
    [InlineData(Assembly.AssemblyMode.RobotCellBuilding, "MBAtLeastOneRobot")]
    [InlineData(Assembly.AssemblyMode.MillingMachineBuilding, "MBAtLeastOneMillMachine")]
    [InlineData(Assembly.AssemblyMode.SwissTypeMachineBuilding, "MBAtLeastOneSwissMachine")]
    public async Task SchemeThatFailsValidationIsReported(Assembly.AssemblyMode mode, string message)
    {
        var scene = Host.Scene;
        Host.Reset();
        await Host.ChangeMode(mode);
        var table = Mechanism.CreateMechanism(typeof(RotaryTable1Axis));
        AssemblyContext.Assembly.AddMechanism(table);
        scene.Mechanisms.Add(Host.Present(table));
        AssemblyContext.Assembly.XMLFileName = "";

        var check = AssemblyValidator.CheckBeforeSaving(AssemblyContext.Assembly, false);
        var box = UIContext.MessageBox;
        for (int i = 0; i < 400 && !box.gameObject.activeSelf; i++)
            await Task.Delay(5);
        // No translation files ship: a message reads as its key.
        Assert.Equal(message, box.LabelText);
        box.OnRightBtnClick();
        Assert.False(await check);

        StandaloneFileBrowser.Answers.Clear();
        StandaloneFileBrowser.Answers.Enqueue(new[] { Host.TempFolder() });
        Assert.False(await scene.SaveAssembly(true, false, true));
        Assert.Single(StandaloneFileBrowser.Answers);
        Assert.Equal("", AssemblyContext.Assembly.XMLFileName);
        StandaloneFileBrowser.Answers.Clear();
    }

    /// <summary>
    /// A message that a button's action opens in the message box (as a save started from a question reports a failed
    /// check) stays open and waits for its own answer.
    /// </summary>
    [Fact]
    public async Task MessageOpenedByAButtonWaitsForItsAnswer()
    {
        Assert.NotNull(Host.Scene);
        var box = UIContext.MessageBox;
        Task<MessageBoxPanel.MessageBoxResult> inner = null;
        var outer = box.Show("Outer", "", null, "Yes", null, () => inner = box.Show("Inner", "", null, "OK"));
        box.OnRightBtnClick();
        await Task.Delay(50);
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal("Inner", box.LabelText);
        Assert.False(inner.IsCompleted);

        box.OnCloseBtnClick();
        Assert.Equal(MessageBoxPanel.MessageBoxResult.CloseButtonClick, await inner);
        await outer;
    }

    /// <summary>Return still held from the message before does not answer the next one.</summary>
    [Fact]
    public async Task HeldReturnDoesNotAnswerTheNextMessage()
    {
        Assert.NotNull(Host.Scene);
        var box = UIContext.MessageBox;
        UnityEngine.Input.KeysHeld.Add(UnityEngine.KeyCode.Return);
        try
        {
            var answer = box.Show("Continue?", "", null, "Continue");
            await Task.Delay(50);
            Assert.False(answer.IsCompleted);
            box.OnCloseBtnClick();
            Assert.Equal(MessageBoxPanel.MessageBoxResult.CloseButtonClick, await answer);
        }
        finally
        {
            UnityEngine.Input.KeysHeld.Remove(UnityEngine.KeyCode.Return);
        }
    }
}
