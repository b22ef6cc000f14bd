/*
 * Holds named string parameters for a command and reads them back as typed values. Each typed
 * getter finds the first parameter with an exactly matching name by a linear scan and returns a
 * fixed fallback when none exists. Otherwise it parses the stored string, so a value that is
 * present but malformed throws instead of falling back.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ingest.Services.RemoteControl.Agent
{
    public class CommandParameterList
    {
        public CommandParameterList()
        {
            // Starts empty with room for two entries; the list grows past that as needed.
            this.ParameterList = new List<CommandParameter>(2);
        }
        [XmlArray("P")]
        public List<CommandParameter> ParameterList;
        public string GetString(string prmName)
        {
            CommandParameter prm = GetParameter(prmName);
            if (prm == null)
                return null;
            return prm.Value;
        }
        public int GetInt(string prmName)
        {
            CommandParameter prm = GetParameter(prmName);
            // int.MinValue marks a missing parameter, so a stored "-2147483648" cannot be told
            // apart from an absent one.
            if (prm == null)
                return int.MinValue;
            return int.Parse(prm.Value);
        }
        public long GetLong(string prmName)
        {
            CommandParameter prm = GetParameter(prmName);
            if (prm == null)
                return long.MinValue;
            return long.Parse(prm.Value);
        }
        public bool GetBool(string prmName)
        {
            CommandParameter prm = GetParameter(prmName);
            // A missing parameter reads as false, the same as one stored as "False".
            if (prm == null)
                return false;
            return bool.Parse(prm.Value);
        }
        public CommandParameter GetParameter(string prmName)
        {
            for(int i = 0; i < this.ParameterList.Count; i++)
            {
                // String == is an ordinal, case-sensitive comparison; when names repeat, the
                // earliest entry wins.
                if (this.ParameterList[i].Name == prmName)
                    return this.ParameterList[i];
            }
            return null;
        }
        public bool ContainsParameter(string prmName)
        {
            for(int i = 0; i < this.ParameterList.Count; i++)
            {
                if (this.ParameterList[i].Name == prmName)
                    return true;
            }
            return false;
        }
    }
    public class CommandParameter
    {
        public CommandParameter()
        { }
        public CommandParameter(string name, string val)
        {
            this.Name = name;
            this.Value = val;
        }
        [XmlAttribute("N")]
        public string Name;
        [XmlAttribute("V")]
        public string Value;
    }
}
