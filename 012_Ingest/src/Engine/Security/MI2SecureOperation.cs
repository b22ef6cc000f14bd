using System.Xml.Serialization;

namespace Engine.Security
{
    /// <summary>
    /// One operation that security can protect by the global password. Unlocked holds for the
    /// running session only and is not stored.
    /// </summary>
    public class MI2SecureOperation
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public bool Protect;

        [XmlIgnore]
        public bool Unlocked;

        public MI2SecureOperation()
        {
        }

        public MI2SecureOperation(string name, bool protect, bool unlocked)
        {
            Name = name;
            Protect = protect;
            Unlocked = unlocked;
        }
    }
}
