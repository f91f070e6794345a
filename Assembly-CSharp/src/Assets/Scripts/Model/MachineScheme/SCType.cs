/*
 * Holds one node of a machine scheme tree: string fields, child nodes and a private table of
 * enum-keyed attribute values. Merge folds a donor tree into this one recursively, and the
 * attribute methods read and edit the table by key. An implicit bool conversion lets callers
 * null-test a node with if and !.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Model.MachineScheme
{
    public class SCType
    {
        public SCType Parent { get; set; }
        public string Id { get; set; } = "";
        public string Type { get; set; } = "";
        public string Caption { get; set; } = "";
        public string DefaultValue { get; set; } = "";
        public string ImageFile { get; set; } = "";
        public string Enabled { get; set; } = "";
        public List<SCType> Childs { get; set; } = new List<SCType>();
        public XMLMode Mode { get; set; }
        public string XMLObjectType { get; set; } = "";
        /// Словарь атрибутов: атрибут-значение
        private Dictionary<SCTypeAttribute, SCTypeAttributeValue> Attributes = new Dictionary<SCTypeAttribute, SCTypeAttributeValue>();


        public SCType()
        {
        }

        public SCType(string type)
        {
            Type = type;
        }

        /// <summary>
        /// Fills gaps from donor without overwriting: a non-empty DefaultValue is kept, and each
        /// donor child is either merged into a matching child or appended by reference. A null
        /// donor changes nothing.
        /// </summary>
        public void Merge(SCType donor)
        {
            if (donor != null)
            {
                // Own "" and donor "5" gives "5"; own "3" keeps "3".
                DefaultValue = DefaultValue.Length == 0 ? donor.DefaultValue : DefaultValue;

                foreach (SCType childNode in donor.Childs)
                {
                    // A match is tried by the donor child's Type first, then by its Id.
                    SCType nodeToMerge = this.GetChildByType(childNode.Type);

                    // Uses the implicit bool operator below, so this is a null test.
                    if (!nodeToMerge)
                    {
                        nodeToMerge = this.GetChildByType(childNode.Id);
                    }

                    if (nodeToMerge)
                    {
                        nodeToMerge.Merge(childNode);
                    }
                    else
                    {
                        // Если в исходной ноде нет такой ноды, то просто добавляем ее
                        Childs.Add(childNode);
                    }
                }
            }
        }

        /// <summary>
        /// Получение значения заданного атрибута
        /// </summary>
        /// <param name="attributeName">Требуемый атрибут</param>
        public SCTypeAttributeValue GetAttributeValue(SCTypeAttribute attributeName)
        {
            // A missing attribute yields Undefined instead of a KeyNotFoundException.
            if (!Attributes.ContainsKey(attributeName))
            {
                return SCTypeAttributeValue.Undefined;
            }

            return Attributes[attributeName];
        }

        /// <summary>
        /// Установка значения заданного атрибута
        /// </summary>
        /// <param name="attributeName">Требуемый атрибут</param>
        /// <param name="value">Новое значение аргумента</param>
        public void SetAttributeValue(SCTypeAttribute attributeName, SCTypeAttributeValue value)
        {
            // Overwrites an existing value, since Add would throw on a duplicate key.
            if (Attributes.ContainsKey(attributeName))
            {
                Attributes[attributeName] = value;
                return;
            }

            Attributes.Add(attributeName, value);
        }

        /// <summary>
        /// Удаление заданного атрибута
        /// </summary>
        /// <param name="attributeName">Удаляемый атрибут</param>
        /// <returns>Возвращает true, если был удален атрибут со значением, или false - если такого атрибута не найдено</returns>
        public bool RemoveAttributeValue(SCTypeAttribute attributeName)
        {
            if (Attributes.ContainsKey(attributeName))
            {
                Attributes.Remove(attributeName);
                return true;
            }

            return false;
        }
        /// <summary>
        /// Returns a new list, so editing it leaves the node's attributes unchanged; order follows
        /// dictionary enumeration.
        /// </summary>
        public List<(SCTypeAttribute attribName, SCTypeAttributeValue attribValue)> GetAllAttributes()
        {
            List<(SCTypeAttribute attr, SCTypeAttributeValue val)> list = new List<(SCTypeAttribute attr, SCTypeAttributeValue val)>();

            foreach (var kvp in Attributes)
                list.Add((kvp.Key, kvp.Value));

            return list;
        }

        /// <summary>
        /// Every member of SCTypeAttribute, in Enum.GetValues order, independent of any instance.
        /// </summary>
        public static List<SCTypeAttribute> GetAllFieldValues() => System.Enum.GetValues(typeof(SCTypeAttribute)).Cast<SCTypeAttribute>().ToList();

        /// <summary>
        /// Null maps to false and any instance to true; the if tests in Merge and in
        /// SwissTypeMachine rely on this.
        /// </summary>
        public static implicit operator bool(SCType obj) => obj != null;
    }
}
