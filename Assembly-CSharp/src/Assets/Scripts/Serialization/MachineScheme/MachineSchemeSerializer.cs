/*
 * Writes a list of SCType trees into one XML document rooted at SCCollection and saves it to a
 * file. SaveToPath adds the declaration and an optional SCNameSpace registration record from
 * SetNameSpace, then writes each item through the recursive SetSCType, which uses the same element
 * forms the deserializer reads. SetNewAttribute omits null and empty values, so missing data is
 * saved as absent attributes and is read back as empty strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Xml;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Controller.Common;

namespace Assets.Scripts.Serialization.MachineScheme
{
    public class MachineSchemeSerializer
    {
        /// <summary>
        /// Saves a SCType scheme to a .mscheme document
        /// </summary>
        public static bool SaveToPath( List<SCType> scCollectionItems, string assemblyId, string fn, bool setNamespace=true  )
        {
            // Any exception while building or saving is logged through MLogger.Error and reported
            // as false instead of being rethrown.
            bool result = true;
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // This is called while the document is still empty: with no DocumentElement,
                // InsertBefore appends, and the declaration ends up first only because nothing
                // else exists yet.
                SetDeclaration(xmlDocument);
                XmlElement scCollection = (XmlElement)xmlDocument.AppendChild(xmlDocument.CreateElement("SCCollection"));
                // The root always gets an empty ID attribute, because writeZeroLengthValue is true
                // here.
                SetNewAttribute(scCollection, "ID", "", true);
                if (setNamespace)
                    SetNameSpace(scCollection, xmlDocument, assemblyId);
                foreach (SCType scCollectionItem in scCollectionItems)
                {
                    // Each item is written against its own XMLObjectType, which decides which
                    // descendants are included.
                    SetSCType(xmlDocument, scCollection, scCollectionItem, scCollectionItem.XMLObjectType);
                }
                xmlDocument.Save(fn);
            }
            catch (Exception ex)
            {
                result = false;
                MLogger.Error(ex);
            }
            return result;
        }
        /// <summary>
        /// Sets a declaration to the XmlDocument detailing enconding and version
        /// </summary>
        static void SetDeclaration(XmlDocument doc)
        {
            XmlDeclaration newChild = doc.CreateXmlDeclaration("1.0", null, null);
            newChild.Encoding = "UTF-8";
            doc.InsertBefore(newChild, doc.DocumentElement);
        }

        /// <summary>
        /// Sets a name space inside the XmlDocument, a namespace is a prefix attached to each element to indentify what class belongs to
        /// </summary>
        static void SetNameSpace(XmlNode scCollection, XmlDocument mainDoc, string machineRecordName)
        {
            XmlElement scNameSpace = (XmlElement)scCollection.AppendChild(mainDoc.CreateElement("SCNameSpace"));
            scNameSpace.SetAttribute("ID", "MachineRegistrator");
            XmlElement scTypeNode = (XmlElement)scNameSpace.AppendChild(mainDoc.CreateElement("SCType"));
            // For assemblyId Lathe1 this writes an SCType with ID RegLathe1 and Type
            // TRegisterMachineRecord, whose TypeName child holds Lathe1 as DefaultValue.
            SetNewAttribute(scTypeNode, "ID", "Reg" + machineRecordName);
            SetNewAttribute(scTypeNode, "Type", "TRegisterMachineRecord");
            SetNewAttribute(scTypeNode, "Enabled", "True");
            XmlElement child = (XmlElement)scTypeNode.AppendChild(mainDoc.CreateElement("TypeName"));
            SetNewAttribute(child, "DefaultValue", machineRecordName);
        }

        /// <summary>
        /// Given a machine doc, appends it in a nice XML format
        /// </summary>
        static void SetSCType(XmlDocument doc, XmlNode parent, SCType machineDoc, string mainXmlObjType)
        {
            // IsObject nodes use their Type as the tag and write only Enabled, Caption and
            // DefaultValue, so their Id and ImageFile are not saved; every other mode becomes an
            // SCType element with all six fields.
            XmlElement newChild = (XmlElement)parent.AppendChild(doc.CreateElement(machineDoc.Mode == XMLMode.IsObject ? machineDoc.Type : "SCType"));
            if (machineDoc.Mode == XMLMode.IsObject)
            {
                SetNewAttribute(newChild, "Enabled", machineDoc.Enabled);
                SetNewAttribute(newChild, "Caption", machineDoc.Caption);
                SetNewAttribute(newChild, "DefaultValue", machineDoc.DefaultValue);
            }
            else
            {
                SetNewAttribute(newChild, "ID", machineDoc.Id);
                SetNewAttribute(newChild, "Caption", machineDoc.Caption);
                SetNewAttribute(newChild, "Type", machineDoc.Type);
                SetNewAttribute(newChild, "Enabled", machineDoc.Enabled);
                SetNewAttribute(newChild, "DefaultValue", machineDoc.DefaultValue);
                SetNewAttribute(newChild, "ImageFile", machineDoc.ImageFile);
            }
            // Set new atributes
            foreach ((SCTypeAttribute attributeName, SCTypeAttributeValue attributeValue) in machineDoc.GetAllAttributes())
            {
                // Extra attributes are written under their ToString name, which is the name
                // ParseNodeChild matches when reading them back.
                SetNewAttribute(newChild, attributeName.ToString(), attributeValue);
            }
            foreach (SCType childSCType in machineDoc.Childs)
            {
                // Children for which IsXMLObjectTyped fails with mainXmlObjType are skipped
                // together with their subtrees.
                if (childSCType.IsXMLObjectTyped(mainXmlObjType))
                {
                    // A non-empty text child becomes the element's InnerText instead of a child
                    // element; setting InnerText replaces any child elements already appended to
                    // this element.
                    if (childSCType.Mode == XMLMode.IsText && childSCType.DefaultValue != null && childSCType.DefaultValue.Length > 0)
                    {
                        newChild.InnerText = childSCType.DefaultValue;
                        continue;
                    }
                    SetSCType(doc, newChild, childSCType, mainXmlObjType);
                }
            }
        }

        /// <summary>
        /// Sets a value in a given element attribute
        /// </summary>
        static void SetNewAttribute(XmlElement elem, string name, string value, bool writeZeroLengthValue=false)
        {
            // Null elements, names or values are skipped, and so are empty values unless
            // writeZeroLengthValue is set; SetAttribute overwrites an existing attribute of the
            // same name.
            if (elem == null || name == null || name.Length ==0 || value == null)
                return;
            if (!writeZeroLengthValue && value.Length == 0)
                return;
            elem.SetAttribute(name, value);
        }
    }
}
