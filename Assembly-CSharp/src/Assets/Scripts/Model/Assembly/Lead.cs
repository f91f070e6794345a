/*
 * Abstract base for named entries that carry a rule id, a command and a name. ApproachLead and
 * ReturnLead add no members, so only their type tells them apart.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Model.Assembly
{
    public abstract class Lead
    {
        public string RuleID { get; set; }
        public string Command { get; set; }
        public string Name { get; set; }


        protected Lead(string RuleID, string Command, string Name)
        {
            this.RuleID = RuleID;
            this.Command = Command;
            this.Name = Name;
        }

        protected Lead(string Command, string Name)
        {
            // A new id is a fresh Guid in its default hyphenated form, wrapped in braces.
            this.RuleID = "{" + Guid.NewGuid().ToString() + "}";
            this.Command = Command;
            this.Name = Name;
        }

    }

    public class ApproachLead : Lead
    {
        public ApproachLead(string RuleID, string Command, string Name) : base(RuleID, Command, Name) { }
        public ApproachLead(string Command, string Name) : base(Command, Name) { }
    }

    public class ReturnLead : Lead
    {
        public ReturnLead(string RuleID, string Command, string Name) : base(RuleID, Command, Name) { }
        public ReturnLead(string Command, string Name) : base(Command, Name) { }
    }
}
