using System;
using IngestCoreLib;

namespace Engine.Encoding
{
	/// <summary>
	/// TCExtensions class.
	/// </summary>
	public static class TCExtensions
	{
		/// <summary>
		/// Gets total frames of a timecode.
		/// </summary>
		/// <param name="time"></param>
		/// <param name="frameRate"></param>
		/// <returns></returns>
		public static  int TotalFrames(this _MITime time, double frameRate)
		{
			// Any rate below 1, including 0 and negative values, falls back to 25 fps, which
			// avoids multiplying or dividing by zero.
			if( frameRate < 1)
				frameRate = 25;

			int seconds = (time.Seconds + (time.Minutes*60) + (time.Hours*3600) );
			// Fractional rates are truncated after the multiply. For example, at 29.97, 1 s plus 5
			// frames gives (int)29.97 + 5 = 34.
			return (int)(seconds * frameRate) + time.Frames;
		}

		/// <summary>
		/// Gets total miliseconds of a timecode.
		/// </summary>
		/// <param name="time"></param>
		/// <param name="frameRate"></param>
		/// <returns></returns>
		public static  long TotalMiliseconds(this _MITime time, double frameRate)
		{
			if( frameRate < 1)
				frameRate = 25;

			long ms = (time.Seconds + (time.Minutes*60) + (time.Hours*3600) );
			ms*=1000;
			// Frames become milliseconds through the frame duration. For example, 12 frames at 25
			// fps gives 1000*12/25 = 480 ms, and the fraction is truncated.
			return ms + (long)(1000 * time.Frames * (1.0 /frameRate));
		}

		/// <summary>
		/// Comparison extension method.
		/// </summary>
		/// <param name="time"></param>
		/// <param name="other"></param>
		/// <returns></returns>
		public static bool IsEqualTo(this _MITime time, _MITime other)
		{
            // A fixed rate of 100 is used so that two times with different frame counts never map
            // to the same value, provided Frames stays below 100.
            return TotalFrames(time, 100.0) == TotalFrames(other, 100.0);
		}

		/// <summary>
		/// Initializes a _MITime object from time elapsed in miliseconds and the associated frame rate.
		/// </summary>
		/// <param name="time"></param>
		/// <param name="miliseonds"></param>
		/// <param name="frameRate"></param>
		/// <returns></returns>
		public static _MITime Initialize(this _MITime time, long miliseonds, double frameRate)
		{
			if(frameRate<1)
				frameRate=25;

            Utility.TimeCode tc = new Utility.TimeCode(miliseonds / 1000.0, frameRate);

			time.Hours		= tc.Hour;
			time.Minutes	= tc.Minute;
			time.Seconds	= tc.Second;
			time.Frames		= tc.Frame;

			// The rate is scaled by 100 and rounded so that exact matches can be made. For
			// example, 29.97 becomes 2997. Rates not listed leave FrameRateNum and FrameRateDen
			// unchanged.
			int fr = (int)Math.Round(frameRate*100);
			if(fr == 2500)
			{
				time.FrameRateNum = 25000;
				time.FrameRateDen = 1000;
			}
			else if(fr == 2997)
			{
				time.FrameRateNum = 30000;
				time.FrameRateDen = 1001;
			}
			else if(fr == 3000)
			{
				time.FrameRateNum = 30000;
				time.FrameRateDen = 1000;
			}
			else if(fr == 2398)
			{
				time.FrameRateNum = 24000;
				time.FrameRateDen = 1001;
			}
			else if(fr == 2400)
			{
				time.FrameRateNum = 24000;
				time.FrameRateDen = 1000;
			}
			else if(fr == 5994)
			{
				time.FrameRateNum = 60000;
				time.FrameRateDen = 1001;
			}
			else if(fr == 5000)
			{
				time.FrameRateNum = 50000;
				time.FrameRateDen = 1000;
			}
			else if(fr == 6000)
			{
				time.FrameRateNum = 60000;
				time.FrameRateDen = 1000;
			}

			return time;

		}

		/// <summary>
		/// Gets a string representation of a _MITime time.
		/// </summary>
		/// <param name="time"></param>
		/// <returns></returns>
		public static string ToTCString(this _MITime time)
		{
            return time.Hours.ToString("00") + ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00") + ":" + time.Frames.ToString("00");
		}

		/// <summary>
		/// Adds miliseconds to a _MITime object.
		/// </summary>
		/// <param name="time"></param>
		/// <param name="miliseonds"></param>
		/// <param name="frameRate"></param>
		/// <returns></returns>
		public static _MITime AddMiliseconds(this _MITime time, int miliseonds, double frameRate)
		{
			if(frameRate<1)
				frameRate=25;

			// The existing frames are folded into the milliseconds first, so they carry into
			// seconds. For example, 20 frames at 25 fps plus 400 ms gives 1200 ms, which is 1 s
			// and 5 frames.
			miliseonds+= (int)Math.Ceiling(time.Frames * 1000.0 / frameRate);
			int seconds = (miliseonds)/1000;
			int miliframes	  = miliseonds % 1000;
			int frames		  = (int)( miliframes * frameRate / 1000.0);

			time.Frames = frames;
			if(seconds>0)
			{
				time.Seconds+=seconds;
				if(time.Seconds > 59) { time.Minutes+=(time.Seconds / 60); time.Seconds = (time.Seconds % 60); }
				if(time.Minutes > 59) { time.Hours+=(time.Minutes / 60);   time.Minutes = (time.Minutes % 60); }
				// Hours wrap at 24, so adding past midnight restarts at 00. Negative milliseconds
				// are not handled by the carry logic.
				if(time.Hours >23) { time.Hours = (time.Hours % 24); }
			}

			return time;
		}

		/// <summary>
		/// Compares two _MiTime objects
		/// </summary>
		/// <param name="t1"></param>
		/// <param name="t2"></param>
		/// <returns></returns>
		public static int Compare(_MITime t1, _MITime t2)
		{
            int f1 = TotalFrames(t1, 100.0);
            int f2 = TotalFrames(t2, 100.0);

			// Returns the frame difference, so the sign gives the order. The size is in units of
			// 1/100 s only when Frames is read as hundredths.
			return f1 - f2;
		}
	}
}
