/*
 * Exposes one parameter node of a data file through the named-property and indexer interfaces, and
 * every value is read through the parameter entity kept in the pointer next to the file and the
 * node indexes. Create is the entry point: it resolves the entity and picks the array wrapper or
 * this class. FindChild, GetNextChild and Parent ask the entity for a pointer and pass it back
 * through Create, so each node reached this way is wrapped and typed the same way. The value
 * getters switch on SimpleType and convert between text, integer, boolean and float. The indexers
 * find a node by name from this one and read it with the matching getter, with an empty default
 * when nothing is found.
 */
using System;

using PritaRex.STDefLib;
using PritaRex.SCPostprocessor;
using PritaRex.SCProject.STLogging;
using PritaRex.STInpCLDataInterface;
using PritaRex.STInpCLDataCommands;
using PritaRex.STInpCoreUI;

namespace PritaRex.InpCore
{
    /// <summary>
    /// Wraps one parameter node of a data file as a named property; all reads go through the
    /// parameter entity kept in the pointer.
    /// </summary>
    public class CLDNodeProperty : INamedProperty, INamedPropertyIndexer, IArrayNamedPropertyIndexer, IFloatNamedPropertyIndexer,
        IIntegerNamedPropertyIndexer, IBooleanNamedPropertyIndexer, IStringNamedPropertyIndexer
    {
        /// <summary>
        /// Параметр в формате CLD.
        /// </summary>
        protected TInpCLDParamPointer fPP;

        /// <summary>
        /// Создать экземпляр.
        /// </summary>
        public CLDNodeProperty(IInpCLDFile CLDFile, int NodeIndex, int VirtualNodeIndex, IInpCLDParameterEntity Entity = null)
        {
            // The pointer is a value type whose fields are set in place here; later copies of it,
            // such as the one taken in GetNextChild, are separate values.
            fPP.CLDFile = CLDFile;
            fPP.NodeIndex = NodeIndex;
            fPP.VirtualNodeIndex = VirtualNodeIndex;
            fPP.Entity = Entity;

            // When no entity is given, the node's own entity is used only if it is a parameter
            // entity; otherwise the entity stays null and the members return empty defaults.
            if (fPP.Entity == null && CLDFile.get_NodeEntity(NodeIndex) is IInpCLDParameterEntity)
            {
                IInpCLDNodeEntity nodeEntity = CLDFile.get_NodeEntity(NodeIndex);
                if (nodeEntity != null && nodeEntity is IInpCLDParameterEntity)
                {
                    // This cast cannot fail, because the type test above has already matched.
                    fPP.Entity = (IInpCLDParameterEntity)nodeEntity;
                }
            }
        }

        /// <summary>
        /// Создать экземпляр.
        /// </summary>
        public static INamedProperty Create(IInpCLDFile CLDFile, int NodeIndex, int VirtualNodeIndex, IInpCLDParameterEntity Entity = null)
        {
            // A null file or a negative index gives null instead of a property, so callers must
            // check the result, and the navigation members below pass on the same null.
            if (CLDFile == null || NodeIndex < 0) return null;

            // An entity given by the caller is used as is; otherwise the node's own entity is
            // taken, but only when it is a parameter entity.
            IInpCLDParameterEntity param_entity = Entity;
            if (param_entity == null && CLDFile.get_NodeEntity(NodeIndex) is IInpCLDParameterEntity)
            {
                IInpCLDNodeEntity nodeEntity = CLDFile.get_NodeEntity(NodeIndex);
                if (nodeEntity != null && nodeEntity is IInpCLDParameterEntity)
                {
                    param_entity = nodeEntity as IInpCLDParameterEntity;
                }
            }

            if (param_entity != null)
            {
                // Array entities get CLDNodeArrayProperty and all other parameter entities get
                // this class; the resolved entity is passed in, so the constructor does not look
                // it up again.
                if (param_entity is IInpCLDArrayParameterEntity)
                    return new CLDNodeArrayProperty(CLDFile, NodeIndex, VirtualNodeIndex, param_entity);
                else
                    return new CLDNodeProperty(CLDFile, NodeIndex, VirtualNodeIndex, param_entity);
            }

            // A node without a parameter entity gives null, so a property made through Create
            // always has a non-null entity.
            return null;
        }

        /// <summary>
        /// Вернуть указанное вложенное свойство.
        /// </summary>
        public INamedProperty FindChild(string Name)
        {
            if (fPP.Entity != null)
            {
                // The entity does the search for this node's pointer; the pointer it returns goes
                // back through Create, so a found child of array kind becomes the array wrapper.
                var res = fPP.Entity.FindChild(fPP, Name);
                // A null file or a negative index in the returned pointer means no child has that
                // name.
                if (res.CLDFile != null && res.NodeIndex >= 0)
                    return Create(res.CLDFile, res.NodeIndex, res.VirtualNodeIndex, res.Entity);
            }

            return null;
        }

        /// <summary>
        /// Возвращает следующий вложенный параметр.
        /// </summary>
        public INamedProperty GetNextChild(INamedProperty ChildParam)
        {
            // A child that is not a CLDNodeProperty cannot supply a position, so null is returned.
            // A null child starts from an empty pointer, which asks the entity for the first
            // child.
            if (fPP.Entity != null)
            {
                if (ChildParam == null || ChildParam is CLDNodeProperty)
                {
                    TInpCLDParamPointer child_ptr;
                    // The child's pointer is copied out of it, so the child object passed in is
                    // not changed by the call below.
                    if (ChildParam != null)
                        child_ptr = ((CLDNodeProperty)ChildParam).fPP;
                    else
                    {
                        child_ptr.CLDFile = null;
                        child_ptr.NodeIndex = -1;
                        child_ptr.VirtualNodeIndex = -1;
                        child_ptr.Entity = null;
                    }

                    // To walk all children, call first with null and then with each returned
                    // property until null comes back; for a node with two children this takes
                    // three calls, giving first, second, then null.
                    child_ptr = fPP.Entity.GetNextChild(fPP, child_ptr);

                    // A null file or negative index in the returned pointer means there are no
                    // more children.
                    if (child_ptr.CLDFile != null && child_ptr.NodeIndex >= 0)
                        return Create(child_ptr.CLDFile, child_ptr.NodeIndex, child_ptr.VirtualNodeIndex, child_ptr.Entity);
                }
            }

            return null;
        }

        /// <summary>
        /// Возвращает корневой параметр для параметра или null. 
        /// </summary>
        public INamedProperty Parent
        {
            get
            {
                if (fPP.Entity != null)
                {
                    // A null file or a negative index in the returned pointer means the node has
                    // no parent, so null is returned.
                    TInpCLDParamPointer parent = fPP.Entity.GetParent(fPP);
                    if (parent.CLDFile != null && parent.NodeIndex >= 0)
                        return Create(parent.CLDFile, parent.NodeIndex, parent.VirtualNodeIndex, parent.Entity);
                }

                return null;
            }
        }

        /// <summary>
        /// Имя простого параметра.
        /// </summary>
        public string Name
        {
            get
            {
                // A node without an entity has an empty name.
                if (fPP.Entity != null)
                    return fPP.Entity.GetParameterName(fPP);

                return "";
            }
        }

        /// <summary>
        /// Тип простого параметра.
        /// </summary>
        public NamedParamType SimpleType
        {
            get
            {
                // With no entity the kind is complex, so every value getter falls to its default
                // and never reaches the fPP.Entity calls while the entity is null.
                if (fPP.Entity != null)
                {
                    // Every unlisted parameter kind is reported as complex, and so reads as its
                    // default in all value getters.
                    switch (fPP.Entity.GetSimpleType(fPP))
                    {
                        case TST_InpCLDParamType.cptArray:
                            return NamedParamType.nptArray;

                        // A sub-collection is a node with children and no single value, so it is
                        // reported as complex.
                        case TST_InpCLDParamType.cptSubColl:
                            return NamedParamType.nptComplex;

                        case TST_InpCLDParamType.cptFloat:
                            return NamedParamType.nptFloat;

                        case TST_InpCLDParamType.cptInteger:
                            return NamedParamType.nptInteger;

                        case TST_InpCLDParamType.cptBool:
                            return NamedParamType.nptBoolean;

                        case TST_InpCLDParamType.cptString:
                            return NamedParamType.nptString;

                    }
                    return NamedParamType.nptComplex;
                }
                return NamedParamType.nptComplex;
            }
        }

        /// <summary>
        /// Строковое значение простого параметра.
        /// </summary>
        public string ValueAsString
        {
            // Numbers are converted to text; complex, array and unknown kinds give an empty
            // string.
            get
            {
                // The kind is read once for each call, and each branch asks the entity for the
                // value in its stored kind before converting it here.
                switch (SimpleType)
                {
                    case NamedParamType.nptString:
                        return fPP.Entity.GetValueAsString(fPP);

                    case NamedParamType.nptKeyword:
                    case NamedParamType.nptInteger:
                        return fPP.Entity.GetValueAsInteger(fPP).ToString();

                    case NamedParamType.nptBoolean:
                        // A boolean becomes "True" or "False", and ValueAsBoolean reads this text
                        // back through its string branch.
                        return fPP.Entity.GetValueAsBoolean(fPP).ToString();

                    case NamedParamType.nptFloat:
                        return fPP.Entity.GetValueAsDouble(fPP).STFloatToStr();
                }
                return "";
            }
            set
            {
            }
        }

        /// <summary>
        /// Вещественное значение простого параметра.
        /// </summary>
        public double ValueAsDouble
        {
            get
            {
                // This 0 is what complex, array and unknown kinds return.
                double res = 0;
                switch (SimpleType)
                {
                    case NamedParamType.nptString:
                        // Text that does not parse as a number gives 0.
                        if (fPP.Entity.GetValueAsString(fPP).STTryStrToFloat(out res))
                            return res;
                        else
                            return 0;

                    case NamedParamType.nptKeyword:
                    case NamedParamType.nptInteger:
                        // The integer widens to double without any loss.
                        return fPP.Entity.GetValueAsInteger(fPP);

                    case NamedParamType.nptBoolean:
                        // A boolean reads as 1 or 0, so true gives 1.0.
                        if (fPP.Entity.GetValueAsBoolean(fPP))
                            return 1;
                        else
                            return 0;

                    case NamedParamType.nptFloat:
                        return fPP.Entity.GetValueAsDouble(fPP);
                }
                return res;
            }
            set
            {
            }
        }

        /// <summary>
        /// Целочисленное значение простого параметра.
        /// </summary>
        public int ValueAsInteger
        {
            get
            {
                int res = 0;
                switch (SimpleType)
                {
                    case NamedParamType.nptString:
                        // Text that TryStrToInt rejects gives 0 rather than an error.
                        if (fPP.Entity.GetValueAsString(fPP).TryStrToInt(ref res))
                            return res;
                        else
                            return 0;

                    case NamedParamType.nptKeyword:
                    case NamedParamType.nptInteger:
                        // Integer values are returned unchanged.
                        return fPP.Entity.GetValueAsInteger(fPP);

                    case NamedParamType.nptBoolean:
                        // A boolean reads as 1 or 0, matching ValueAsDouble.
                        if (fPP.Entity.GetValueAsBoolean(fPP))
                            return 1;
                        else
                            return 0;

                    case NamedParamType.nptFloat:
                        // A float is rounded before conversion, so 2.5 becomes 2 and 3.5 becomes 4
                        // under banker's rounding; values beyond the int range make Convert throw.
                        return Convert.ToInt32(Math.Round(fPP.Entity.GetValueAsDouble(fPP)));
                }
                // Complex, array and unknown kinds give 0.
                return res;
            }
            set
            {
            }
        }

        /// <summary>
        /// Логическое значение простого параметра.
        /// </summary>
        public bool ValueAsBoolean
        {
            get
            {
                switch (SimpleType)
                {
                    // Text that parses as an integer is true when nonzero, so "0" is false; any
                    // other text is true only when it equals "True", ignoring case.
                    case NamedParamType.nptString:
                        {
                            int res = 0;
                            string s = fPP.Entity.GetValueAsString(fPP);
                            if (s.TryStrToInt(ref res))
                                return res != 0;
                            else
                                return s.SameText("True");
                        }

                    case NamedParamType.nptKeyword:
                    case NamedParamType.nptInteger:
                        // Any nonzero integer is true, so -1 and 7 are both true.
                        return fPP.Entity.GetValueAsInteger(fPP) != 0;

                    case NamedParamType.nptBoolean:
                        return fPP.Entity.GetValueAsBoolean(fPP);

                    case NamedParamType.nptFloat:
                        // Any nonzero float is true, so 0.0001 is true and 0.0 is false.
                        return fPP.Entity.GetValueAsDouble(fPP) != 0;
                }
                // Complex, array and unknown kinds read as false.
                return false;
            }
            set
            {
            }
        }

        //---------------------------------------------------------------------
        // IIndexer

        INamedProperty INamedPropertyIndexer.this[string PName]
        {
            get
            {
                // The lookup by name starts from this node through NamedPropIterator.FindNode, and
                // the result is null when nothing matches.
                return NamedPropIterator.FindNode(PName, this);
            }
        }

        INamedPropertiesCollection IArrayNamedPropertyIndexer.this[string PName]
        {
            get
            {
                // The found node comes back only if it is a properties collection; for any other
                // node, or no node, the as cast gives null.
                return NamedPropIterator.FindNode(PName, this) as INamedPropertiesCollection;
            }
        }

        string IStringNamedPropertyIndexer.this[string PName]
        {
            get
            {
                // A missing node gives an empty string; otherwise the found node's own conversion
                // applies, so a float node reads as text.
                INamedProperty node = NamedPropIterator.FindNode(PName, this);
                if (node != null) return node.ValueAsString;
                return "";
            }
            set
            {
            }
        }

        int IIntegerNamedPropertyIndexer.this[string PName]
        {
            get
            {
                // A missing node gives 0; otherwise the found node's integer conversion applies,
                // so a float 3.5 reads as 4.
                INamedProperty node = NamedPropIterator.FindNode(PName, this);
                if (node != null) return node.ValueAsInteger;
                return 0;
            }
            set
            {
            }
        }

        double IFloatNamedPropertyIndexer.this[string PName]
        {
            get
            {
                // A missing node gives 0; otherwise the found node's float conversion applies, so
                // the text "2.5" reads as 2.5.
                INamedProperty node = NamedPropIterator.FindNode(PName, this);
                if (node != null) return node.ValueAsDouble;
                return 0;
            }
            set
            {
            }
        }

        bool IBooleanNamedPropertyIndexer.this[string PName]
        {
            get
            {
                // A missing node gives false; otherwise the found node's boolean rules apply, so
                // the text "0" reads as false.
                INamedProperty node = NamedPropIterator.FindNode(PName, this);
                if (node != null) return node.ValueAsBoolean;
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Ptr, Arr, Str, Int, Flt and Bol each return this same object seen through one indexer
        /// interface, so p.Int["x"] finds node x from p and reads it as an integer through the
        /// explicit indexer above.
        /// </summary>
        public INamedPropertyIndexer Ptr
        {
            get { return this; }
        }

        public IArrayNamedPropertyIndexer Arr
        {
            get { return this; }
        }

        public IStringNamedPropertyIndexer Str
        {
            get { return this; }
        }

        public IIntegerNamedPropertyIndexer Int
        {
            get { return this; }
        }

        public IFloatNamedPropertyIndexer Flt
        {
            get { return this; }
        }

        public IBooleanNamedPropertyIndexer Bol
        {
            get { return this; }
        }
    }
}
