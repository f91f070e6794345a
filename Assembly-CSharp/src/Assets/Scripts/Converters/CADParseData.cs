/*
 * Holds a list of object strings under a name that is passed through the current assembly's
 * CheckOSDName when the object is constructed.
 */
using Assets.Scripts.Controller.Context;
using System.Collections.Generic;

namespace Assets.Scripts.Converters
{
    public class CADParseData
    {
        public List<string> Objects { get; set; } = new List<string>();
        public string Name { get; set; }

        public CADParseData(string name)
        {
            Name = AssemblyContext.Assembly.CheckOSDName(name, true);
        }
    }
}
