/*
 * Holds a video time code as hours, minutes, seconds and frames at a frame rate, 25 when none is
 * given. TotalFrames is derived from the parts and cached in m_TotalFrameCount, where 0 means not
 * yet computed, so the getter fills it on demand. Comparison and arithmetic operators work on
 * TotalFrames, while IsTimeValuesEqual compares the four parts. Values come from text, BCD bytes,
 * a frame count, a duration in seconds or a copy of another code. Initialized tells built values
 * from default ones such as Empty.
 */
using System;

namespace Engine.Utility
{
    public struct TimeCode
    {
        /// <summary>
        /// Writing Hour, Minute, Second or Frame directly does not refresh a total that was already
        /// cached.
        /// </summary>
        public int Hour;
        public int Minute;
        public int Second;
        public int Frame;
        public bool Initialized;

        /// <summary>
        /// Cached total; 0 means uncomputed, so a real total of 0 is recomputed on every read.
        /// </summary>
        long m_TotalFrameCount;
        double m_FrameRate;

        /// <summary>
        /// The total is not copied but left to be recomputed from the parts, and Initialized is set
        /// whatever the origin held.
        /// </summary>
        public TimeCode(ref TimeCode _origin)
        {
            Hour = _origin.Hour;
            Minute = _origin.Minute;
            Second = _origin.Second;
            Frame = _origin.Frame;
            m_TotalFrameCount = 0;
            m_FrameRate = _origin.FrameRate;
            Initialized = true;
        }

        public TimeCode(int _Hour, int _Minute, int _Second, int _Frame)
            : this(_Hour, _Minute, _Second, _Frame, 25.0)
        {
        }

        public TimeCode(int _Hour, int _Minute, int _Second, int _Frame, double frameRate)
        {
            Hour = _Hour;
            Minute = _Minute;
            Second = _Second;
            Frame = _Frame;
            m_TotalFrameCount = 0;
            m_FrameRate = frameRate;
            Initialized = true;
        }

        /// <summary>
        /// Fixed 25 fps: 90000 frames an hour (60·60·25) and 1500 a minute, so 91526 gives 01:01:01
        /// frame 1.
        /// </summary>
        public TimeCode(long _totalFrames)
        {
            m_FrameRate = 25;

            Hour = (int)(_totalFrames / 90000);
            Minute = (int)((_totalFrames % 90000) / 1500);
            Second = (int)((_totalFrames % 1500) / 25);
            Frame = (int)(_totalFrames % 25);
            m_TotalFrameCount = _totalFrames;
            Initialized = true;
        }

        /// <summary>
        /// TimeSpan supplies the parts, and its Hours drops whole days. Frame is the fraction of a
        /// second times the rate, rounded up: 2.5 s at 25 fps gives frame 13, while the total
        /// truncates 62.5 to 62.
        /// </summary>
        public TimeCode(double duration, double frameRate)
        {
            m_FrameRate = frameRate;
            TimeSpan ts = TimeSpan.FromSeconds(duration);
            Hour = ts.Hours;
            Minute = ts.Minutes;
            Second = ts.Seconds;
            Frame = (int)(Math.Ceiling((decimal)((decimal)duration - (int)(decimal)duration) * (decimal)frameRate));
            m_TotalFrameCount = (long)(duration * frameRate);
            Initialized = true;
        }

        /// <summary>
        /// Works at any rate, with the parts computed by calculateTimeParts.
        /// </summary>
        public TimeCode(long totalFrames, double frameRate)
        {
            int _Hour; int _Minute; int _Second; int _Frame;
            calculateTimeParts(totalFrames, frameRate, out _Hour, out  _Minute, out  _Second, out  _Frame);
            Hour = _Hour;
            Minute = _Minute;
            Second = _Second; 
            Frame = _Frame;
            m_FrameRate = frameRate;
            m_TotalFrameCount = totalFrames;
            Initialized = true;
        }

