using System;

namespace PritaRex.SCPostprocessor
{
    // ----------------------------------------------------------------
    /// <summary> Simplified type of a named property </summary>
    // ----------------------------------------------------------------
    public enum NamedParamType
    {
        /// <summary> No value (a command node) </summary>
        None,
        /// <summary> Structure of child properties </summary>
        nptComplex,
        /// <summary> Collection of indexed items </summary>
        nptArray,
        nptFloat,
        nptInteger,
        nptBoolean,
        nptString,
        /// <summary> Keyword code, read as an integer </summary>
        nptKeyword
    }

    // ----------------------------------------------------------------
    /// <summary> Named property holding an indexed collection of items </summary>
    // ----------------------------------------------------------------
    public interface INamedPropertiesCollection : INamedProperty
    {
        /// <summary> Item by its 0-based index </summary>
        INamedProperty this[int Index] { get; }

        /// <summary> Largest valid item index, -1 when the collection is empty </summary>
        int TopItem { get; }

        /// <summary> Name of the item field that is the key of the item </summary>
        string CollectionKeyField { get; }

        /// <summary> Name of the item field that holds the value of the item </summary>
        string CollectionKeyValueField { get; }
    }

    // ----------------------------------------------------------------
    /// <summary> Path lookup in a named property tree </summary>
    // ----------------------------------------------------------------
    public static class NamedPropIterator
    {
        /// <summary>
        /// Walks a dotted path such as "Group.Param" from Start, one FindChild per name; a name
        /// ending in [n] then takes item n of that collection, as in "Columns[2].Values[5]".
        /// Returns null as soon as a step is not found.
        /// </summary>
        public static INamedProperty FindNode(string Path, INamedProperty Start)
        {
            INamedProperty node = Start;
            foreach (string part in Path.Split('.'))
            {
                if (node == null)
                    break;
                string name = part;
                int index = -1;
                int br = part.IndexOf('[');
                if (br > 0 && part.EndsWith("]") && int.TryParse(part.Substring(br + 1, part.Length - br - 2), out index))
                    name = part.Substring(0, br);
                else
                    index = -1;
                node = node.FindChild(name);
                if (index >= 0)
                    node = (node as INamedPropertiesCollection)?[index];
            }
            return node;
        }
    }
}
