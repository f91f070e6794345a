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
    /// Свойства проекта/команды в формате CLD.
    /// </summary>
    public class CLDNodeArrayProperty : CLDNodeProperty, INamedPropertiesCollection
    {
        /// <summary>
        /// Null when the entity is not an array parameter; the members below then fail when they
        /// use it.
        /// </summary>
        private IInpCLDArrayParameterEntity fArrayEntity;

        /// <summary>
        /// Создать экземпляр.
        /// </summary>
        public CLDNodeArrayProperty(IInpCLDFile CLDFile, int NodeIndex, int VirtualNodeIndex, IInpCLDParameterEntity Entity = null)
            : base(CLDFile, NodeIndex, VirtualNodeIndex, Entity)
        {
            fArrayEntity = fPP.Entity as IInpCLDArrayParameterEntity;
        }

        /// <summary>
        /// Columns[2].Values[5]
        /// </summary>
        public INamedProperty this[int Index]
        {
            // The element comes back null when the index gives no valid node, because Create
            // rejects a null file or a negative index.
            get
            {
                TInpCLDParamPointer child = fArrayEntity.GetChildParamByIndex(fPP, Index);
                return CLDNodeProperty.Create(child.CLDFile, child.NodeIndex, child.VirtualNodeIndex, child.Entity);
            }
        }

        /// <summary>
        /// Возвращает самый большой допустимый числовый индекс массива.
        /// </summary>
        public int TopItem
        {
            // The count minus one, so an empty array gives -1 and a loop from 0 to TopItem runs no
            // times.
            get { return fArrayEntity.GetChildParamCount(fPP) - 1; }
        }

        /// <summary>
        /// Возвращает наименование поля записи являющегося ключевым при индексировании записи.
        /// </summary>
        public string CollectionKeyField
        {
            get { return fArrayEntity.GetCollectionKeyField(fPP); }
        }

        /// <summary>
        /// Возвращает наименование поля записи содержащего величину (значение) записи.
        /// </summary>
        public string CollectionKeyValueField
        {
            get { return fArrayEntity.GetCollectionValueField(fPP); }
        }
    }
}
