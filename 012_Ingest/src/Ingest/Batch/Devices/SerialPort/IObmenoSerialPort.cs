/*
 * Abstraction of a serial port whose members match System.IO.Ports.SerialPort settings and I/O, so
 * device code can run against any implementation. DataReceived passes only the sender; readers
 * then check BytesToRead and call Read or ReadByte. Port settings are usually set before Open.
 */
using System;
using System.IO.Ports;

namespace Ingest.Batch.Devices.SerialPort
{
   public delegate void PortDataReceivedHandler(object sender);

    public interface IObmenoSerialPort : IDisposable
    {
        event PortDataReceivedHandler DataReceived;

        String PortName { get; set; }
        
        Int32 BaudRate { get; set; }

        Parity Parity { get; set; }

        Int32 DataBits { get; set; }

        StopBits StopBits { get; set; }

        bool DtrEnable { get; set; }

        bool RtsEnable { get; set; }

        bool IsOpen { get; }

        Int32 BytesToRead { get; }

        bool Eventless { get; }

        void Open();

        void Close();

        void DiscardInBuffer();

        void DiscardOutBuffer();

        Byte ReadByte();

        Int32 Read(Byte[] buffer, Int32 offset, Int32 count);

        void Write(Byte[] data, Int32 offset, Int32 length);
    }
}
