/*
 * Checks whether an assembly may be saved, using rules that depend on its mode. A robot cell needs
 * a selected main robot, and a milling or Swiss-type build needs at least one machine of that
 * kind. A robot cell must also offer a tool: either a non-robot mechanism whose last node has an
 * outgoing tool place, or a robot whose active end effector is not a workpiece holder. The first
 * rule that fails shows a localized warning unless silent is set, and returns false. Modes outside
 * these three pass.
 */
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using System;
using System.Threading.Tasks;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Controller.Context.Localization;

namespace Assets.Scripts.Model.Assembly
{
    using Localization = Assets.Scripts.Controller.Context.Localization;

    public class AssemblyValidator
    {
        public static async Task<bool> CheckBeforeSaving(Assembly assembly, bool silent)
        {
            var result = true;
            try
            {
                // The mode branches are exclusive and each returns as soon as its rule fails, so
                // the tool check below runs only for a robot cell that already has a main robot.
                if (assembly.Mode == Assembly.AssemblyMode.RobotCellBuilding)
                {
                    if (assembly.SelectedMainRobot == null)
                    {
                        if (!silent)
                        {
                            await UIContext.MessageBox.Show(
                                await Localization.Localization.GetLocalizedString(Localization.Localization.StringsKeys.Message.MBAtLeastOneRobot),
                                 await Localization.Localization.GetLocalizedString(Localization.Localization.StringsKeys.Message.MBWarning),
                                null,
                                await Localization.Localization.GetLocalizedString(Localization.Localization.StringsKeys.Message.MBOk),
                                null,
                                null,
                                null,
                                true,
                                true,
                                true);
                        }

                        // Returning here skips the tool check, so each call shows at most one
                        // warning.
                        return false;
                    }
                }
                else if (assembly.Mode == Assembly.AssemblyMode.MillingMachineBuilding)
                {
                    if (assembly.GetMechanisms<MillingMachine>().Count == 0)
                    {
                        if (!silent)
                        {
                            await UIContext.MessageBox.Show(
                                await Localization.Localization.GetLocalizedString(Localization.Localization.StringsKeys.Message.MBAtLeastOneMillMachine),
                                await Localization.Localization.GetLocalizedString(Localization.Localization.StringsKeys.Message.MBWarning),
                                null,
                                await Localization.Localization.GetLocalizedString(Localization.Localization.StringsKeys.Message.MBOk),
                                null,
                                null,
                                null,
                                true,
                                true,
                                true);
                        }

                        return false;
                    }
                }
                else if (assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding)
                {
                    if (assembly.GetMechanisms<SwissTypeMachine>().Count == 0)
                    {
                        if (!silent)
                        {
                            await UIContext.MessageBox.Show(
                                await Localization.Localization.GetLocalizedString(Localization.Localization.StringsKeys.Message.MBAtLeastOneSwissMachine),
                                await Localization.Localization.GetLocalizedString( Localization.Localization.StringsKeys.Message.MBWarning),
                                null,
                                await Localization.Localization.GetLocalizedString( Localization.Localization.StringsKeys.Message.MBOk),
                                null,
                                null,
                                null,
                                true,
                                true,
                                true);
                        }

                        return false;
                    }
                }

                if (assembly.Mode == Assembly.AssemblyMode.RobotCellBuilding)
                {
                    // Counts mechanisms rather than places: the break stops after the first tool
                    // place of each mechanism.
                    var numberOutcomingEP = 0;
                    foreach (var mech in assembly.Mechanisms)
                    {
                        // Robots are skipped here and considered only in the fallback below.
                        if (mech is Robot)
                            continue;

                        var output = mech.LastNode.GetOutcomingConnectionPlaces(false);
                        foreach (var outPlace in output)
                        {
                            if (outPlace.Equipment == ConnectionPlace.ConnectableEquipment.Tool)
                            {
                                numberOutcomingEP++;
                                break;
                            }
                        }
                    }

                    //check if active tool exists on robots
                    if (numberOutcomingEP == 0)
                    {
                        // This fallback runs only when no non-robot mechanism offers a tool place.
                        var robots = assembly.GetMechanisms<Robot>();
                        foreach (var robot in robots)
                        {
                            var activeEndEffector = robot.GetActiveEndEffector();

                            // Because && binds tighter than ||, a robot counts when it has no
                            // active end effector, or when that end effector's holder type is not
                            // the workpiece connector. For example, two robots, one with a
                            // workpiece holder and one with no end effector, give a count of 1,
                            // and the check passes.
                            if (activeEndEffector != null && !activeEndEffector.HolderType.IsEqualsId(HolderConnectorApplicationSet.WorkpieceConnector.Id) || activeEndEffector == null)
                            {
                                numberOutcomingEP++;
                            }
                        }
                    }

                    // Fails when no mechanism offers a tool place and either there are no robots
                    // or every robot's active end effector uses the workpiece connector.
                    if (numberOutcomingEP == 0)
                    {
                        if (!silent)
                        {
                            await UIContext.MessageBox.Show(
                                await Localization.Localization.GetLocalizedString(Localization.Localization.StringsKeys.Message.MBAtLeastOneRobotWithActiveTool),
                                await Localization.Localization.GetLocalizedString(Localization.Localization.StringsKeys.Message.MBWarning),
                                null,
                                await Localization.Localization.GetLocalizedString(
                                    Localization.Localization.StringsKeys.Message.MBOk),
                                null,
                                null,
                                null,
                                true,
                                true,
                                true);
                        }

                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
            }

            return result;
        }
    }
}
