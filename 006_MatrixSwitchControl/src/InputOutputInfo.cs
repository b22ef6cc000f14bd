/*
 * Describes one input or output by a flag, a number and a name; the parameterless constructor
 * leaves IsOutput false, Number 0 and Name null.
 */
using System.Windows.Forms;
using Engine.Utility;

namespace MatrixSwitchControl
{
    internal class InputOutputInfo
    {
        public const string DataName = "InputOutputInfo";

        public bool IsOutput;
        public int Number;
        public string Name;

        public InputOutputInfo()
        {
        }

        public InputOutputInfo(bool isOut, int no, string name)
        {
            IsOutput = isOut;
            Number = no;
            Name = name;
        }
    }
}
