/*
 * Helpers that build, search and change the SCType tree behind a machine scheme, and that turn its
 * values into placement data. Numeric default values may be plain numbers or dotted references
 * into a MachineDimensions node with inline offsets, and GetFloatDefaultValue resolves both. On
 * top of that, ReadBaseMatrix reads positions, Euler or quaternion rotations and calibration
 * frames into mechanism Nodes, converting between the scheme's right-handed and Unity's
 * left-handed space. SetBaseMatrix, SetRobotBaseMatrix and the machine-state writers go the other
 * way, writing MachineDimensions entries, Matrix nodes, CalibrationData and machine state
 * parameters. New nodes mostly come from AddChildType or AddChildObject, which copy the parent's
 * XMLObjectType and set Parent, so both directions of the tree link stay in step.
 */
using Assets.Scripts.Serialization.MachineScheme.MachineSchemeData;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.OSD;
using Assets.Scripts.Extensions;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine;
using Assets.Scripts.Helper.Axis;
using Assets.Scripts.Helper;
using Assets.Scripts.Helper.Transformations;

namespace Assets.Scripts.Model.MachineScheme
{
	public static class SCTypeExtensions
	{
		/// <summary>
		/// Detaches child only when it is a direct child of parent and clears its Parent link; a
		/// null on either side changes nothing. Returns parent so calls can be chained.
		/// </summary>
		public static SCType RemoveChild(this SCType parent, SCType child)
		{
			if (parent == null || child == null)
				return parent;

			if (parent.Childs.Contains(child))
			{
				parent.Childs.Remove(child);
				child.Parent = null;
			}

			return parent;
		}

		/// <summary>
		/// Removes the first direct child whose Id matches ignoring case (through GetChildById) and
		/// clears its back link. A null parent returns null, and an Id with no match leaves the
		/// tree unchanged.
		/// </summary>
		public static SCType RemoveChildById(this SCType parent, string childId)
		{
			if (parent == null)
				return null;

			var child = parent.GetChildById(childId);
			if (child != null)
			{
				parent.Childs.Remove(child);
				child.Parent = null;
			}

			return parent;
		}

		/// <summary>
		/// Same as RemoveChildById but matches the first direct child by Type ignoring case.
		/// </summary>
		public static SCType RemoveChildByType(this SCType parent, string childType)
		{
			if (parent == null)
				return null;

			var child = parent.GetChildByType(childType);
			if (child != null)
			{
				parent.Childs.Remove(child);
				child.Parent = null;
			}

			return parent;
		}

		/// <summary>
		/// Scans every attribute pair of the node and returns true at the first one with the
		/// requested name; the attribute's value is not looked at.
		/// </summary>
		public static bool HaveAttribute(this SCType obj, SCTypeAttribute attribName)
		{
			if (obj == null)
				return false;

			foreach (var tuple in obj.GetAllAttributes())
			{
				if (tuple.attribName == attribName)
					return true;
			}

			return false;
		}

