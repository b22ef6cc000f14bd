/*
 * Result pairs an integer code with an optional message, and any non-negative code counts as
 * success. VTR adds deck control on top of VTRBase. Each DoRegularWork call does several jobs
 * under m_SyncPortOp. It finishes a pending cue-up by switching to play, runs an In/Out detection
 * state machine over the LTC timecode and raises the capture events. It also fires timecode and
 * mode-change events. Command methods first check IsOpen and IsOnline and return a code -1 Result
 * if either is false.
 */
using System;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Engine.Settings;
using Engine.Utility;
using Engine.Utility.Language;
using IngestCoreLib;
using MI2Database;

namespace Engine.ExternalDevice
{
	/// <summary>
	/// The parameterless constructor gives code 0 and a null message, so Succeeded is true.
	/// </summary>
	public struct Result
	{
		private int m_code;
		private string m_message;

		public int Code
		{
			get
			{
				return m_code;
			}
		}
		public string Message
		{
			get
			{
				// For a negative code with no text, the message is built from the exception for
				// that HRESULT. It is then stored in this value.
				if (m_code < 0 && m_message == null)
					m_message = Marshal.GetExceptionForHR(m_code).Message;
				return m_message;
			}
		}
		public bool Succeeded
		{
			get
			{
				return m_code >= 0;
			}
		}

		public Result( int _result, string _message )
		{
			m_code = _result;
			m_message = _message;
		}
		/// <summary>
		/// This constructor is for errors only: code -1 makes Succeeded false.
		/// </summary>
		public Result( string _error )
		{
			m_code = -1;
			m_message = _error;
		}
	}

	public class VTR : Engine.ExternalDevice.Sony9Pin.VTRBase, IDeviceControl, IDisposable
	{
		#region private vars
		private DeviceMode m_devicemode = DeviceMode.None;
		private TimeCode m_in = TimeCode.Empty;
		private TimeCode m_out = TimeCode.Empty;
		/// <summary>
		/// This holds the last shuttle speed in hundredths, so a repeated value sends no command.
		/// </summary>
		private int m_oldShuttleValue = 0;

		/// <summary>
		/// This is the state of In/Out detection, and it is advanced in DoRegularWork.
		/// </summary>
		private Detect m_detectMode = Detect.None;
		private enum Detect
		{
			None,
			In,
			Out
		}

		/// <summary>
		/// These three fields describe a pending cue-up set by SetTimecode: the mode to enter, the
		/// target, and whether the target is behind the current time.
		/// </summary>
		private DeviceMode m_modeAfterPositioning = DeviceMode.None;
		private TimeCode m_timecodePos = TimeCode.Empty;
		private bool m_positionToBack = false;
		#endregion

		#region Events
		public event EventHandler OnTimeCodeChange;

		public event EventHandler OnModeChange;

		public event EventHandler OnInChanged;

		public event EventHandler OnOutChanged;

		public event EventHandler OnInCapture;

		public event EventHandler OnOutCapture;

		public event EventHandler OnMakeCurrentIn;

		public event EventHandler OnMakeCurrentOut;
		#endregion

		internal VTR( IMIEncoder encoderPlugin, BatchCaptureSettings _settings, IObmenoLanguageProvider lang, IReportRepository reportRep ) : base(encoderPlugin, _settings, lang, reportRep)
		{
		}

