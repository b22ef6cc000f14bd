/*
 * Chooses a port implementation from the configured name. Null, empty or "NULL" gives a
 * NullSerialPort, and COM or /dev/tty prefixes give an MtsSerialPortWrapper named after the port.
 * "Blackmagic" and "Bluefish443" prefixes wrap the encoder plugin when it implements
 * IMIRS422SerialControl, otherwise they fall back to an unnamed MtsSerialPortWrapper. Any other
 * name gives a NullSerialPort.
 */
using System;

using IngestCoreLib;

namespace Ingest.Batch.Devices.SerialPort
{
    class SerialPortFactory
    {
        public static IObmenoSerialPort CreatePort(string name, IMIEncoder encoderPlugin)
        {
            // Checked first so the StartsWith calls below never see null.
            if(string.IsNullOrEmpty(name) || name == "NULL")
            {
                return new NullSerialPort();
            }
            // A serial port is COMn on Windows and /dev/tty* on Linux.
            if(name.StartsWith("COM") || name.StartsWith("/dev/tty"))
            {
                var port = new MtsSerialPortWrapper();
                port.PortName = name;
                return port;
            }
            else if(name.StartsWith("Blackmagic"))
            {
                var port = encoderPlugin as IMIRS422SerialControl;
                if(port == null)
                {
                    // The fallback wrapper gets no PortName, unlike the COM branch.
                    var port_ = new MtsSerialPortWrapper();
                    return port_;
                }
                
                return new AJA422SerialPort(port);
            }
            else if(name.StartsWith("Bluefish443"))
            {
                var port = encoderPlugin as IMIRS422SerialControl;
                if(port == null)
                {
                    var port_ = new MtsSerialPortWrapper();
                    return port_;
                }
                
                // The card port is used as is; its settings reach the card only when Open is
                // called.
                return new BluefishSerialPort(port);
            }
            else
            {
                return new NullSerialPort();
            }
        }
    }
}
