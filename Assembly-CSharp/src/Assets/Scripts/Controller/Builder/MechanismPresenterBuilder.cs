/*
 * Builds the Unity scene objects that show a mechanism. InitJoints walks the node tree
 * depth-first. For each node it makes a joint object and an image object, wraps them in a
 * NodePresenter and adds connection-place objects. At the root it then positions the base and, for
 * robots, adds extra coordinate-system markers. Every parsed OSD file is kept in a static list
 * until ClearCache releases it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Converters;
using Assets.Scripts.Helper.Material;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.OSD;
using Assets.Scripts.Model.Presenters;
using Assets.Scripts.Model.VisualModels;
using UnityEngine;

namespace Assets.Scripts.Controller.Builder
{
	public class MechanismPresenterBuilder
	{
		/// <summary>
		/// This list is shared by all builds and grows by one entry per visual-model file read,
		/// even if the same file is read twice; only ClearCache empties it.
		/// </summary>
		private static List<OSDParseResult> CachedParseResult = new List<OSDParseResult>();

		/// <summary>
		/// The first call passes no parents. Recursive calls pass the joint and image just made, so
		/// presenters are added parent first, depth-first.
		/// </summary>
		public static async Task InitJoints(MechanismPresenter mechanismPresenter, Node node, GameObject parentJoint = null, GameObject parentImage = null)
		{
			try
			{
				var (addedJoint, addedJointImage) = await InitJointImage(mechanismPresenter, node, parentJoint, parentImage);
				NodePresenter presenterNode = new NodePresenter(mechanismPresenter, node, addedJoint, addedJointImage);
				mechanismPresenter.NodePresenters.Add(presenterNode);
				await InitConnPlaces(presenterNode);
				foreach (Node child in node.GetChilds(true))
				{
					// A cloned node gets only a copy of its original's visual model. No objects or
					// presenter are made for it, and its subtree is not visited.
					if (child.Owner.IsClonedNode(child, out var originalNode))
					{
						child.VisualModel = originalNode.VisualModel.CreateClone();
					}
					else
					{
						await InitJoints(mechanismPresenter, child, addedJoint, addedJointImage);
					}
				}
				// A null parentJoint marks the root call, so this runs once, after the whole tree
				// is built.
				if (parentJoint == null)
				{
					mechanismPresenter.Base.NodeGO.transform.localPosition = node.Location.Position;
					mechanismPresenter.Base.NodeGO.transform.localRotation = node.Location.Rotation;
					mechanismPresenter.CheckVisibility();
				}
				if (node.IsBaseNode() && mechanismPresenter.Mechanism is Robot6Axes robot6Axes && robot6Axes.IsDifferentBaseLocation())
				{
					AddDifferentBaseLocation(mechanismPresenter);
				}
				// Index 1 needs at least two connection-place presenters on the last node. The TCP
				// marker sits under the second one, turned by the robot's additional tool
				// rotation.
				if (node == mechanismPresenter.LastNode.Node && mechanismPresenter.Mechanism is Robot robot && mechanismPresenter.LastNode.ConnectionPlacePresenters.Count > 1)
				{
					GameObject aditionalToolTransformGO = new GameObject(PublicConstants.AditionalToolTransform);
					aditionalToolTransformGO.transform.SetParent(mechanismPresenter.LastNode.ConnectionPlacePresenters[1].GameObject.transform, false);
					aditionalToolTransformGO.transform.localRotation = robot.AditionalToolTransform.EulerToQuaternion(false);
					ConnectionPlacement tcpBase = CreateConnectionPlaceVisualObject(aditionalToolTransformGO.transform, false);
					tcpBase.ClearImages();
					tcpBase.gameObject.name = PublicConstants.TCPBase;
					tcpBase.LocalCS.CSCaptionEnabled = true;
					CSAxes localCS = tcpBase.LocalCS;
					localCS.UpdateCaption(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextTCP, null), 18f);
					ConnectionPlacePresenter item = new ConnectionPlacePresenter(presenterNode, null, tcpBase.gameObject, isOutcomingConnector: false, tcpBase);
					mechanismPresenter.AditionalConnectionPlaces.Add(item);
				}
			}
			catch (Exception e)
			{
				// Errors are logged and swallowed, so the awaiting caller goes on with whatever
				// presenters were already added.
				MLogger.Error(e);
			}
		}

		/// <summary>
		/// Reorders the presenters to match Mechanism.Nodes. Nodes without a presenter, such as
		/// clones, are left out, and presenters for nodes not in that list are dropped.
		/// </summary>
		public static void SortMechaismNodePresenters(MechanismPresenter mechanismPresenter)
		{
			List<NodePresenter> sortedPresentersList = new List<NodePresenter>();
			foreach (Node node in mechanismPresenter.Mechanism.Nodes)
			{
				NodePresenter nodePresenter = mechanismPresenter.GetNodePresenter(node);
				if (nodePresenter)
				{
					sortedPresentersList.Add(nodePresenter);
				}
			}
			mechanismPresenter.NodePresenters.Clear();
			mechanismPresenter.NodePresenters.AddRange(sortedPresentersList);
		}

		public static ConnectionPlacePresenter AddDifferentBaseLocation(MechanismPresenter mechanismPresenter)
		{
			// Returns null unless the mechanism is a 6-axis robot with a different base location.
			// Each successful call adds another marker.
			if (mechanismPresenter && mechanismPresenter.Mechanism is Robot && mechanismPresenter.Mechanism is Robot6Axes robot && robot.IsDifferentBaseLocation())
			{
				ConnectionPlacement baseCoordSystem = CreateConnectionPlaceVisualObject(mechanismPresenter.Base.NodeGO.transform, isBaseConnection: true);
				baseCoordSystem.ClearImages();
				baseCoordSystem.gameObject.name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextBase);
				// Only the Y part of the real-base translation is used, so the marker sits
				// straight above or below the base origin.
				baseCoordSystem.transform.localPosition = new Vector3(0f, robot.ConvertToRealBaseLocation(Matrix4x4.identity).ExtractTranslationFromMatrix().y);
				ConnectionPlacePresenter connectionPlacePresenter = new ConnectionPlacePresenter(mechanismPresenter.Base, null, baseCoordSystem.gameObject, isOutcomingConnector: false, baseCoordSystem);
				mechanismPresenter.AditionalConnectionPlaces.Add(connectionPlacePresenter);
				return connectionPlacePresenter;
			}
			return null;
		}

		private static async Task<(GameObject, GameObject)> InitJointImage(MechanismPresenter mechanismPresenter, Node node, GameObject parentJoint, GameObject parentImage)
		{
			// The root joint is named after the mechanism and other joints after their node.
			GameObject addedJoint = new GameObject((parentJoint == null) ? mechanismPresenter.Mechanism.Caption : node.Name);
			// With no readable file the node keeps its current visual model; with one, the model
			// is rebuilt from the parse result.
			if (!string.IsNullOrEmpty(node.VisualModel.FileName) && File.Exists(node.VisualModel.FileName))
			{
				OSDParseResult cachedParseResult = await OSDReader.Read(node.VisualModel.FileName);
				CachedParseResult.Add(cachedParseResult);
				List<OSDLine> nodeVisualModelOSDLines = new List<OSDLine>();
				foreach (Primitive line in cachedParseResult.Lines)
				{
					// Primitives that convert to null are dropped.
					OSDLine myLine = OSDLineConverter.ToOSDLine(line);
					if (myLine != null)
					{
						nodeVisualModelOSDLines.Add(myLine);
					}
				}
				// Skin color, transparency, visibility and file name carry over. Sub-mesh colors,
				// snap objects, lines, mesh and location come from the file, with the saved matrix
				// changed from right-handed to left-handed.
				node.VisualModel = new VisualModel(node.VisualModel.SkinColor, cachedParseResult.SubMeshesColors, node.VisualModel.Transparence, node.VisualModel.Visibility, node.VisualModel.FileName, new Location(cachedParseResult.SavedMatrix.Convert_Matrix_RightToLeft()), cachedParseResult.SnapObjects, nodeVisualModelOSDLines, cachedParseResult.Mesh);
			}
			if (node.Owner is Robot6Axes robot && robot.IsDifferentBaseLocation())
			{
				float realBaseDiff = robot.GetFloatValueFromAdditionalData("RealBaseDiff");
				if (realBaseDiff != 0f && (node == robot.BaseNode || node == robot.Joint1))
				{
					// The translation is premultiplied, so it acts in parent space; a RealBaseDiff
					// of 0.1 lifts the base and first-joint images by 0.1 along Y.
					node.VisualModel.Location.Matrix = Matrix4x4.Translate(new Vector3(0f, realBaseDiff)) * node.VisualModel.Location.Matrix;
				}
			}
			GameObject addedJointImage = await GraphicGameObjectMaker.CreateOSDObject(node.VisualModel);
			// Tinting only happens when a non-default skin color is set.
			if ((bool)node.VisualModel && node.VisualModel.SkinColor != PublicConstants.OSDDefaultColor)
			{
				MeshRenderer meshRenderer = addedJointImage.GetComponent<MeshRenderer>();
				if ((bool)meshRenderer)
				{
					OSDMaterialHelper.SetColorToAllMaterials(meshRenderer, node.VisualModel.SkinColor, true, false);
				}
			}
			// At the root the joint has no parent. Its pose is set later through the base object
			// in InitJoints.
			addedJoint.transform.parent = parentJoint?.transform;
			if (!parentImage)
			{
				addedJointImage.transform.parent = addedJoint.transform;
			}
			// For child nodes the image always ends up under its own joint, whatever parentImage
			// was.
			if (parentJoint != null)
			{
				addedJoint.transform.localPosition = node.Location.Position;
				addedJoint.transform.localRotation = node.Location.Rotation;
				addedJointImage.transform.parent = addedJoint.transform;
			}
			// The image's local transform comes from the visual model's location, kept apart from
			// the joint's own pose.
			addedJointImage.transform.SetTransformFromLocalMatrix(node.VisualModel.Location.Matrix, true);
			return await Task.FromResult((addedJoint, addedJointImage));
		}

		/// <summary>
		/// Makes one child object and presenter for each connection place of the node. The returned
		/// list holds only the marker visuals created, and InitJoints ignores it.
		/// </summary>
		public static async Task<List<ConnectionPlacement>> InitConnPlaces(NodePresenter presenterNode)
		{
			List<ConnectionPlacement> result = new List<ConnectionPlacement>();
			List<ConnectionPlace> outcomingBaseConnectionPlaces = presenterNode.Node.GetOutcomingConnectionPlaces(false);
			foreach (ConnectionPlace connectionPlace in presenterNode.Node.ConnectionPlaces)
			{
				// Occupied places whose connected child's owner reports IsClonedNode get no object
				// at all.
				if (!connectionPlace.IsEmpty() && connectionPlace.Connection.Child.Owner.IsClonedNode)
				{
					continue;
				}
				GameObject addedConnectionPlace = new GameObject(Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextConnector) + " " + (connectionPlace.Connection ? connectionPlace.Connection.GetName() : connectionPlace.Caption));
				ConnectionPlacement connPlaceVisualObj = null;
				// A marker visual is made only on the last node of mechanisms that are not robots,
				// end effectors or machines, and only for its outgoing base places. Every other
				// presenter gets a null visual.
				bool useSingleView = !(presenterNode.Node.Owner is Robot) && !(presenterNode.Node.Owner is EndEffector) && !(presenterNode.Node.Owner is Machine) && presenterNode.Node.IsLastNode() && outcomingBaseConnectionPlaces.Contains(connectionPlace);
				if (useSingleView)
				{
					connPlaceVisualObj = CreateConnectionPlaceVisualObject(addedConnectionPlace.transform, presenterNode.Node.Owner.IsIncomingBaseConnectionPlace(connectionPlace));
					result.Add(connPlaceVisualObj);
				}
				addedConnectionPlace.transform.parent = presenterNode.NodeGO.transform;
				addedConnectionPlace.transform.localPosition = connectionPlace.Location.Position;
				addedConnectionPlace.transform.localRotation = connectionPlace.Location.Rotation;
				ConnectionPlacePresenter connectionPlacePresenter = new ConnectionPlacePresenter(presenterNode, connectionPlace, addedConnectionPlace, useSingleView, connPlaceVisualObj);
				presenterNode.ConnectionPlacePresenters.Add(connectionPlacePresenter);
				// For each end-effector place that is not its incoming base, an inactive axes
				// prefab is added under the node object rather than under the place.
				if (presenterNode.Node.Owner is EndEffector endEffector && !endEffector.IsIncomingBaseConnectionPlace(connectionPlace))
				{
					UnityEngine.Object.Instantiate(PrefabsContext.Instance.RightAxesPrefab, presenterNode.NodeGO.transform).gameObject.SetActive(value: false);
				}
			}
			return await Task.FromResult(result);
		}

		/// <summary>
		/// The marker is reset to an identity local transform and returned inactive, so it stays
		/// hidden until something else turns it on.
		/// </summary>
		public static ConnectionPlacement CreateConnectionPlaceVisualObject(Transform parent, bool isBaseConnection)
		{
			ConnectionPlacement connectionPlacement = UnityEngine.Object.Instantiate(isBaseConnection ? PrefabsContext.Instance.ConnectionPlacePrefab : PrefabsContext.Instance.ConnectionPlacePrefab);
			connectionPlacement.transform.parent = parent.transform;
			connectionPlacement.transform.SetTransformFromLocalMatrix(Matrix4x4.identity, true);
			connectionPlacement.gameObject.SetActive(value: false);
			return connectionPlacement;
		}

		/// <summary>
		/// Releases every cached parse result, optionally logs how many there were, then starts a
		/// new empty list.
		/// </summary>
		public static void ClearCache(bool logging = false)
		{
			try
			{
				foreach (OSDParseResult item in CachedParseResult)
				{
					item.RemoveLinks();
				}
				if (logging)
				{
					MLogger.Log("Cleared CachedParseResult: " + CachedParseResult.Count, LogLevels.Info);
				}
				CachedParseResult.Clear();
				CachedParseResult = null;
				CachedParseResult = new List<OSDParseResult>();
			}
			catch (Exception e)
			{
				MLogger.Error(e);
			}
		}
	}
}
