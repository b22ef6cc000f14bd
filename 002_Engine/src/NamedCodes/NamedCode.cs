/*
 * Pairs a display name with an integer code. Both are fixed at construction, and ToString returns
 * the name, so the name appears wherever the object is turned into text.
 */
using Engine.Utility.Language;
using Elnenor.Forms;

namespace NamedCodes
{
    internal class NamedCode
    {
        readonly string m_Name;
        public string Name
        {
            get { return m_Name; }
        }

        readonly int _value;
        public int GetCode()
        {
            return this._value;
        }

        public NamedCode(string name, int value)
        {
            this.m_Name = name;
            this._value = value;
        }
        public override string ToString()
        {
            return this.Name;
        }

    }
}
