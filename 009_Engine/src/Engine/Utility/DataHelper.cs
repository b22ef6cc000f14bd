using System;

namespace Engine.Utility {
    /// <summary>
    /// çÌí రﬁ∞ı—
    /// </summary>
    public static class DataHelper {

        /// <summary>
        /// Two's ComplementåvéZ
        /// </summary>
        /// <param name="data"></param>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static byte CalculateTwosComplement(byte[] data, int startIndex, int count) {
            // startIndex + count past the array length throws IndexOutOfRangeException.
            int endIndex    = startIndex + count;
            byte checksum   = 0;

            for (int i = startIndex; i < endIndex; i++) {
                // Byte addition wraps modulo 256. For a sum of 0x134, this keeps 0x34; ^0xFF gives
                // 0xCB and +1 gives 0xCC, so 0x34 + 0xCC wraps to 0.
                checksum += data[i];
            }

            checksum ^= 0xFF;
            checksum++; // last 1Byte only

            return checksum;
        }

        /// <summary>
        /// One's ComplementåvéZ
        /// </summary>
        /// <param name="data"></param>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static UInt16 CalculateOnesComplement16(byte[] data, int startIndex, int count) {
            int endIndex    = startIndex + count;
            UInt16 checksum   = 0;

            for (int i = startIndex; i < endIndex; i++) {
                // Adds single bytes, not 16-bit words, and wraps modulo 65536.
                checksum += data[i];
            }

            checksum ^= 0xFFFF;

            return checksum;
        }
    }
}