        public double FrameRate
        {
            get
            {
                return m_FrameRate;
            }
            set
            {
                // A lower rate clamps Frame to the last frame of a second, so frame 27 at a new
                // rate of 25 becomes 24. The total is then recomputed from the parts, so the clock
                // time is kept rather than the frame count.
                if (value != m_FrameRate)
                {
                    m_FrameRate = value;
                    if (Frame >= m_FrameRate)
                        Frame = (int)(m_FrameRate - 1);
                    calculateTotalFrames();
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public long TotalFrames
        {
            get
            {
                if (m_TotalFrameCount == 0)
                    calculateTotalFrames();
                return m_TotalFrameCount;
            }
            set
            {
                // Setting the total rewrites all four parts: by integer division at exactly 25
                // fps, otherwise through calculateTimeParts.
                if (FrameRate == 25)
                {
                    Hour = (int)(value / 90000);
                    Minute = (int)(value % 90000) / 1500;
                    Second = (int)(value % 1500) / 25;
                    Frame = (int)(value % 25);
                }
                else
                {
                    int _Hour; int _Minute; int _Second; int _Frame;
                    calculateTimeParts(value, FrameRate, out _Hour, out  _Minute, out  _Second, out  _Frame);
                    Hour = _Hour;
                    Minute = _Minute;
                    Second = _Second; 
                    Frame = _Frame;
                }

                m_TotalFrameCount = value;
                Initialized = true;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public double TotalSeconds
        {
            get
            {
                // For example, 00:00:02 frame 12 at 25 fps is 2.48 seconds.
                return Hour * 60 * 60 + Minute * 60 + Second + (double)Frame / FrameRate;
            }
        }

        /// <summary>
        /// Default value with Initialized false, so ToString shows dashes.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static readonly TimeCode Empty;

        /// <summary>
        /// Cloth User friendly TimeCode information with a string
        /// </summary>
        /// <param name="_formattedValue">hh:MM:ss:DD</param>
        /// <returns>clothified TimeCode</returns>
        public static explicit operator TimeCode(string _formattedValue)
        {
            // Digits are read at fixed offsets 0, 3, 6 and 9, so any single separator works and
            // ToString's output parses back; the rate is always 25. Non-digit text throws
            // FormatException, and text that is too short throws ArgumentOutOfRangeException.
            int _Hour = Convert.ToInt32(_formattedValue.Substring(0, 2));
            int _Minute = Convert.ToInt32(_formattedValue.Substring(3, 2));
            int _Second = Convert.ToInt32(_formattedValue.Substring(6, 2));
            int _Frame = Convert.ToInt32(_formattedValue.Substring(9, 2));

            TimeCode _result = new TimeCode(_Hour, _Minute, _Second, _Frame);
            return _result;
        }

        public static bool operator ==(TimeCode _left, TimeCode _right)
        {
            return _left.TotalFrames == _right.TotalFrames;
        }

        public static bool operator <(TimeCode _left, TimeCode _right)
        {
            return _left.TotalFrames < _right.TotalFrames;
        }

        public static bool operator >=(TimeCode _left, TimeCode _right)
        {
            return _left.TotalFrames >= _right.TotalFrames;
        }

        public static bool operator <=(TimeCode _left, TimeCode _right)
        {
            return _left.TotalFrames <= _right.TotalFrames;
        }

        public static bool operator >(TimeCode _left, TimeCode _right)
        {
            return _left.TotalFrames > _right.TotalFrames;
        }

        public static bool operator !=(TimeCode _left, TimeCode _right)
        {
            return !(_left == _right);
        }

        /// <summary>
        /// Both totals are added as counts at the left operand's rate; the right operand's rate is
        /// not used.
        /// </summary>
        public static TimeCode operator +(TimeCode _left, TimeCode _right)
        {
            return new TimeCode(_left.TotalFrames + _right.TotalFrames, _left.FrameRate);
        }

        public static TimeCode operator -(TimeCode _left, TimeCode _right)
        {
            return new TimeCode(_left.TotalFrames - _right.TotalFrames, _left.FrameRate);
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Compares the parts only, so codes at different rates can match here while == compares
        /// their frame counts.
        /// </summary>
        public bool IsTimeValuesEqual(TimeCode other)
        {
            return Hour == other.Hour && Minute == other.Minute && Second == other.Second && Frame == other.Frame;
        }

        /// <summary>
        /// Byte 0 is frames, then seconds, minutes, hours. Bit 7 of each byte is masked off, and
        /// bit 6 of the frame byte too. The array needs at least 4 bytes.
        /// </summary>
        public static TimeCode GetTimeFromBCD(byte[] _timeAsByte,double frameRate)
        {            
            int _Hour = BcdToDecimal((byte)(_timeAsByte[3] & 0x7F));
            int _Minute = BcdToDecimal((byte)(_timeAsByte[2] & 0x7F));
            int _Second = BcdToDecimal((byte)(_timeAsByte[1] & 0x7F));
            // Bit 6 of the frame byte carries the drop-frame flag that SaveTimeToBCD writes, so it
            // is masked off before decoding.
            int _Frame = BcdToDecimal((byte)(_timeAsByte[0] & 0x3F));
            return new TimeCode(_Hour, _Minute, _Second, _Frame,frameRate);
        }

        /// <summary>
        /// Writes frames, seconds, minutes and hours into bytes 0 to 3, and the frame rate is not
        /// stored. A null or shorter array is replaced through ref by a new 4-byte one; a longer
        /// array keeps its extra bytes.
        /// </summary>
        public void SaveTimeToBCD(ref byte[] _timeAsByte, bool dropFrame)
        {
            if (_timeAsByte == null)
                _timeAsByte = new byte[4];
            else if (_timeAsByte.Length < 4)
                _timeAsByte = new byte[4];
            _timeAsByte[0] = DecimalToBcd((byte)Frame);
            _timeAsByte[1] = DecimalToBcd((byte)Second);
            _timeAsByte[2] = DecimalToBcd((byte)Minute);
            _timeAsByte[3] = DecimalToBcd((byte)Hour);
            if (dropFrame)
                _timeAsByte[0] = (byte)(_timeAsByte[0] | 0x40);
        }

        private static byte BcdToDecimal(byte _bcdNumber)
        {
            // (b << 1) >> 5 equals b >> 4 for a byte and gives the tens digit, so 0x59 decodes to
            // 5·10 + 9 = 59.
            return (byte)(((_bcdNumber << 1) >> 5) * 10 + (_bcdNumber & 15));
        }

        private static byte DecimalToBcd(byte _DecimalNumber)
        {
            // For example, 59 becomes (5 << 4) + 9 = 0x59.
            return (byte)(((_DecimalNumber / 10) << 4) + (_DecimalNumber % 10));
        }

        public override string ToString()
        {
            // Shows dashes for default values and for hours, minutes or seconds outside clock
            // range; Frame is not checked. Frames follow a '.' rather than a ':'.
            if (!Initialized)
                return "--:--:--.--";
            else if (checkError())
                return "--:--:--.--";
            else
                return Hour.ToString("00") + ":" + Minute.ToString("00") + ":" + Second.ToString("00") + "." + Frame.ToString("00");
        }

        private bool checkError()
        {
            return (Hour < 0 || Hour > 23 || Minute < 0 || Minute > 59 || Second < 0 || Second > 59);
        }

        private void calculateTotalFrames()
        {

            // At 25 fps the math is exact in integers. Other rates multiply in double and
            // truncate: 00:01:00 frame 0 at 29.97 gives (long)1798.2 = 1798.
            if (FrameRate == 25)
                m_TotalFrameCount = Hour * 60 * 60 * 25 + Minute * 60 * 25 + Second * 25 + Frame;
            else
                m_TotalFrameCount = (long)(Hour * 60.0 * 60.0 * FrameRate + Minute * 60.0 * FrameRate + Second * FrameRate + Frame);
        }

        /// <summary>
        /// Takes off whole hours, minutes and seconds in turn. The hour length is truncated to
        /// whole frames, but the minute and second lengths keep their fractions. At 29.97 fps an
        /// hour is 107892 frames and a minute 1798.2, so 1800 frames give 1 minute, 0 seconds and
        /// frame 1.
        /// </summary>
        private static void calculateTimeParts(long totalFrames, double frameRate, out int hour, out int min, out int sec, out int frm)
        {
            double tmp = totalFrames;
            // Hour
            double t1 = (long)(60 * 60 * frameRate);
            hour = (int)(tmp / t1);
            tmp -= t1 * hour;
            // Minute
            t1 = 60 * frameRate;

            min = (int)(tmp / t1);
            tmp -= t1 * min;
            // Second
            sec = (int)(tmp / frameRate);
            tmp -= sec * frameRate;
            // frame
            frm = (int)(tmp);
        }
    }
}
