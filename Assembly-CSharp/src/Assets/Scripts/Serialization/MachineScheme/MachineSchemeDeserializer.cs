/*
 * Reads machine schemes from XML files, XML strings or Unity Resources into SCType trees, and
 * resolves their templates. Resource paths come from SCConstants.MachineTypesPaths through
 * GetTemplatePath. ParseSCType turns each root element into an SCType and passes its children to
 * the recursive ParseNodeChild, which gives every descendant the root's Type as XMLObjectType.
 * When a parsed item has a Type, LoadTemplates loads that type's template document, expands that
 * template's own templates in turn, and merges the result into the item. CheckElement does element
 * lookup, matching by Type, ID or name in that order of precedence.
 */
using Assets.Scripts.Model.MachineScheme;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Assets.Scripts.Serialization.MachineScheme
{
    public class MachineSchemeDeserializer
    {
        #region TMachineSchemeCollection

        /// <summary>
        /// Loads XML from the path to a SCType class
        /// </summary>
        public static SCType LoadMachine(string pathToXml, bool loadTemplates = true)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver set, Load does not fetch external DTDs or entities that the file
            // references.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(pathToXml);

            // With no template arguments, LoadMachineDocument takes the first root child that is
            // named SCType or has ID SCType.
            SCType machine = LoadMachineDocument(xmlDocument);
            // Templates are resolved only for a non-empty Type; missing attributes are read as
            // empty strings, so an untyped machine is returned exactly as parsed.
            if (loadTemplates && machine.Type != null && machine.Type.Length > 0)
            {
                machine = LoadTemplates(machine);
            }
            return machine;
        }

        /// <summary>
        /// Loads robotType SCType collection from resources
        /// </summary>
        /// <param name="robotType">Machine template type name</param>
        /// <returns>The templates nodes list </returns>
        public static List<SCType> LoadRobotTypeExtensions(string robotType)
        {
            string templatePath = SCConstants.GetCalibrableTMachineNodeTemplatePath(robotType);
            // Unlike LoadSCCollectionItemsByMachineType, a null or empty path yields null rather
            // than an empty list, so callers must check for null; otherwise the resource's
            // ToString text is parsed with templates loaded.
            return templatePath == null || templatePath.Length == 0 ? null : LoadSCCollectionItemsFromXMLContent(Resources.Load(templatePath).ToString());
        }

        /// <summary>
        /// Loads machine from resources using the machine type
        /// </summary>
        /// <param name="machineType">SCType machine type</param>
        public static List<SCType> LoadSCCollectionItemsByMachineType(string machineType, bool loadTemplates=true)
        {
            string templatePath = GetTemplatePath(machineType);
            // A type with no path gives an empty list; otherwise the resource text is parsed item
            // by item.
            return templatePath == null || templatePath.Length == 0 ? new List<SCType>() : LoadSCCollectionItemsFromXMLContent(Resources.Load(templatePath).ToString(), loadTemplates);
        }
        /// <summary>
        /// Loads machine from a external XML file
        /// </summary>
        /// <param name="pathToXml">XML path string</param>
        public static List<SCType> LoadSCCollectionItemsFromPath(string pathToXml, bool loadTemplates = true)
        {
            List<SCType> outList = new List<SCType>();
            XmlDocument machineTypesDoc = new XmlDocument();
            machineTypesDoc.XmlResolver = null;
            machineTypesDoc.Load(pathToXml);
            // Every root child, including comments, is passed to ParseSCType, and the item is kept
            // only if SCType's bool conversion accepts it.
            for (int i = 0; i < machineTypesDoc.DocumentElement.ChildNodes.Count; i++)
            {
                SCType collectionItem = ParseSCType(machineTypesDoc.DocumentElement.ChildNodes[i]);
                if (collectionItem)
                {
                    if (loadTemplates && collectionItem.Type != null && collectionItem.Type.Length > 0)
                    {
                        // LoadTemplates returns the same object it was given, now with its
                        // template merged in, so the list holds the original parsed items.
                        collectionItem = LoadTemplates(collectionItem);
                    }
                    outList.Add(collectionItem);
                }
            }
            return outList;
        }
        /// <summary>
        /// Loads a XML content to a SCType class  
        /// </summary>
        /// <param name="xmlContent">XML content to be parsed</param>
        public static List<SCType> LoadSCCollectionItemsFromXMLContent(string xmlContent, bool loadTemplates = true)
        {
            List<SCType> outList = new List<SCType>();
            XmlDocument machineTypesDoc = new XmlDocument();
            machineTypesDoc.XmlResolver = null;
            // This is the same per-item parsing and template loading as
            // LoadSCCollectionItemsFromPath, but from an in-memory string through LoadXml.
            machineTypesDoc.LoadXml(xmlContent);
            for (int i = 0; i < machineTypesDoc.DocumentElement.ChildNodes.Count; i++)
            {
                SCType collectionItem = ParseSCType(machineTypesDoc.DocumentElement.ChildNodes[i]);
                if (collectionItem)
                {
                    if (loadTemplates && collectionItem.Type != null && collectionItem.Type.Length > 0)
                    {
                        collectionItem = LoadTemplates(collectionItem);
                    }
                    outList.Add(collectionItem);
                }
            }
            return outList;
        }

        /// <summary>
        /// Finds a SCType item from the Id and from a schemeTypeName
        /// </summary>
        /// <param name="schemeTypeName">SCType machine type</param>
        /// <param name="id">Required SCType ID</param>
        public static SCType LoadSCCollectionItem(string schemeTypeName, string id)
        {
            SCType outSCType = null;
            // The whole collection is reloaded, with templates, on every call. The first item that
            // IsEqualId accepts is returned, or null when none matches or the type has no path.
            List<SCType> machineTemplate = LoadSCCollectionItemsByMachineType(schemeTypeName);
            foreach (SCType collectionItem in machineTemplate)
            {
                if (collectionItem.IsEqualId(id))
                {
                    outSCType = collectionItem;
                    break;
                }
            }
            return outSCType;
        }
        #endregion TMachineSchemeCollection

        #region InheritedMachineTypes
        /// <summary>
        /// Inheriting base scheme template from AbstractArticulatedRobot
        /// </summary>
        public static SCType LoadInheritedFromAbstractArticulatedRobot(string schemeTypeName)
        {
            return LoadInheritedFromType(schemeTypeName, "AbstractArticulatedRobot");
        }
        /// <summary>
        /// Inheriting base scheme template from AbstractMachine
        /// </summary>
        public static SCType LoadInheritedFromAbstractMachine(string schemeTypeName)
        {
            return LoadInheritedFromType(schemeTypeName, "AbstractMachine");
        }
        /// <summary>
        /// Inheriting base scheme template from Swissline
        /// </summary>
        public static SCType LoadInheritedFromSwissType2FBMachine(string schemeTypeName)
        {
            return LoadInheritedFromType(schemeTypeName, "SwissLathe2ChannelTemplate");
        }
        /// <summary>
        /// Common method to inject a base template type from a given scheme to parentType
        /// </summary>
        private static SCType LoadInheritedFromType(string schemeTypeName, string parentType)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // The parent type's resource is parsed, and LoadMachineDocument picks the root child
            // whose ID equals parentType, falling back to the first SCType element.
            xmlDocument.LoadXml(Resources.Load(GetTemplatePath(parentType)).ToString());
            // A new SCType gets the requested scheme name as Id and XMLObjectType and is enabled.
            // The parsed template is merged into it; templates of that template are not resolved
            // here.
            SCType machine = new SCType(parentType)
            {
                Id = schemeTypeName,
                Enabled = "True",
                XMLObjectType = schemeTypeName
            };
            machine.Merge(LoadMachineDocument(xmlDocument, parentType));
            return machine;
        }
        #endregion InheritedMachineTypes

        /// <summary>
        /// Gets the scheme collection from a specificied type
        /// </summary>
        public static List<SCType> GetFromMachineTypesCollectionByType(string type)
        {
            List<SCType> outList = new List<SCType>();
            XmlDocument xmlDocument = new XmlDocument();

            // Returns one unparented SCType for each MachineTypes root child whose Type attribute
            // equals type exactly; templates are not loaded, and a missing path gives an empty
            // list.
            string templatePath = GetTemplatePath("MachineTypes");
            if (templatePath == null || templatePath.Length == 0)
            {
                return outList;
            }

            xmlDocument.LoadXml(Resources.Load(templatePath).ToString());
            List<XmlNode> irbTypeCollection = GetElementsFromChildsByName(xmlDocument.DocumentElement.ChildNodes, null, type);
            foreach (XmlNode singleType in irbTypeCollection)
            {
                outList.Add(ParseSCType(singleType));
            }
            return outList;
        }

        /// <summary>
        /// Buscar el esquema de la maquina en la carpeta Resources
        /// La entrada es CncLathe, MachineType, etc
        /// </summary>
        public static SCType LoadTemplateScheme(string type)
        {
            XmlDocument xmlDocument = new XmlDocument();
            string templatePath = GetTemplatePath(type);
            // Returns null when the type has no path; otherwise the root child whose ID equals
            // type, or else the first SCType element, is parsed and its templates are resolved.
            if (templatePath == null || templatePath.Length == 0)
            {
                return null;
            }
            xmlDocument.LoadXml(Resources.Load(templatePath).ToString());
            return LoadTemplates(LoadMachineDocument(xmlDocument, type));
        }

        /// <summary>
        /// Loads the templates from a specificied parent type
        /// </summary>
        private static SCType LoadTemplates(SCType parent)
        {
            // Template chains resolve recursively: the template for parent.Type is parsed, its own
            // Type is resolved the same way, and the fully expanded template is merged into
            // parent. The chain stops when a type has no path or its resource is missing, and
            // parent itself is always returned.
            string templatePath = GetTemplatePath(parent.Type);
            if (templatePath != null)
            {
                UnityEngine.Object resTemplate = Resources.Load(templatePath);
                if (resTemplate == null)
                    return parent;
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(resTemplate.ToString());
                parent.Merge(LoadTemplates(LoadMachineDocument(xmlDocument, parent.Type)));
            }
            return parent;
        }

        /// <summary>
        /// Loads the machine document and from a templateId or templateType
        /// </summary>
        private static SCType LoadMachineDocument(XmlDocument xmlDoc, string templateId = null, string templateType = null)
        {
            // CheckElement gives templateType precedence over templateId, so a non-null
            // templateType would make templateId be ignored; every caller in this class passes at
            // most a templateId.
            XmlNode childNodes = GetFirstElementFromChildsByName(xmlDoc.DocumentElement.ChildNodes, null, templateType, templateId);
            if (childNodes == null)
                childNodes = GetFirstElementFromChildsByName(xmlDoc.DocumentElement.ChildNodes, "SCType");
            return ParseSCType(childNodes);
        }

        /// <summary>
        /// From a XML node gets the first element and parses it into an SCTYPE
        /// </summary>
        private static SCType ParseSCType(XmlNode mainElem)
        {
            // Missing attributes become empty strings, not null. Type is also stored as
            // XMLObjectType and passed down to every parsed child, and MachineSchemeSerializer
            // later filters children by that value.
            SCType sctype = new SCType
            {
                Id = GetValueFromAttribute(mainElem.Attributes, "ID"),
                Caption = GetValueFromAttribute(mainElem.Attributes, "Caption"),
                Type = GetValueFromAttribute(mainElem.Attributes, "Type"),
                Enabled = GetValueFromAttribute(mainElem.Attributes, "Enabled"),
                XMLObjectType = GetValueFromAttribute(mainElem.Attributes, "Type")
            };
            for (int i = 0; i < mainElem.ChildNodes.Count; i++)
            {
                // Children that parse to null, such as comment nodes, are dropped; each kept child
                // gets this node as its Parent.
                SCType scType = ParseNodeChild(mainElem.ChildNodes[i], sctype.Type);
                if (scType != null)
                {
                    scType.Parent = sctype;
                    sctype.Childs.Add(scType);
                }
            }
            return sctype;
        }

        /// <summary>
        /// Iterates over all XML nodes and parses them
        /// </summary>
        public static SCType ParseNodeChild(XmlNode element, string xmlObjType, SCType parent = null)
        {
            if (element == null)
                return null;
            // When parent is supplied, no new node is built and no attributes are read; element's
            // children are appended to parent instead.
            SCType curSCType = parent;
            if (curSCType == null)
            {
                // Nodes without an attribute collection, such as comments, leave curSCType null
                // and return null.
                if (element.Attributes != null)
                {
                    // An element named SCType is IsSCType and takes its type from the Type
                    // attribute. Any other element is IsObject and its tag becomes the Type, e.g.
                    // <ToolPosition/> gives Type ToolPosition.
                    XMLMode xmlType = (element.Name != "SCType") ? XMLMode.IsObject : XMLMode.IsSCType;
                    curSCType = new SCType
                    {
                        Type = (xmlType == XMLMode.IsObject) ? element.Name : GetValueFromAttribute(element.Attributes, "Type"),
                        Caption = GetValueFromAttribute(element.Attributes, "Caption"),
                        DefaultValue = GetValueFromAttribute(element.Attributes, "DefaultValue"),
                        Enabled = GetValueFromAttribute(element.Attributes, "Enabled"),
                        Id = GetValueFromAttribute(element.Attributes, "ID"),
                        Mode = xmlType,
                        XMLObjectType = xmlObjType,
                        ImageFile = GetValueFromAttribute(element.Attributes, "ImageFile")
                    };
                    // Each value from SCType.GetAllFieldValues whose ToString matches an attribute
                    // name, ignoring case, is copied into the node's attribute set; values with no
                    // matching attribute are not set.
                    foreach (SCTypeAttribute attributeKeyName in SCType.GetAllFieldValues())
                    {
                        if (TryGetValueFromAttribute(element.Attributes, (attributeKeyName).ToString(), out string valueFromAtribute))
                        {
                            curSCType.SetAttributeValue(attributeKeyName, valueFromAtribute);
                        }
                    }

                }
            }
            for (int j = 0; j < element.ChildNodes.Count; j++)
            {
                XmlNode childNode = element.ChildNodes[j];
                // A text child becomes an IsText node whose DefaultValue is the element's whole
                // InnerText, not just this text node. Text that starts with a backslash or a slash
                // after trimming is skipped, e.g. "  /a" adds nothing.
                if (childNode.NodeType == XmlNodeType.Text)
                {
                    if (
                     (element.InnerText == null)
                     || !(element.InnerText.Trim().StartsWith("\\") || element.InnerText.Trim().StartsWith("/"))
                     )
                    {
                        SCType curParamScType = new SCType
                        {
                            Mode = XMLMode.IsText,
                            DefaultValue = element.InnerText,
                            Parent = curSCType,
                            XMLObjectType = xmlObjType
                        };
                        curSCType.Childs.Add(curParamScType);
                    }
                }
                else
                {
                    // Element children recurse without a parent, so each builds its own node and
                    // inherits xmlObjType.
                    SCType obj2 = ParseNodeChild(childNode, xmlObjType);
                    if (obj2 != null)
                    {
                        curSCType.Childs.Add(obj2);
                        obj2.Parent = curSCType;
                    }
                }
            }
            return curSCType;
        }

        /// <summary>
        /// Checks if a name is contained in an xml child
        /// </summary>
        public static bool CheckElement(XmlNode child, string name, string templateType = null, string templateId = null)
        {
            // Only one criterion is tested, by precedence: templateType if given, otherwise
            // templateId, otherwise name; with all three null nothing matches.
            if (templateType != null)
            {
                // Type and ID values are compared exactly and case-sensitively, and a missing
                // attribute is read as an empty string.
                if (GetValueFromAttribute(child.Attributes, "Type") == templateType)
                    return true;
            } else
            if (templateId != null)
            {
                if (GetValueFromAttribute(child.Attributes, "ID") == templateId)
                    return true;
            } else
            if (name != null)
            {
                // By name, a child matches if its ID attribute equals name exactly or its tag
                // equals name ignoring case; the ID test applies only when the child has at least
                // one attribute.
                if ((child.Attributes != null && child.Attributes.Count > 0 && GetValueFromAttribute(child.Attributes, "ID") == name) || (child.Name != null && child.Name.ToLower() == name.ToLower()))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the first matching node based on a node list, a name a templateType and templateId
        /// </summary>
        public static XmlNode GetFirstElementFromChildsByName(XmlNodeList childs, string name, string templateType = null, string templateId = null)
        {
            for (int i = 0; i < childs.Count; i++)
            {
                // Returns the first child CheckElement accepts, in document order, or null when
                // none matches.
                if (CheckElement(childs[i], name, templateType, templateId))
                    return childs[i];
            }
            return null;
        }

        /// <summary>
        /// Gets all the matching nodes based on a node list, a name a templateType and templateId
        /// </summary>
        public static List<XmlNode> GetElementsFromChildsByName(XmlNodeList childs, string name, string templateType = null, string templateId = null)
        {
            List<XmlNode> outList = new List<XmlNode>();
            for (int i = 0; i < childs.Count; i++)
            {
                // This applies the same test as GetFirstElementFromChildsByName but keeps every
                // match in document order, so no match gives an empty list.
                if (CheckElement(childs[i], name, templateType, templateId))
                    outList.Add(childs[i]);
            }
            return outList;
        }


        /// <summary>
        /// Tries getting a value from a collection of atributes
        /// </summary>
        public static bool TryGetValueFromAttribute(XmlAttributeCollection attributes, string name, out string value)
        {
            bool result = false;
            // value is the empty string whenever false is returned; names are compared with
            // CurrentCultureIgnoreCase and the first match wins.
            value = "";
            if (attributes == null)
            {
                return result;
            }
            for (int i = 0; i < attributes.Count; i++)
            {
                if (attributes[i].Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                {
                    value = attributes[i].Value;
                    return true;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets a value from a collection of atributes
        /// </summary>
        public static string GetValueFromAttribute(XmlAttributeCollection attributes, string name)
        {
            if (attributes == null)
            {
                return "";
            }
            // Names are compared after lowercasing both sides. A null collection or a missing name
            // returns an empty string, so callers cannot tell an absent attribute from an empty
            // one.
            for (int i = 0; i < attributes.Count; i++)
            {
                if (attributes[i].Name.ToLower().Equals(name.ToLower()))
                {
                    return attributes[i].Value;
                }
            }
            return "";
        }

        /// <summary>
        /// Gets the machine template based on the shema type string
        /// </summary>
        private static string GetTemplatePath(string type)
        {
            string outString = null;
            // Returns null for any type not found in SCConstants.MachineTypesPaths.
            if (SCConstants.MachineTypesPaths.TryGetValue(type, out string value))
            {
                outString = value;
            }
            return outString;
        }
    }
}
