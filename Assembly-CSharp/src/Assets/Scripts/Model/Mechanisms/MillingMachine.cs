/*
 * Models a milling machine as a single base node with three connection places, built in the
 * constructor in this order: the incoming base connector, the workpiece place and the tool place.
 * Captions come from English localization strings. The base node's ConnectionPlaces list therefore
 * holds them at indices 0, 1 and 2. The workpiece and tool places are also kept as serialized
 * properties for direct access.
 */
using Assets.Scripts.Extensions;
using Assets.Scripts.Model.Connectors;
using System.Runtime.Serialization;
using UnityEngine;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Serialization.MachineScheme;
using Assets.Scripts.Controller.Context.Localization;

namespace Assets.Scripts.Model.Mechanisms
{
	[KnownType(typeof(HolderConnectorApplication))]
	[DataContract(IsReference = true)]
	public class MillingMachine : Machine
	{
		/// <summary>
		/// Defaults to the mill tool connector from HolderConnectorApplicationSet.
		/// </summary>
		[DataMember]
		public HolderConnectorApplication ToolHolderType { get; set; } = HolderConnectorApplicationSet.MillToolConnector;

		[DataMember]
		public ConnectionPlace WorkpieceConnectionPlace { get; private set; }

		[DataMember]
		public ConnectionPlace ToolConnectionPlace { get; private set; }

		public MillingMachine() {
			Node baseNode = new Node(this)
			{
				Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextBase)
			};
			Nodes.Add(baseNode);
			IncomingBaseConnectionPlace = new ConnectionPlace(baseNode)
			{
				Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextBaseConnector)
			};
			baseNode.ConnectionPlaces.Add(IncomingBaseConnectionPlace);

			WorkpieceConnectionPlace = new ConnectionPlace(baseNode)
			{
				Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextWorkpiece)
			};
			ToolConnectionPlace = new ConnectionPlace(baseNode)
			{
				Caption = Localization.GetEnglishStringValue( Localization.StringsKeys.Text.TextTool)
			};

			// The base connector is added before these two, so it stays at index 0.
			baseNode.ConnectionPlaces.Add(WorkpieceConnectionPlace);
			baseNode.ConnectionPlaces.Add(ToolConnectionPlace);
		}
	}
}