		public override Result DoRegularWork()
		{
			lock (m_SyncPortOp)
			{
				base.DoRegularWork();

				// When the deck is closed or offline, mode and detection are reset. OnModeChange
				// fires only if the mode was not already None.
				if (!IsOnline || !IsOpen)
				{
					bool bPreviousMode = m_devicemode != DeviceMode.None;
					m_devicemode = DeviceMode.None;
					m_detectMode = Detect.None;
					if (bPreviousMode)
					{
						if (OnModeChange != null)
							OnModeChange(this, null);
					}
					return new Result(Resources2.CryptoHelper.DecryptPayloadText(11290));
				}

				// A pending Play switches on once the tape is within 5 frames of the target on the
				// approach side, but not during preroll. For a target of 1000 reached backward,
				// posFrames is 1005 and Play starts once the time drops below 1005. Reached
				// forward, posFrames is 995 and Play starts once the time passes 995.
				if (m_modeAfterPositioning == DeviceMode.Play && m_devicemode != DeviceMode._Preroll)
				{
					long currentFrames = Time.TotalFrames;
					long posFrames = m_timecodePos.TotalFrames + (m_positionToBack ? +5 : -5);
					if (m_positionToBack && currentFrames < posFrames ||
						!m_positionToBack && currentFrames > posFrames)
					{
						SetMode(DeviceMode.Play);
						base.DoRegularWork();
						m_modeAfterPositioning = DeviceMode.None;
					}
				}

				// Detection runs only while both marks are set. With In=100 and Out=200, LTC 90
				// moves None to In. LTC 100 while playing raises the In capture and moves to Out.
				// LTC 200 raises the Out capture and returns to None.
				if (m_in != TimeCode.Empty && m_out != TimeCode.Empty)
				{
					long inFrames = LTCTime.TotalFrames;
					long lngIn = m_in.TotalFrames;
					long lngOut = m_out.TotalFrames;
					switch (m_detectMode)
					{
						case Detect.None:
							if (inFrames < lngIn)
								m_detectMode = Detect.In;
							break;
						case Detect.In:
							if (inFrames >= lngIn && m_devicemode == DeviceMode.Play)
							{
								m_detectMode = Detect.Out;
								RaiseOnInCapture();
							}

							break;
						case Detect.Out:
							if (m_devicemode == DeviceMode.Play)
							{
								// Playing back before In while waiting for Out restarts detection
								// without raising a capture.
								if (inFrames < lngIn && lngIn < lngOut)
								{
									// User decided to select the same clip again
									m_detectMode = Detect.None;
								}
								else if (inFrames >= lngOut)
								{
									m_detectMode = Detect.None;
									RaiseOnOutCapture();
								}
							}

							break;
					}
				}

				if (OnTimeCodeChange != null)
					OnTimeCodeChange(this, null);

				DeviceMode mode;
				Result errorc = GetMode(out mode);

				// OnModeChange fires only when the status-derived mode differs from the stored
				// one.
				if (mode != m_devicemode)
				{
					m_devicemode = mode;
					if (OnModeChange != null)
						OnModeChange(this, null);
				}

				return new Result();
			}
		}

		#region raise capture events
		/// <summary>
		/// Called from DoRegularWork, so the HandleIn sleep in milliseconds runs while m_SyncPortOp
		/// is held. The sleep is skipped when there are no subscribers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RaiseOnInCapture()
		{
			if (OnInCapture != null)
			{
				if (m_settings.HandleIn > 0)
					Thread.Sleep(m_settings.HandleIn);

				OnInCapture(this, null);
			}
		}

		/// <summary>
		/// This matches RaiseOnInCapture, using the HandleOut delay.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RaiseOnOutCapture()
		{
			if (OnOutCapture != null)
			{
				if (m_settings.HandleOut > 0)
					Thread.Sleep(m_settings.HandleOut);

				OnOutCapture(this, null);
			}
		}
		#endregion

