/*
 * Holds one crosspoint as a source number, a destination number and a connected flag, with a
 * constant DataName string alongside.
 */
using System.Windows.Forms;

namespace MatrixSwitchControl
{
    internal class CrossPointInfo
    {
        public const string DataName = "CrossPointInfo";

        public int Source;
        public int Destionation;
        public bool IsConnected;

        public CrossPointInfo()
        {
        }

        public CrossPointInfo(int src, int dest, bool isCon)
        {
            Source = src;
            Destionation = dest;
            IsConnected = isCon;
        }
    }
}
