/*
 * Holds postprocessor settings read from an XML document whose root element is Settings. Parse
 * fills the description strings and the arc output options from fixed Settings/Description and
 * Settings/Common paths. For any element that is absent or not recognised, it keeps the value
 * already held, which starts as the constructor default. It also stores the parsed document. The
 * Params property wraps the Settings/UserDefinedParameters element in a PostSettingsProperty,
 * which exposes nested Group and Parameter elements as an INamedProperty tree read from the XML on
 * demand. Parse and AssignUserDefinedParameters both clear the cached tree, so the next Params
 * read rebuilds it from the newer document.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PritaRex.SCPostprocessor
{
    using System.Xml.Linq;
    using System.Xml.XPath;
    using STDefLib;

    // ----------------------------------------------------------------
    /// <summary>
    /// Режим разбиения дуг
    /// </summary>
    // ----------------------------------------------------------------
    public enum ArcBreakMode
    {
        /// <summary> Не разбивать </summary>
        No = 0,
        /// <summary> Cuts </summary>
        Cuts = 1,
        /// <summary> Halfs </summary>
        Halfs = 2,
        /// <summary> Quaters </summary>
        Quaters = 3,
        /// <summary>
        /// These aliases share their values with No, Halfs and Quaters, so a value set through
        /// either name compares equal; Parse assigns the alias names.
        /// </summary>
        NotBreak = No,
        ByHalf = Halfs,
        ByQuarter = Quaters
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Настройки вывода дуг
    /// </summary>
    // ----------------------------------------------------------------
    public struct ArcSettings
    {
        /// <summary>
        /// The PostprocessorSettings constructor sets BreakMode to NotBreak, BreakHelix to false
        /// and Tolerance to 0.01, while MaxRadius stays 0 until a MaxCircleRadius element is
        /// parsed.
        /// </summary>
        public ArcBreakMode BreakMode;
        public bool BreakHelix;
        public double Tolerance;
        public double MaxRadius;
    }

    public class PostprocessorSettings : Attribute
    {
        private string fSettingsRaw;
        /// <summary>
        /// Last document accepted by Parse or AssignUserDefinedParameters; Params reads its
        /// user-defined section from it.
        /// </summary>
        private XDocument fDoc;
        /// <summary>
        /// Cache for Params; null means the tree is not built yet, and both parsing methods reset
        /// it to null.
        /// </summary>
        private INamedProperty fParams;
        private string fComments;
        private string fCNCSystem;
        private string fMachineName;
        private string fAuthors;
        private ArcSettings fArcs;
        /// <summary>
        /// Defaults to a dot and is replaced by the text of Settings/Common/DecimalSeparator as it
        /// stands, with no checking.
        /// </summary>
        private string fDecimalSeperator;

        public PostprocessorSettings()
        {
            fDecimalSeperator = ".";
            fArcs.BreakMode = ArcBreakMode.NotBreak;
            fArcs.BreakHelix = false;
            fArcs.Tolerance = 0.01;
        }

        #region Properties ---------------------------------------------

        public string Comment { get { return fComments; } }
        public string CNCSystem { get { return fCNCSystem; } }
        public string MachineName { get { return fMachineName; } }
        public string Authors { get { return fAuthors; } }
        public ArcSettings Arcs { get { return fArcs; } }
        public string DecimalSeperator { get { return fDecimalSeperator; } }

        public INamedProperty Params
        {
            get
            {
                // The tree is built only on the first read after a document is loaded and is then
                // reused. When no document is loaded, or the document has no UserDefinedParameters
                // element under Settings, null is returned and the lookup is repeated on every
                // read.
                if (fParams is null)
                {
                    if (fDoc != null)
                    {
                        // The XPath is evaluated from the document node, so it only matches when
                        // the root element is named Settings.
                        XElement xnd = fDoc.XPathSelectElement("Settings/UserDefinedParameters");
                        if (xnd != null)
                            fParams = PostSettingsProperty.Create(xnd);
                    }
                }
                return fParams;
            }

        }

        #endregion

        /// <summary>
        /// Returns true only when the whole text parses as XML. On an exception the message is
        /// logged, false is returned, and the previously parsed document and values stay as they
        /// were. Each setting is read on its own, so an absent element keeps the value already
        /// held, whether from the constructor or from an earlier Parse.
        /// </summary>
        public bool Parse(string SettingsXML)
        {
            fSettingsRaw = SettingsXML;

            try
            {
                XDocument doc = XDocument.Parse(SettingsXML);
                fDoc = doc;
                // Cleared so that Params rebuilds its tree from this new document instead of
                // returning the tree of the earlier one.
                fParams = null;

                XElement xnode = doc.XPathSelectElement("Settings/Description/Comments");
                if (xnode != null) fComments = xnode.Value;

                xnode = doc.XPathSelectElement("Settings/Description/CNCSystem");
                if (xnode != null) fCNCSystem = xnode.Value;

                xnode = doc.XPathSelectElement("Settings/Description/MachineName");
                if (xnode != null) fMachineName = xnode.Value;

                xnode = doc.XPathSelectElement("Settings/Description/Authors");
                if (xnode != null) fAuthors = xnode.Value;

                // Text other than the four recognised names leaves BreakMode unchanged.
                xnode = doc.XPathSelectElement("Settings/Common/BreakArcs");
                if (xnode != null)
                {
                    // The four names mirror the older ArcBreakMode member names, spelling included.
                    if (xnode.Value.SameText("No"))
                        fArcs.BreakMode = ArcBreakMode.NotBreak;
                    else if (xnode.Value.SameText("Cuts"))
                        fArcs.BreakMode = ArcBreakMode.Cuts;
                    else if (xnode.Value.SameText("Halfs"))
                        fArcs.BreakMode = ArcBreakMode.ByHalf;
                    else if (xnode.Value.SameText("Quaters"))
                        fArcs.BreakMode = ArcBreakMode.ByQuarter;
                }

                xnode = doc.XPathSelectElement("Settings/Common/BreakHelix");
                if (xnode != null)
                {
                    // Only True and False are recognised; any other text keeps the current
                    // BreakHelix.
                    if (xnode.Value.SameText("True"))
                        fArcs.BreakHelix = true;
                    else if (xnode.Value.SameText("False"))
                        fArcs.BreakHelix = false;
                }

                // A value that STTryStrToFloat rejects is ignored, so Tolerance keeps 0.01 or its
                // earlier value; MaxCircleRadius below follows the same rule.
                xnode = doc.XPathSelectElement("Settings/Common/ArcTolerance");
                if (xnode != null)
                    if (xnode.Value.STTryStrToFloat(out double tol))
                        fArcs.Tolerance = tol;

                xnode = doc.XPathSelectElement("Settings/Common/MaxCircleRadius");
                if (xnode != null)
                    if (xnode.Value.STTryStrToFloat(out double maxR))
                        fArcs.MaxRadius = maxR;

                xnode = doc.XPathSelectElement("Settings/Common/DecimalSeparator");
                if (xnode != null)
                   fDecimalSeperator = xnode.Value;

                return true;
            }
            catch (Exception ex)
            {
                Log.Error($"Postprocessor settings XML parse error.\r\n{ex.Message}");
            }

            return false;
        }

        /// <summary>
        /// Replaces only the stored document that Params reads, so description and arc fields from
        /// an earlier Parse are kept. On invalid XML the error is logged, false is returned, and
        /// the previous document and cached tree stay in place.
        /// </summary>
        public bool AssignUserDefinedParameters(string SettingsXML)
        {
            bool res = false;

            try
            {
                XDocument doc = XDocument.Parse(SettingsXML);
                fDoc = doc;
                fParams = null;
                fSettingsRaw = SettingsXML;
                res = true;
            }
            catch (Exception ex)
            {
                Log.Error($"Postprocessor settings XML parse error.\r\n{ex.Message}");
                res = false;
            }

            return res;
        }

        // ------------------------------------------------------------
    } // class PostprocessorSettings

    // ----------------------------------------------------------------

    internal class PostSettingsProperty : INamedProperty, INamedPropertyIndexer,
        IArrayNamedPropertyIndexer, IFloatNamedPropertyIndexer, IIntegerNamedPropertyIndexer,
        IBooleanNamedPropertyIndexer, IStringNamedPropertyIndexer
    {
        /// <summary>
        /// Element this node reads on every access; only the reference is stored, so values reflect
        /// the XML tree at the moment they are read.
        /// </summary>
        private XElement fXnd;
        /// <summary>
        /// Null for the root built by Params; each child gets the node that created it.
        /// </summary>
        private PostSettingsProperty fParent;

        public PostSettingsProperty(XElement xnd, PostSettingsProperty Parent)
        {
            fXnd = xnd;
            fParent = Parent;
        }

        public static INamedProperty Create(XElement xnd, PostSettingsProperty Parent = null)
        {
            return new PostSettingsProperty(xnd, Parent);
        }

        /// <summary>
        /// Scans the direct child elements in document order and returns a new wrapper for the
        /// first Group or Parameter whose ID attribute matches Name. Elements without an ID, or
        /// with other names, are skipped, and null is returned when nothing matches. Each call
        /// creates a fresh object, so two lookups of the same child do not return the same
        /// reference.
        /// </summary>
        public INamedProperty FindChild(string Name)
        {
            INamedProperty res = null;

            IEnumerable<XElement> xnds = fXnd.Elements();
            foreach (XElement xnd in xnds)
            {
                if (xnd.Name.LocalName.SameText("Group") ||
                    xnd.Name.LocalName.SameText("Parameter"))
                {
                    XAttribute attr = xnd.Attribute("ID");
                    if (attr != null && attr.Value.SameText(Name))
                    {
                        res = PostSettingsProperty.Create(xnd, this);
                        break;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Iterates the children one at a time: pass null to get the first, then the previous
        /// result to get the next, until null comes back. Text, comments and elements other than
        /// Group or Parameter are stepped over. The search continues from ChildParam's own element,
        /// so ChildParam is expected to be a child of this node; any INamedProperty not of this
        /// class gives null.
        /// </summary>
        public INamedProperty GetNextChild(INamedProperty ChildParam)
        {
            INamedProperty res = null;

            XNode bxnd = null;
            if (ChildParam is null)
                bxnd = fXnd.FirstNode;
            else if (ChildParam is PostSettingsProperty prp)
                bxnd = prp.fXnd.NextNode;

            while (bxnd != null)
            {
                if (bxnd.NodeType == System.Xml.XmlNodeType.Element)
                {
                    XElement edxnd = (XElement)bxnd;
                    if (edxnd.Name.LocalName.SameText("Group") ||
                        edxnd.Name.LocalName.SameText("Parameter"))
                    {
                        res = PostSettingsProperty.Create(edxnd, this);
                        break;
                    }
                }

                bxnd = bxnd.NextNode;
            }

            return res;
        }

        public INamedProperty Parent { get { return fParent; } }

        /// <summary>
        /// The ID attribute when present, otherwise the element's local name, so the root wrapper
        /// is named UserDefinedParameters.
        /// </summary>
        public string Name
        {
            get
            {
                string res = "";
                XAttribute attr = fXnd.Attribute("ID");
                if (attr != null)
                    res = attr.Value;
                else
                    res = fXnd.Name.LocalName;
                return res;
            }
        }

        /// <summary>
        /// Lowercased Type attribute, or empty when absent, so SimpleType treats Double and double
        /// alike.
        /// </summary>
        string ParamType
        {
            get
            {
                string res = "";
                XAttribute attr = fXnd.Attribute("Type");
                if (attr != null)
                    res = attr.Value.ToLower();
                return res;
            }
        }

        bool IsEnumerated
        {
            get
            {
                bool res = false;
                IEnumerable<XElement> xnds = fXnd.Elements();
                foreach (XElement xnd in xnds)
                {
                    if (xnd.Name.LocalName.SameText("Value"))
                    {
                        res = true;
                        break;
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// A missing or unrecognised Type gives nptComplex, and filename and foldername are
        /// reported as plain strings.
        /// </summary>
        public NamedParamType SimpleType
        {
            get
            {
                //complex, double, integer, boolean, string, filename, foldername
                NamedParamType res = NamedParamType.nptComplex;
                switch (ParamType)
                {
                    case "complex":
                        res = NamedParamType.nptComplex;
                        break;

                    case "double":
                        res = NamedParamType.nptFloat;
                        break;

                    case "integer":
                        res = NamedParamType.nptInteger;
                        break;

                    case "boolean":
                        res = NamedParamType.nptBoolean;
                        break;

                    case "string":
                        res = NamedParamType.nptString;
                        break;

                    case "filename":
                        res = NamedParamType.nptString;
                        break;

                    case "foldername":
                        res = NamedParamType.nptString;
                        break;
                }

                return res;
            }
        }

        /// <summary>
        /// Takes the first Value child whose Default attribute matches True. If Value children
        /// exist but none is marked, the result is empty. Only when there are no Value children
        /// does it fall back to the element's Value, which is the concatenated text of all its
        /// descendants. Example: Value children 1 and 2, with Default="True" on the second, give
        /// "2".
        /// </summary>
        public string ValueAsString
        {
            get
            {
                string res = null;
                IEnumerable<XElement> xnds = fXnd.Elements();
                foreach (XElement xnd in xnds)
                {
                    if (xnd.Name.LocalName.SameText("Value"))
                    {
                        // Records that a Value child was seen, so the fallback below is skipped
                        // even if no default is found.
                        res = "";
                        XAttribute attr = xnd.Attribute("Default");
                        if (attr != null && attr.Value.SameText("True"))
                        {
                            res = xnd.Value;
                            break;
                        }
                    }
                }
                if (res is null)
                {
                    switch (SimpleType)
                    {
                        case NamedParamType.nptComplex:
                        case NamedParamType.nptFloat:
                        case NamedParamType.nptInteger:
                        case NamedParamType.nptBoolean:
                        case NamedParamType.nptString:
                            res = fXnd.Value;
                            break;

                        default:
                            res = "";
                            break;
                    }
                }
                return res;
            }

            set
            {
            }

        } // ValueAsString: string

        /// <summary>
        /// nptString and nptComplex give 0, as does text that STTryStrToFloat rejects. A boolean
        /// gives 1 or 0.
        /// </summary>
        public double ValueAsDouble
        {
            get
            {
                double res = 0;
                switch (SimpleType)
                {
                    case NamedParamType.nptFloat:
                    case NamedParamType.nptInteger:
                        // Integer parameters are parsed as floating point here too, so "7" gives
                        // 7.0.
                        if (!ValueAsString.STTryStrToFloat(out res))
                            res = 0;
                        break;

                    case NamedParamType.nptBoolean:
                        if (ValueAsBoolean)
                            res = 1;
                        else
                            res = 0;
                        break;
                }

                return res;
            }

            set
            {
            }

        } // ValueAsDouble: double

        public int ValueAsInteger
        {
            // Integer text goes through int.TryParse, so 2.5 in an integer parameter gives 0. A
            // float parameter is rounded with Math.Round, which rounds halves to even: 2.5 gives 2
            // and 3.5 gives 4. String and complex nodes give 0.
            get
            {
                int res = 0;
                switch (SimpleType)
                {
                    case NamedParamType.nptInteger:
                        if (!int.TryParse(ValueAsString, out res))
                            res = 0;
                        break;

                    case NamedParamType.nptFloat:
                        res = (int)Math.Round(ValueAsDouble);
                        break;

                    case NamedParamType.nptBoolean:
                        if (ValueAsBoolean)
                            res = 1;
                        else
                            res = 0;
                        break;
                }

                return res;
            }

            set
            {
            }

        } // ValueAsInteger: int

        public bool ValueAsBoolean
        {
            get
            {
                bool res = false;

                // Boolean text is compared with true through SameText. Numeric parameters are true
                // when nonzero, so 0.0 is false and 0.5 is true. String and complex nodes give
                // false.
                switch (SimpleType)
                {
                    case NamedParamType.nptBoolean:
                        res = ValueAsString.SameText("true");
                        break;

                    case NamedParamType.nptInteger:
                    case NamedParamType.nptFloat:
                        res = ValueAsDouble != 0.0;
                        break;
                }

                return res;
            }

            set
            {
            }

        } // ValueAsBoolean: bool

        #region INamedPropertyIndexer Members

        /// <summary>
        /// Resolves PName through NamedPropIterator.FindNode, starting at this node. The typed
        /// indexers below do the same and return an empty string, 0, 0.0 or false when nothing is
        /// found.
        /// </summary>
        INamedProperty INamedPropertyIndexer.this[string PName] { get { return NamedPropIterator.FindNode(PName, this); } }

        #endregion

        #region IArrayNamedPropertyIndexer Members

        INamedPropertiesCollection IArrayNamedPropertyIndexer.this[string PName]
        {
            get
            {
                INamedProperty prm = NamedPropIterator.FindNode(PName, this);
                // Gives null when the found node does not implement INamedPropertiesCollection, as
                // well as when nothing is found.
                if (prm is INamedPropertiesCollection col)
                    return col;
                return null;
            }
        }

        #endregion

        #region IStringNamedPropertyIndexer Members

        string IStringNamedPropertyIndexer.this[string PName]
        {
            get
            {
                INamedProperty prm = NamedPropIterator.FindNode(PName, this);
                if (prm != null)
                    return prm.ValueAsString;
                return "";
            }

            set
            {
            }
        }

        #endregion

        #region IIntegerNamedPropertyIndexer Members

        int IIntegerNamedPropertyIndexer.this[string PName]
        {
            get
            {
                INamedProperty prm = NamedPropIterator.FindNode(PName, this);
                if (prm != null)
                    return prm.ValueAsInteger;
                return 0;
            }

            set
            {
            }
        }

        #endregion

        #region IFloatNamedPropertyIndexer Members

        double IFloatNamedPropertyIndexer.this[string PName]
        {
            get
            {
                INamedProperty prm = NamedPropIterator.FindNode(PName, this);
                if (prm != null)
                    return prm.ValueAsDouble;
                return 0.0;
            }

            set
            {
            }
        }

        #endregion

        #region IBooleanNamedPropertyIndexer Members

        bool IBooleanNamedPropertyIndexer.this[string PName]
        {
            get
            {
                INamedProperty prm = NamedPropIterator.FindNode(PName, this);
                if (prm != null)
                    return prm.ValueAsBoolean;
                return false;
            }

            set
            {
            }
        }

        #endregion

        /// <summary>
        /// Each view returns this object cast to one indexer interface, so prop.Flt["Name"] selects
        /// the double indexer among the six explicit implementations.
        /// </summary>
        public INamedPropertyIndexer Ptr { get { return this; } }

        public IArrayNamedPropertyIndexer Arr { get { return this; } }

        public IStringNamedPropertyIndexer Str { get { return this; } }

        public IIntegerNamedPropertyIndexer Int { get { return this; } }

        public IFloatNamedPropertyIndexer Flt { get { return this; } }

        public IBooleanNamedPropertyIndexer Bol { get { return this; } }

    } // class PostSettingsProperty

} // namespace PritaRex.SCPostprocessor
