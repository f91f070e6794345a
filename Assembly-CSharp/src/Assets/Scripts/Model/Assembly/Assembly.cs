/*
 * Holds one scene's assembly: its mechanisms, the node pairs whose collisions are ignored, the
 * approach and return lead commands, and the name, ids, file paths and building mode. The
 * constructor ties the data-changed, saved and cleared events to the DataChanged flag, so raising
 * those events through the Invoke methods is what sets or clears it. Adding a mechanism gives it
 * the lowest free id from a shared pool of 1 to 100, and a robot also gets the main-robot flag and
 * a free channel. Ignored collisions are matched by the machine axis type of each node, in either
 * order. Default leads and the mode's settings side effects read AssemblyContext.Assembly, not
 * necessarily this instance.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Helper.Axis;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine.Events;

namespace Assets.Scripts.Model.Assembly
{
    public class Assembly
    {
        /// <summary>
        /// Upper bound of the mechanism id pool, so DefaultMechanismsIds holds 1 through 100.
        /// </summary>
        private static readonly int MaxMechanismsCount = 100;

        /// <summary>
        /// The constructor subscribes handlers to the first three events that set or clear
        /// DataChanged, so subscribers added later run after the flag is already updated.
        /// </summary>
        public event UnityAction OnAssemblyDataChanged;
        public event UnityAction OnAssemblyDataSaved;
        public event UnityAction OnAssemblyDataCleared;
        public event UnityAction OnAssemblyNameChanged;
        public event UnityAction<AssemblyMode> OnAssemblyModeChanged;

        /// <summary>
        /// Static and shared by every Assembly; filled once by DefaultMechanismsIds, and
        /// GetUniqueMechanismId copies it before removing ids, so the pool itself stays intact.
        /// </summary>
        private static List<int> m_DefaultMechanismsIds = new List<int>();

        // This is used to proactively notify dependent classes about the impending mode changes
        public Func<Task<bool>> CheckScenePreparedForChangingMode;

        private string m_Name;
        public string Name
        {
            get
            {
                // A null or empty name is replaced by the sanitized DefaultName on read, so the
                // getter can write to m_Name.
                if (m_Name == null || m_Name.Length == 0)
                {
                    m_Name = FileUtils.GetStringWithoutIllegalChars(DefaultName);
                }
                return m_Name;
            }
            set
            {
                // Any assignment counts as a user-set name, which makes TranslateName skip;
                // TranslateName and ClearData reset the flag after their own assignments.
                IsNameChanged = true;
                m_Name = FileUtils.GetStringWithoutIllegalChars(value);
                OnAssemblyNameChanged?.Invoke();
            }
        }

        /// <summary>
        /// Starts as the English text and is replaced by the localized string in TranslateName;
        /// IsDefaultName and ClearData use the current value.
        /// </summary>
        private string DefaultName = "New Project";
        public bool IsDefaultName { get { return Name != null && Name.Length > 0 && Name == DefaultName; } }

        /// <summary>
        /// Only ChangeMode sets this.
        /// </summary>
        public AssemblyMode Mode { get; private set; }
        public string Id { get; set; } = "";
        public string Guid { get; set; }
        public string PreviewPictureFileName { get; set; } = "";
        public string XMLFileName { get; set; } = "";
        /// <summary>
        /// Changed only by the handlers that the constructor adds to the data events.
        /// </summary>
        public bool DataChanged { get; private set; }
        public bool LeadsEditedManually { get; set; }
        private bool IsNameChanged = false;
        /// <summary>
        /// The four lists are get-only, so callers change them in place; ClearData empties all of
        /// them.
        /// </summary>
        public List<Mechanism> Mechanisms { get; } = new List<Mechanism>();
        public List<IgnoredCollision> IgnoreCollisionList { get; } = new List<IgnoredCollision>();
        public List<ApproachLead> ApproachLeadList { get; } = new List<ApproachLead>();
        public List<ReturnLead> ReturnLeadList { get; } = new List<ReturnLead>();
        public enum Units
        {
            Meter,          // в метрах
            MilliMeter,     // в миллиметрах
            Inches,         // в дюймах
        }

        /// <summary>
        /// ClearData does not reset these settings.
        /// </summary>
        public AssemblySettings AssemblySettings = new AssemblySettings();

        /// <summary>
        /// ChangeMode hides the floor visibility button only for SwissTypeMachineBuilding.
        /// </summary>
        public enum AssemblyMode
        {
            RobotCellBuilding,
            MillingMachineBuilding,
            SwissTypeMachineBuilding,
        }

        /// <summary>
        /// A pair of nodes whose mutual collision is ignored; the WithChildren flags say whether
        /// each node's children are included. Lookups in Assembly match pairs by axis type, while
        /// RemoveMechanismIgnoredCollisions matches node references.
        /// </summary>
        public class IgnoredCollision
        {
            public Node FirstNode { get; set; }
            public bool FirstNodeWithChildren { get; set; }
            public Node SecondNode { get; set; }
            public bool SecondNodeWithChildren { get; set; }


            public IgnoredCollision(Node FirstNode, Node SecondNode)
            {
                this.FirstNode = FirstNode;
                this.SecondNode = SecondNode;
                this.FirstNodeWithChildren = false;
                this.SecondNodeWithChildren = false;
            }

            public IgnoredCollision(Node FirstNode, Node SecondNode, bool FirstNodeWithChildren, bool SecondNodeWithChildren)
            {
                this.FirstNode = FirstNode;
                this.SecondNode = SecondNode;
                this.FirstNodeWithChildren = FirstNodeWithChildren;
                this.SecondNodeWithChildren = SecondNodeWithChildren;
            }
        }


        /// <summary>
        /// Reading Name here fills it with the default. The Id is the name, an underscore and the
        /// Unix seconds, with spaces turned into underscores and then sanitized: "New Project" at
        /// 1000 seconds gives "New_Project_1000". The Guid is wrapped in braces.
        /// </summary>
        public Assembly()
        {
            Id = FileUtils.GetStringWithoutIllegalChars((Name + "_" + DateTimeOffset.UtcNow.ToUnixTimeSeconds()).Replace(" ", "_"));
            Guid = "{" + System.Guid.NewGuid().ToString() + "}";

            OnAssemblyDataChanged += () => DataChanged = true;
            OnAssemblyDataSaved += () => DataChanged = false;
            OnAssemblyDataCleared += () => DataChanged = false;
        }

        /// <summary>
        /// Because this is async void, the caller goes on at once and the name changes later, once
        /// localization is ready.
        /// </summary>
        public async void TranslateName()
        {
            if (IsNameChanged) return;

            // In some rare a case language of the application will be switched from the default one to another after this method is called.
            while (!Localization.IsInitialized)
            {
                // Yields on each pass instead of blocking the thread while localization finishes
                // initializing.
                await Task.Yield();
            }
            DefaultName = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextNewProject);
            m_Name = "";
            // The setter raises OnAssemblyNameChanged and marks the name as changed, so the flag
            // is cleared next and the localized name still counts as default.
            Name = DefaultName;
            IsNameChanged = false;
        }

        /// <summary>
        /// Returns the name with ".osd" appended, unless some node's visual model file has the same
        /// base name ignoring case; then " ts_" and the Unix seconds are added first. For example,
        /// "Part" clashing at 1000 gives "Part ts_1000.osd". The timestamped name itself is not
        /// checked again.
        /// </summary>
        public string CheckOSDName(string name, bool addOSDExtension = true)
        {
            string newOSDname = name;
            foreach (Mechanism mech in Mechanisms)
            {
                foreach (Node node in mech.Nodes)
                {
                    // The visual model is tested through its bool conversion, so nodes without one
                    // are skipped.
                    if (node.VisualModel)
                    {
                        if (node.VisualModel.FileName != null && Path.GetFileNameWithoutExtension(node.VisualModel.FileName).Equals(name, StringComparison.OrdinalIgnoreCase))
                        {
                            newOSDname = name + " ts_" + DateTimeOffset.UtcNow.ToUnixTimeSeconds(); 
                        }
                    }
                    
                }

            }
            return newOSDname + (addOSDExtension ? ".osd" : ""); 
        }

        public void PreparePreviewFileName()
        {

            // Since && binds tighter than ||, this returns for a null or empty path only; a
            // non-empty path is used even if the file does not exist.
            if (XMLFileName == null || XMLFileName.Length == 0 && !File.Exists(XMLFileName))
            {
                return;
            }
            string directory= Path.GetDirectoryName(XMLFileName);
            // Builds the png path next to the XML file with a backslash separator: "C:\p\a.xml"
            // gives "C:\p\a.png".
            PreviewPictureFileName= directory + @"\" + Path.GetFileNameWithoutExtension(XMLFileName) + ".png";

        }

        // Set all the assembly parameters to default values.
        public void ClearData()
        {
            // Goes through the setter, so OnAssemblyNameChanged fires and IsNameChanged is reset
            // below. Mode, DataChanged and AssemblySettings are left as they are.
            Name = DefaultName;
            Id = FileUtils.GetStringWithoutIllegalChars((Name + "_" + DateTimeOffset.UtcNow.ToUnixTimeSeconds()).Replace(" ", "_"));
            Guid = "{" + System.Guid.NewGuid().ToString() + "}";
            PreviewPictureFileName = "";
            XMLFileName = "";
            IsNameChanged = false;

            // Temporary files are removed while the mechanisms, which hold their paths, are still
            // in the list.
            foreach (Mechanism mech in Mechanisms)
            {
                ClearMechanismImagesCache(mech);
            }
            this.Mechanisms.Clear();
            this.IgnoreCollisionList.Clear();
            this.ApproachLeadList.Clear();
            this.ReturnLeadList.Clear();
            LeadsEditedManually = false;
        }

        public bool ContainsMechanism(Mechanism mech)
        {
            foreach (Mechanism mechanism in Mechanisms)
            {
                if (mechanism == mech)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces the path only while the current one is null or names a file that does not
        /// exist, so once a real file is set, later calls are ignored. An empty path never exists,
        /// so it is replaced.
        /// </summary>
        public void SetXMLFileName(string xmlFileName)
        {
            if (XMLFileName == null || !File.Exists(XMLFileName))
            {
                XMLFileName = xmlFileName;
                OnAssemblyNameChanged?.Invoke();
            }
        }

        /// <summary>
        /// Ignores a mechanism that fails the bool test or is already present. The id is assigned
        /// before node addressables are set up and before the mechanism joins the list, so the
        /// mechanism is not counted against itself.
        /// </summary>
        public void AddMechanism(Mechanism mech)
        {
           
            if (mech && !Mechanisms.Contains(mech))
            {
                mech.Id = GetUniqueMechanismId(mech);//задается Id для меха
                
                mech.InitNodesAddressables();

               
                if (mech is Robot r)
                {
                    List<Robot> robots = GetMechanisms<Robot>();
                    // The first robot added while no robot is main becomes the main robot.
                    if (!robots.Find(robot => robot.IsMainRobotInAssembly))
                    {
                        r.IsMainRobotInAssembly = true;
                    }
                    // Channel 0 means no channel yet. The candidates are 1 to n+1 for n robots
                    // already present, minus the used channels, so one is always left for First.
                    // For example, channels 1 and 3 leave candidates 1, 2, 3 minus 1 and 3, which
                    // gives 2.
                    if (r.GetChannel() == 0)
                    {
                        List<int> free_channels = new List<int>();
                        if (robots.Count == 0)
                        {
                            free_channels.Add(1);
                        }
                        else
                        {
                            for (int i = 0; i < robots.Count + 1; i++)
                            {
                                free_channels.Add(i + 1);
                            }
                        }
              
                        foreach (Robot temp in robots)
                        {
                            free_channels.Remove(temp.GetChannel());
                        }

                        r.SetChannel(free_channels.First());
                    }
                   
                }

                
                Mechanisms.Add(mech);
            }
        }

        /// <summary>
        /// When the main robot is removed and others exist, the first other robot in the list is
        /// flagged main. Then temporary files are deleted, the mechanism is removed, and so are the
        /// ignored collisions that reference its nodes.
        /// </summary>
        public void RemoveMechanism(Mechanism mech)
        {
            if (Mechanisms.Contains(mech))
            {
                Robot r = mech as Robot;
                if (r != null && r == SelectedMainRobot)
                {
                    var robots = GetMechanisms<Robot>();
                    // The count still includes the robot being removed, so more than one means
                    // another robot remains.
                    if (robots.Count > 1)
                    {
                        foreach (var rb in robots)
                        {
                            if (rb != r)
                            {
                                rb.IsMainRobotInAssembly = true;
                                break;
                            }
                        }
                    }
                }

                ClearMechanismImagesCache(mech);
                this.Mechanisms.Remove(mech);
                RemoveMechanismIgnoredCollisions(mech);
            }            
        }

        /// <summary>
        /// Matches are collected first and removed afterwards, because removing from
        /// IgnoreCollisionList inside its own foreach would throw. A pair is dropped if either node
        /// belongs to the mechanism.
        /// </summary>
        public void RemoveMechanismIgnoredCollisions(Mechanism mech)
        {
            List<IgnoredCollision> genericIgnoredCollisionList = new List<IgnoredCollision>();
            foreach (IgnoredCollision ignoredCollision in IgnoreCollisionList)
            {
                foreach (Node node in mech.Nodes)
                {
                    if (node == ignoredCollision.FirstNode || node == ignoredCollision.SecondNode)
                    {
                        genericIgnoredCollisionList.Add(ignoredCollision);
                        break;
                    }
                }
            }

            foreach (IgnoredCollision ignoredCollision in genericIgnoredCollisionList)
            {
                IgnoreCollisionList.Remove(ignoredCollision);
            }
        }

        /// <summary>
        /// OSD files are deleted only when their path contains the temp folder path, ignoring case;
        /// cache folders are deleted recursively wherever they are. The first exception is logged
        /// and ends the remaining deletions.
        /// </summary>
        public void ClearMechanismImagesCache(Mechanism mechanism)
        {
            try
            {
                foreach (var OSDFile in mechanism.ImportedFilesDataObject.OSDFiles)
                {
                    if (File.Exists(OSDFile) && OSDFile.ToLower().Contains(Path.GetTempPath().ToLower()))
                    {
                        File.Delete(OSDFile);
                    }
                }

                foreach (var temp in mechanism.ImportedFilesDataObject.CacheFolders)
                {
                    if (Directory.Exists(temp))
                    {
                        Directory.Delete(temp, true);
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
            }
        }

        /// <summary>
        /// T has no constraint, so the cast goes through object. The result keeps the order of
        /// Mechanisms.
        /// </summary>
        public List<T> GetMechanisms<T>()
        {
            var result = new List<T>();
            foreach (Mechanism mechanism in Mechanisms)
            {
                if (mechanism is T)
                {
                    result.Add((T)(object)mechanism);
                }
            }

            return result;
        }

        public List<Robot> GetRobotsByType(RobotType robotType)
        {
            var result = new List<Robot>();
            var robots = GetMechanisms<Robot>();
            foreach (var robot in robots)
            {
                if (robot.RobotType == robotType)
                {
                    result.Add(robot);
                }
            }
            return result;
        }

        // Returns true if Assembly contains more then one Robots
        public bool ContainsMoreThenOneRobots()
        {
            if (Mechanisms == null)
            {
                return false;
            }

            return GetMechanisms<Robot>().Count > 1;
        }

        // Returns true if Assembly contains more then one Robots with installed tools
        public bool ContainsMoreThenOneRobotsWithTools()
        {
            if (Mechanisms == null)
            {
                return false;
            }

            int robotsWithToolsCount = 0;
            var robots = GetMechanisms<Robot>();
            foreach (Robot robot in robots)
            {
                EndEffector endEffector = robot.GetActiveEndEffector();
                // A robot counts when it has no active end effector or when its effector's holder
                // is not the workpiece connector, so a robot with nothing mounted also counts.
                if (!endEffector || (endEffector && !endEffector.HolderType.IsEqualsId(HolderConnectorApplicationSet.WorkpieceConnector.Id)))
                {
                    robotsWithToolsCount++;
                }
            }

            return robotsWithToolsCount > 1;
        }

        // Returns true if Assembly contains more then one Mechanisms with installed tools
        public bool ContainsMoreThenOneMechanismsWithTools()
        {
            if (Mechanisms == null)
            {
                return false;
            }

            int mechsWithToolsCount = 0;
            foreach (var mech in Mechanisms)
            {
                var robot = mech as Robot;
                if (robot != null)
                {
                    EndEffector endEffector = robot.GetActiveEndEffector();
                    if (!endEffector || (endEffector && !endEffector.HolderType.IsEqualsId(HolderConnectorApplicationSet.WorkpieceConnector.Id)))
                    {
                        mechsWithToolsCount++;
                    }
                }
                else
                {
                    // A non-robot adds one for each tool connection place on its last node, so a
                    // single mechanism with two tool places makes the result true by itself.
                    foreach (var cp in mech.LastNode.GetOutcomingConnectionPlaces(false))
                    {
                        if (cp.Equipment == ConnectionPlace.ConnectableEquipment.Tool)
                        {
                            mechsWithToolsCount++;
                        }
                    }
                }
            }

            return mechsWithToolsCount > 1;
        }
        public bool ContainsRobotMechanisms()
        {
            if (Mechanisms == null)
            {
                return false;
            }

            // Find returns the first robot or null, and the bool conversion turns that into
            // whether any robot exists.
            return Mechanisms.Find(mech => mech is Robot);
        }

        public bool ContainsCalibraibleEquipment()
        {
            if (Mechanisms == null)
            {
                return false;
            }

            foreach (var mech in Mechanisms)
            {
                if (mech is FixedObject || mech is FixedTable || mech is RotaryTable1Axis || mech is Rail1LinearAxis)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the lowest id in 1 to 100 not used by another mechanism; for example, others
        /// using 1, 2 and 4 give 3. The mechanism's own current id is not held back for it, and
        /// when all 100 are taken the result is 1.
        /// </summary>
        public int GetUniqueMechanismId(Mechanism mechanism)
        {
            int id = 1;
            List<int> ids = new List<int>(DefaultMechanismsIds);
            foreach (Mechanism mech in Mechanisms)
            {
                if (mech != mechanism && ids.Contains(mech.Id))
                {
                    ids.Remove(mech.Id);
                }
            }

            if (ids.Count > 0)
            {
                id = ids[0];
            }

            return id;
        }

        // Returns default MechanismsIDs.
        private static List<int> DefaultMechanismsIds
        {
            get
            {
                // Filled once on first use and kept for the life of the process.
                if (m_DefaultMechanismsIds.Count == 0)
                {
                    for (int id = 1; id < MaxMechanismsCount + 1; id++)
                    {
                        m_DefaultMechanismsIds.Add(id);
                    }
                }
                return m_DefaultMechanismsIds;
            }
        }

        // Setting the main robot for the assembly.
        public Robot SelectedMainRobot
        {
            get
            {
                List<Robot> robots = this.GetMechanisms<Robot>();//список всех роботов
                Robot main_robot = robots.Find(r => r.IsMainRobotInAssembly);//избирательный главный робот среди всех роботов

                // When no robot is flagged, the first robot is flagged, but this call still
                // returns null; the next read returns it. With no robots the result is null.
                if (!main_robot && robots.Count > 0)
                {
                    robots[0].IsMainRobotInAssembly = true;
                }

                return main_robot;
            }
            // Only the given robot is flagged main, so a value that is not in the list clears the
            // flag on every robot. Calibration data of every mechanism except end effectors is
            // then cleared.
            set
            {
                var robots = GetMechanisms<Robot>();//список всех роботов
                foreach (var r in robots)
                {
                    if (r == value)
                    {
                        r.IsMainRobotInAssembly = true;
                    }
                    else
                    {
                        r.IsMainRobotInAssembly = false;
                    }
                }
                foreach (var mech in Mechanisms)
                {
                    if (!(mech is EndEffector))
                    {
                        mech.CalibrationData.Clear();
                    }
                }
            }
        }

        // Remove the collision state between the Nodes from the IgnoreCollisionList in the assembly.
        public void RemoveIgnoreCollisionFromAssembly(Node firstNode, Node secondNode)
        {
            foreach (IgnoredCollision ignoredCollision in IgnoreCollisionList)
            {
                // Matches by axis type in either order, like IsCollisionExistInAssembly.
                if ((AxesParametersHelper.GetMachineAxisType(ignoredCollision.FirstNode).Equals(AxesParametersHelper.GetMachineAxisType(firstNode)) 
                    && AxesParametersHelper.GetMachineAxisType(ignoredCollision.SecondNode).Equals(AxesParametersHelper.GetMachineAxisType(secondNode)))
                    || (AxesParametersHelper.GetMachineAxisType(ignoredCollision.FirstNode).Equals(AxesParametersHelper.GetMachineAxisType(secondNode))
                    && AxesParametersHelper.GetMachineAxisType(ignoredCollision.SecondNode).Equals(AxesParametersHelper.GetMachineAxisType(firstNode))))
                {
                    IgnoreCollisionList.Remove(ignoredCollision);
                    // Only the first match is removed; the break also ends the loop before the
                    // changed list could be enumerated again.
                    break;
                }
            }
        }

        // Add ignored collision into Assembly 
        public void AddIgnoreCollision(Node firstNode, Node secondNode)
        {
            // Duplicates are judged by the axis types of the two nodes in either order, so a
            // different node pair with the same types is not added.
            if (!this.IsCollisionExistInAssembly(firstNode, secondNode))
            {
                this.IgnoreCollisionList.Add(new IgnoredCollision(firstNode, secondNode));
            }
        }

        public void AddIgnoreCollision(Node firstNode, Node secondNode, bool node1WithChildren, bool node2WithChildren)
        {
            if (!this.IsCollisionExistInAssembly(firstNode, secondNode))
            {
                this.IgnoreCollisionList.Add(new IgnoredCollision(firstNode, secondNode, node1WithChildren, node2WithChildren));
            }
        }

        //  Add ApproachLead in Assembly ApproachLeadList
        public void AddApproachLead(ApproachLead approachLead)
        {
            // Unlike AddNewApproachLead, this adds without a duplicate check.
            ApproachLeadList.Add(approachLead);
        }

        //  Add ReturnLead in Assembly ReturnLeadList
        public void AddReturnLead(ReturnLead returnLead)
        {
            ReturnLeadList.Add(returnLead);
        }

        public void InvokeDataChanged()
        {
            OnAssemblyDataChanged?.Invoke();
        }

        public void InvokeDataSaved()
        {
            OnAssemblyDataSaved?.Invoke();
        }

        public void InvokeDataCleared()
        {
            OnAssemblyDataCleared?.Invoke();
        }

        // Add to Assembly default ApproachLeadList and ReturnLeadList.
        public bool PrepareDefaultLeadsForRobots()
        {
            // Both address lists come from AssemblyContext.Assembly, each address followed by a
            // space.
            string commonLeadForExternalAxes = GetExternalAxesAdresses();
            string commonLeadForRobotAxes = GetRobotAxesAdresses();

            // Check if assembly have robot in mechanism
            if (commonLeadForExternalAxes.Length > 0 && commonLeadForRobotAxes.Length > 0)
            {
                commonLeadForExternalAxes = commonLeadForExternalAxes.Trim();
                commonLeadForRobotAxes = commonLeadForRobotAxes.Trim();
                // The approach moves the external axes first and then the robot axes, each part
                // prefixed with PublicConstants.G53; the return reverses that order.
                string approachLeadCommand = PublicConstants.G53 + " " + commonLeadForExternalAxes + "; " + PublicConstants.G53 + " " + commonLeadForRobotAxes;
                string returnLeadCommand = PublicConstants.G53 + " " + commonLeadForRobotAxes + "; " + PublicConstants.G53 + " " + commonLeadForExternalAxes;

                ApproachLead commonApproachLead = new ApproachLead(approachLeadCommand, "Approach by default");
                ReturnLead commonReturnLead = new ReturnLead(returnLeadCommand, "Return by default");
                // Existing leads are discarded whatever LeadsEditedManually holds, so the
                // duplicate checks that follow always pass on the empty lists.
                ApproachLeadList.Clear();
                ReturnLeadList.Clear();
                AddNewApproachLead(commonApproachLead);
                AddNewReturnLead(commonReturnLead);
                return true;
            }
            return false;
        }

        private void AddNewApproachLead(ApproachLead lead)
        {
            if (!IsApproachLeadExists(lead))
            {
                ApproachLeadList.Add(lead);
            }
        }

        private void AddNewReturnLead(ReturnLead lead)
        {
            if (!IsReturnLeadExists(lead))
            {
                ReturnLeadList.Add(lead);
            }
        }

        // Check if ApproachLead exists in Assembly
        public bool IsApproachLeadExists(ApproachLead approachlead)
        {
            foreach (ApproachLead lead in ApproachLeadList)
            {
                // Commands are compared ignoring case; descriptions are not compared.
                if (String.Equals(approachlead.Command, lead.Command, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        // Check if ReturnLead exists in Assembly
        public bool IsReturnLeadExists(ReturnLead returnLead)
        {
            foreach (ReturnLead lead in ReturnLeadList)
            {
                if (String.Equals(returnLead.Command, lead.Command, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        // Get robot axes addresses
        private string GetRobotAxesAdresses()
        {
            string robotAxes = "";
            foreach (Mechanism mechanism in AssemblyContext.Assembly.Mechanisms)
            {
                // Only the first robot in the list contributes; the loop breaks after it even if
                // it has no axis parameters, which leaves the string empty.
                if ((mechanism is Robot) && (robotAxes.Length == 0))
                {
                    foreach (Node node in mechanism.Nodes)
                    {
                        if (node.AxisParameters)
                        {
                            robotAxes += node.AxisParameters.Address + " ";
                        }
                    }
                    break;
                }
            }
            return robotAxes;
        }


        // Get external axes addresses
        private string GetExternalAxesAdresses()
        {
            string linearAxes = "";
            foreach (Mechanism mechanism in AssemblyContext.Assembly.Mechanisms)
            {
                if (!(mechanism is Robot))
                {
                    foreach (Node node in mechanism.Nodes)
                    {
                        // Every non-robot mechanism contributes the addresses of its nodes that
                        // are marked as external axes.
                        if (node.AxisParameters && node.AxisParameters.IsExternalAxis)
                        {
                            linearAxes += node.AxisParameters.Address + " ";
                        }
                    }
                }
            }
            return linearAxes;
        }

        public bool IsCollisionExistInAssembly(IgnoredCollision ignoredCollision)
        {
            return IsCollisionExistInAssembly(ignoredCollision.FirstNode, ignoredCollision.SecondNode);
        }

        /// <summary>
        /// Check if ignore collision already exists in assembling.
        /// </summary>
        /// <param name="firstNode">First node.</param>
        /// <param name="secondNode">Second node.</param>
        /// <returns>True if collision exist.</returns>
        public bool IsCollisionExistInAssembly(Node firstNode, Node secondNode)
        {
            // Node types are resolved once, and each stored pair is compared in both orders, so
            // (A, B) and (B, A) match.
            string firstNodeType = AxesParametersHelper.GetMachineAxisType(firstNode);
            string secondNodeType = AxesParametersHelper.GetMachineAxisType(secondNode);
            foreach (IgnoredCollision ignoredCollision in IgnoreCollisionList)
            {
                string ignoreNodeFirstType = AxesParametersHelper.GetMachineAxisType(ignoredCollision.FirstNode);
                string ignoreNodeSecondType = AxesParametersHelper.GetMachineAxisType(ignoredCollision.SecondNode);
                if ((ignoreNodeFirstType.Equals(firstNodeType) && ignoreNodeSecondType.Equals(secondNodeType))
                    || (ignoreNodeFirstType.Equals(secondNodeType) && ignoreNodeSecondType.Equals(firstNodeType)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first pair matching by axis type in either order, or null.
        /// </summary>
        public IgnoredCollision GetCollisionInAssemblyByNodes(Node firstNode, Node secondNode)
        {
            foreach (IgnoredCollision ignoredCollision in IgnoreCollisionList)
            {
                if ((AxesParametersHelper.GetMachineAxisType(ignoredCollision.FirstNode).Equals(AxesParametersHelper.GetMachineAxisType(firstNode))
                    && AxesParametersHelper.GetMachineAxisType(ignoredCollision.SecondNode).Equals(AxesParametersHelper.GetMachineAxisType(secondNode)))
                    || (AxesParametersHelper.GetMachineAxisType(ignoredCollision.FirstNode).Equals(AxesParametersHelper.GetMachineAxisType(secondNode))
                    && AxesParametersHelper.GetMachineAxisType(ignoredCollision.SecondNode).Equals(AxesParametersHelper.GetMachineAxisType(firstNode))))
                {
                    return ignoredCollision;
                }
            }
            return null;
        }

        // Changes Assembly mode to new mode.
        public async Task<bool> ChangeMode(AssemblyMode mode, bool notify = true)
        {
            // With no callback the change goes ahead. When the callback returns false, the mode
            // stays the same, but the floor update and the Swiss-type setting below still run.
            bool isPrepared = true;
            if (CheckScenePreparedForChangingMode != null)
            {
                isPrepared = await CheckScenePreparedForChangingMode();
            }

            if (isPrepared)
            {
                // Hides the floor visibility button in Swiss-type mode and shows it otherwise.
                UIContext.ViewModePanel.BtnFloorVis.gameObject.SetActive(mode != AssemblyMode.SwissTypeMachineBuilding);

                Mode = mode;
                // Passing notify as false changes Mode without raising OnAssemblyModeChanged.
                if (notify) OnAssemblyModeChanged?.Invoke(mode);
                MLogger.Log("Scene mode changed to " + mode, LogLevels.Info, true);
            }

            UIContext.MainScene.Floor.UpdateFloorVisibility();

            // Reads the mode of AssemblyContext.Assembly; in Swiss-type mode FixZAxis is switched
            // off.
            if (AssemblyContext.Assembly.Mode == AssemblyMode.SwissTypeMachineBuilding)
                SettingsContext.Instance.Settings.FixZAxis = false;

            return isPrepared;
        }
    }
}
