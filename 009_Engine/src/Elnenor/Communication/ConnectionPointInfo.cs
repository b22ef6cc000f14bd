/*
 * Holds one endpoint's machine name, IP text and two untyped point objects. Public code fills them
 * through the constructors, while code inside this assembly can also use the internal setters and
 * the empty constructor.
 */
namespace Elnenor.Communication
{
    public class ConnectionPointInfo
    {
        private string m_MachineFullName;

        private string m_IP;

        private object m_ConnectionPoint;

        private object m_LocalPoint;

        public string MachineFullName
        {
            get { return m_MachineFullName; }
            internal set { m_MachineFullName = value; }
        }

        public string IP
        {
            get { return m_IP; }
            internal set { m_IP = value; }
        }

        public object ConnectionPoint
        {
            get { return m_ConnectionPoint; }
            internal set { m_ConnectionPoint = value; }
        }

        public object LocalPoint
        {
            get { return m_LocalPoint; }
            internal set { m_LocalPoint = value; }
        }
   
        /// <summary>
        /// Lets code in this assembly create a blank instance and fill it later through the
        /// internal setters.
        /// </summary>
        internal ConnectionPointInfo()
        {
        }

        /// <summary>
        /// Passes null as the local point to the four-argument constructor, so LocalPoint stays
        /// null unless assembly code sets it.
        /// </summary>
        public ConnectionPointInfo(string machine, string ip, object conPoint)
            : this(null, machine, ip, conPoint)
        {
        }

        public ConnectionPointInfo(object locPoint, string machine, string ip, object conPoint)
        {
            m_LocalPoint = locPoint;
            MachineFullName = machine;
            IP = ip;
            ConnectionPoint = conPoint;
        }
    }
}
