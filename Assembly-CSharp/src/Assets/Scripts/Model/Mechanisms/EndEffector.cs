/*
 * Models the end-of-arm tool, the catalogue of tool-holder connector types and a few fixed
 * mechanisms (object, table, abstract machine) of a robot cell, all serialized as data contracts.
 * Each mechanism's parameterless constructor builds a base node and adds its connection places to
 * it before adding the node to Nodes. Cloning an end effector runs CreateClone and then
 * InitFromDonor, which copies the effector-specific state and deep-copies the holder type. The
 * preset connectors are shared static instances, so an effector starts from a clone of one rather
 * than the preset itself. When the robot base moves, CompensateTCPLocationByNewBaseLocation
 * rewrites the TCP location and then pushes it back into the calibration data.
 */
using System;
using System.Linq;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Helper.Transformations;
using UnityEngine;
using Assets.Scripts.Model.Connectors;
using System.Runtime.Serialization;
using static Assets.Scripts.Model.Mechanisms.HolderConnectorApplicationSet;

namespace Assets.Scripts.Model.Mechanisms {
    /// <summary>
    /// Концевое устройство ИР
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(HolderConnectorApplication))]
    [KnownType(typeof(CustomHolderConnectorApplication))]
    public class EndEffector : Mechanism {

        /// <summary>
        /// Set only by the parameterless constructor and stays null when the Node constructor is
        /// used. InitFromDonor and the TCP methods read and write its Location directly.
        /// </summary>
        [DataMember]
        public ConnectionPlace TCPConnectionPlace { get; private set; }

        /// <summary>
        /// Включён ли инструмент на робота
        /// </summary>
        [DataMember]
        public bool IsActiveEffector { get; set; }

        /// <summary>
        /// Длина инструмента
        /// </summary>
        [DataMember] 
        public float ToolLength { get; set; } = 0.0f;

        /// <summary>
        /// Тип держателя
        /// </summary>
        [DataMember]
        public HolderConnectorApplication HolderType { get; set; } = HolderConnectorApplicationSet.MillToolConnector.Clone();


        /// <summary>
        /// Only stores the given node. No connection places are created here, so TCPConnectionPlace
        /// and IncomingBaseConnectionPlace stay unassigned.
        /// </summary>
        public EndEffector(Node node) {
            Nodes.Add(node);
        }

        /// <summary>
        /// Builds one base node carrying two connection places: the incoming base connector and the
        /// TCP. The TCP is offset by 420 along Y with zero rotation, which is the default tool tip
        /// before any tool length or calibration is applied.
        /// </summary>
        public EndEffector() {

            var baseNode = new Node(this) {
                Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextBase)
            };

            IncomingBaseConnectionPlace = new ConnectionPlace(baseNode) {
                Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextBaseConnector)
            };
            baseNode.ConnectionPlaces.Add(IncomingBaseConnectionPlace);

            TCPConnectionPlace = new ConnectionPlace(baseNode) {
                Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextTCP),
                Location = new Location(new Vector3(0, 420, 0), MathUtils.EulerToQuaternion(new Vector3(0, 0, 0), false))
            };

            baseNode.ConnectionPlaces.Add(TCPConnectionPlace);
            Nodes.Add(baseNode);
        }

        /// <summary>
        /// The base state is copied first. If the donor is not an EndEffector, the cast fails and
        /// only that base state is copied. The holder is cloned so the two effectors never share
        /// one HolderConnectorApplication instance. Matrix4x4 is a struct, so the TCP matrix is
        /// copied by value.
        /// </summary>
        public override void InitFromDonor(Mechanism donor) {
            base.InitFromDonor(donor);
            if (!TryGetMechanismObjectCast(donor, out EndEffector donorEE)) {
                return;
            }

            HolderType = donorEE.HolderType.Clone();
            ToolLength = donorEE.ToolLength;
            TCPConnectionPlace.Location.Matrix = donorEE.TCPConnectionPlace.Location.Matrix;
            TCPConnectionPlace.IsFixedLocation = donorEE.TCPConnectionPlace.IsFixedLocation;
            CalibrationData.SetData(donorEE.CalibrationData);

            IsActiveEffector = donorEE.IsActiveEffector;
        }

        /// <summary>
        /// InitFromDonor is virtual, so for an EndEffector clone the override above runs and copies
        /// holder, tool length, TCP and calibration from this instance.
        /// </summary>
        public override Mechanism CreateClone() {
            var clone = base.CreateClone();
            clone.InitFromDonor(this);
            return clone;
        }

        /// <summary>
        /// Only acts when the parent, given or looked up, is a Robot. Algebraically the new TCP
        /// equals R · newMatrix · oldMatrix⁻¹ · R⁻¹ · TCP, where R is the robot's additional tool
        /// rotation. The base change is therefore applied in a frame turned by R, and if newMatrix
        /// equals oldMatrix the TCP stays unchanged. Calibration data is refreshed afterwards so it
        /// matches the moved TCP.
        /// </summary>
        public void CompensateTCPLocationByNewBaseLocation(Matrix4x4 oldMatrix, Matrix4x4 newMatrix, Mechanism parentMech = null) {
            // Relies on Mechanism's bool conversion to treat a missing parent as false.
            if (!parentMech) {
                parentMech = GetParentMechanism();
            }
            if (!parentMech || parentMech is not Robot parentRobot) {
                return;
            }

            RobotType robotType = parentRobot.RobotType;
            var baseRotationAngleMatrix = Matrix4x4.Rotate(MathUtils.EulerToQuaternion(parentRobot.AditionalToolTransform, false));

            var centerTCPGmObj = new GameObject();
            TCPTransformHelper.SetTCPGameObjectTransformFromCalibrationData(centerTCPGmObj.transform, CalibrationData, robotType, ToolLength);

            // The rotation wraps the base delta on both sides, so the delta is expressed in the
            // tool-rotated frame before it is applied to the current TCP matrix.
            TCPConnectionPlace.Location.Matrix
                = baseRotationAngleMatrix * (oldMatrix * newMatrix.inverse).inverse * baseRotationAngleMatrix.inverse * TCPConnectionPlace.Location.Matrix;

            SetValuesFromTCPConnectionPlaceToCalibrationData(robotType);
            UnityEngine.Object.Destroy(centerTCPGmObj);

        }

        /// <summary>
        /// The TCP position is converted from Unity's left-handed frame to a right-handed one and
        /// stored as a three-element array. The rotation values depend on the robot type and are
        /// read from the TCP location in the same form the TCP edit panel uses.
        /// </summary>
        public void SetValuesFromTCPConnectionPlaceToCalibrationData(RobotType robotType) {
            Vector3 posVector = MathUtils.ConvertPositionLH2RH(TCPConnectionPlace.Location.Position);
            CalibrationData.SetPosition(new float[] {
                    posVector.x,
                    posVector.y,
                    posVector.z
                });
            CalibrationData.SetRotation(robotType, EditTCPTransformPanel.GetRotationFieldsValues(TCPConnectionPlace.Location, robotType));
        }

        public bool VisualModelLoaded {
            // The checks short-circuit in order, so BaseNode is only read when at least one node
            // exists and IsLoaded is only called on a non-null visual model.
            get { return Nodes.Count > 0 && BaseNode.VisualModel != null && BaseNode.VisualModel.IsLoaded(); }
        }
    }

    /// <summary>
    /// Класс содержит набор предустановленных типов держателей инструментов <see cref="HolderConnectorApplication"/> 
    /// и предоставляет к ним доступ.
    /// </summary>
    public class HolderConnectorApplicationSet {
        /// <summary>
        /// Workpiece and punch presets get no machining applications, so their ToolTypes stay
        /// empty. These are single shared instances, so changing one through Add/Remove affects
        /// every holder that references it.
        /// </summary>
        public static HolderConnectorApplication WorkpieceConnector { get; } = new HolderConnectorApplication(
            "TWorkpieceHolderNode", Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextWorkpieceConnector)
        );
        public static HolderConnectorApplication Cutter6DToolConnector { get; } = new HolderConnectorApplication(
            "TCutter6DToolHolder", Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextCutter6DConnector), MachiningApplication.Cutter6D
        );
        public static HolderConnectorApplication MillToolConnector { get; } = new HolderConnectorApplication(
            "TMillToolHolder", Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextMillConnector), MachiningApplication.MillTool
        );
        public static HolderConnectorApplication LatheCutterToolConnector { get; } = new HolderConnectorApplication(
            "TLatheCutterHolder", Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextLatheConnector), MachiningApplication.LatheCutter
        );
        public static HolderConnectorApplication JetCutterToolConnector { get; } = new HolderConnectorApplication(
            "TJetCutterHolder", Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextJetConnector), MachiningApplication.JetCutter
        );
        public static HolderConnectorApplication PunchToolConnector { get; } = new HolderConnectorApplication(
            "TPunchHolder", Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextPunchConnector)
        );
        public static HolderConnectorApplication WireToolConnector { get; } = new HolderConnectorApplication(
            "TWireHolder", Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextWireConnector), MachiningApplication.Wire
        );
        public static HolderConnectorApplication WelderToolConnector { get; } = new HolderConnectorApplication(
            "TWeldingToolHolder", Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextWeldingConnector), MachiningApplication.Welder
        );
        public static HolderConnectorApplication AdditiveToolConnector { get; } = new HolderConnectorApplication(
            "TAdditiveToolHolder", Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextAdditiveConnector), MachiningApplication.AdditiveTool
        );
        /// <summary>
        /// Gripper and custom presets report "TToolHolderNode" from GetMainId instead of their own
        /// Id. The custom preset starts with MillTool as its only application.
        /// </summary>
        public static HolderConnectorApplication GripperToolConnector { get; } = new CustomHolderConnectorApplication(
            "TGripper", Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextGripping), "TToolHolderNode", MachiningApplication.Gripper
        );
        public static HolderConnectorApplication CustomToolConnector { get; } = new CustomHolderConnectorApplication(
            "TCustomHolderNode", Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextCustom), "TToolHolderNode", MachiningApplication.MillTool
        );

        /// <summary>
        /// Nine selectable connectors: the workpiece and punch presets are left out. The entries
        /// are references to the shared presets, not copies.
        /// </summary>
        public static HolderConnectorApplication[] AwailableToolConnectors = {
            Cutter6DToolConnector,
            MillToolConnector,
            LatheCutterToolConnector,
            JetCutterToolConnector,
            WireToolConnector,
            WelderToolConnector,
            AdditiveToolConnector,
            GripperToolConnector,
            CustomToolConnector
        };

        /// <summary>
        /// Painter and HeatTreatment have captions but no preset connector in this set.
        /// </summary>
        public enum MachiningApplication {
            MillTool,
            LatheCutter,
            JetCutter,
            Wire,
            Cutter6D,
            Welder,
            AdditiveTool,
            Painter,
            HeatTreatment,
            Gripper
        }
        /// <summary>
        /// Each value maps to a localization key passed by name. Gripper reuses the same gripping
        /// text as the gripper preset's caption. Any value outside the enum falls to the default
        /// and yields an empty string.
        /// </summary>
        public static string GetMachiningApplicationCaption(MachiningApplication app) {
            switch (app) {
                case MachiningApplication.MillTool:
                    return Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextMilling.ToString());
                case MachiningApplication.LatheCutter:
                    return Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextLatheCutting.ToString());
                case MachiningApplication.JetCutter:
                    return Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextJetCutter.ToString());
                case MachiningApplication.Wire:
                    return Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextWire.ToString());
                case MachiningApplication.Cutter6D:
                    return Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextCutter6D.ToString());
                case MachiningApplication.Welder:
                    return Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextWelder.ToString());
                case MachiningApplication.AdditiveTool:
                    return Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextAdditiveTool.ToString());
                case MachiningApplication.Painter:
                    return Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextPainter.ToString());
                case MachiningApplication.HeatTreatment:
                    return Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextHeatTreatment.ToString());
                case MachiningApplication.Gripper:
                    return Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextGripping.ToString());
                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// Класс описывает держатель инструментов (тип разъёма), поддерживающие разные применения. 
    /// Используется наследник <see cref="CustomHolderConnectorApplication"/> в случае с пользовательскими подвижными объектами.
    /// </summary>
    [DataContract(IsReference = true)]
    public class HolderConnectorApplication {
        /// <summary>
        /// Compared case-insensitively by IsEqualsId.
        /// </summary>
        [DataMember]
        public string Id { get; private set; } = "";
        [DataMember]
        public string Caption { get; private set; } = "";

        /// <summary>
        /// Возвращает Id основной модели держателя из набора для последующей загрузки 3D модели.
        /// Служит для подмены ID у пользовательских подвижных объектов.
        /// </summary>
        public virtual string GetMainId() {
            return Id;
        }

        /// <summary>
        /// Создаёт новый экземпляр со значениями текущего
        /// </summary>
        public virtual HolderConnectorApplication Clone() {
            // Always produces the base type. CustomHolderConnectorApplication overrides this to
            // keep ParentId. A null ToolTypes, which a deserialized object can have because the
            // data contract serializer skips initializers, is normalized to empty first. The array
            // is then copied element by element, so edits to the clone's array leave the source
            // intact.
            var holdCon = new HolderConnectorApplication(Id, Caption);

            if (ToolTypes == null) {
                ToolTypes = new MachiningApplication[0];
            }
            holdCon.ToolTypes = new MachiningApplication[ToolTypes.Length];
            Array.Copy(ToolTypes, holdCon.ToolTypes, ToolTypes.Length);

            return holdCon;
        }

        /// <summary>
        /// Сравнивает Id основной модели держателя инструментов 
        /// </summary>
        public bool IsEqualsId(string id) {
            // False when either side is null. Otherwise ordinal ignore-case, so "tmilltoolholder"
            // matches "TMillToolHolder".
            return id != null && Id != null && Id.Equals(id, StringComparison.OrdinalIgnoreCase);
        }
        
        /// <summary>
        /// Сравнивает наборы поддерживаемых применений.
        /// </summary>
        public bool IsEqualsApplications(HolderConnectorApplication anotherApp) {
            // A null other holder fails through the implicit bool operator. Arrays of different
            // length are never equal.
            if (ToolTypes == null || !anotherApp || anotherApp.ToolTypes == null || ToolTypes.Length != anotherApp.ToolTypes.Length) {
                return false;
            }

            // Counts own entries found anywhere in the other array, so order is ignored. For
            // example, [Wire, MillTool] against [MillTool, Wire] gives 2, which equals length 2,
            // so the result is true.
            int count = 0;
            foreach (var app in ToolTypes.ToList<MachiningApplication>()) {
                if (anotherApp.ToolTypes.ToList<MachiningApplication>().Contains(app)) {
                    count++;
                }
            }
            return count == anotherApp.ToolTypes.Length;
        }

        /// <summary>
        /// The setter is private. Add, Remove and SetMachiningApplications change it by assigning a
        /// new array rather than writing into the existing one.
        /// </summary>
        [DataMember]
        public HolderConnectorApplicationSet.MachiningApplication[] ToolTypes { get; private set; } = new MachiningApplication[0];

        public HolderConnectorApplication(string id, string caption) {
            Id = id;
            Caption = caption;
        }

        /// <summary>
        /// A null array becomes empty. A non-null array is stored by reference, so callers share it
        /// with this instance.
        /// </summary>
        public HolderConnectorApplication(string id, string caption, params MachiningApplication[] toolTypes) {
            Id = id;
            Caption = caption;
            ToolTypes = toolTypes != null ? toolTypes : new MachiningApplication[0];
        }

        /// <summary>
        /// Duplicates are skipped, and a fresh array replaces the old one even when nothing was
        /// added.
        /// </summary>
        public void AddMachiningApplication(MachiningApplication app) {
            if (ToolTypes == null) {
                ToolTypes = new MachiningApplication[0];
            }

            var appsList = ToolTypes.ToList();
            if (!appsList.Contains(app)) {
                appsList.Add(app);
            }
            ToolTypes = appsList.ToArray();
        }

        /// <summary>
        /// List.Remove drops only the first occurrence. An absent value leaves the contents as they
        /// were but still swaps in a new array.
        /// </summary>
        public void RemoveMachiningApplication(MachiningApplication app) {
            if (ToolTypes == null) {
                ToolTypes = new MachiningApplication[0];
                return;
            }

            var appsList = ToolTypes.ToList();
            appsList.Remove(app);

            ToolTypes = appsList.ToArray();
        }

        // true, если применение поддерживается
        public bool IsSupportApplication(MachiningApplication app) {
            if (ToolTypes == null) {
                ToolTypes = new MachiningApplication[0];
            }
            foreach (var curApp in ToolTypes) {
                if (curApp == app) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Null or empty input is ignored, so the applications can't be cleared through this
        /// method. With clearOldApps the given array is stored by reference. Otherwise each value
        /// is merged through AddMachiningApplication, which skips duplicates.
        /// </summary>
        public void SetMachiningApplications(MachiningApplication[] apps, bool clearOldApps = true) {
            if (apps == null || apps.Length == 0) {
                return;
            }

            if (clearOldApps) {
                ToolTypes = apps;
            } else {
                foreach (var app in apps) {
                    AddMachiningApplication(app);
                }
            }

            if (ToolTypes == null) {
                ToolTypes = new MachiningApplication[0];
            }
        }

        /// <summary>
        /// Lets code test a holder with `!holder` or `if (holder)` as a null check, as
        /// IsEqualsApplications does.
        /// </summary>
        public static implicit operator bool(HolderConnectorApplication holdNd) {
            return holdNd != null;
        }
    }

    /// <summary>
    /// Пользовательский экземпляр держателя инструментов.
    /// Использует Id основного держателя из набора для последующей загрузки 3D модели.
    /// </summary>
    [DataContract(IsReference = true)]
    public class CustomHolderConnectorApplication : HolderConnectorApplication {
        /// <summary>
        /// Id of the preset holder whose 3D model is loaded for this custom holder, returned by
        /// GetMainId.
        /// </summary>
        [DataMember]
        public string ParentId { get; private set; } = "";

        public CustomHolderConnectorApplication(string id, string caption, string parentId,
            params MachiningApplication[] toolTypes) : base(id, caption, toolTypes) {

            ParentId = parentId;
        }

        public override string GetMainId() {
            return ParentId;
        }

        /// <summary>
        /// Passes the current ToolTypes array into the constructor, which stores it by reference,
        /// so the clone shares the original's array. Add, Remove and SetMachiningApplications
        /// reassign it, so those calls do not leak across the two instances.
        /// </summary>
        public override HolderConnectorApplication Clone() {
            return new CustomHolderConnectorApplication(Id, Caption, ParentId, ToolTypes);
        }
    }

    [DataContract(IsReference = true)]
    public class FixedObject : Mechanism {
        /// <summary>
        /// Builds a single base node with only an incoming base connector and registers the X axis
        /// as its joint direction.
        /// </summary>
        public FixedObject() {
            InitNode();
        }

        private void InitNode() {

            var baseNode = new Node(this) {
                Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextBase)
            };

            IncomingBaseConnectionPlace = new ConnectionPlace(baseNode) {
                Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextBaseConnector)
            };
            baseNode.ConnectionPlaces.Add(IncomingBaseConnectionPlace);
            Nodes.Add(baseNode);
            JointsDirections.Add(baseNode, new Vector3(1, 0, 0));
        }
    }

    /// <summary>
    /// Верстак/рама, на которой закрепляют заготовку. Жостко привязывается к роботу 
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Connection))]
    public class FixedTable : Mechanism {
        [DataMember]
        public Connection ConnectionA1 { get; private set; }
        public FixedTable() {
            InitNodes();
        }

        /// <summary>
        /// The constructor calls this with the default, so a workpiece connector is always created.
        /// The two-argument Vector3 puts it at (0, 250, 0), set after it joins the node's
        /// connection places. The X axis is registered as the base node's joint direction, as for
        /// FixedObject.
        /// </summary>
        private void InitNodes(bool addWorkpiece = true) {
            var baseNode = new Node(this) {
                Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextBase)
            };
            IncomingBaseConnectionPlace = new ConnectionPlace(baseNode) {
                Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextBaseConnector)
            };
            baseNode.ConnectionPlaces.Add(IncomingBaseConnectionPlace);

            if (addWorkpiece) {
                var connectionPlaceTool = new ConnectionPlace(baseNode) {
                    Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextConnector),
                    Equipment = ConnectionPlace.ConnectableEquipment.Workpiece,
                };
                baseNode.ConnectionPlaces.Add(connectionPlaceTool);
                connectionPlaceTool.Location.Position = new Vector3(0, 250);
            }

            Nodes.Add(baseNode);
            JointsDirections.Add(baseNode, new Vector3(1, 0, 0));
        }
    }

    /// <summary>
    /// Abstract base with an empty constructor. Unlike the mechanisms above, it creates no nodes or
    /// connection places itself.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Machine))]
    public abstract class Machine : Mechanism {
        protected Machine() {

        }
    }
}
