using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.OSD;
using Assets.Scripts.Model.Presenters;
using Assets.Scripts.Serialization.MechanismData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MechanismTests
{
    /// <summary>
    /// The add-mechanism menu lists PublicConstants.MechanismTypeNames (and the composite end effector); picking an item
    /// creates the mechanism by its type, gives it a presenter and adds it to the assembly (MainSceneController.AddMechanism;
    /// the menu reaches the scene through UIContext.MainScene, whose name is hidden, so the steps run here directly).
    /// </summary>
    [Fact]
    public void EveryTypeTheAddMenuOffersIsCreatedAndAdded()
    {
        Assert.NotNull(Host.Scene);
        Host.Reset();
        var axes = new Dictionary<Type, int>
        {
            { typeof(Robot6Axes), 6 }, { typeof(Robot6AxesHeavyDuty), 8 }, { typeof(Cobot6Axes), 6 }, { typeof(RobotOnLinearAxis), 6 },
            { typeof(Rail1LinearAxis), 1 }, { typeof(Rail2LinearAxes), 2 }, { typeof(Delta), 6 }, { typeof(RotaryTable1Axis), 1 },
            { typeof(RotaryTable2Axes), 2 }, { typeof(OppositeRotaryTable2Axes), 2 }, { typeof(PanAndTilt), 2 }, { typeof(FixedObject), 0 },
            { typeof(FixedTable), 0 }, { typeof(EndEffector), 0 }, { typeof(CompositeEndEffector), 1 }, { typeof(MachineOnLinearAxis), 1 },
            { typeof(MillingMachine), 0 }, { typeof(SwissType2FBMachine), 0 },
        };
        var offered = PublicConstants.MechanismTypeNames.Select(t => t.Item2).Concat(new[] { typeof(CompositeEndEffector) }).Distinct().ToList();
        Assert.Equal(axes.Keys.OrderBy(t => t.Name), offered.OrderBy(t => t.Name));
        foreach (var type in offered)
        {
            var mechanism = Mechanism.CreateMechanism(type);
            Host.Scene.Mechanisms.Add(Host.Present(mechanism));
            AssemblyContext.Assembly.AddMechanism(mechanism);
            Assert.True(AssemblyContext.Assembly.Mechanisms.Contains(mechanism), type.Name);
            Assert.True(axes[type] == mechanism.GetAxesCount(), type.Name + " axes " + mechanism.GetAxesCount());
        }
        Assert.Empty(Host.Errors);
    }

    /// <summary>Double-clicking a connection place to rename it keeps its caption; only the label shows it cut to 24 characters.</summary>
    [Fact]
    public void EditingAConnectionPlaceKeepsItsLongCaption()
    {
        Assert.NotNull(Host.Scene);
        var place = new Assets.Scripts.Model.Connectors.ConnectionPlace(Mechanism.CreateMechanism(typeof(FixedTable)).Nodes[0]);
        place.Caption = "Workpiece place on the left pallet";
        var item = new GameObject("ConnectionPlaceItem").AddComponent<ConnectionPlaceItem>();
        item.Text = new GameObject("Text").AddComponent<TMPro.TextMeshProUGUI>();
        item.InputField = new GameObject("InputField").AddComponent<TMPro.TMP_InputField>();
        item.CBConnectorType = new GameObject("CBConnectorType").AddComponent<TMPro.TMP_Dropdown>();
        item.BtnRemove = new GameObject("BtnRemove").AddComponent<UnityEngine.UI.Button>();
        item.Init(place, true, false);
        item.gameObject.SendMessage("Start");

        item.StartEdit();
        item.FinishEdit(false);
        Assert.Equal("Workpiece place on the left pallet", place.Caption);
    }

    /// <summary>The equipment list of a place that holds a tool shows the tool, and showing it leaves the place as it is.</summary>
    [Fact]
    public void ToolPlaceShowsItsTool()
    {
        Assert.NotNull(Host.Scene);
        var place = new Assets.Scripts.Model.Connectors.ConnectionPlace(Mechanism.CreateMechanism(typeof(Rail1LinearAxis)).Nodes[0]);
        place.Equipment = Assets.Scripts.Model.Connectors.ConnectionPlace.ConnectableEquipment.Tool;
        var item = new GameObject("ConnectionPlaceItem").AddComponent<ConnectionPlaceItem>();
        item.Text = new GameObject("Text").AddComponent<TMPro.TextMeshProUGUI>();
        item.InputField = new GameObject("InputField").AddComponent<TMPro.TMP_InputField>();
        item.CBConnectorType = new GameObject("CBConnectorType").AddComponent<TMPro.TMP_Dropdown>();
        item.BtnRemove = new GameObject("BtnRemove").AddComponent<UnityEngine.UI.Button>();
        // Start first, as when the localized option texts arrive after the engine's first frame.
        item.gameObject.SendMessage("Start");
        item.Init(place, true, true);

        Assert.Equal("TextTool", item.CBConnectorType.options[item.CBConnectorType.value].text);
        Assert.Equal(Assets.Scripts.Model.Connectors.ConnectionPlace.ConnectableEquipment.Tool, place.Equipment);
    }

    /// <summary>An axis address taken with its first suffix too gets the next free suffix (AxesParametersHelper).</summary>
    [Fact]
    public void AxisAddressTakenWithItsSuffixGetsTheNextSuffix()
    {
        Host.Reset();
        var rail = (Rail2LinearAxes)Mechanism.CreateMechanism(typeof(Rail2LinearAxes));
        AssemblyContext.Assembly.AddMechanism(rail);
        rail.Rail1Node.AxisParameters.Address = "E1";
        rail.Rail2Node.AxisParameters.Address = "E1a";
        Assert.Equal("E1b", Assets.Scripts.Helper.Axis.AxesParametersHelper.CheckIfAddressNotUnique("E1"));
    }

    /// <summary>Saves a mechanism as a library package (MechanismDataSerializer), with the thread dispatcher run as the engine's frames would.</summary>
    internal static async Task<string> SavePackage(Mechanism mechanism, string folder)
    {
        var zip = Path.Combine(folder, mechanism.GUID + MechanismsLibraryContext.Instance.SerializedMechanismExt);
        var saving = MechanismDataSerializer.SerializeMechanism(Host.Present(mechanism), zip);
        while (!saving.IsCompleted)
        {
            ThreadDispatcher.Instance.gameObject.SendMessage("Update");
            await Task.Delay(5);
        }
        Assert.True(saving.Result, string.Join("\n", Host.Errors));
        return zip;
    }

    [Fact]
    public async Task MechanismPackageIsSavedAndReadBack()
    {
        Assert.NotNull(Host.Scene);
        Host.Reset();
        var table = Mechanism.CreateMechanism(typeof(RotaryTable2Axes));
        table.Caption = "Tilting table";
        var zip = await SavePackage(table, Host.TempFolder());

        using (var archive = ZipFile.OpenRead(zip))
        {
            var names = archive.Entries.Select(e => e.FullName).ToList();
            Assert.Contains(MechanismsLibraryContext.Instance.DescriptionEntryName, names);
            Assert.Contains(MechanismsLibraryContext.Instance.ParamsEntryName, names);
            // The preview is the scene's screenshot: the scene is found by a hidden name, so the entry stays empty here.
            Assert.Contains(MechanismsLibraryContext.Instance.PreviewEntryName, names);
        }
        var info = MechanismsLibraryContext.Instance.GetMechanismInfo(zip);
        Assert.Equal(table.GUID, info.Guid);
        Assert.Equal(2, info.AxesCount);

        var read = await MechanismDataDeserializer.DeserializeMechanism(zip);
        Assert.IsType<RotaryTable2Axes>(read);
        // A loaded mechanism takes a new GUID (Mechanism.InitAfterDeserialization).
        Assert.Equal("Tilting table", read.Caption);
        Assert.Equal(table.Nodes.Count, read.Nodes.Count);
    }

    /// <summary>Two nodes whose model files have the same name in different folders keep their own models in a package.</summary>
    [Fact]
    public async Task PackageKeepsModelFilesWithTheSameNameApart()
    {
        Assert.NotNull(Host.Scene);
        Host.Reset();
        var table = Mechanism.CreateMechanism(typeof(RotaryTable2Axes));
        for (int i = 1; i <= 2; i++)
        {
            var images = Path.Combine(Host.TempFolder(), "Images");
            Directory.CreateDirectory(images);
            var part = new GameObject("part");
            var mesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(i, 0, 0), new Vector3(0, i, 0) }, triangles = new[] { 0, 1, 2 } };
            mesh.RecalculateNormals();
            part.AddComponent<MeshFilter>().mesh = mesh;
            part.AddComponent<MeshRenderer>();
            table.Nodes[i].VisualModel.FileName = Path.Combine(images, "part.osd");
            Assert.True(OSDWriter.Create(table.Nodes[i].VisualModel.FileName, part));
        }

        var read = await MechanismDataDeserializer.DeserializeMechanism(await SavePackage(table, Host.TempFolder()));
        Assert.NotNull(read);
        for (int i = 1; i <= 2; i++)
        {
            var v = (await OSDReader.Read(read.Nodes[i].VisualModel.FileName)).Mesh.vertices;
            Assert.Equal(i, Vector3.Distance(v[0], v[1]), 4);
        }
    }

    /// <summary>A colour picked on the open colour wheel of a node's colour field (the mechanism style panel) is taken.</summary>
    [Fact]
    public void ColourPickedOnTheWheelIsTaken()
    {
        var field = new GameObject("NodeColorField").AddComponent<NodeColorField>();
        field.CaptionLabel = new GameObject("Caption").AddComponent<TMPro.TextMeshProUGUI>();
        field.ColorImage = new GameObject("Color").AddComponent<Image>();
        field.ColorImage.gameObject.AddComponent<EventTrigger>();
        field.ColorAlphaInput = new GameObject("Alpha").AddComponent<TMPro.TMP_InputField>();
        field.BtnVisDisabled = new GameObject("BtnVisDisabled").AddComponent<Button>();
        field.BtnVisEnabled = new GameObject("BtnVisEnabled").AddComponent<Button>();
        field.HexColorInput = new GameObject("Hex").AddComponent<TMPro.TMP_InputField>();
        field.ColorSelector = new GameObject("ColorSelector");
        field.ColorSelector.SetActive(false);
        var wheel = field.ColorSelector.AddComponent<ColorWheelControl>();
        // Stops a callback that re-enters without end before it overflows the stack.
        int wheelCalls = 0;
        wheel.OnColorChanged += _ => Assert.True(++wheelCalls < 100, "the wheel's change callback re-enters without end");
        field.Init(Color.gray, "Node", 1f, true);
        var taken = new List<Color>();
        field.OnColorChanged += taken.Add;

        field.ColorSelector.SetActive(true);
        wheel.PickColor(Color.red);

        Assert.Equal(Color.red, field.Color);
        Assert.Equal(new[] { Color.red }, taken);
        Assert.Equal("#FF0000", field.HexColorInput.text);
    }

    [Fact]
    public async Task PackageOutsideItsFileIsNotRead()
    {
        Assert.Null(await MechanismDataDeserializer.DeserializeMechanism(Path.Combine(Host.TempFolder(), "missing.mmm")));
        Assert.Null(MechanismsLibraryContext.Instance.GetMechanismInfo(Path.Combine(Host.TempFolder(), "missing.mmm")));
    }
}
