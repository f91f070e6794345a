/*
 * Wraps an inner CLData project and exposes its files as CLDFile wrappers, each created on first
 * request and then reused. Operations, subroutines and machine info are also created lazily and
 * cached. It also acts as a read-only property tree named "CAMProject", whose children are read
 * from a node of that name in the first file when that file holds project info. The Str, Int, Flt,
 * Bol, Arr and Ptr indexers all return this object. They resolve a name through
 * NamedPropIterator.FindNode, return a default when the name is not found, and ignore writes.
 */
using System;
using System.Collections.Generic;
using System.IO;

using PritaRex.STDefLib;
using PritaRex.SCPostprocessor;
using PritaRex.SCProject.STLogging;
using PritaRex.STInpCLDataInterface;
using PritaRex.STInpCLDataCommands;
using PritaRex.STInpCoreUI;

namespace PritaRex.InpCore
{
    /// <summary>
    /// Представляет файл технологического проекта в формате CLD.
    /// </summary>
    public class CLDProject : ICLDProject, INamedProperty, ICLDFileList, INamedPropertyIndexer, IArrayNamedPropertyIndexer,
        IFloatNamedPropertyIndexer, IIntegerNamedPropertyIndexer, IBooleanNamedPropertyIndexer, IStringNamedPropertyIndexer
    {
        //---------------------------------------------------------------------
        private IInpCLDProject fInpCLDProject;
        /// <summary>
        /// Created on first access to CLDSub and reused afterwards.
        /// </summary>
        private CLDSubList fSubList;
        /// <summary>
        /// Created on first access to Operations and reused afterwards.
        /// </summary>
        private CLDTechOperationList fOperations;

        //---------------------------------------------------------------------
        private ICLDTranslator fCLDTranslator;

        /// <summary>
        /// Reserves one null slot per inner file so GetCLDFile can fill slots by index; the list
        /// length is fixed here.
        /// </summary>
        public CLDProject(IInpCLDProject AnInpCLDProject, ICLDTranslator cldTranslator)
        {
            fInpCLDProject = AnInpCLDProject;
            fCLDTranslator = cldTranslator;

            fFiles = new List<CLDFile>();

            for (int i = 0; i < fInpCLDProject.FileCount; i++)
            {
                fFiles.Add(null);
            }
        }

        /// <summary>
        /// Внутренний объект проекта CLData.
        /// </summary>
        public IInpCLDProject InpCLDProject { get { return fInpCLDProject; } }

       /// <summary>
       /// Null when the inner project info is not an ICAMProjectInfo.
       /// </summary>
       public ICAMProjectInfo CAMProjectInfo { get 
            {
                return fInpCLDProject.ProjectInfo as ICAMProjectInfo;
            } 
        }

        /// <summary>
        /// Возвращает количество файлов проекта.
        /// </summary>
        public int FileCount { get { return fInpCLDProject.FileCount; } }

        /// <summary>
        /// Slot i stays null until GetCLDFile(i) first builds its wrapper.
        /// </summary>
        private List<CLDFile> fFiles;

        public CLDFile GetCLDFile(int index)
        {
            // Bounds are checked against the slot list, not against FileCount, so an out-of-range
            // index returns null instead of throwing.
            if (index < 0 || index >= fFiles.Count) return null;

            // Caching means repeated calls with the same index return the same CLDFile instance.
            if (fFiles[index] == null)
            {
                fFiles[index] = new CLDFile(fInpCLDProject.get_Files(index), this);
            }

            return fFiles[index];
        }

        public ICLDFile this[int Index]
        {
            get { return GetCLDFile(Index); }
        }
        //---------------------------------------------------------------------

        public ICLDFileList CLDFiles { get { return this; } }

        /// <summary>
        /// Возвращает имя проекта.
        /// </summary>
        public string ProjectName
        {
            get
            {
                // Returns "" when the project info is missing or is not an ICAMProjectInfo.
                IInpCLDProjectInfo ppi = fInpCLDProject.ProjectInfo;
                if (ppi != null)
                {
                    ICAMProjectInfo cpi = ppi as ICAMProjectInfo;
                    if (cpi != null)
                    {
                        return cpi.ProjectName;
                    }
                }

                return "";
            }
        }

        /// <summary>
        /// Resolved through the string indexer, so it is "" when no "ProjectFile" property is
        /// found.
        /// </summary>
        public string FilePath { get { return Str["ProjectFile"]; } }

        //---------------------------------------------------------------------

        /// <summary>
        /// Коллекция всех технологических операций.
        /// </summary>
        public ICLDTechOperationList Operations
        {
            get
            {
                if (fOperations == null) fOperations = new CLDTechOperationList(this);

                return fOperations;
            }
        }

        /// <summary>
        /// Коллекция подпрограмм, создаваемая с помощью интерфейса CLDTranslator.
        /// </summary>
        public ICLDSubList CLDSub
        {
            get
            {
                if (fSubList == null) fSubList = new CLDSubList(this, fCLDTranslator);

                return fSubList;
            }
        }

        private CLDMachineInfo fMachine;

        public ICLDMachineInfo Machine
        {
            get
            {
                if (fMachine == null) fMachine = new CLDMachineInfo(this);

                return fMachine;
            }
        }

        /// <summary>
        /// The search goes across files in order and returns the first matching command, or null if
        /// there is none. For example, startFile 1 and startCommand 50 search file 1 from command
        /// 50 to its end, then each later file from command 0. A negative startFile is treated as
        /// 0.
        /// </summary>
        public ICLDCommand FindCommand(CLDCmdType commandType, int startFile, int startCommand)
        {
            if (startFile < 0) startFile = 0;

            for (int i = startFile; i < FileCount; i++)
            {
                CLDFile file = GetCLDFile(i);
                int cmdIndex = file.IndexOfCmd(commandType, startCommand, file.CmdCount - 1);
                // A negative cmdIndex means no match in this file, so the search moves on to the
                // next file.
                if (cmdIndex >= 0) return file[cmdIndex];

                // Only the first searched file honours startCommand; later files start from their
                // first command.
                startCommand = 0;
            }

            return null;
        }

        /// <summary>
        /// Looks only at file 0, and only when its type is ftProjectInfo. It walks nodes through
        /// get_NextIndex until the index goes negative, returning the first node whose parameter
        /// name matches "CAMProject" under SameText. The result is not cached, so every FindChild
        /// and GetNextChild call repeats this walk.
        /// </summary>
        private INamedProperty GetProjectProperties()
        {
            INamedProperty this_proj_prop = null;

            if (fInpCLDProject.FileCount > 0)
            {
                IInpCLDFile fl = fInpCLDProject.get_Files(0);
                if (fl != null && fl.FileType == TST_InpCLDFileType.ftProjectInfo)
                {
                    TInpCLDParamPointer proj_ptr;
                    proj_ptr.CLDFile = fl;
                    proj_ptr.NodeIndex = 0;
                    // The pointer addresses a real node with no virtual index and no entity, which
                    // is what GetParameterName receives here.
                    proj_ptr.VirtualNodeIndex = -1;
                    proj_ptr.Entity = null;
                    while (proj_ptr.NodeIndex >= 0)
                    {
                        IInpCLDParameterEntity prop_entity = fl.get_NodeEntity(proj_ptr.NodeIndex) as IInpCLDParameterEntity;
                        if (prop_entity != null && prop_entity.GetParameterName(proj_ptr).SameText("CAMProject"))
                        {
                            this_proj_prop = CLDNodeProperty.Create(fl, proj_ptr.NodeIndex, proj_ptr.VirtualNodeIndex, prop_entity);
                            break;
                        }

                        proj_ptr.NodeIndex = fl.get_NextIndex(proj_ptr.NodeIndex);
                    }
                }
            }

            return this_proj_prop;
        }

        //---------------------------------------------------------------------
        // INamedProperty

        public INamedProperty FindChild(string Name)
        {
            // Returns null when there is no "CAMProject" node, then walks its children linearly
            // and returns the first whose name matches under SameText.
            INamedProperty this_proj_prop = GetProjectProperties();
            if (this_proj_prop == null) return null;

            INamedProperty child = this_proj_prop.GetNextChild(null);
            while (child != null)
            {
                if (child.Name.SameText(Name))
                {
                    return child;
                }

                child = this_proj_prop.GetNextChild(child);
            }

            return null;
        }

        /// <summary>
        /// Возвращает следующий вложенный совйство.
        /// </summary>
        public INamedProperty GetNextChild(INamedProperty ChildParam)
        {
            // Passing null returns the first child, as FindChild does; each result is then fed
            // back to get the next child.
            INamedProperty this_proj_prop = GetProjectProperties();
            if (this_proj_prop == null) return null;

            return this_proj_prop.GetNextChild(ChildParam);
        }

        /// <summary>
        /// Возвращает корневой параметр для параметра или null. 
        /// </summary>
        public INamedProperty Parent
        {
            // The project is the root of the property tree.
            get { return null; }
        }

        /// <summary>
        /// Имя простого параметра.
        /// </summary>
        public string Name
        {
            // Fixed name that matches the node GetProjectProperties looks for.
            get { return "CAMProject"; }
        }

        /// <summary>
        /// Тип простого параметра.
        /// </summary>
        public NamedParamType SimpleType
        {
            get
            {
                // A complex node, so the scalar value accessors below return defaults and discard
                // assignments.
                return NamedParamType.nptComplex;
            }
        }

        public string ValueAsString
        {
            get { return ""; }
            set { }
        }

        public double ValueAsDouble
        {
            get { return (0d); }
            set { }
        }

        public int ValueAsInteger
        {
            get { return (0); }
            set { }
        }

        public bool ValueAsBoolean
        {
            get { return false; }
            set { }
        }

        //---------------------------------------------------------------------
        INamedProperty INamedPropertyIndexer.this[string PName]
        {
            get
            {
                // Paths are resolved from this project as the root, through FindChild and
                // GetNextChild.
                return NamedPropIterator.FindNode(PName, this);
            }
        }

        INamedPropertiesCollection IArrayNamedPropertyIndexer.this[string PName]
        {
            get
            {
                // Null when the name is missing or the node found is not a collection.
                return NamedPropIterator.FindNode(PName, this) as INamedPropertiesCollection;
            }
        }

        string IStringNamedPropertyIndexer.this[string PName]
        {
            get
            {
                INamedProperty node = NamedPropIterator.FindNode(PName, this);
                // Returns "" for a missing name; the setter below discards the value.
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
                INamedProperty node = NamedPropIterator.FindNode(PName, this);
                // Returns 0 for a missing name; assignments have no effect.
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
                INamedProperty node = NamedPropIterator.FindNode(PName, this);
                // Returns 0 for a missing name; assignments have no effect.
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
                INamedProperty node = NamedPropIterator.FindNode(PName, this);
                // Returns false for a missing name; assignments have no effect.
                if (node != null) return node.ValueAsBoolean;
                return false;
            }
            set
            {
            }
        }

        public INamedPropertyIndexer Ptr
        {
            // Each typed accessor returns this object, so a call such as Str["X"] reaches the
            // matching explicit indexer above.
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