		#region IDeviceControl Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result SetMode(DeviceMode _mode)
		{
			if (!IsOpen)
				return new Result(-1, Resources2.CryptoHelper.DecryptPayloadText(11376));
			if (!IsOnline)
				return new Result(-1, Resources2.CryptoHelper.DecryptPayloadText(11414));

			int ret = 0;
			// Only Play, Stop, Pause, Rew, FF and preroll store a return in ret, and a non-zero
			// ret yields a failure Result. The shuttle and jog modes send nothing here.
			switch (_mode)
			{
				case DeviceMode.Play:
					ret = Play();
					break;
				case DeviceMode.Stop:
					ret = Stop();
					break;
				case DeviceMode.Pause:
					ret = Pause();
					break;
				case DeviceMode.Rew:
					ret = Rewind();
					break;
				case DeviceMode.FF:
					ret = Forward();
					break;
				case DeviceMode._Preroll:
					ret = PreRoll();
					break;
				case DeviceMode.StepRew:
					TimeCode tc = LTCTime;
					// Stepping cues up to one frame before or after the current LTC time rather
					// than sending a step command.
					tc.TotalFrames -= 1;// by 1 Framestep
					CueUp(tc);
					break;
				case DeviceMode.StepFF:
					tc = LTCTime;
					tc.TotalFrames += 1;// by 1 Framestep
					CueUp(tc);
					break;
				case DeviceMode.StandBy:
					// The command toggles the current standby sense bit: off when it is set, on
					// when it is clear.
					if (this[Sony9Pin.StatusSense.STANDBY])
						StandByOff();
					else
						StandByOn();
					break;
				case DeviceMode.Eject:
					Eject();
					break;
				case DeviceMode.Record:
					Record();
					break;
				case DeviceMode.RewShuttle:
					break;
				case DeviceMode.FFShuttle:
					break;
				case DeviceMode.RewJog:
					break;
				case DeviceMode.FFJog:
					break;
			}
			if (ret != 0)
				return new Result(Resources2.CryptoHelper.DecryptPayloadText(11466));
			return new Result();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result SetTimecode(TimeCode _timecode, DeviceMode _modeafterset)
		{
			if (!IsOpen)
				return new Result(-1, Resources2.CryptoHelper.DecryptPayloadText(11376));
			if (!IsOnline)
				return new Result(-1, Resources2.CryptoHelper.DecryptPayloadText(11414));

			// DoRegularWork uses this stored target and mode to start the follow-up mode once the
			// cue-up nears the target. A target at or before the current time counts as backward.
			m_modeAfterPositioning = _modeafterset;
			m_timecodePos = _timecode;
			m_positionToBack = _timecode <= Time;
			int ret = 0;
			ret = CueUp(_timecode);
			if (ret != 0)
				return new Result(ret, Resources2.CryptoHelper.DecryptPayloadText(11532));
			return new Result();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result GetMode(out DeviceMode _mode)
		{
			_mode = DeviceMode.None;

			if (!IsOpen)
				return new Result(-1, Resources2.CryptoHelper.DecryptPayloadText(11376));
			if (!IsOnline)
				return new Result(-1, Resources2.CryptoHelper.DecryptPayloadText(11414));

			// Sense bits are tested in a fixed priority order and the first set bit wins. For
			// example, if PLAY and STILL are both set, the result is Play.
			if (this[Sony9Pin.StatusSense.PLAY])
				_mode = DeviceMode.Play;
			else if (this[Sony9Pin.StatusSense.STOP])
				_mode = DeviceMode.Stop;
			else if (this[Sony9Pin.StatusSense.FORWARD])
				_mode = DeviceMode.FF;
			else if (this[Sony9Pin.StatusSense.REWIND])
				_mode = DeviceMode.Rew;
			else if (this[Sony9Pin.StatusSense.EJECT])
				_mode = DeviceMode.Eject;
			else if (this[Sony9Pin.StatusSense.STILL])
				_mode = DeviceMode.Pause;
			else if (this[Sony9Pin.StatusSense.CUEUP])
				_mode = DeviceMode.Cueup;
			else if (this[Sony9Pin.StatusSense.PREROLL])
				_mode = DeviceMode._Preroll;
			else if (this[Sony9Pin.StatusSense.SHUTTLE])
				_mode = DeviceMode._Shuttle;
			else if (this[Sony9Pin.StatusSense.JOG])
				_mode = DeviceMode._Jog;
			else if (this[Sony9Pin.StatusSense.RECORD])
				_mode = DeviceMode.Record;
			else
				_mode = DeviceMode.None;
			return new Result();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result GetTimecode(out TimeCode _timecode)
		{
			_timecode = Time;
			return new Result();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result SetCurrentIn()
		{
			// Assigning through In also raises OnInChanged, before OnMakeCurrentIn.
			In = Time;
			if (OnMakeCurrentIn != null)
				OnMakeCurrentIn(this, null);
			return new Result();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result SetCurrentOut()
		{
			Out = Time;
			if (OnMakeCurrentOut != null)
				OnMakeCurrentOut(this, null);
			return new Result();
		}
		#endregion


		#region IShuttleDevice Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result Shuttle(double _value)
		{
			if (!IsOpen)
				return new Result(-1, Resources2.CryptoHelper.DecryptPayloadText(11376));
			if (!IsOnline)
				return new Result(-1, Resources2.CryptoHelper.DecryptPayloadText(11414));

			// The value is scaled to hundredths and truncated. For example, 0.5 gives 50 and sends
			// ForwardShuttle(100), -0.25 gives -25 and sends RewindShuttle(50), and 0 pauses.
			// Values above 1.0 send nothing but are still stored.
			int lngNewValue = (int)(_value * 100);
			if (lngNewValue == m_oldShuttleValue)
				return new Result();

			if (lngNewValue == 0)
				this.Pause();
			else if (lngNewValue < 0)
				this.RewindShuttle((byte)(-lngNewValue * 2), 0);
			else if (lngNewValue <= 100)
				this.ForwardShuttle((byte)(lngNewValue * 2), 0);

			m_oldShuttleValue = lngNewValue;
			return new Result();
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetInOut( TimeCode inTC, TimeCode outTC )
		{
			// Both marks and the detection reset change under the port lock, so DoRegularWork
			// never sees half of a new pair. The change events fire after the lock is released.
			lock (this.m_SyncPortOp)
			{
				this.m_in = inTC;
				this.m_out = outTC;
				this.m_detectMode = Detect.None;
			}

			if (this.OnInChanged != null)
				this.OnInChanged(this, null);
			if (this.OnOutChanged != null)
				this.OnOutChanged(this, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReDetectOut()
		{
			// This forces detection to wait for the Out mark, without changing either mark.
			this.m_detectMode = Detect.Out;
		}

		#region properties

		/// <summary>
		/// The current time is the LTC timecode.
		/// </summary>
		public TimeCode Time
		{
			get
			{
				return LTCTime;
			}
		}

		public DeviceMode Mode
		{
			get
			{
				return m_devicemode;
			}
		}

		public TimeCode In
		{
			get
			{
				return m_in;
			}
			set
			{
				m_in = value;
				if (OnInChanged != null)
					OnInChanged(this, null);
			}
		}

		public TimeCode Out
		{
			get
			{
				return m_out;
			}
			set
			{
				m_out = value;
				if (OnOutChanged != null)
					OnOutChanged(this, null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result Open()
		{
			try
			{
				base.Open();
			}
			catch (Exception se)
			{
				// A failure in base.Open is reported and returned as a code -1 Result instead of
				// being thrown.
				m_Reports.Error(m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(1540), Resources2.CryptoHelper.DecryptPayloadText(5406)), Resources2.CryptoHelper.DecryptPayloadText(11606) + se.Message);
				return new Result(se.Message);
			}
			return new Result();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result Close()
		{
			try
			{
				base.Close();
			}
			catch (Exception e)
			{
				return new Result(e.Message);
			}
			return new Result();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result Reset()
		{
			// Ping is sent under the port lock, so it cannot interleave with DoRegularWork.
			lock (m_SyncPortOp)
			{
				Ping();
			}
			return new Result();
		}

		/// <summary>
		/// The preroll value comes from the batch capture settings.
		/// </summary>
		public int Preroll
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return m_settings.Preroll; }
		}
		#endregion
	}
}
