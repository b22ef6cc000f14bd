/*
 * Holds the serial line parameters that MtsCOMPortElnenorPort copies onto its port, written as XML
 * attributes when serialized, with copying and field-by-field comparison.
 */
using System.Xml.Serialization;
using System.IO.Ports;


namespace Elnenor.Communication.COM
{
    public class MtsCOMSettings
    {
        [XmlAttribute]
        public string PortName;

        [XmlAttribute]
        public int BaudRate;

        [XmlAttribute]
        public int DataBits;

        [XmlAttribute]
        public Parity Parity;

        [XmlAttribute]
        public StopBits StopBits;

        [XmlAttribute]
        public bool DtrEnable;

        [XmlAttribute]
        public bool RtsEnable;


        /// <summary>
        /// Defaults are COM1 at 38400 baud, 8 data bits, odd parity, one stop bit, with DTR and RTS
        /// on.
        /// </summary>
        public MtsCOMSettings()
        {
            PortName = "COM1";
            BaudRate = 38400;
            Parity = Parity.Odd;
            DataBits = 8;
            StopBits = StopBits.One;
            DtrEnable = true;
            RtsEnable = true;
        }

        public MtsCOMSettings Clone()
        {
            // A memberwise copy is fully independent here because every field is a value type or
            // an immutable string.
            return (MtsCOMSettings)this.MemberwiseClone();
        }

        public bool IsSame( MtsCOMSettings other )
        {
            if (other == null)
                return false;

            // All seven fields must match; port names compare case-sensitively, so "com1" and
            // "COM1" count as different.
            if (PortName != other.PortName ||
                BaudRate != other.BaudRate ||
                DataBits != other.DataBits ||
                Parity != other.Parity ||
                StopBits != other.StopBits ||
                DtrEnable != other.DtrEnable ||
                RtsEnable != other.RtsEnable)
                return false;

            return true;
        }
    }
}
