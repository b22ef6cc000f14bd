/*
 * Expands bracketed tags in text into values: date and time parts taken from a moment shifted by
 * the profile's optional time difference, fresh GUIDs, and strings from a per-instance dictionary
 * seeded with the user, domain and machine names. The indexer writes into that dictionary and
 * reads through getTagValue. Every GetDecodedText overload routes to getDecodedText, which splits
 * the text into tags and replaces each one with its value.
 */
using Engine.Encoding;
using Engine.Formats.P2;
using Engine.Utility;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Engine.Storage
{
	public class Tags
	{
		/// <summary>
		/// Names of the media tags the format helpers set, alongside MEDIA_WIDTH/MEDIA_HEIGHT.
		/// </summary>
		public const string Codec = "MEDIA_CODEC";
		public const string Container = "MEDIA_CONTAINER";
		public const string Width = "MEDIA_WIDTH";
		public const string Height = "MEDIA_HEIGHT";
		public const string FrameRate = "MEDIA_FRAMERATE";

		/// <summary>
		/// Day-first or month-first six-digit pattern used by [DATE], chosen once by the static
		/// constructor.
		/// </summary>
		private static readonly string s_ShortDateFormat;

		/// <summary>
		/// Custom tag values; the indexer setter locks it while adding or overwriting.
		/// </summary>
		private Dictionary<string, string> m_Tags;

		private string m_Name;

		private IIngestProfile m_Profile;

		public string this[string _tag]
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return getTagValue(_tag, DateTime.Now);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				lock (m_Tags)
				{
					if (!m_Tags.ContainsKey(_tag))
					{
						m_Tags.Add(_tag, value);
					}
					else
					{
						m_Tags[_tag] = value;
					}
				}
			}
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_Name = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Tags()
		{
			// Runs once, on first use of the type, so later culture changes are not seen. A
			// pattern starting with d or D, such as dd.MM.yyyy, gives ddMMyy; anything else, such
			// as M/d/yyyy, gives MMddyy.
			if (!Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern.StartsWith("d", StringComparison.InvariantCultureIgnoreCase))
			{
				s_ShortDateFormat = "MMddyy";
			}
			else
			{
				s_ShortDateFormat = "ddMMyy";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Tags(IIngestProfile prof)
		{
			m_Profile = prof;
			m_Tags = new Dictionary<string, string>();
			m_Tags.Add("ELNENOR_USERNAME", Environment.UserName);
			m_Tags.Add("ELNENOR_USERDOMAIN", Environment.UserDomainName);
			m_Tags.Add("ELNENOR_COMPUTERNAME", Environment.MachineName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string RightTrim(string _left, string _right, int _count)
		{
			// Joins the two strings and keeps the last _count characters, e.g. ("000", "7", 3)
			// gives "0007" then "007"; a _count above the joined length makes Substring throw.
			string text = _left + _right;
			return text.Substring(text.Length - _count, _count);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetTimecodeString(long _ticks, double frameRate = 100.0)
		{
			TimeSpan timeSpan = new TimeSpan(_ticks);
			// Milliseconds per frame, so the part after ';' is a frame count: at 25 fps num is 40,
			// and 1.5 s gives 500/40 = 12, i.e. "00:00:01;12". A frame rate of 0 makes num
			// infinite and the frame part "00".
			double num = 1000.0 / frameRate;
			return ((int)timeSpan.TotalHours).ToString("00") + ":" + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00") + ";" + ((int)((double)timeSpan.Milliseconds / num)).ToString("00");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetTimeCodeString(double miliseconds, double frameRate)
		{
			TimeSpan timeSpan = TimeSpan.FromMilliseconds(miliseconds);
			double num = 1000.0 / frameRate;
			return ((int)timeSpan.TotalHours).ToString("00") + ":" + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00") + ";" + ((int)((double)timeSpan.Milliseconds / num)).ToString("00");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetDecodedText()
		{
			// Only this overload replaces unknown tags with a missing-tag marker; the others leave
			// unknown tags in the text.
			return getDecodedText(m_Name, true, DateTime.Now);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetDecodedText(DateTime timeValue)
		{
			return getDecodedText(m_Name, false, timeValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetDecodedText(string taggedText)
		{
			return getDecodedText(taggedText, false, DateTime.Now);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getTagValue(string _tag, DateTime timeValue)
		{
			DateTime dateTime = timeValue;
			// The offset, in seconds, applies to every date and time tag below.
			if (m_Profile != null && m_Profile.Output.Settings.EnableTimeDifference)
			{
				dateTime = dateTime.AddSeconds(m_Profile.Output.Settings.TimeDifference);
			}
			if (_tag.CompareTo("[DATE]") == 0)
			{
				return dateTime.ToString(s_ShortDateFormat);
			}
			if (_tag.CompareTo("[TIME]") == 0)
			{
				return dateTime.ToString("HHmmss");
			}
			if (_tag.CompareTo("[YEAR]") == 0)
			{
				return dateTime.Year.ToString();
			}
			if (_tag.CompareTo("[MONTH]") == 0)
			{
				return dateTime.Month.ToString("00");
			}
			if (_tag.CompareTo("[DAY]") == 0)
			{
				return dateTime.Day.ToString("00");
			}
			if (_tag.CompareTo("[HOUR]") == 0)
			{
				return dateTime.Hour.ToString("00");
			}
			if (_tag.CompareTo("[MINUTE]") == 0)
			{
				return dateTime.Minute.ToString("00");
			}
			if (_tag.CompareTo("[SECOND]") == 0)
			{
				return dateTime.Second.ToString("00");
			}
			if (_tag.CompareTo("[MILISECOND]") == 0)
			{
				return dateTime.Millisecond.ToString("0000");
			}
			if (_tag.CompareTo("[WEEKDAY]") == 0)
			{
				return dateTime.DayOfWeek.ToString();
			}
			if (_tag.CompareTo("[YEARDAY]") == 0)
			{
				return dateTime.DayOfYear.ToString("0000");
			}
			if (_tag.CompareTo("[DATETIME]") == 0)
			{
				// Combines the [DATE] and [TIME] values for the same timeValue.
				return getTagValue("[DATE]", timeValue) + "_" + getTagValue("[TIME]", timeValue);
			}
			if (_tag.CompareTo("[GUID]") == 0)
			{
				return Guid.NewGuid().ToString();
			}
			if (_tag.CompareTo("[FILEDATA]") == 0)
			{
				return P2FileHelper.GenerateFileName(null);
			}
			if (_tag.CompareTo("[ELNENOR_FRAMERATE]") == 0)
			{
				// These three return themselves, so decoding leaves them in the text unchanged.
				return _tag;
			}
			if (_tag.CompareTo("[ELNENOR_FILESIZE]") == 0)
			{
				return _tag;
			}
			if (_tag.CompareTo("[ELNENOR_FILENAME]") == 0)
			{
				return _tag;
			}
			// Built-in names are tested first, so a dictionary entry with the same name is never
			// returned; an unknown tag gives null.
			if (!m_Tags.ContainsKey(_tag))
			{
				return null;
			}
			return m_Tags[_tag];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getDecodedText(string taggedText, bool replaceMissingTags, DateTime timeValue)
		{
			if (string.IsNullOrEmpty(taggedText))
			{
				return taggedText;
			}
			string text = taggedText;
			text.Trim();
			List<string> list = new List<string>();
			// Empty pieces returned by the parser are dropped before lookup.
			string[] array = ObmenoStringHelper.ParseString(text, '[', ']');
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i].Length != 0)
				{
					list.Add(array[i]);
				}
			}
			for (int j = 0; j < list.Count; j++)
			{
				string tag = list[j];
				string tagValue = getTagValue(tag, timeValue);
				if (tagValue == null)
				{
					if (!replaceMissingTags)
					{
						continue;
					}
					tagValue = "Default.DB_TAG_MISSING";
				}
				// Replace swaps every occurrence at once, so a repeated tag is handled on its
				// first visit and later visits find nothing to change.
				text = text.Replace(tag, tagValue);
			}
			return text;
		}
	}
}
