using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Serialization.MachineScheme;
using SFB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Scene-mode, add-mechanism and scheme-saving steps that the other pieces call.
/// </summary>
public partial class MainSceneController : MonoBehaviour
{
    /// <summary>
    /// Ends a switch into an editing mode once its panel is open: the view-mode panel is moved beside the opened panel.
    /// </summary>
    private void FinishSceneModeSwitch(bool adjustViewModePanel)
    {
        if (adjustViewModePanel)
            AdjustViewModePanelPosition();
    }

    /// <summary>
    /// Undoes an addition that was not completed: the mechanism added last leaves the scene and the assembly without a prompt.
    /// </summary>
    private async void StopAddMechanism()
    {
        var added = Mechanisms.LastOrDefault();
        if (added)
            await RemoveMechanismFromAssembly(added, false);
    }

    /// <summary>
    /// A mechanism type may be added when the current assembly mode offers it (the same lists the import panel offers).
    /// </summary>
    private bool IsMechanismAllowedForAddCheck(Type mechType)
    {
        IEnumerable<Type> allowed;
        switch (AssemblyContext.Assembly.Mode)
        {
            case Assembly.AssemblyMode.SwissTypeMachineBuilding:
                allowed = new[] { typeof(SwissType2FBMachine), typeof(EndEffector), typeof(CompositeEndEffector) };
                break;
            case Assembly.AssemblyMode.MillingMachineBuilding:
                allowed = new[] { typeof(MillingMachine) };
                break;
            default:
                allowed = PublicConstants.MechanismTypeNames.Select(t => t.Item2).Concat(new[] { typeof(CompositeEndEffector) });
                break;
        }
        bool result = mechType != null && allowed.Any(t => t.IsAssignableFrom(mechType));
        if (!result)
            MLogger.Log($"[AddMechanism] {mechType?.Name} is not offered in {AssemblyContext.Assembly.Mode} mode", LogLevels.Warning);
        return result;
    }

    /// <summary>
    /// A folder dropped or opened in place of a scheme file stands for the scheme it holds: its first .xml file.
    /// </summary>
    private bool IsSchemeParentDirGetSchemeFile(string path, out string schemePath)
    {
        schemePath = null;
        if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            return false;
        schemePath = Directory.GetFiles(path, "*.xml").OrderBy(f => f, StringComparer.OrdinalIgnoreCase).FirstOrDefault();
        return schemePath != null;
    }

    /// <summary>
    /// Puts the joints of the mechanism and of the mechanisms it carries at their home values, the state a scheme is saved in.
    /// </summary>
    private void SetHomeDesignTimeLocationKinematicsValues(Mechanism mechanism)
    {
        if (!mechanism)
            return;
        foreach (var mech in new[] { mechanism }.Concat(mechanism.GetChildMechanisms(true)))
        {
            var presenter = Helper.FindMechanismPresenterByMechanism(mech);
            if (presenter)
                ChangeConnectionPositions(presenter, ConnPlacePosition.Home);
        }
    }

    /// <summary>
    /// Asks for the scheme folder. A plain save of a scheme that already has a file keeps that file's folder.
    /// </summary>
    private async Task<(bool, string)> ShowSaveFromDialog(bool saveAsToFolder)
    {
        string current = AssemblyContext.Assembly.XMLFileName;
        if (!saveAsToFolder && !string.IsNullOrEmpty(current) && File.Exists(current))
            return (true, Path.GetDirectoryName(current));

        string title = await Localization.GetLocalizedString(Localization.StringsKeys.OpenFileDialog.OFDTextSelectSchemeFolderDest);
        string[] folders = StandaloneFileBrowser.OpenFolderPanel(title, "", false);
        if (folders == null || folders.Length == 0 || string.IsNullOrEmpty(folders[0]))
            return (false, null);
        Directory.CreateDirectory(folders[0]);
        return (true, folders[0]);
    }

    /// <summary>
    /// Carries the assembly's identity (scheme id and name) onto the machine collection item that is saved.
    /// </summary>
    private void UpdateSCCollectionData()
    {
        SCType machine = AssemblyContext.SaveSession.MachineCollection;
        if (!machine)
            return;
        machine.Id = AssemblyContext.Assembly.Id;
        machine.Caption = AssemblyContext.Assembly.Name;
    }

    /// <summary>
    /// Puts the files the scheme refers to beside it: the preview picture is copied into the scheme folder.
    /// </summary>
    private void SaveAdditionalData(string schemeFolder)
    {
        string preview = AssemblyContext.Assembly.PreviewPictureFileName;
        if (string.IsNullOrEmpty(schemeFolder) || string.IsNullOrEmpty(preview) || !File.Exists(preview))
            return;
        string target = Path.Combine(schemeFolder, Path.GetFileName(preview));
        if (!string.Equals(Path.GetFullPath(preview), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase))
            File.Copy(preview, target, true);
        AssemblyContext.Assembly.PreviewPictureFileName = target;
    }

    /// <summary>
    /// Writes the scheme collection to "&lt;assembly name&gt;.xml" in the scheme folder; on success the assembly takes that file.
    /// </summary>
    private bool SaveSCCollections(List<SCType> scCollection, string schemeFolder)
    {
        if (scCollection == null || scCollection.Count == 0 || string.IsNullOrEmpty(schemeFolder))
            return false;
        string fileName = Path.Combine(schemeFolder, FileUtils.GetStringWithoutIllegalChars(AssemblyContext.Assembly.Name) + ".xml");
        if (!MachineSchemeSerializer.SaveToPath(scCollection, AssemblyContext.Assembly.Id, fileName))
            return false;
        AssemblyContext.Assembly.XMLFileName = fileName;
        AssemblyContext.Assembly.InvokeDataSaved();
        MLogger.Log("[SaveSCCollections] scheme saved to " + fileName, LogLevels.Info);
        return true;
    }
}