		/// <summary>
		/// A null or empty Id on either side never matches, so two nodes without Ids are not equal.
		/// Otherwise the check ignores case: "RobotType" equals "robottype".
		/// </summary>
		public static bool IsEqualId(this SCType obj, string otherId)
		{
			if (obj == null)
				return false;

			if (obj.Id != null && obj.Id.Length > 0 &&
			    otherId != null && otherId.Length > 0 &&
				obj.Id.Equals(otherId, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		/// <summary>
		/// Same rule as IsEqualId applied to Type: empty values never match and case is ignored.
		/// </summary>
		public static bool IsEqualType(this SCType obj, string otherType)
		{
			if (obj == null)
				return false;

			if (obj.Type != null && obj.Type.Length > 0 &&
			    otherType != null && otherType.Length > 0 &&
				obj.Type.Equals(otherType, StringComparison.OrdinalIgnoreCase))
				return true;
			return false;
		}

		/// <summary>
		/// True if this node or any descendant has the given XMLObjectType. Recursion into a child
		/// only runs while no match has been found, and a found match is never reset to false by a
		/// later child.
		/// </summary>
		public static bool IsXMLObjectTyped(this SCType obj, string namedObjectType)
		{
			var contain = obj.XMLObjectType == namedObjectType;

			//searh in childs
			foreach (var child in obj.Childs)
			{
				if (child.XMLObjectType == namedObjectType)
					contain = true;
				else if (child.Childs.Count > 0 && !contain)
					contain = child.IsXMLObjectTyped(namedObjectType);
			}

			return contain;
		}

		/// <summary>
		/// Returns the value of the first attribute with this name, cast to string, or null when
		/// the node has no such attribute.
		/// </summary>
		public static string GetAttributeValue(this SCType obj, SCTypeAttribute attribute)
		{
			foreach (var tuple in obj.GetAllAttributes())
			{
				if (tuple.attribName == attribute)
					return (string)tuple.attribValue;
			}

			return null;
		}

		/// <summary>
		/// Collects the non-empty DefaultValue of every node whose Type is "imagefile"
		/// (case-insensitive), in depth-first order. The walk descends only into nodes that are not
		/// image files themselves. An explicit attributes list takes precedence over schema, and
		/// with neither an empty list is returned.
		/// </summary>
		public static List<string> GetAllImagesPaths(List<SCType> attributes = null, SCType schema = null)
		{
			if (attributes == null && schema == null)
				return new List<string>();
			else if (attributes == null && schema != null)
				attributes = schema.Childs;

			var images = new List<string>();
			foreach(var attrib in attributes)
			{
				if (attrib.Type.ToLower().Equals("imagefile") && attrib.DefaultValue.Length > 0)
				{
					images.Add(attrib.DefaultValue);
				}
				else if (attrib.Childs.Count > 0)
					images.AddRange(GetAllImagesPaths(attrib.Childs));
			}
			return images;
		}

		/// <summary>
		/// Looks only at direct children by Type and returns "" rather than null when the child is
		/// missing or has no value.
		/// </summary>
		public static string GetChildDefaultValueByType(this SCType obj, string type)
		{
			SCType child = obj.GetChildByType(type);

			return child == null || child.DefaultValue == null ? "" : child.DefaultValue;
		}

		/// <summary>
		/// Same as GetChildDefaultValueByType but finds the direct child by Id ignoring case.
		/// </summary>
		public static string GetChildDefaultValueById(this SCType obj, string id)
		{
			SCType child = obj.GetChildById(id);

			return child == null || child.DefaultValue == null ? "" : child.DefaultValue;
		}

		/// <summary>
		/// Same lookup as GetChildDefaultValueByType: direct child by Type, with "" when it is
		/// missing or has no value.
		/// </summary>
		public static string GetChildDefaultValue(this SCType obj, string type)
		{
			SCType child = obj.GetChildByType(type);

			return child == null || child.DefaultValue == null ? "" : child.DefaultValue;
		}

		/// <summary>
		/// Returns "" when no direct child has the Type, but null when the child exists without
		/// that attribute, because GetAttributeValue returns null then.
		/// </summary>
		public static string GetChildAttributeValue(this SCType obj, string type, SCTypeAttribute attributeName)
		{
			SCType child = obj.GetChildByType(type);
			if (child == null)
				return "";

			return (string)child.GetAttributeValue(attributeName);
		}

		/// <summary>
		/// Returns only the file name part of the first direct ImageFile child that has a value, so
		/// "img/base.png" gives "base.png"; returns "" when there is none.
		/// </summary>
		public static string GetImageName(SCType obj)
		{
			foreach (var node in obj.Childs)
			{
				if (node.Type == SCConstants.ScNodeTypes.ImageFile.ToString() && node.DefaultValue != null)
					return ParseImagePath(node.DefaultValue);
			}

			return "";
		}

		/// <summary>
		/// Depth-first search for the node that owns a direct ImageFile child whose file name
		/// equals imageFile. Folders in the stored path are ignored because only file names are
		/// compared. Each child that does not match is searched recursively, and null is returned
		/// when nothing in the subtree matches.
		/// </summary>
		public static SCType GetNodeByImageName(SCType obj, string imageFile)
		{
			foreach (var node in obj.Childs)
			{
				if (node.Type == SCConstants.ScNodeTypes.ImageFile.ToString() && ParseImagePath(node.DefaultValue) == imageFile)
					return obj;
				else if (obj.Childs.Count > 0)
				{
					var find = SCTypeExtensions.GetNodeByImageName(node, imageFile);
					if (find != null)
						return find;
				}
			}

			return null;
		}

		/// <summary>
		/// Reads relative paths from the direct children of the "CADFiles" child and joins each to
		/// schemeFolder by plain concatenation, so schemeFolder must end with a path separator.
		/// Only files that exist on disk are kept, so a missing CADFiles node gives an empty list.
		/// </summary>
		public static List<string> GetCADFileNames(this SCType scheme, string schemeFolder)
		{
			var result = new List<string>();

			var el = scheme.GetChildById("CADFiles");
			if (el != null)
			{
				foreach (var child in el.Childs)
				{
					if (child.DefaultValue != null && child.DefaultValue.Length > 0)
					{
						// use relative path
						var absPath = schemeFolder + child.DefaultValue;
						if (File.Exists(absPath))
							result.Add(absPath);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Adds every descendant of main (not main itself) whose Id matches ignoring case. The same
		/// list is passed down the recursion, so results arrive in depth-first order; a null finded
		/// starts a new list.
		/// </summary>
		public static List<SCType> FindNodesById(this SCType main, string id, List<SCType> finded = null)
		{
			if (main == null || finded == null)
				finded = new List<SCType>();

			foreach (var child in main.Childs)
			{
				if (child.Id.Equals(id, StringComparison.OrdinalIgnoreCase))
					finded.Add(child);

				if (child.Childs.Count > 0)
					child.FindNodesById(id, finded);
			}

			return finded;
		}

		/// <summary>
		/// Pre-order search, starting with main itself, for the first node whose Type and
		/// XMLObjectType both match ignoring case. AddNewMachinestate_PosParam uses it to find the
		/// MachineStateParameters node that has the scheme's own XMLObjectType.
		/// </summary>
		public static SCType FindFirstNodeByTypeInheritedFrom(this SCType main, string type, string xmlObjectType)
		{
			if (main == null || type == null)
				return null;

			if (main.Type.Equals(type, StringComparison.OrdinalIgnoreCase) && main.XMLObjectType.Equals(xmlObjectType, StringComparison.OrdinalIgnoreCase))
				return main;

			foreach (var child in main.Childs)
			{
				if (child.Type.Equals(type, StringComparison.OrdinalIgnoreCase) && child.XMLObjectType.Equals(xmlObjectType, StringComparison.OrdinalIgnoreCase))
					return child;

				if (child.Childs.Count > 0)
				{
					var finded = child.FindFirstNodeByTypeInheritedFrom(type, xmlObjectType);
					if (finded != null)
						return finded;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns main if its own Type matches. Otherwise the walk climbs Parent links to the root
		/// and searches the whole tree from there, so the match can sit in a sibling branch and
		/// need not be an ancestor.
		/// </summary>
		public static SCType FindFirstNodeByTypeInParent(this SCType main, string type)
		{
			var parent = main;
			if (parent == null || type == null)
				return null;

			// find first
			if (parent.IsEqualType(type))
				return parent;

			// find in parents
			if (parent.Parent)
			{
				while (parent.Parent)
				{
					parent = parent.Parent;
				}
			}

			return parent.FindFirstNodeByType(type);
		}

		/// <summary>
		/// Same pattern by Id. After climbing to the root it calls FindFirstNodeById without an
		/// attribute filter, so the first match in pre-order from the root wins; for
		/// MachineDimensions that is the first such node anywhere in the scheme.
		/// </summary>
		public static SCType FindFirstNodeByIdInParent(this SCType main, string id)
		{
			var parent = main;
			if (parent == null || id == null)
				return null;

			// find first
			if (parent.IsEqualId(id))
				return main;

			// find in parents
			if (parent.Parent)
			{
				while (parent.Parent)
				{
					parent = parent.Parent;
				}
			}

			return parent.FindFirstNodeById(id, SCTypeAttribute.Undefined);
		}

		/// <summary>
		/// Pre-order search: main first, then each child is checked before the search goes into its
		/// subtree. Type is compared ignoring case, and a null type returns null.
		/// </summary>
		public static SCType FindFirstNodeByType(this SCType main, string type)
		{
			if (main == null || type == null)
				return null;

			if (main.Type.Equals(type, StringComparison.OrdinalIgnoreCase))
				return main;

			foreach (var child in main.Childs)
			{
				if (child.Type.Equals(type, StringComparison.OrdinalIgnoreCase))
					return child;

				if (child.Childs.Count > 0)
				{
					var finded = child.FindFirstNodeByType(type);
					if (finded)
						return finded;
				}
			}

			return null;
		}

		/// <summary>
		/// Like FindFirstNodeByType but matches Id. When containingAttribute is not Undefined, a
		/// node must also carry that attribute, so nodes with the right Id but without the
		/// attribute are passed over. The filter is handed down the recursion.
		/// </summary>
		public static SCType FindFirstNodeById(this SCType main, string id,
			SCTypeAttribute containingAttribute = SCTypeAttribute.Undefined)
		{
			if (main == null || id == null)
				return null;

			if (main.Id.Equals(id, StringComparison.OrdinalIgnoreCase) && CheckForAttribute(main))
				return main;

			foreach (var child in main.Childs)
			{
				if (child.Id.Equals(id, StringComparison.OrdinalIgnoreCase) && CheckForAttribute(child))
					return child;

				if (child.Childs.Count > 0)
				{
					var finded = child.FindFirstNodeById(id, containingAttribute);
					if (finded)
						return finded;
				}
			}

			return null;

			// With Undefined every Id match passes. Otherwise only the attribute's presence is
			// required, not its value.
			bool CheckForAttribute(SCType obj)
			{
				if (containingAttribute == SCTypeAttribute.Undefined)
					return true;
				else if (containingAttribute != SCTypeAttribute.Undefined && obj.HaveAttribute(containingAttribute))
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Matches a substring of DefaultValue case-sensitively, unlike the Id and Type searches.
		/// With searchInChilds the walk is depth-first, and a parent comes before its matching
		/// descendants.
		/// </summary>
		public static List<SCType> GetChildsContainsValue(this SCType obj, string value, bool searchInChilds = false)
		{
			var list = new List<SCType>();
			foreach (var child in obj.Childs)
			{
				if (child.DefaultValue != null && child.DefaultValue.Contains(value))
					list.Add(child);
				if (searchInChilds && child.Childs.Count > 0)
					list.AddRange(GetChildsContainsValue(child, value, searchInChilds));
			}

			return list;
		}

		/// <summary>
		/// Compares Type ignoring case on direct children, or on the whole subtree when
		/// searchInChilds is set. A child can be added to the list and also searched below.
		/// </summary>
		public static List<SCType> GetChildsByType(this SCType obj, string type, bool searchInChilds = false)
		{
			var list = new List<SCType>();
			foreach (var child in obj.Childs)
			{
				if (child.Type.ToLower().Equals(type.ToLower()))
					list.Add(child);
				if (searchInChilds && child.Childs.Count > 0)
					list.AddRange(GetChildsByType(child, type, searchInChilds));
			}

			return list;
		}

		/// <summary>
		/// Same as GetChildsByType but compares Id ignoring case.
		/// </summary>
		public static List<SCType> GetChildsById(this SCType obj, string id, bool searchInChilds = false)
		{
			var list = new List<SCType>();
			foreach (var child in obj.Childs)
			{
				if (child.Id.ToLower().Equals(id.ToLower()))
					list.Add(child);
				if (searchInChilds && child.Childs.Count > 0)
					list.AddRange(GetChildsById(child, id, searchInChilds));
			}

			return list;
		}


		/// <summary>
		/// Returns the first direct child matching both Type and XMLObjectType ignoring case,
		/// without recursion. A missing obj returns null.
		/// </summary>
		public static SCType GetChildByType(this SCType obj, string type, string xmlObjectType)
		{
			if (!obj)
				return null;

			foreach (var item in obj.Childs)
			{
				if (item.Type.ToLower().Equals(type.ToLower()) && item.XMLObjectType.ToLower().Equals(xmlObjectType.ToLower()))
					return item;
			}

			return null;
		}

		/// <summary>
		/// Returns the first direct child of the Type other than exlude. Passing a node found
		/// before as exlude lets a caller reach the second match.
		/// </summary>
		public static SCType GetChildByType(this SCType obj, string type, SCType exlude = null)
		{
			if (!obj)
				return null;

			foreach (var item in obj.Childs)
			{
				if (item.Type.ToLower().Equals(type.ToLower()) && item != exlude)
					return item;
			}

			return null;
		}

		/// <summary>
		/// Searches direct children only and compares Id ignoring case; unlike GetChildByType there
		/// is no presence check on obj, so obj must exist.
		/// </summary>
		public static SCType GetChildById(this SCType obj, string id, SCType exlude = null)
		{
			foreach (var item in obj.Childs)
			{
				if (item.Id.ToLower().Equals(id.ToLower()) && item != exlude)
					return item;
			}

			return null;
		}
		
		/// <summary>
		/// Returns the first direct child created as inner text (XMLMode.IsText, see
		/// AddChildInnerText), or null. A missing obj is returned as it is.
		/// </summary>
		public static SCType GetTextChild(this SCType obj)
		{
			if (!obj)
				return obj;

			foreach (var item in obj.Childs)
			{
				if (item.Mode == XMLMode.IsText)
					return item;
			}
			return null;
		}

		/// <summary>
		/// Rewrites XMLObjectType only where it equals prevXMLObj ignoring case, leaving other
		/// values alone. With skipChilds false the whole subtree is visited, because the recursive
		/// call always passes false.
		/// </summary>
		public static SCType ReplaceXMLObjectTypeFromTo(this SCType obj, string prevXMLObj, string newXMLObj,
			bool skipChilds = false)
		{
			if (!obj)
				return obj;

			if (obj.XMLObjectType.Equals(prevXMLObj, StringComparison.OrdinalIgnoreCase))
				obj.XMLObjectType = newXMLObj;

			if (!skipChilds)
			{
				foreach (var child in obj.Childs)
				{
					child.ReplaceXMLObjectTypeFromTo(prevXMLObj, newXMLObj, false);
				}
			}

			return obj;
		}
		/// <summary>
		/// Null or empty input gives "", so callers can compare the result with no null check.
		/// </summary>
		private static string ParseImagePath(string imageNamePath)
		{
			if (imageNamePath == null || imageNamePath.Length == 0)
				return "";

			return Path.GetFileName(imageNamePath);
		}

		/// <summary>
		/// Resolves a bracketed address such as "[MachineDimensions.Robot.X]". It strips the
		/// brackets, splits on dots, drops a leading MachineDimensions segment, then follows the
		/// remaining Ids one level at a time through direct children of machineDim. In that example
		/// "Robot" is looked up and then "X", whose DefaultValue is returned. Unbracketed input, a
		/// broken path or a path with only one segment left returns "".
		/// </summary>
		public static string ReadValueFromMachineDimByAddress(this SCType machineDim, string address)
		{
			var value = "";
			if (machineDim &&
				address != null && address.StartsWith("[") && address.EndsWith("]"))
			{
				var path = address.Substring(1, address.Length - 2).Split('.');
				if (path.Length > 0)
				{
					var list = new List<string>();
					list.AddRange(path);

					// Only the first segment is checked against the MachineDimensions type name,
					// ignoring case; an address without that prefix is followed from machineDim as
					// it is.
					if (path[0].ToLower() == SCConstants.ScNodeTypes.MachineDimensions.ToString().ToLower())
						list.Remove(path[0]);

					SCType finded = null;
					for (var i = 0; i < list.Count; i++)
					{
						var id = list[i];
						if (i == 0)
							finded = machineDim.GetChildById(id);
						else if (finded && i < list.Count - 1)
							finded = finded.GetChildById(id);
						else if (finded)
						{
							finded = finded.GetChildById(id);
							if (finded)
								value = finded.DefaultValue;
						}
					}
				}
			}
			return value;
		}


		/// <summary>
		/// Parses the node's own DefaultValue with the string overload below.
		/// </summary>
		public static float GetFloatDefaultValue(this SCType scObj, SCType machineDimensions = null,
			bool onlyMachineDimValues = false, string anotherMachineDimNodeId = null)
		{
			return GetFloatDefaultValue(scObj.DefaultValue, machineDimensions, onlyMachineDimValues, anotherMachineDimNodeId);
		}

		/// <summary>
		/// A value is a plain number such as "12.5" or a dotted reference such as
		/// "[MachineDimensions.Base.X]", and either may carry inline offsets. For
		/// "[MachineDimensions.Base.X]+10" the dot split gives three parts, and the last part
		/// "X+10" yields an offset of 10 and becomes "X". Then X under Base is looked up in
		/// machineDimensions. A reference that cannot be resolved and a number that cannot be
		/// parsed both count as 0 before offsets.
		/// </summary>
		public static float GetFloatDefaultValue(string defaultValue, SCType machineDimensions = null, bool onlyMachineDimValues = false, string anotherMachineDimNodeId = null)
		{
			// value holds the base number or resolved dimension with its sign, and gravity holds
			// the sum of inline offsets; the two are added only at the return.
			float value = 0;
			float gravity = 0;

			if (defaultValue != null && defaultValue.Length > 0)
			{
				// Sign is taken from the whole string up front, because the leading '-' is
				// stripped from each dotted part below; the sign applies to the referenced
				// dimension value and to the plain number, not to the inline offsets.
				var multiplier = defaultValue.StartsWith("-") ? -1 : 1;
				
				// Splitting on '.' also splits plain decimals, so "12.5" becomes ["12", "5"]; the
				// part count decides later whether the value is a reference or a number.
				var stringValue = defaultValue.Split('.');
				for (var i = 0; i < stringValue.Length; i++)
				{
					// The leading '-' of each part is removed so that it is not taken as an offset
					// operator below; the sign of the whole string was already saved in
					// multiplier.
					if (stringValue[i].StartsWith("-"))
						stringValue[i] = stringValue[i].Substring(1, stringValue[i].Length - 1);

					// Brackets are removed from every part, so "[MachineDimensions" becomes
					// "MachineDimensions" and "X]+10" becomes "X+10".
					stringValue[i] = stringValue[i].Replace("[", "").Replace("]", "");
				}

				for (var i = 0; i < stringValue.Length; i++)
				{
					var s = stringValue[i];
					// A part that still holds '+' or '-' carries inline offsets. Only one operator
					// kind is used per part, '+' first, so a part mixing both is split on '+'
					// only. "10-2" gives an offset of -2 on base 10, so the result is 8.
					if (s.Contains("+") || s.Contains("-"))
					{
						var plusOrMinus = s.Contains("+") ? 1 : -1;
						var items = s.Split(plusOrMinus > 0 ? '+' : '-');
						if (items.Length > 0)
						{
							// The first item is the base (a parameter id or a number), not an offset.
							for (var j = 1; j < items.Length; j++)
							{
								var child = items[j];
								if (MathUtils.ParseStrToFloat(child, out var float_result))
								{
									gravity += plusOrMinus * float_result;
									// Each offset that parses is cut out of the part, leaving the
									// bare base: "5+3" becomes "5", so "12.5+3" yields 12.5 plus
									// 3, which is 15.5. An offset that does not parse stays in the
									// text.
									stringValue[i] = stringValue[i].Replace((plusOrMinus > 0 ? '+' : '-') + child, "").Trim();
								}
							}
						}
					}
				}

				// Three or more parts means a dimension reference; two or fewer means a plain
				// number such as "12.5", which is parsed from the parts once the offsets are removed.
				if (stringValue.Length > 2)
				{
					if (machineDimensions != null)
					{
						// The first part must equal the MachineDimensions type name exactly, with
						// case counting; otherwise the value stays 0 and only the offsets remain.
						if (stringValue[0].Equals(SCConstants.ScNodeTypes.MachineDimensions.ToString()))
						{
							// The entry Id comes from the second part unless
							// anotherMachineDimNodeId overrides it, so the same expression can be
							// read against a different MachineDimensions entry. Both lookups
							// search recursively through FindFirstNodeById.
							var node = machineDimensions.FindFirstNodeById(anotherMachineDimNodeId ?? stringValue[1]);
							if (node != null)
							{
								var param = node.FindFirstNodeById(stringValue[2]);
								if (param != null && param.DefaultValue != null && param.DefaultValue.Length > 0)
								{
									// The whole-string sign applies to the referenced value, so
									// "-[MachineDimensions.Base.X]" with X = 40 gives -40. A
									// parameter value that does not parse gives 0.
									value = multiplier * (MathUtils.ParseStrToFloat(param.DefaultValue, out float float_result) ? float_result : 0);
								}
							}
						}
					}
				}
				else
				{
					// Two or fewer parts are joined back with '.', which restores a decimal such
					// as "12.5" after offsets and signs were removed.
					if (MathUtils.ParseStrToFloat(string.Join(".", stringValue), out float float_result))
						value = multiplier * float_result;
				}
			}

			// onlyMachineDimValues drops the inline offsets. "[MachineDimensions.Base.X]+10" with
			// X = 5 gives 15 normally and 5 with the flag.
			return value + (onlyMachineDimValues ? 0 : gravity);
		}

		/// <summary>
		/// Builds a position from the node's Matrix child by summing all TTranslateX, TTranslateY
		/// and TTranslateZ children per axis through GetFloatDefaultValueFromNode. An axis with no
		/// such child stays 0, and a node without a Matrix gives the zero vector. By default the
		/// right-handed scheme position is converted with ConvertPositionRH2LH.
		/// </summary>
		public static Vector3 GetMatrix_Pos_FromAxisNode(this SCType node, SCType machineDim = null, bool convertPos = true, bool onlyMachineDimValues = false)
		{
			var pos = new Vector3();
			var matrix = node.GetChildByType("Matrix");
			if (!matrix)
				return pos;

			if (GetFloatDefaultValueFromNode(machineDim, matrix, "TTranslateX", out var float_result, onlyMachineDimValues))
				pos.x = float_result;
			if (GetFloatDefaultValueFromNode(machineDim, matrix, "TTranslateY", out float_result, onlyMachineDimValues))
				pos.y = float_result;
			if (GetFloatDefaultValueFromNode(machineDim, matrix, "TTranslateZ", out float_result, onlyMachineDimValues))
				pos.z = float_result;

			//return unityStyleVector
			return convertPos ? MathUtils.ConvertPositionRH2LH(pos) : pos;
		}

		/// <summary>
		/// Sums TRotateX, TRotateY and TRotateZ the same way into Euler angles, always keeping
		/// inline offsets because onlyMachineDimValues is not passed. Unless convertRot is false
		/// the angles are converted to left-handed form before Quaternion.Euler. Without a Matrix
		/// the result is identity.
		/// </summary>
		public static Quaternion GetMatrix_Rot_FromAxisNode(this SCType node, SCType machineDim = null, bool convertRot = true)
		{
			var euler = new Vector3();
			var res = Quaternion.identity;
			var matrix = node.GetChildByType("Matrix");
			if (!matrix)
				return res;

			if (GetFloatDefaultValueFromNode(machineDim, matrix, "TRotateX", out var float_result))
				euler.x = float_result;
			if (GetFloatDefaultValueFromNode(machineDim, matrix, "TRotateY", out float_result))
				euler.y = float_result;
			if (GetFloatDefaultValueFromNode(machineDim, matrix, "TRotateZ", out float_result))
				euler.z = float_result;

			var resEulerAng = convertRot ? MathUtils.ConvertAnglesRightCS2LeftCS(euler) : euler;
			res = Quaternion.Euler(resEulerAng);
			return res;
		}

		/// <summary>
		/// Sets a mechanism base Node's Location from its scheme node, and returns at once for a
		/// missing input or a Machine owner. The first source is a Unity-space location stored
		/// under MachineDimensions for this node's Id; in that case calibration values are only
		/// read into CalibrationData. Without one, TComplexTransformation3d entries in the Matrix
		/// child are used, and otherwise plain TTranslate and TRotate values.
		/// </summary>
		public static void ReadBaseMatrix(this Node baseNode, SCType xmlNode)
		{
			if (!baseNode || !xmlNode)
			{
				return;
			}

			if (baseNode.Owner is Machine)
			{
				
				return;
			}

			// MachineDimensions is looked up first by Id and then by Type, both from the scheme
			// root.
			var machineDimensionsNode = xmlNode.FindFirstNodeByIdInParent(SCConstants.ScNodeTypes.MachineDimensions.ToString());
			if (!machineDimensionsNode)
				machineDimensionsNode = xmlNode.FindFirstNodeByTypeInParent(SCConstants.ScNodeTypes.MachineDimensions.ToString());

			// The scheme must contain a node with Id RobotType, because its value is read here
			// without a check. That robot type decides how calibration rotation values are
			// reordered and which rotation order is used.
			var mainRobotType = xmlNode.FindFirstNodeByIdInParent("RobotType").DefaultValue.GetEnumFromString<RobotType>();

			(Vector3 position, TCPTransformHelper.ToolFrameOutputFormat rotationFormat, List<float> rotationValues) ReadCalibrationValues(Node node, SCType calibrationTransformation)
			{
				// Reads a calibration transform, adjusts its rotation values to the main robot
				// type's convention and stores position and rotation in
				// node.Owner.CalibrationData. The adjusted tuple is also returned so the caller
				// can build a frame from it.
				var tcpCoord = ReadPositionAndRotationFromComplexTransformationNode(calibrationTransformation);

				//we need to correct values to read them correctly
				if (mainRobotType == RobotType.Epson)
				{
					//swap R1 <> R3 for read correctly
					var bRotX = tcpCoord.rotationValues[0];
					// R1 and R3 trade places with the old R1 negated, so (10, 20, 30) becomes (30,
					// 20, -10). The third case below swaps without the sign change and gives (30,
					// 20, 10).
					tcpCoord.rotationValues[0] = tcpCoord.rotationValues[2];
					tcpCoord.rotationValues[2] = -bRotX;
				}
				else if (mainRobotType == RobotType.Panasonic)
				{
					//revert R3 for read correctly
					tcpCoord.rotationValues[2] *= -1;
				}
				else if (mainRobotType == RobotType.Turin)
				{
					//swap R1 <> R3 for read correctly
					var bRotX = tcpCoord.rotationValues[0];
					tcpCoord.rotationValues[0] = tcpCoord.rotationValues[2];
					tcpCoord.rotationValues[2] = bRotX;
				}

				if (mainRobotType == RobotType.Epson || mainRobotType == RobotType.Cloos ||
				    mainRobotType == RobotType.Manutec || mainRobotType == RobotType.Hiwin)
				{
					// For these robot types the Convention read from the file is replaced by the
					// rotation order the type requires.
					tcpCoord.rotationFormat = TCPTransformHelper.GetRotationOrderByRobotType(mainRobotType);
				}

				//save robot's CSs
				node.Owner.CalibrationData.Position = tcpCoord.position;
				node.Owner.CalibrationData.SetRotation(mainRobotType, tcpCoord.rotationValues.ToArray());
				return tcpCoord;
			}

			// A RobotWorldLocation entry in MachineDimensions marks the newer layout, and its Id
			// is then passed as the entry Id override when references are resolved. Otherwise null
			// keeps the entry Id written in each reference.
			var robotBaseUniqueLocationTypeNode = machineDimensionsNode.FindFirstNodeById(SCConstants.ScNodeTypes.RobotWorldLocation.ToString());
			var robotBaseNodeId = robotBaseUniqueLocationTypeNode
				? SCConstants.ScNodeTypes.RobotWorldLocation.ToString() //new format, by RobotWorldLocation
				: null; //probably ... = ""; old format

			var robotTypeNode = xmlNode.GetChildById("RobotType");
			// The main-robot marker is an attribute on the node's own RobotType child, and only
			// its presence is checked.
			var isMainSelected = robotTypeNode
				? robotTypeNode.HaveAttribute(SCTypeAttribute.IsMainSelectedRobot)
				: false;

			//load from MachineDimensions
			if (MachineDimensionsData.TryLoadNodeUnityLocation(machineDimensionsNode, xmlNode.Id, out var locationNode,
				out var matrix))
			{
				// A location stored under MachineDimensions is already in Unity space and replaces
				// the whole matrix. The calibration steps in this branch only fill
				// CalibrationData.
				baseNode.Location.Matrix = matrix;
				if (baseNode.Owner is Robot6Axes robot && robot.IsDifferentBaseLocation())
				{
					// RealBaseDiff is taken from the location entry, or, for the main robot, from
					// anywhere in MachineDimensions. Values of zero or values that do not parse
					// are not recorded.
					var realBaseDiff = locationNode.GetChildById("RealBaseDiff");
					if(isMainSelected && !realBaseDiff)
						realBaseDiff = machineDimensionsNode.FindFirstNodeById("RealBaseDiff");

					if(realBaseDiff && MathUtils.ParseStrToFloat(realBaseDiff.DefaultValue, out var float_result) && float_result != 0)
						robot.AddFloatValueToAdditionalData("RealBaseDiff", float_result);
				}

				// Node types ending in CalibrationSupportMachineNode carry a CalibrationData child
				// with X, Y, Z and rotation fields instead of a Matrix.
				if (xmlNode.Type.EndsWith(SCConstants.ScNodeTypes.CalibrationSupportMachineNode.ToString())) //read JSON comes nodes
				{
					var calibrationDataNode = xmlNode.GetChildByType(SCConstants.ScNodeTypes.CalibrationData.ToString());
					if (calibrationDataNode)
					{
						var res = ToolBlockData.TryGetFloatValuesFromToolData(calibrationDataNode,
							out var retPosVals, "X", "Y", "Z");

						if (res && retPosVals.Length > 2)
						{
							baseNode.Owner.CalibrationData.SetPosition(new[]
								{retPosVals[0], retPosVals[1], retPosVals[2]});
						}

						res = ToolBlockData.TryGetRotationValuesFromToolData(calibrationDataNode,
							out var retRotVals, mainRobotType);

						if (res)
						{
							// With four rotation values the first one moves to the end: read
							// values [a, b, c, d] are stored as [b, c, d, a]. This undoes the q1
							// to q4 order written by SetBaseMatrix.
							if (retRotVals.Length > 3)
							{
								baseNode.Owner.CalibrationData.SetRotation(mainRobotType,
									new[] {retRotVals[1], retRotVals[2], retRotVals[3], retRotVals[0]});
								return;
							}
							else if (retRotVals.Length > 2)
							{
								baseNode.Owner.CalibrationData.SetRotation(mainRobotType,
									new[] {retRotVals[0], retRotVals[1], retRotVals[2]});
							}
						}
					}
				}
				else //read XML
				{
					//read comp or tool
					var matrixNode = xmlNode.GetChildByType(SCConstants.ScNodeTypes.Matrix.ToString());
					if (!matrixNode)
						return;
					var complexTransfNodes =
						matrixNode.GetChildsByType(SCConstants.ScNodeTypes.TComplexTransformation3d.ToString());
					// The second TComplexTransformation3d holds the calibration frame; the first
					// one, the base, is not read in this branch.
					if (complexTransfNodes.Count > 1)
						ReadCalibrationValues(baseNode, complexTransfNodes[1]);
				}
			}
			else //load from complex config
			{
				var matrixNode = xmlNode.GetChildByType(SCConstants.ScNodeTypes.Matrix.ToString());
				if (!matrixNode)
					return;

				//if ComplexTransformation3d is defined - we have robot dim values
				var complexTransfNodes =
					matrixNode.GetChildsByType(SCConstants.ScNodeTypes.TComplexTransformation3d.ToString());
				// Any TComplexTransformation3d marks placement by robot dimensions, and the owner
				// is flagged NeedCompensateFromWorldPosition in its additional data.
				if (matrixNode && complexTransfNodes.Count > 0)
				{
					baseNode.Owner.AddBoolValueToAdditionalData("NeedCompensateFromWorldPosition", true);
					// For the main robot the first transformation alone gives the base location.
					// It is resolved against MachineDimensions with the RobotWorldLocation
					// override when one exists.
					if (baseNode.Owner is Robot && isMainSelected)
					{
						//set base positions
						baseNode.Location.Matrix = ReadMatrixFromTransformationConvertToLCS(
							complexTransfNodes[0],
							machineDimensionsNode, 
							false,
							robotBaseNodeId);

						if (baseNode.Owner is Robot6Axes r6ax && r6ax.IsDifferentBaseLocation())
						{
							var realBaseDiff = machineDimensionsNode.FindFirstNodeById("RealBaseDiff");
							if(realBaseDiff && MathUtils.ParseStrToFloat(realBaseDiff.DefaultValue, out var float_result) && float_result != 0) 
								r6ax.AddFloatValueToAdditionalData("RealBaseDiff", float_result);
						}
					}
					else
					{
						//for robots
						//set base to world position
						if (complexTransfNodes.Count > 1)
						{
							// For other mechanisms the second transformation is the calibration
							// frame. It is applied to a temporary GameObject so the robot-type
							// rotation helpers can set its rotation, and the resulting
							// localToWorldMatrix becomes the location. The object is destroyed as
							// soon as the matrix has been read.
							var calibration = ReadCalibrationValues(baseNode, complexTransfNodes[1]);

							//build calibration frame on temporary object
							var calibrationObject = new GameObject();
							calibrationObject.transform.position = MathUtils.ConvertPositionRH2LH(calibration.position);
							// The Convention picks the helper: axis-angle in radians, a quaternion
							// taken in x, y, z, w order, or Euler angles in the robot type's order
							// when there are at least three values. With fewer values the frame
							// keeps identity rotation.
							if (calibration.rotationFormat == TCPTransformHelper.ToolFrameOutputFormat.AxisAngleRad)
							{
								TCPTransformHelper.SetRotationFromAxisRadsRightCS(calibrationObject.transform, mainRobotType,
									new Vector3(calibration.rotationValues[0], calibration.rotationValues[1], calibration.rotationValues[2]), null);
							}
							else if (calibration.rotationFormat == TCPTransformHelper.ToolFrameOutputFormat.Quaternion)
							{
								TCPTransformHelper.SetRotationFromQuaternionRightCS(calibrationObject.transform,
									new Quaternion(calibration.rotationValues[0], calibration.rotationValues[1],
										calibration.rotationValues[2], calibration.rotationValues[3]));
							}
							else if (calibration.rotationValues.Count > 2)
							{
								TCPTransformHelper.SetRotationWithOrderRightCS(calibrationObject.transform, mainRobotType,
									new Vector3(calibration.rotationValues[0], calibration.rotationValues[1], calibration.rotationValues[2]), null);
							}

							var calibrationMatrix = calibrationObject.transform.localToWorldMatrix;
							UnityEngine.Object.DestroyImmediate(calibrationObject);
							baseNode.Location.Matrix = calibrationMatrix;

							//remove base transformation influence
							var baseTransf = ReadPositionAndRotationFromComplexTransformationNode(complexTransfNodes[0]);
							// The base transform from the first entry is converted to Unity space
							// with its angles negated, which gives the inverse of the base
							// rotation. Together with the inverse translation, the translation
							// part calibPos is used below to take the base offset out of the
							// calibration frame.
							var p = MathUtils.ConvertPositionRH2LH(baseTransf.position);
							var q = MathUtils.EulerToQuaternion(
								MathUtils.ConvertAnglesRightCS2LeftCS(-1f * new Vector3(baseTransf.rotationValues[0],
									baseTransf.rotationValues[1], baseTransf.rotationValues[2])), false);
							var invMatr = AditionalTransformHelper.AddAditionalTransform(
								Matrix4x4.Translate(p).inverse, Matrix4x4.Rotate(q)); //swap values
							var calibPos = MathUtils.ExtractTranslationFromMatrix(invMatr);
							
							// With a third transformation the location becomes that transform,
							// times the calibration frame, times the inverse of the base offset
							// built from calibPos and q. With only two entries the location stays
							// the bare calibration frame.
							if (complexTransfNodes.Count > 2)
							{
								var matr = ReadMatrixFromTransformationConvertToLCS(
									complexTransfNodes[2],
									machineDimensionsNode, false, robotBaseNodeId);
								baseNode.Location.Matrix = matr * calibrationMatrix * Matrix4x4.TRS(calibPos, q, Vector3.one).inverse;
							}
						}
						else if (complexTransfNodes.Count == 1)
						{
							// A single transformation is read straight into the location, as in
							// the main robot branch.
							baseNode.Location.Matrix = ReadMatrixFromTransformationConvertToLCS(complexTransfNodes[0],
								machineDimensionsNode, false, robotBaseNodeId);
						}
					}
				}
				else //normal base placement
				{
					// Position is read with onlyMachineDimValues set, so inline offsets such as
					// "+100" are left out, while rotation keeps them.
					var pos = GetMatrix_Pos_FromAxisNode(xmlNode, machineDimensionsNode, true, true);
					var rot = GetMatrix_Rot_FromAxisNode(xmlNode, machineDimensionsNode);
					baseNode.Location.Position = pos;
					baseNode.Location.Rotation = rot;

					if (baseNode.Owner is Robot6Axes r6ax && r6ax.IsDifferentBaseLocation() )
					{
						// For a six-axis robot whose base location differs, the position is read
						// again with offsets included. A non-zero Y difference between the two
						// readings is kept as OldRealBaseDiff.
						var pos2 = GetMatrix_Pos_FromAxisNode(xmlNode, machineDimensionsNode);
						var diff = pos2 - baseNode.Location.Position;
						if (diff.y != 0)
							r6ax.AddFloatValueToAdditionalData("OldRealBaseDiff", diff.y);
					}
				}
			}
		}

		/// <summary>
		/// Reads X, Y, Z, Rx, Ry and Rz of the MachineDimensions entry paramId through the
		/// reference syntax of GetFloatDefaultValue, converts them to Unity space and builds a
		/// unit-scale TRS. A missing entry or parameter reads as 0.
		/// </summary>
		public static Matrix4x4 ReadMatrixByParamId(string paramId, SCType machineDimension)
		{
			var rot = Vector3.zero;
			rot.x = SCTypeExtensions.GetFloatDefaultValue($"MachineDimensions.{paramId}.Rx", machineDimension);
			rot.y = SCTypeExtensions.GetFloatDefaultValue($"MachineDimensions.{paramId}.Ry", machineDimension);
			rot.z = SCTypeExtensions.GetFloatDefaultValue($"MachineDimensions.{paramId}.Rz", machineDimension);

			var trans = Vector3.zero;
			trans.x = SCTypeExtensions.GetFloatDefaultValue($"MachineDimensions.{paramId}.X", machineDimension);
			trans.y = SCTypeExtensions.GetFloatDefaultValue($"MachineDimensions.{paramId}.Y", machineDimension);
			trans.z = SCTypeExtensions.GetFloatDefaultValue($"MachineDimensions.{paramId}.Z", machineDimension);

			var matr = Matrix4x4.TRS(MathUtils.ConvertPositionRH2LH(trans), MathUtils.EulerToQuaternion(MathUtils.ConvertAnglesRightCS2LeftCS(rot), false), Vector3.one);
			return matr;
		}

		/// <summary>
		/// Turns a TComplexTransformation3d node into a left-handed TRS. Only the first three
		/// rotation values are used, as Euler angles whatever the Convention says. With fewer than
		/// three values, as when there is no Rotation or Convention child, the rotation is
		/// identity.
		/// </summary>
		public static Matrix4x4 ReadMatrixFromTransformationConvertToLCS(SCType transformNode, SCType machineDimension = null, bool onlyMachineDimValues = false, string anotherMachineDimNodeId = null)
		{
			var matr = Matrix4x4.identity;
			var complexTrans = ReadPositionAndRotationFromComplexTransformationNode(transformNode, machineDimension, onlyMachineDimValues, anotherMachineDimNodeId);
			if (complexTrans.position != default(Vector3) || complexTrans.rotationFormat != default(TCPTransformHelper.ToolFrameOutputFormat) || complexTrans.rotationValues != null)
			{
				matr *= Matrix4x4.TRS(MathUtils.ConvertPositionRH2LH(complexTrans.position), complexTrans.rotationValues.Count > 2 ? MathUtils.EulerToQuaternion(MathUtils.ConvertAnglesRightCS2LeftCS(complexTrans.rotationValues[0], complexTrans.rotationValues[1], complexTrans.rotationValues[2]), false) : Quaternion.identity, Vector3.one);
			}
			return matr;
		}

		/// <summary>
		/// Reads Translation X, Y, Z and Rotation R1, R2, R3 through GetFloatDefaultValue, so each
		/// may be a number or a MachineDimensions reference. Missing values stay 0. A Rotation
		/// without a Convention child returns the position with an empty rotation list and the
		/// default EulerXYZ format.
		/// </summary>
		public static (Vector3 position, TCPTransformHelper.ToolFrameOutputFormat rotationFormat, List<float> rotationValues) ReadPositionAndRotationFromComplexTransformationNode(SCType transformNode, SCType machineDimension = null, bool onlyMachineDimValues = false, string anotherMachineDimNodeId = null)
		{
			var result = (position: Vector3.zero, rotationFormat: TCPTransformHelper.ToolFrameOutputFormat.EulerXYZ,
				rotationValues: new List<float>());

			if (!transformNode)
				return result;

			// Without an explicit MachineDimensions node, one is found from the scheme root, first
			// by Id and then by Type.
			if (!machineDimension)
				machineDimension = transformNode.FindFirstNodeByIdInParent(SCConstants.ScNodeTypes.MachineDimensions.ToString());
			if (!machineDimension)
				machineDimension = transformNode.FindFirstNodeByTypeInParent(SCConstants.ScNodeTypes.MachineDimensions.ToString());

			var translationNode = transformNode.GetChildByType(SCConstants.ScNodeTypes.Translation.ToString());
			if (translationNode)
			{
				var xNode = translationNode.GetChildByType("X");
				if (xNode)
				{
					result.position.x = xNode.GetFloatDefaultValue(machineDimension, onlyMachineDimValues, anotherMachineDimNodeId);
				}

				var yNode = translationNode.GetChildByType("Y");
				if (yNode)
				{
					result.position.y = yNode.GetFloatDefaultValue(machineDimension, onlyMachineDimValues, anotherMachineDimNodeId);
				}

				var zNode = translationNode.GetChildByType("Z");
				if (zNode)
				{
					result.position.z = zNode.GetFloatDefaultValue(machineDimension, onlyMachineDimValues, anotherMachineDimNodeId);
				}
			}

			var rotationNode = transformNode.GetChildByType(SCConstants.ScNodeTypes.Rotation.ToString());
			if (rotationNode)
			{
				var conventionNode = rotationNode.GetChildByType("Convention");
				if (!conventionNode)
					return result;

				result.rotationFormat =
					conventionNode.DefaultValue.GetEnumFromString<TCPTransformHelper.ToolFrameOutputFormat>();

				var r1Node = rotationNode.GetChildByType("R1");
				result.rotationValues.Add(r1Node
					? r1Node.GetFloatDefaultValue(machineDimension, onlyMachineDimValues, anotherMachineDimNodeId)
					: 0);
				var r2Node = rotationNode.GetChildByType("R2");
				result.rotationValues.Add(r2Node
					? r2Node.GetFloatDefaultValue(machineDimension, onlyMachineDimValues, anotherMachineDimNodeId)
					: 0);
				var r3Node = rotationNode.GetChildByType("R3");
				result.rotationValues.Add(r3Node
					? r3Node.GetFloatDefaultValue(machineDimension, onlyMachineDimValues, anotherMachineDimNodeId)
					: 0);

				// More than four children under Rotation means Convention plus four R values, the
				// quaternion case. The fourth slot is then filled with 0 even if the R4 child is
				// missing.
				if (rotationNode.Childs.Count > 4)
				{
					var r4Node = rotationNode.GetChildByType("R4");
					result.rotationValues.Add(r4Node
						? r4Node.GetFloatDefaultValue(machineDimension, onlyMachineDimValues,
							anotherMachineDimNodeId)
						: 0);
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the value of the last Matrix child whose expression mentions ToolLength,
		/// evaluated against machineDim. The result is 0 without a Matrix or without such a child.
		/// </summary>
		public static float GetToolOverhang(this SCType node, SCType machineDim)
		{
			float overhang = 0;
			var matrix = node.GetChildByType("Matrix");
			if (matrix)
			{
				foreach (var child in matrix.Childs)
				{
					if (child.DefaultValue != null && child.DefaultValue.Contains("ToolLength"))
					{
						overhang = child.GetFloatDefaultValue(machineDim);
					}
				}
			}

			return overhang;
		}

		/// <summary>
		/// Like GetMatrix_Rot_FromAxisNode, but returns the Euler vector and passes
		/// onlyMachineDimValues through.
		/// </summary>
		public static Vector3 GetMatrix_EulerRot_FromAxisNode(this SCType node, SCType machineDim = null, bool convertRot = true, bool onlyMachineDimValues = false)
		{
			var euler = new Vector3();
			var matrix = node.GetChildByType("Matrix");
			if (matrix == null)
				return euler;

			if (GetFloatDefaultValueFromNode(machineDim, matrix, "TRotateX", out var float_result, onlyMachineDimValues))
				euler.x = float_result;
			if (GetFloatDefaultValueFromNode(machineDim, matrix, "TRotateY", out float_result, onlyMachineDimValues))
				euler.y = float_result;
			if (GetFloatDefaultValueFromNode(machineDim, matrix, "TRotateZ", out float_result, onlyMachineDimValues))
				euler.z = float_result;

			return convertRot ? MathUtils.ConvertAnglesRightCS2LeftCS(euler) : euler;
		}

		/// <summary>
		/// Sums values of child nodes of given type, resolving MachineDimensions references when needed
		/// </summary>
		public static bool GetFloatDefaultValueFromNode(SCType machineDim, SCType parent, string nodeType,
			out float value, bool onlyMachineDimValues = false, SCType exclude = null)
		{
			// Returns false only when there is no matching child or the single match is exclude;
			// otherwise it returns true even if every value was skipped or failed to parse. Each
			// child is first parsed as a number rounded to two decimals and only otherwise
			// resolved through machineDim. Two TTranslateZ children "100" and
			// "[MachineDimensions.Base.Z]" with Z = 5 give 105.
			var defaultValueIsOk = true;
			value = 0; //if default value is valid, then use default value, else use header table
			var nodes = parent.GetChildsByType(nodeType);
			if (nodes.Count == 0 || (nodes.Count == 1 && nodes.Contains(exclude)))
			{
				return false;
			}

			foreach (var node in nodes)
			{
				//specific node: tool length, remove negathive
				var item = node;
				// A node that refers to ToolLength is skipped, so tool length is not added into
				// the position.
				if (item && item.DefaultValue.Contains("ToolLength"))
				{
					item = null;
				}

				if (item)
				{
					if (MathUtils.ParseRoundStr(item.DefaultValue, out var float_result, 2)) //check default value first
					{
						value += float_result; //default value should be equals with values from tables
					}
					else if (machineDim)
					{
						value += item.GetFloatDefaultValue(machineDim, onlyMachineDimValues);
					}
				}
			}

			return defaultValueIsOk;
		}

		/// <summary>
		/// Searches the whole scheme for a ParameterName child whose value equals parameterName
		/// ignoring case, and returns that child's parent. That parent is the node that registered
		/// the parameter, as AddNewMachinestate_PosParam does.
		/// </summary>
		public static SCType GetNodeByParameterName(this SCType scheme, string parameterName)
		{
			if (!scheme)
				return null;

			var addressParams = scheme.GetChildsByType("ParameterName", true);
			foreach (var addressParam in addressParams)
			{
				if (addressParam.DefaultValue != null && addressParam.DefaultValue.Length > 0 &&
				    addressParam.DefaultValue.ToLower().Equals(parameterName.ToLower()))
				{
					return addressParam.Parent;
				}
			}

			return null;
		}

		/// <summary>
		/// MechanismType="TMechanismA1" == TMechanismAxis1
		/// </summary>
		public static SCType GetChildMechanismNode(this SCType currentMechNode)
		{
			// A direct child counts as a mechanism node when it has a MechanismType child, as
			// written by SetMechanismInfoToXMLNode. Returns the first such child, or null.
			foreach (var item in currentMechNode.Childs)
			{
				if (item.GetChildById("MechanismType"))
					return item;
			}

			return null;
		}

		/// <summary> MechanismType="TMechanismA1" == TMechanismAxis1 </summary>
		public static List<SCType> GetChildMechanismNodes(SCType currentMechNode)
		{
			// Returns all direct children that have a MechanismType child, in child order.
			var nodes = new List<SCType>();
			foreach (var item in currentMechNode.Childs)
			{
				if (item.GetChildById("MechanismType"))
					nodes.Add(item);
			}

			return nodes;
		}

		/// <summary>
		/// Parses the number after the first character of each child Id, such as "T3", and returns
		/// the largest, never less than 1. An empty matrix gives 1, and Ids T1 and T4 give 4, so
		/// callers adding 1 get T5.
		/// </summary>
		public static int GetMaxTParamIdxFromMatrix(SCType matrix)
		{
			var idx = 1;

			if (!matrix)
				return idx;

			foreach (var child in matrix.Childs)
			{
				if (child.Id != null && child.Id.Length > 0 && int.TryParse(child.Id.Substring(1), out var result))
				{
					if (result > idx)
						idx = result;
				}
			}

			return idx;
		}

		/// <summary>
		/// Moves child to index 0. A node that was not a child is simply inserted, and its Parent
		/// is not set.
		/// </summary>
		public static void SetChildAsFirst(this SCType parent, SCType child)
		{
			if (!child) return;
			parent.Childs.Remove(child);
			parent.Childs.Insert(0, child);
		}

		/// <summary>
		/// Only when leads were edited by hand in the current assembly is a
		/// MachineMakerSettings/LeadsEditedManually pair added, holding the flag as text.
		/// </summary>
		public static void SetMachineMakerSettings(this SCType machine)
		{
			if (AssemblyContext.Assembly.LeadsEditedManually)
			{
				var xmlLeadEditManually = AddChildType(machine, "MachineMakerSettings", "", "String");
				var xmlLeadEditManuallyFlag = AddChildType(xmlLeadEditManually, "LeadsEditedManually", "", "String");
				xmlLeadEditManuallyFlag.DefaultValue = AssemblyContext.Assembly.LeadsEditedManually.ToString();
			}
		}

		/// <summary>
		/// Sets caption and version, then writes GUID, Name, Image (file name only) and
		/// ToolChangeMachineState with every axis at 0. The axis letters depend on the robot type
		/// and default to A1 to A6. Existing children of those types are updated in place through
		/// SetValueToFindedType instead of being added again.
		/// </summary>
		public static void SetAssemblyInfo(this SCType machine, RobotType robotType, string name, string caption, string imagePath, string guid)
		{
			machine.Caption = caption;
			AddChildType(machine, "MachineMakerVersion", "", "String").DefaultValue = PublicConstants.MachineMakerVersion;
			var tcmsValue = "A1(0) A2(0) A3(0) A4(0) A5(0) A6(0)";
			if (robotType == RobotType.Motoman)
				tcmsValue = "S(0) L(0) U(0) R(0) B(0) T(0)";
			else if (robotType == RobotType.Panasonic)
				tcmsValue = "RT(0) UA(0) FA(0) RW(0) BW(0) TW(0)";
			else if (robotType == RobotType.Hyundai)
				tcmsValue = "S(0) H(0) V(0) R2(0) B(0) R1(0)";
			SetValueToFindedType(machine, "GUID", guid);
			SetValueToFindedType(machine, "Name", name);
			SetValueToFindedType(machine, "Image", Path.GetFileName(imagePath));
			SetValueToFindedType(machine, "ToolChangeMachineState", tcmsValue);
		}

		/// <summary>
		/// Milling-machine variant: a fixed zero state for X, Y, Z, A, B and C, Group "Milling" and
		/// a fixed Developer value.
		/// </summary>
		public static void SetAssemblyMachineInfo(this SCType machine, string name, string caption, string imagePath, string guid)
		{
			machine.Caption = caption;
			AddChildType(machine, "MachineMakerVersion", "", "String").DefaultValue = PublicConstants.MachineMakerVersion;
			var tcmsValue = "X0 Y0 Z0 A0 B0 C0";
			SetValueToFindedType(machine, "GUID", guid);
			SetValueToFindedType(machine, "Name", name);
			SetValueToFindedType(machine, "Image", Path.GetFileName(imagePath));
			SetValueToFindedType(machine, "Group", "Milling");
			SetValueToFindedType(machine, "ToolChangeMachineState", tcmsValue);
			SetValueToFindedType(machine, "Developer", "Dornezo Technology");
		}

		/// <summary>
		/// Variant whose zero state covers two X, Y, Z, C sets plus B.
		/// </summary>
		public static void SetAssemblyST2BMachineInfo(this SCType machine, string name, string caption, string imagePath, string guid)
		{
			machine.Caption = caption;
			AddChildType(machine, "MachineMakerVersion", "", "String").DefaultValue = PublicConstants.MachineMakerVersion;
			var tcmsValue = "X1(0) Y1(0) Z1(0) C1(0) X2(0) Y2(0) Z2(0) C2(0) B(0)";
			SetValueToFindedType(machine, "GUID", guid);
			SetValueToFindedType(machine, "Name", name);
			SetValueToFindedType(machine, "Image", Path.GetFileName(imagePath));
			SetValueToFindedType(machine, "ToolChangeMachineState", tcmsValue);
		}

		/// <summary>
		/// Adds a TMachineNode wrapper holding the matrix converted back to the right-handed scheme
		/// convention, with translation from column 3 and Euler angles from the rotation. Returns
		/// the workpiece holder created inside that wrapper.
		/// </summary>
		public static SCType AddMachineNodeWorkpiece(this SCType node, string caption, Matrix4x4 matrix)
		{
			var wrapper = node.AddChildType("SimpleWorkpieceWrapper", caption + " Wrapper", "TMachineNode");
			var pos = MathUtils.ConvertPositionLH2RH(matrix.GetColumn(3));
			var rot = MathUtils.ConvertAnglesLeftCS2RightCS(matrix.rotation.eulerAngles);
			MatrixData.AddMatrixToNode(wrapper, rot, pos);

			return wrapper.AddChildType("Workpiece", caption, "TWorkpieceHolderNode");
		}

		/// <summary>
		/// Uses the same conversion for a tool holder node placed directly under node, and returns
		/// that node.
		/// </summary>
		public static SCType AddMachineNodeHolderNode(this SCType node, string caption, Matrix4x4 matrix)
		{
			var el = node.AddChildType("Tool", caption, "TMillToolHolder");
			var pos = MathUtils.ConvertPositionLH2RH(matrix.GetColumn(3));
			var rot = MathUtils.ConvertAnglesLeftCS2RightCS(matrix.rotation.eulerAngles);
			MatrixData.AddMatrixToNode(el, rot, pos);
			return el;
		}

		/// <summary>
		/// Adds SimpleWorkpiece followed by idx under the Schema node, which is found from the tree
		/// root; no matrix is written.
		/// </summary>
		public static SCType AddGlobalCSSimpleWorkpiece(this SCType machine, string caption, int idx = 0)
		{
			var scheme = machine.FindFirstNodeByTypeInParent(SCConstants.ScNodeTypes.Schema.ToString());
			return scheme.AddChildType("SimpleWorkpiece" + idx, caption, "TWorkpieceHolderNode");
		}

		/// <summary>
		/// Unlike the overload above, Schema must be a direct child of machine, and the workpiece
		/// is wrapped with a matrix as in AddMachineNodeWorkpiece.
		/// </summary>
		public static SCType AddGlobalCSSimpleWorkpiece(this SCType machine, string caption, Matrix4x4 matrix)
		{
			var scheme = machine.GetChildByType(SCConstants.ScNodeTypes.Schema.ToString());
			var wrapper = scheme.AddChildType("SimpleWorkpieceWrapper", caption + " Wrapper", "TMachineNode");
			var pos = MathUtils.ConvertPositionLH2RH(matrix.GetColumn(3));
			var rot = MathUtils.ConvertAnglesLeftCS2RightCS(matrix.rotation.eulerAngles);
			MatrixData.AddMatrixToNode(wrapper, rot, pos);
			return wrapper.AddChildType("SimpleWorkpiece", caption, "TWorkpieceHolderNode");
		}

		public static SCType AddSimpleWorkpiece(SCType robotBase, string caption)
		{
			return robotBase.AddChildType("SimpleWorkpiece", caption, "TWorkpieceHolderNode");
		}

		/// <summary>
		/// Builds the scheme node for a mechanism base: mechanism info, image, visual properties,
		/// then the base placement. Parent is set in the initializer so SetBaseMatrix can climb to
		/// the root and find MachineDimensions.
		/// </summary>
		public static SCType AddMechanismBaseNodeWithMatrix(this Mechanism mechanism, SCType parent, string imagePath)
		{
			var baseNode = mechanism.BaseNode;
			var node = new SCType
			{
				Caption =  mechanism.Caption,
				Id = AxesParametersHelper.GetMachineAxisType(baseNode),
				Type = SCConstants.ScNodeTypes.TMachineNode.ToString(),
				Mode = XMLMode.IsSCType,
				XMLObjectType = parent.XMLObjectType,
				Parent = parent
			};
			SetMechanismInfoToXMLNode(mechanism, node);

			MachineNodeData.AddImageFile(node, imagePath);
			MachineNodeData.SetVisualProperties(node, baseNode.VisualModel);

			parent.Childs.Add(node);

			SetBaseMatrix(baseNode, node, mechanism.Caption + " position", imagePath);

			return node;
		}

		/// <summary>
		/// Creates or updates MechanismFamily, MechanismType (the runtime class name),
		/// MechanismGuid and, for robots, RobotType. Existing children are reused, so repeated
		/// calls do not add duplicates. The main-robot attribute is only ever set here, never
		/// removed.
		/// </summary>
		public static SCType SetMechanismInfoToXMLNode(this Mechanism mechanism, SCType mechBaseXmlNode)
		{
			if (!mechBaseXmlNode)
				return mechBaseXmlNode;

			var familyNode = mechBaseXmlNode.GetChildById("MechanismFamily");
			if (!familyNode)
				familyNode = mechBaseXmlNode.AddChildType("MechanismFamily", "", "String");
			familyNode.DefaultValue = PublicConstants.GetMechanismFamilyName(mechanism);

			var typeNode = mechBaseXmlNode.GetChildById("MechanismType");
			if (!typeNode)
				typeNode = mechBaseXmlNode.AddChildType("MechanismType", "", "String");
			typeNode.DefaultValue = mechanism.GetType().Name;

			var guidNode = mechBaseXmlNode.GetChildById("MechanismGuid");
			if (!guidNode)
				guidNode = mechBaseXmlNode.AddChildType("MechanismGuid", "", "String");
			guidNode.DefaultValue = mechanism.GUID;

			if (mechanism is Robot robot)
			{
				var robotTypeNode = mechBaseXmlNode.GetChildById("RobotType");
				if (!robotTypeNode)
					robotTypeNode = mechBaseXmlNode.AddChildType("RobotType", "", "String");
				robotTypeNode.DefaultValue = robot.RobotType.ToString();

				if (robot.IsMainRobotInAssembly)
					robotTypeNode.SetAttributeValue(SCTypeAttribute.IsMainSelectedRobot, "True");
			}

			return mechBaseXmlNode;
		}

		/// <summary>
		/// The visual matrix and J1's matrix each get a new TTranslateZ of "-" plus newBaseZPos.
		/// The base's existing TTranslateZ expression gets " + " plus the value appended, so with
		/// 250 "[MachineDimensions.Base.Z]" becomes "[MachineDimensions.Base.Z] + 250".
		/// </summary>
		public static void ChangeBaseLocationZPos(SCType baseNode, SCType j1Node, float newBaseZPos)
		{
			var visualProperties = baseNode.GetChildByType("VisualProperties");
			if (visualProperties)
			{
				var visMatrix = visualProperties.GetChildByType("VisMatrix");
				if (!visMatrix)
					visMatrix = visualProperties.AddChildObject("VisMatrix");

				// The new entry takes the next free T index, so it does not clash with existing T
				// Ids, and setAsFirst puts it before the other transforms.
				visMatrix.AddChildType("T" + (GetMaxTParamIdxFromMatrix(visMatrix) + 1), null, "TTranslateZ", true).DefaultValue = "-" + newBaseZPos;
			}

			var baseMatrix = baseNode.GetChildByType("Matrix");
			if (baseMatrix)
			{
				var translateZ = baseMatrix.GetChildByType("TTranslateZ");
				if (translateZ)
					translateZ.DefaultValue = translateZ.DefaultValue + " + " + newBaseZPos;
			}

			var j1Matrix = j1Node.GetChildByType("Matrix");
			if (!j1Matrix)
				j1Matrix = j1Node.AddChildObject("Matrix");

			j1Matrix.AddChildType("T" + (GetMaxTParamIdxFromMatrix(j1Matrix) + 1), null, "TTranslateZ", true).DefaultValue = "-" + newBaseZPos;
			// The J1 Matrix is moved to be J1's first child.
			j1Node.SetChildAsFirst(j1Matrix);
		}

		/// <summary>
		/// A visible mechanism returns null and writes nothing. An invisible one gets an
		/// MMVisibility entry set to "False".
		/// </summary>
		public static SCType AddMechanismVisibilityParam(this SCType node, bool visibility)
		{
			if (visibility)
				return null;

			var visibilityNode = node.AddChildType("MMVisibility", "MMVisibility", "String");
			visibilityNode.DefaultValue = "False";
			return visibilityNode;
		}

		/// <summary>
		/// Creates Visible = "True" when missing and tags it with the tool holder Id as an
		/// attribute.
		/// </summary>
		public static SCType SetVisibleToolHolderID(this SCType visProps, string toolID)
		{
			var visibleNode = visProps.GetChildByType("Visible");
			if (!visibleNode)
				visibleNode = visProps.AddChildObject("Visible", "True");

			visibleNode.SetAttributeValue(SCTypeAttribute.VisToolHolderID, toolID);
			return visibleNode;
		}

		/// <summary>
		/// A value containing '/' is read as two integers with the second divided by the first, so
		/// "2/1" gives 0.5; otherwise it is parsed as a float. A parse error, a missing part or a
		/// null value is caught and returns false with value 0.
		/// </summary>
		public static bool ParseFloatDefaultValue(this SCType node, out float value)
		{
			value = 0;
			if (!node)
				return false;

			try
			{
				if (node.DefaultValue.Contains("/"))
				{
					var parts = node.DefaultValue.Split('/');
					value = 1f * int.Parse(parts[1]) / int.Parse(parts[0]);
				}
				else if (MathUtils.ParseStrToFloat(node.DefaultValue, out var float_result))
					value = float_result;
				else
					return false;

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Makes a deep copy of the subtree with its attributes. Each copied child's Parent points
		/// into the copy, and the root copy has no Parent. String-typed copies get Enabled =
		/// "False", as AddChildType does.
		/// </summary>
		public static SCType Clone(this SCType clonable)
		{
			var clone = new SCType(clonable.Type)
			{
				Id = clonable.Id,
				Mode = clonable.Mode,
				XMLObjectType = clonable.XMLObjectType,
				Caption = clonable.Caption
			};
			clone.DefaultValue = clonable.DefaultValue;
			if (clone.IsEqualType("String"))
				clone.Enabled = "False";

			foreach (var attribute in clonable.GetAllAttributes())
				clone.SetAttributeValue(attribute.Item1, attribute.Item2);

			foreach (var child in clonable.Childs)
			{
				var childClone = Clone(child);
				clone.Childs.Add(childClone);
				childClone.Parent = clone;
			}

			return clone;
		}

		/// <summary>
		/// Copies template under parent through AddChildType or AddChildObject according to its
		/// mode, then sets each copy's XMLObjectType back to the template's. The id override
		/// applies only to the top node and only to IsSCType templates.
		/// </summary>
		public static SCType AddCloneSCTypeObject(this SCType parent, SCType template, string id = null)
		{
			if (!template)
				return null;

			var node = template.Mode == XMLMode.IsSCType
				? parent.AddChildType(id ?? template.Id, template.Caption, template.Type)
				: parent.AddChildObject(template.Type, template.DefaultValue);
			node.DefaultValue = template.DefaultValue;
			node.XMLObjectType = template.XMLObjectType;

			foreach (var attribute in template.GetAllAttributes())
				node.SetAttributeValue(attribute.Item1, attribute.Item2);

			foreach (var child in template.Childs)
				AddCloneSCTypeObject(node, child);

			return node;
		}

		/// <summary>
		/// Adds an axis node with its image and matrix. dir is converted to the right-handed
		/// convention and written only when one of its components is negative, so a positive
		/// default direction is left unwritten.
		/// </summary>
		public static SCType AddTToolAxis(this SCType parent, string nodeAxisId, string nodeAxisType, string imagePath, Vector3 dir, Matrix4x4 jointMatrix, Matrix4x4 imageMatrix)
		{
			var axisNode = parent.AddChildType(nodeAxisId, nodeAxisId, nodeAxisType);
			MachineNodeData.AddImageFile(axisNode, imagePath);

			dir = MathUtils.ConvertAnglesLeftCS2RightCS(dir);
			if (dir.x < 0 || dir.y < 0 || dir.z < 0)
				MachineAxisData.AddDirectionToNode(axisNode, dir);

			MatrixData.SetMatrix(axisNode, jointMatrix, imageMatrix, imagePath, true, true);
			return axisNode;
		}

		/// <summary>
		/// Magnitudes that are not zero but below 0.001 become "0", or "" when returnZeroIfTiny is
		/// false, so a value such as 1e-5 is not written as "1E-05". Zero itself gives "0" through
		/// ToString.
		/// </summary>
		public static string FloatToStr(this float val, bool returnZeroIfTiny = true)
		{
			if (Mathf.Abs(val) > 0 && Mathf.Abs(val) < 0.001f)
				return returnZeroIfTiny ? "0" : "";

			return val.ToString();
		}

		/// <summary>
		/// Writes a base's placement for saving. The main robot base gets a RobotDesignLocation
		/// through SetRobotBaseMatrix. Other mechanisms become calibrable nodes whose
		/// CalibrationData holds their pose relative to the main robot base. In both cases the
		/// visual matrix goes to the image through OSDWriter and the Unity location is stored under
		/// MachineDimensions.
		/// </summary>
		private static (SCType, SCType) SetBaseMatrix(Node baseNode, SCType mechanismFrame, string machineDimCaption, string imagePath)
		{
			var result = default((SCType, SCType));

			var machineDimensionsNode = mechanismFrame.FindFirstNodeByIdInParent(SCConstants.ScNodeTypes.MachineDimensions.ToString());
			if (!machineDimensionsNode)
				machineDimensionsNode = mechanismFrame.FindFirstNodeByTypeInParent(SCConstants.ScNodeTypes.MachineDimensions.ToString());

			var visualMatrix = baseNode.VisualModel.Location.Matrix;
			// When the save session has no main robot node, every base is written as a robot base.
			var isMainRobotBase = !AssemblyContext.SaveSession.MainRobotXMLNode ||
			                      baseNode == AssemblyContext.SaveSession.MainRobot.BaseNode;

			if (isMainRobotBase)
			{
				result = SetRobotBaseMatrix(baseNode, machineDimensionsNode, mechanismFrame, machineDimCaption, imagePath);
			}
			else
			{
				// Whether the main robot is one of this mechanism's child mechanisms changes how
				// the main base matrix is taken and adds UseRobotDesignLocation.
				bool isMainRobotChild = baseNode.Owner.GetChildMechanisms(false)
					.Find(m => m == AssemblyContext.SaveSession.MainRobot);
				var mainRobotType = AssemblyContext.SaveSession.MainRobotType;

				Vector3 position;
				var rotation = new List<float>();

				//find calibrated connection place
				ConnectionPlace calibrationPlace = null;
				// The last calibrated non-tool connection place across all nodes wins. Without
				// one, a robot uses its incoming base place, and any other mechanism uses the last
				// non-tool outgoing place of its last node, falling back to the incoming base
				// place.
				foreach (var node in baseNode.Owner.Nodes)
				{
					foreach (var place in node.ConnectionPlaces)
					{
						if (place.IsCalibrated && place.Equipment != ConnectionPlace.ConnectableEquipment.Tool)
							calibrationPlace = place;
					}
				}

				if (!calibrationPlace)
				{
					if (baseNode.Owner is Robot robot)
						calibrationPlace = robot.IncomingBaseConnectionPlace;
					else
					{
						calibrationPlace = baseNode.Owner.IncomingBaseConnectionPlace;
						foreach (var place in baseNode.Owner.LastNode.GetOutcomingConnectionPlaces(false))
						{
							if (place.Equipment != ConnectionPlace.ConnectableEquipment.Tool)
								calibrationPlace = place;
						}
					}
				}

				var mainRobotBaseMatrix = Robot.GetRobotBaseMatrix(AssemblyContext.SaveSession.MainRobot.BaseNode,
					!isMainRobotChild, true, true, AssemblyContext.Assembly.AssemblySettings.MoveCSWithRobotBase);
				// Left-multiplying by the inverse of the main base matrix expresses the place's
				// world pose in the main robot base frame.
				var placeInMainRobotBase = mainRobotBaseMatrix.inverse * calibrationPlace.World;
				var placeFromBase = baseNode.Owner.GetConnectionPlaceLocationFromBase(calibrationPlace);
				var placeRotation = MathUtils.ExtractRotationFromMatrix(placeFromBase);
				var placeTranslation = MathUtils.ExtractTranslationFromMatrix(placeFromBase);

				// Valid calibration data takes precedence. Otherwise the relative pose is
				// converted to right-handed coordinates and to rotation fields for the main robot
				// type.
				if (calibrationPlace && calibrationPlace.IsCalibrated && baseNode.Owner.IsCalibrationDataValid)
				{
					position = baseNode.Owner.CalibrationData.Position;
					rotation.AddRange(baseNode.Owner.CalibrationData.Rotation);
				}
				else
				{
					position = MathUtils.ConvertPositionLH2RH(MathUtils.ExtractTranslationFromMatrix(placeInMainRobotBase));
					rotation.AddRange(EditTCPTransformPanel.GetRotationFieldsValues(placeInMainRobotBase.rotation, mainRobotType));
				}

				var rotationNames = EditTCPTransformPanel.GetRotationFieldsNameByRobotType(mainRobotType);
				var diffMatrix = AditionalTransformHelper.AddAditionalTransform(
					Matrix4x4.Translate(placeTranslation).inverse, Matrix4x4.Rotate(placeRotation).inverse);
				var diffRotation = -1f * MathUtils.ConvertAnglesLeftCS2RightCS(MathUtils.QuaternionToEuler(placeRotation, false));
				var diffPosition = MathUtils.ConvertPositionLH2RH(MathUtils.ExtractTranslationFromMatrix(diffMatrix));

				// The frame's Type becomes the calibrable template's Id, so ReadBaseMatrix later
				// reads this node through CalibrationData.
				mechanismFrame.Type = AssemblyContext.SaveSession.CalibrableNodeTemplate.Id;
				var calibrationData = mechanismFrame.AddChildObject("CalibrationData");
				calibrationData.AddChildObject("UniqueNumber", baseNode.Owner.Id.ToString());
				calibrationData.AddChildObject("Caption", machineDimCaption);
				if (isMainRobotChild)
					calibrationData.AddChildObject("UseRobotDesignLocation", "True");

				// DiffBaseFrame, the inverse of the place's offset from the base, is written only
				// when that offset is not identity.
				if (!placeFromBase.isIdentity)
				{
					var diffBaseFrame = calibrationData.AddChildObject("DiffBaseFrame");
					diffBaseFrame.AddChildObject("X", FloatToStr(diffPosition.x));
					diffBaseFrame.AddChildObject("Y", FloatToStr(diffPosition.y));
					diffBaseFrame.AddChildObject("Z", FloatToStr(diffPosition.z));
					diffBaseFrame.AddChildObject("Rx", FloatToStr(diffRotation.x));
					diffBaseFrame.AddChildObject("Ry", FloatToStr(diffRotation.y));
					diffBaseFrame.AddChildObject("Rz", FloatToStr(diffRotation.z));
				}

				calibrationData.AddChildObject("X", FloatToStr(position.x));
				calibrationData.AddChildObject("Y", FloatToStr(position.y));
				calibrationData.AddChildObject("Z", FloatToStr(position.z));

				// Four values are written as q1 to q4 with the last value first, which the
				// reordering in ReadBaseMatrix undoes. Three values use the field names for the
				// main robot type.
				if (rotation.Count > 3)
				{
					calibrationData.AddChildObject("q1", FloatToStr(rotation[3]));
					calibrationData.AddChildObject("q2", FloatToStr(rotation[0]));
					calibrationData.AddChildObject("q3", FloatToStr(rotation[1]));
					calibrationData.AddChildObject("q4", FloatToStr(rotation[2]));
				}
				else if (rotation.Count > 2)
				{
					calibrationData.AddChildObject(rotationNames.Item1, FloatToStr(rotation[0]));
					calibrationData.AddChildObject(rotationNames.Item2, FloatToStr(rotation[1]));
					calibrationData.AddChildObject(rotationNames.Item3, FloatToStr(rotation[2]));
				}
			}

			// For a main six-axis robot with a differing base location, the J1 to J2 Y offset is
			// taken out of the visual matrix and added to the location matrix. Its Y part is
			// stored as a disabled RealBaseDiff, which ReadBaseMatrix reads back.
			if (isMainRobotBase && baseNode)
			{
				if (baseNode.Owner is Robot6Axes robot6Axes && robot6Axes.IsDifferentBaseLocation())
					visualMatrix = Matrix4x4.Translate(-robot6Axes.DifferenceBetweenJ1AndJ2_CoordY()) * visualMatrix;
			}

			// The visual matrix is converted to right-handed form before it is written for the
			// image file.
			OSDWriter.SetMatrixToOSD(imagePath, MathUtils.Convert_Matrix_LeftToRight(visualMatrix));

			var locationMatrix = baseNode.Location.Matrix;
			if (isMainRobotBase && baseNode.Owner is Robot6Axes r6A && r6A.IsDifferentBaseLocation())
				locationMatrix *= Matrix4x4.Translate(r6A.DifferenceBetweenJ1AndJ2_CoordY());

			var locationNode = MachineDimensionsData.SaveUnityLocation(machineDimensionsNode,
				AxesParametersHelper.GetMachineAxisType(baseNode), baseNode.Owner.Caption + " Location", locationMatrix);

			if (isMainRobotBase && baseNode.Owner is Robot6Axes r6 && r6.IsDifferentBaseLocation())
			{
				var realBaseDiffValue = r6.DifferenceBetweenJ1AndJ2_CoordY().y;
				if (realBaseDiffValue != 0)
				{
					var realBaseDiff = locationNode.AddChildType("RealBaseDiff", null, "Double");
					realBaseDiff.DefaultValue = FloatToStr(realBaseDiffValue);
					realBaseDiff.SetAttributeValue(SCTypeAttribute.Enabled, "False");
				}
			}

			return result;
		}

		/// <summary>
		/// Computes the base pose relative to the parents' home design location and stores it as a
		/// disabled RobotDesignLocation with X to Rz under MachineDimensions. It then adds a Matrix
		/// to the frame whose FixedXYZ TComplexTransformation3d refers to those values by address,
		/// such as "[MachineDimensions.RobotDesignLocation.X]". Returns the location entry and the
		/// matrix node.
		/// </summary>
		private static (SCType, SCType) SetRobotBaseMatrix(Node robotBaseNode, SCType machineDim, SCType mechanismFrame, string machineDimCaption, string imagePath)
		{
			var parentsMatrix = robotBaseNode.Owner.MultiplyParentsHomeDesignLocation(true,
				AssemblyContext.Assembly.AssemblySettings.MoveCSWithRobotBase, true);
			var baseMatrix = robotBaseNode.Owner.GetInMechanismSpace(parentsMatrix.inverse);
			var position = MathUtils.ConvertPositionLH2RH(MathUtils.ExtractTranslationFromMatrix(baseMatrix));
			var rotation = MathUtils.ConvertAnglesLeftCS2RightCS(
				MathUtils.QuaternionToEuler(MathUtils.ExtractRotationFromMatrix(baseMatrix), false));

			var designLocation = machineDim.AddChildType("RobotDesignLocation", machineDimCaption, "ComplexType");
			designLocation.SetAttributeValue(SCTypeAttribute.Enabled, "False");
			designLocation.AddChildType("X", null, "Double").DefaultValue = FloatToStr(position.x);
			designLocation.AddChildType("Y", null, "Double").DefaultValue = FloatToStr(position.y);
			designLocation.AddChildType("Z", null, "Double").DefaultValue = FloatToStr(position.z);
			designLocation.AddChildType("Rx", null, "Double").DefaultValue = FloatToStr(rotation.x);
			designLocation.AddChildType("Ry", null, "Double").DefaultValue = FloatToStr(rotation.y);
			designLocation.AddChildType("Rz", null, "Double").DefaultValue = FloatToStr(rotation.z);

			var matrix = mechanismFrame.AddChildObject("Matrix");
			matrix.AddChildObject("BaseCS", "World");
			var transformation = MatrixData.AddTComplexTransformation3d(matrix, "Robot base",
				TCPTransformHelper.ToolFrameOutputFormat.FixedXYZ);

			var address = "[MachineDimensions." + designLocation.Id + ".";
			MatrixData.SetTranslationValuesToTComplexTransformation3d(transformation,
				new[] { address + "X]", address + "Y]", address + "Z]" });
			MatrixData.SetRotationValuesToTComplexTransformation3d(transformation,
				new[] { address + "Rx]", address + "Ry]", address + "Rz]" });

			return (designLocation, matrix);
		}

		/// <summary>
		/// Formats an offset for appending to an expression: 0 and magnitudes below 0.001 give "",
		/// and positive values get a '+', so 5 gives "+5" and -5 gives "-5".
		/// </summary>
		public static string ConvertToStrValue(float val)
		{
			if (val == 0 || Mathf.Abs(val) < 0.001f)
				return "";

			return val > 0 ? "+" + val : val.ToString();
		}

		/// <summary>
		/// Adds an empty MachineStateParameters object under scheme and returns it.
		/// </summary>
		public static SCType AddMachineStateParameters(this SCType scheme)
		{
			var root = scheme.AddChildObject("MachineStateParameters");

			return root;
		}

		/// <summary>
		/// return new param
		/// </summary>
		public static SCType AddNewMachinestate_PosParam(this SCType mainScheme, SCType node, string id, string address,
			bool isLimitsEnabled, string min, string max, string home, string designTimeValue, Node.ConnectionType connectionType)
		{
			// Finds or creates the MachineStateParameters node that has the scheme's
			// XMLObjectType, then adds an external axis parameter. Priority and Order both equal
			// the current child count plus 13, so the first parameter gets 13. The ids ExtAxis1Pos
			// to ExtAxis6Pos become plain objects without Incr; others become
			// TMachineStateParameter nodes with an "External axis N Position" caption. Finally
			// node gets a ParameterName child, which GetNodeByParameterName maps back.
			var machineStateParam = mainScheme.FindFirstNodeByTypeInheritedFrom(SCConstants.ScNodeTypes.MachineStateParameters.ToString(), mainScheme.XMLObjectType);
			if (machineStateParam == null)
			{
				machineStateParam = AddMachineStateParameters(mainScheme);
			}

			var isTemplatedExtAxis = IsTemplatedExternalAxis(id);
			var priority = (machineStateParam.Childs.Count + 1 + 12).ToString();

			var paramNode = isTemplatedExtAxis 
				? machineStateParam.AddChildObject(id) 
				: machineStateParam.AddChildType(id, "External axis " + GetExternalAxisIdx(id) + " Position", SCConstants.ScNodeTypes.TMachineStateParameter.ToString());

			paramNode.AddChildObject("Enabled", "True");
			paramNode.AddChildObject("Address", address);

			// Limits are written only when enabled and shorter than ten characters.
			if (min != null && (min.Length < 10) && isLimitsEnabled)
				paramNode.AddChildObject("Min", min);
			if (max != null && (max.Length < 10) && isLimitsEnabled)
				paramNode.AddChildObject("Max", max);
			if (designTimeValue != null && designTimeValue.Length > 0)
				paramNode.AddChildObject("DesignTimeValue", designTimeValue);
			if (home != null && home.Length > 0)
			{
				paramNode.AddChildObject("InitialValue", home);

				// The home value is copied into ToolChangeMachineState, found from the scheme
				// root. An existing "E1(0)" entry becomes "E1(25)" for home 25; otherwise "
				// E1(25)" is appended. An entry whose current value is not 0 is left as it is by
				// Replace.
				var tcmsNode = machineStateParam.FindFirstNodeByTypeInParent("ToolChangeMachineState");
				
				// write to ToolChangeMachineState
				if (address != null && address.Length > 0 && tcmsNode && tcmsNode.DefaultValue != null)
				{
					if (tcmsNode.DefaultValue.Contains(address))
					{
						tcmsNode.DefaultValue = tcmsNode.DefaultValue.Replace("" + address + "(0)", "" + address + "(" + home + ")");
					}
					else
					{
						tcmsNode.DefaultValue += " " + address + "(" + home + ")";
					}
				}
			}

			if (!isTemplatedExtAxis)
				paramNode.AddChildObject("Incr", "0.000001");

			paramNode.AddChildObject("Priority", priority);
			paramNode.AddChildObject("Order", priority);
			paramNode.AddChildObject("Group", SCConstants.GetGroupByConnectionType(connectionType));

			node.AddChildObject("ParameterName", id);
			return paramNode;
		}

		public static SCType AddNewMachinestate_CustomPosParam(this SCType mainScheme, SCType xmlNode, string paramCaption, string id, string address,
			bool isLimitsEnabled, string min, string max, string home, string designTimeValue,
			bool isInverted, float scale, Node.ConnectionType connectionType, bool isClampGroup = false, string defaultClampId = "")
		{
			// Custom variant: always a TMachineStateParameter with the given caption, without
			// Enabled, Incr, Priority or Order, and without a ToolChangeMachineState update. The
			// Group can be tagged as a clamp and with a default clamp Id, and scale and inversion
			// are written onto xmlNode.
			var machineStateParam = mainScheme.FindFirstNodeByTypeInheritedFrom(SCConstants.ScNodeTypes.MachineStateParameters.ToString(), mainScheme.XMLObjectType);
			if (machineStateParam == null)
			{
				machineStateParam = AddMachineStateParameters(mainScheme);
			}

			var paramNode = machineStateParam.AddChildType(id, paramCaption, SCConstants.ScNodeTypes.TMachineStateParameter.ToString());
			paramNode.AddChildObject("Address", address);

			if (min != null && (min.Length < 10) && isLimitsEnabled)
				paramNode.AddChildObject("Min", min);
			if (max != null && (max.Length < 10) && isLimitsEnabled)
				paramNode.AddChildObject("Max", max);
			if (designTimeValue != null && designTimeValue.Length > 0)
				paramNode.AddChildObject("DesignTimeValue", designTimeValue);
			if (home != null && home.Length > 0)
				paramNode.AddChildObject("InitialValue", home);

			var group = paramNode.AddChildObject("Group", SCConstants.GetGroupByConnectionType(connectionType));
			if (group && isClampGroup)
				group.SetAttributeValue(SCTypeAttribute.IsClamp, "True");
			if (group && defaultClampId != null && defaultClampId.Length > 0)
				group.SetAttributeValue(SCTypeAttribute.DefaultClampID, defaultClampId);

			MachineAxisData.AddScaleParam(xmlNode, isInverted, scale);
			xmlNode.AddChildObject("ParameterName", id);
            return paramNode;
        }

		public static SCType AddNewMachinestate_PosParam_MillMachine(this SCType machineStateParam, SCType posParam, string address,
			bool limitsEnabled, float min, float max, float home, float designTimeValue, bool isInverted, float scale, Node.ConnectionType connectionType, bool addGroupPriority = true)
		{
			// Fills an existing posParam: limits only when enabled and inside
			// PublicConstants.Infinity, design time and home only when non-zero. Priority is
			// written as "0" while Order is the child count plus 3. Scale is written onto the node
			// found for posParam's Type through GetNodeByParameterName, searching from
			// machineStateParam's parent.
			if (!machineStateParam || !posParam)
				return null;

			posParam.AddChildObject("Address", address);

			if (limitsEnabled && min > -PublicConstants.Infinity)
				posParam.AddChildObject("Min", min.ToString());
			if (limitsEnabled && max < PublicConstants.Infinity)
				posParam.AddChildObject("Max", max.ToString());
			if (designTimeValue != 0)
				posParam.AddChildObject("DesignTimeValue", designTimeValue.ToString());
			if (home != 0)
				posParam.AddChildObject("InitialValue", home.ToString());

			if (addGroupPriority)
			{
				var priority = (machineStateParam.Childs.Count + 3).ToString();
				posParam.AddChildObject("Group", SCConstants.GetGroupByConnectionType(connectionType));
				posParam.AddChildObject("Priority", "0");
				posParam.AddChildObject("Order", priority);
			}

			var paramNode = GetNodeByParameterName(machineStateParam.Parent, posParam.Type);
			MachineAxisData.AddScaleParam(paramNode, isInverted, scale);
			return posParam;
		}

		public static SCType AddNewMachinestate_PosParam_Simple(this SCType machineStateParam, SCType posParam, string posParamId, 
			bool limitsEnabled, float min, float max, float home, float designTimeValue, bool isInverted, float scale, bool setAddress, bool setTCMSvalue, Node.ConnectionType connectionType, bool restrictLimits)
		{
			if (!machineStateParam || !posParam)
				return null;

            // The axis index comes from posParam's Type: AxisA1Pos to AxisA6Pos give 1 to 6,
            // anything else gives 0.
            var axisId = GetRobotMachineStateParameterIdx(posParam.Type);

            bool IsJoint4orJoint6() { return (axisId == 4 || axisId == 6);}
            // Address is written only when it differs from the default A id for that index, so
            // axis 4 with "A4" writes nothing, while "R" writes Address R.
            if (setAddress && axisId > 0 && posParamId != GetRobotMachineStateParameterId(axisId))
            {
	            //set address value only if axisId is registered (case when motoman has joint 4 or in Universal robot can be another joints 2,3..6)
                posParam.AddChildObject("Address", posParamId);
            }

			if (limitsEnabled && min > -PublicConstants.Infinity)
			{
				var defValue = min;
				// For joints 4 and 6 with restrictLimits, a limit beyond ±179 is written as -179
				// or 179. The unclamped value is stored in RealLimitValue for those joints either
				// way, so min -360 gives Min -179 with RealLimitValue -360.
				if (restrictLimits && IsJoint4orJoint6() && Mathf.Abs(min) > 179)
				{
					defValue = -179;
				}

				var minChild = posParam.AddChildObject("Min", defValue.ToString());

				if (IsJoint4orJoint6())
				{
					//save original value to 'inner attribute' to use on client will be more precisely
					minChild.SetAttributeValue(SCTypeAttribute.RealLimitValue, min.ToString());
				}
			}

			if (limitsEnabled && max < PublicConstants.Infinity)
			{
				var defValue = max;
				if (restrictLimits && IsJoint4orJoint6() && Mathf.Abs(max) > 179)
				{
					defValue = 179;
				}

				var maxChild = posParam.AddChildObject("Max", defValue.ToString());
				if (IsJoint4orJoint6())
				{
					//save original value to 'inner attribute' to use on client will be more precisely
					maxChild.SetAttributeValue(SCTypeAttribute.RealLimitValue, max.ToString());
				}
			}

			if (designTimeValue != 0)
				posParam.AddChildObject("DesignTimeValue", designTimeValue.ToString());
			if (home != 0)
				posParam.AddChildObject("InitialValue", home.ToString());
			// ToolChangeMachineState is updated as in AddNewMachinestate_PosParam, but only when
			// setTCMSvalue is set and home is not 0.
			if (setTCMSvalue && home != 0)
			{
				var tcmsNode = machineStateParam.FindFirstNodeByTypeInParent("ToolChangeMachineState");
				// write to ToolChangeMachineState
				if (posParamId != null && posParamId.Length > 0 && tcmsNode && tcmsNode.DefaultValue != null)
				{
					if (tcmsNode.DefaultValue.Contains(posParamId))
					{
						tcmsNode.DefaultValue = tcmsNode.DefaultValue.Replace("" + posParamId + "(0)", "" + posParamId + "(" + home + ")");
					}
					else
					{
						tcmsNode.DefaultValue += " " + posParamId + "(" + home + ")";
					}
				}
			}

			posParam.AddChildObject("Group", SCConstants.GetGroupByConnectionType(connectionType));

			var paramNode = GetNodeByParameterName(machineStateParam.Parent, posParam.Type);
			MachineAxisData.AddScaleParam(paramNode, isInverted, scale);
			return posParam;
		}

		/// <summary>
		/// Creates an IsSCType node with Id, Caption and the parent's XMLObjectType, and links it
		/// both ways. A String-typed node (case-insensitive) starts with Enabled = "False".
		/// Duplicate Ids are not checked.
		/// </summary>
		public static SCType AddChildType(this SCType parent, string id, string caption, string type, bool setAsFirst = false)
		{
			var node = new SCType(type)
			{
				Id = id,
				Mode = XMLMode.IsSCType,
				XMLObjectType = parent.XMLObjectType,
				Caption = caption,
				Parent = parent
			};
			if (type.ToLower().Equals(SCConstants.ScNodeTypes.String.ToString().ToLower()))
				node.Enabled = "False";

			if (setAsFirst)
				parent.Childs.Insert(0, node);
			else
				parent.Childs.Add(node);

			return node;
		}

		/// <summary>
		/// Moves child under parent: it is removed from any previous parent first, then appended,
		/// and takes the new parent's XMLObjectType.
		/// </summary>
		public static void SetChild(this SCType parent, SCType child)
		{
			if (!parent || !child)
				return;

			if (child.Parent)
				child.Parent.Childs.Remove(child);

			parent.Childs.Add(child);
			child.XMLObjectType = parent.XMLObjectType;
			child.Parent = parent;
		}

		/// <summary>
		/// Creates an IsObject node whose type name is nodeType and which holds defaultValue, with
		/// no Id or caption, linked to parent like AddChildType.
		/// </summary>
		public static SCType AddChildObject(this SCType parent, string nodeType, string defaultValue = null, bool setAsFirst = false)
		{
			var node = new SCType(nodeType)
			{
				Mode = XMLMode.IsObject,
				XMLObjectType = parent.XMLObjectType,
				DefaultValue = defaultValue,
				Parent = parent
			};

			if (setAsFirst)
				parent.Childs.Insert(0, node);
			else
				parent.Childs.Add(node);

			return node;
		}

		/// <summary>
		/// This overload ignores parent and adds the text under child.
		/// </summary>
		public static SCType AddChildInnerText(this SCType parent, SCType child, string text) => AddChildInnerText(child, text);

		/// <summary>
		/// Adds an IsText node holding the text; GetTextChild finds it later.
		/// </summary>
		public static SCType AddChildInnerText(this SCType parent, string text)
		{
			var node = new SCType
			{
				Mode = XMLMode.IsText,
				XMLObjectType = parent.XMLObjectType,
				DefaultValue = text,
				Parent = parent
			};

			parent.Childs.Add(node);
			return node;
		}

		/// <summary>
		/// Updates the first direct child of that Type, turning it into an object node with the
		/// parent's XMLObjectType, or adds a new object child when there is none. A null
		/// defaultValue keeps an existing value, while a newly added node gets a null value.
		/// </summary>
		private static SCType SetValueToFindedType(SCType parent, string type, string defaultValue = null)
		{
			var node = parent.GetChildByType(type);
			if (node == null)
				return parent.AddChildObject(type, defaultValue);

			node.MakeObjectByType(parent.XMLObjectType, defaultValue);
			return node;
		}

		/// <summary>
		/// used in ST2 code
		/// </summary>
		public static SCType SetValueToFindedId(this SCType parent, string id, string defaultValue = null)
		{
			// Searches the whole subtree of parent by Id, parent included. A found node's value is
			// overwritten even with null; otherwise a new object child named id is added directly
			// under parent.
			var node = parent.FindFirstNodeById(id);
			if (node == null)
				return parent.AddChildObject(id, defaultValue);

			node.DefaultValue = defaultValue;

			return node;
		}

		/// <summary>
		/// Turns an SCType-mode node into an object node whose Type takes its Id. A node already in
		/// object mode only gets its XMLObjectType and value updated, and its caption is not
		/// touched. A null defaultValue keeps the current value.
		/// </summary>
		public static void MakeObjectByType(this SCType obj, string xmlObjectType, string defaultValue = null, string caption = null)
		{
			if (obj == null)
				return;

			obj.XMLObjectType = xmlObjectType;

			if (defaultValue != null)
				obj.DefaultValue = defaultValue;

			if (obj.Mode == XMLMode.IsObject)
				return;

			obj.Mode = XMLMode.IsObject;
			obj.Type = obj.Id;

			if (caption != null)
				obj.Caption = caption;
		}

		/// <summary>
		/// Maps axis Ids 1 to 6 to AxisA1Pos to AxisA6Pos. Ids 7 and 8 map to AxisA3Pos only for
		/// Robot6AxesHeavyDuty owners, and every other case gives "".
		/// </summary>
		public static string GetRobotMachineStateParameterName(this Node node)
		{
			if (!node)
				return "";

			switch (node.AxisParameters.Id)
			{
				case 1: return "AxisA1Pos";
				case 2: return "AxisA2Pos";
				case 3: return "AxisA3Pos";
				case 4: return "AxisA4Pos";
				case 5: return "AxisA5Pos";
				case 6: return "AxisA6Pos";
				case 7: if (node.Owner is Robot6AxesHeavyDuty) return "AxisA3Pos"; break;
				case 8: if (node.Owner is Robot6AxesHeavyDuty) return "AxisA3Pos"; break;
			}

			return "";
		}

		/// <summary>
		/// Maps 1 to 6 to A1 to A6 and anything else to "". AddNewMachinestate_PosParam_Simple
		/// compares against it to skip default addresses.
		/// </summary>
		public static string GetRobotMachineStateParameterId(int idx)
		{
			switch (idx)
			{
				case 1: return "A1";
				case 2: return "A2";
				case 3: return "A3";
				case 4: return "A4";
				case 5: return "A5";
				case 6: return "A6";
				default: return "";
			}
		}

		/// <summary>
		/// Maps 1 to 6 to AxisA1 to AxisA6 and any other index to "".
		/// </summary>
		public static string GetRobotNodeMachineAxisType(this int idx)
		{
			switch (idx)
			{
				case 1: return "AxisA1";
				case 2: return "AxisA2";
				case 3: return "AxisA3";
				case 4: return "AxisA4";
				case 5: return "AxisA5";
				case 6: return "AxisA6";
				default: return "";
			}
		}

		/// <summary>
		/// Inverse of the AxisA names ignoring case: returns 1 to 6, so "axisa4pos" gives 4, and 0
		/// for null, empty or unknown input.
		/// </summary>
		public static int GetRobotMachineStateParameterIdx(string axisPos)
		{
			if (axisPos == null || axisPos.Length == 0)
				return 0;

			var axisPoss = new List<string>()
			{
				"AxisA1Pos",
				"AxisA2Pos",
				"AxisA3Pos",
				"AxisA4Pos",
				"AxisA5Pos",
				"AxisA6Pos"
			};

			for (var i = 0; i < axisPoss.Count; i++)
			{
				if (axisPos.ToLower().Equals(axisPoss[i].ToLower()))
					return i + 1;
			}

			return 0;
		}

		/// <summary>
		/// True only for ExtAxis1Pos to ExtAxis6Pos ignoring case, so ExtAxis7Pos gives false.
		/// </summary>
		public static bool IsTemplatedExternalAxis(string axisPos)
		{
			if (axisPos == null || axisPos.Length == 0)
				return false;

			var axisPoss = new List<string>()
			{
				"ExtAxis1Pos",
				"ExtAxis2Pos",
				"ExtAxis3Pos",
				"ExtAxis4Pos",
				"ExtAxis5Pos",
				"ExtAxis6Pos"
			};

			foreach (var axis in axisPoss)
			{
				if (axisPos.ToLower().Equals(axis.ToLower()))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Index 0 means no external axis and gives ""; otherwise the result is "AxisE" plus the
		/// number, so 2 gives AxisE2.
		/// </summary>
		public static string GetExternalNodeMachineAxisType(this int idx)
		{
			if (idx == 0)
				return "";

			return "AxisE" + idx;
		}

		/// <summary>
		/// Falls back to the index when address is empty: ("", 3) gives Axis3, while ("X", 3) gives
		/// AxisX.
		/// </summary>
		public static string GetMachineNodeMachineAxisType(this string address, int idx)
		{
			if(address == null || address.Length == 0)
				address = idx.ToString();

			return "Axis" + address;
		}

		/// <summary>
		/// Inverse of GetExternalAxisIdx for non-zero indices: 3 gives ExtAxis3Pos.
		/// </summary>
		public static string GetExternalAxisExtName(this int idx)
		{
			if (idx == 0)
				return "";

			return "ExtAxis" + idx + "Pos";
		}

		public static string GetMachineLinearAxisType(this string address)
		{
			return "TToolAxis" + address;
		}

		public static string GetMachineAxisExtName(this string address)
		{
			return "Axis" + address + "Pos";
		}

		public static string GetMachineAxisExtType(this string address)
		{
			return "TAxis" + address + "Position";
		}

		/// <summary>
		/// Removes "extaxis" and "pos" after lowering case and parses what is left, so
		/// "ExtAxis3Pos" gives 3. Input that does not reduce to an integer gives 0.
		/// </summary>
		public static int GetExternalAxisIdx(string axisPos)
		{
			if (axisPos == null || axisPos.Length == 0)
				return 0;

			if (int.TryParse(axisPos.ToLower().Replace("extaxis", "").Replace("pos", ""), out var val))
				return val;
			else
				return 0;
		}

		/// <summary>
		/// new version of captions for 820 example, does not contain 'Axis X' words
		/// </summary>
		public static string GetRobotAxisPosParamCaption(this Node node)
		{
			// Applies only to robot-owned nodes. For a six-axis robot of the robot type checked
			// here, the node's index in Nodes (1 to 6) picks a joint name; index 0 and all other
			// robots give "".
			if (!node || !(node.Owner is Robot))
				return "";

			if (node.Owner is Robot6Axes r6A && r6A.RobotType == RobotType.Universal)
			{
				var idx = r6A.Nodes.FindIndex(n => n == node);
				switch (idx)
				{
					case 1: //3D_Kin model
						return "Base";
					case 2:
						return "Shoulder";
					case 3:
						return "Elbow";
					case 4:
						return "Wrist1";
					case 5:
						return "Wrist2";
					case 6:
						return "Wrist3";
				}
			}
			
			return "";
		}
	}
}
