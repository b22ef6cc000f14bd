// Stand-in for a tape deck on a capture card's RS-422 port (the IMIRS422SerialControl an encoder
// plug-in offers when its card has one). There is no card and no deck here. It answers the Sony
// 9-pin commands the deck control sends: device type, status sense, time sense, stop, play,
// record, shuttle (speed 0 is still), cue up and timecode preset; every other command is
// acknowledged. Its timecode runs at 25 frames a second while it plays or records. Commands are
// kept in Log, one text each, for whoever drives it.
using System;
using System.Collections.Generic;
using Engine.Utility;

namespace IngestCoreLib
{
    public class MIRS422DeckStandIn : IMIRS422SerialControl
    {
        private const double FrameRate = 25;
        private readonly object m_Lock = new object();
        private readonly Queue<byte[]> m_Replies = new Queue<byte[]>();
        private long m_Frames;
        private DateTime m_Since = DateTime.Now;
        private byte m_Mode = 0x20; // status byte 1: stop
        private byte m_Still;       // status byte 2: still

        public readonly List<string> Log = new List<string>();

        public void Initialize(_MIRS422BoudRate BoudRate, _MIRS422Parity Parity)
        {
        }

        public void WaitForReceiveInterruptMax50ms()
        {
        }

        public void Send(object SendBuffer)
        {
            byte[] cmd = (byte[])SendBuffer;
            int cmd1 = cmd[0] >> 4, count = cmd[0] & 0x0F, cmd2 = cmd[1];
            byte[] data = new byte[count];
            Array.Copy(cmd, 2, data, 0, count);
            lock (m_Lock)
            {
                if (cmd1 == 0x0 && cmd2 == 0x11)
                    reply(0x1, 0x11, 0x20, 0x29);
                else if (cmd1 == 0x6 && cmd2 == 0x20)
                    reply(0x7, 0x20, 0x00, m_Mode, (byte)(0x80 | m_Still), 0x00, 0x00);
                else if (cmd1 == 0x6 && cmd2 == 0x0C)
                {
                    byte[] bcd = null;
                    new TimeCode(frames(), FrameRate).SaveTimeToBCD(ref bcd, false);
                    reply(0x7, 0x04, bcd);
                }
                else
                {
                    if (cmd1 == 0x2 && cmd2 == 0x00) mode("Stop", 0x20, 0);
                    else if (cmd1 == 0x2 && cmd2 == 0x01) mode("Play", 0x01, 0);
                    else if (cmd1 == 0x2 && cmd2 == 0x02) mode("Record", 0x02, 0);
                    else if (cmd1 == 0x2 && cmd2 == 0x13 && data[0] == 0) mode("Still", 0x00, 0x02);
                    else if (cmd1 == 0x2 && cmd2 == 0x31)
                    {
                        mode("CueUp " + TimeCode.GetTimeFromBCD(data, FrameRate), 0x00, 0x02);
                        m_Frames = TimeCode.GetTimeFromBCD(data, FrameRate).TotalFrames;
                    }
                    else if (cmd1 == 0x4 && cmd2 == 0x04)
                        Log.Add("Preset " + TimeCode.GetTimeFromBCD(data, FrameRate));
                    reply(0x1, 0x01);
                }
            }
        }

        public int Receive(ref object ReceiveBuffer, int MaxSize)
        {
            lock (m_Lock)
            {
                if (m_Replies.Count == 0)
                    return 0;
                byte[] answer = m_Replies.Dequeue();
                ReceiveBuffer = answer;
                return answer.Length;
            }
        }

        private void mode(string name, byte transport, byte still)
        {
            m_Frames = frames();
            m_Since = DateTime.Now;
            m_Mode = transport;
            m_Still = still;
            Log.Add(name);
        }

        /// <summary>The timecode now: it runs on from m_Frames while playing or recording.</summary>
        private long frames()
        {
            if (m_Mode != 0x01 && m_Mode != 0x02)
                return m_Frames;
            return m_Frames + (long)((DateTime.Now - m_Since).TotalSeconds * FrameRate);
        }

        private void reply(int cmd1, byte cmd2, params byte[] data)
        {
            byte[] block = new byte[data.Length + 3];
            block[0] = (byte)((cmd1 << 4) | data.Length);
            block[1] = cmd2;
            data.CopyTo(block, 2);
            byte sum = 0;
            for (int i = 0; i < block.Length - 1; i++)
                sum += block[i];
            block[block.Length - 1] = sum;
            m_Replies.Enqueue(block);
        }
    }
}
