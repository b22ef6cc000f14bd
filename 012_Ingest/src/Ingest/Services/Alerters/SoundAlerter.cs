/*
 * Plays configured sound files when encoder start or stop events or signal-loss events arrive.
 * Handlers turn events into names ("EncoderRun", "EncoderStop", "VidSigLost", "AudSigLost") and
 * pass them to AddEvent, which puts them on a queue. A background thread looks up each name among
 * the four alert entries copied from settings and plays the entry's file if it is enabled and
 * exists. Initialize subscribes the handlers and starts or stops that thread according to the
 * enable flag; UpdateSettings re-reads the settings and does the same. Stopping clears the queue,
 * waits up to about 500 ms, then aborts the thread and disposes the player.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Threading;

using Engine.Collections;
using Engine.Events;
using Engine.Settings;

namespace Ingest.Services.Alerters
{
	public class SoundAlerter : ISoundAlerter, IDisposable
	{
		ObmenoTSQueue<string> m_EventQueue; 
		bool m_Disposed = false;
		Thread m_thrProcessor;
		
		bool m_Enabled = false;
		/// <summary>
		/// Holds the four entries in a fixed order. Queued names are matched against each entry's
		/// Name.
		/// </summary>
		List<MISoundAlertSettings.SoundEventAlert> m_Alerts;

		/// <summary>
		/// Created by the processor thread when it starts and disposed by stopThread.
		/// </summary>
		SoundPlayer m_Player;

		public bool IsEnabled { get { return m_Enabled; } }

		/// <summary>
		/// Only reads the settings; no thread runs until Initialize.
		/// </summary>
		public SoundAlerter(MISoundAlertSettings sett)
		{
			m_Disposed = false;
			m_EventQueue = new ObmenoTSQueue<string>();
			m_Alerts = new List<MISoundAlertSettings.SoundEventAlert>();

			readSettings(sett);
		}

		public void Initialize(IEventHub ev)
		{
			applyEnableState();

			ev.Subscribe<Engine.Events.EncoderStateEvent>(processEncoderStateEvent);
			ev.Subscribe<Engine.Events.EncoderSignalStatusEvent>(processEncoderSignalEvent);
		}

		public void UpdateSettings(MISoundAlertSettings sett)
		{
			readSettings(sett);
			applyEnableState();
		}

		/// <summary>
		/// Does nothing after Dispose and uses defaults when the argument is null. It copies the
		/// settings before it refills m_Alerts. If an exception occurs while refilling, it is
		/// swallowed, and the list may be left partly filled.
		/// </summary>
		private void readSettings(MISoundAlertSettings sett)
		{
			if (m_Disposed)
				return;

			if (sett == null)
				sett = new MISoundAlertSettings();

			m_Enabled = sett.EnableSoundAlerts;

			MISoundAlertSettings alerts = new MISoundAlertSettings();
			sett.CopyTo(alerts);

			try
			{
				m_Alerts.Clear();
				m_Alerts.Add(alerts.EncoderRun);
				m_Alerts.Add(alerts.EncoderStop);
				m_Alerts.Add(alerts.VidSigLost);
				m_Alerts.Add(alerts.AudSigLost);
			}
			catch { }
		}

		private void applyEnableState()
		{
			if (m_Enabled)
				startThread();
			else
				stopThread();
		}

		/// <summary>
		/// Names are dropped while the alerter is disabled or disposed.
		/// </summary>
		public void AddEvent(string eventName)
		{
			if (m_Disposed || !m_Enabled)
				return;

			m_EventQueue.Enqueue(eventName);
		}

		public void Dispose()
		{
			// The flags are set before stopThread, so a processor that finds an item waiting will
			// leave its loop.
			m_Disposed = true;
			m_Enabled = false;

			stopThread();
		}

		public void ClearAllEvents()
		{
			m_EventQueue.Clear();
		}

		#region Private members

		private void startThread()
		{
			// A live processor is kept, so at most one is started from here.
			if (m_thrProcessor == null || !m_thrProcessor.IsAlive)
			{
				m_thrProcessor = new Thread(new ThreadStart(processEvents));
				m_thrProcessor.IsBackground = true;
				m_thrProcessor.Name = "Sound alert processor";
				m_thrProcessor.Start();
			}
		}

		private void stopThread()
		{
			// The processor checks the flags only when an item is waiting. With the queue cleared,
			// the 5 × 100 ms wait usually runs out, and Abort ends the thread.
			m_EventQueue.Clear();
			if (m_thrProcessor != null)
			{
				if (m_thrProcessor.IsAlive)
				{
					for (int i = 0; i < 5; ++i)
					{
						Thread.Sleep(100);
						if (!m_thrProcessor.IsAlive)
							break;
					}

					if (m_thrProcessor.IsAlive)
					{
						try
						{
							m_thrProcessor.Abort();
						}
						catch { }
					}
				}
			}
			m_thrProcessor = null;
			try
			{
				if (m_Player != null)
					m_Player.Dispose();

				m_Player = null;
			}
			catch { }
		}

		/// <summary>
		/// Sound playing thread
		/// </summary>
		private void processEvents()
		{
			m_Player = new SoundPlayer();			
			while (true)
			{
				if (m_EventQueue.Count == 0)
					Thread.Sleep(200);
				else
				{
					// Checked only when an item is waiting. Names still in the queue are never
					// played.
					if (m_Disposed || !m_Enabled)					
						break; // exit thread						
					
					try
					{
						string eventName = m_EventQueue.Dequeue();
						if (eventName == null)
							continue;

						MISoundAlertSettings.SoundEventAlert sAlert = null;
						// Linear search; the first entry whose Name matches wins.
						for (int i = 0; i < m_Alerts.Count; ++i)
						{
							if (m_Alerts[i].Name == eventName)
							{
								sAlert = m_Alerts[i];
								break;
							}
						}

						// Unknown names, disabled entries, empty paths and missing files are all
						// skipped without a sound.
						if (sAlert == null || !sAlert.Enabled)
							continue;

						if (string.IsNullOrEmpty(sAlert.SoundFile))
							continue;

						if (!System.IO.File.Exists(sAlert.SoundFile))
							continue;

						playSound(sAlert.SoundFile);
						Thread.Sleep(1);
					}
					catch { }
				}
			}
		}
		/// <summary>
		/// Playing sound
		/// </summary>
		/// <param name="filePath"></param>
		private void playSound(string filePath)
		{			
			m_Player.SoundLocation = filePath;
			// SoundPlayer.Play returns without waiting for playback to end, so a quickly following
			// event can replace a sound that is still playing.
			m_Player.Play();
		}

		private void processEncoderStateEvent(Engine.Events.EncoderStateEvent ev)
		{
			if (m_Enabled)
			{
				// Only the Running and Stopped states have sounds; other states are ignored.
				if (ev.State == Engine.Events.MtsEncoderState.Running)
					AddEvent("EncoderRun");
				else if (ev.State == Engine.Events.MtsEncoderState.Stopped)
					AddEvent("EncoderStop");
			}
		}
		private void processEncoderSignalEvent(Engine.Events.EncoderSignalStatusEvent ev)
		{
			if (!m_Enabled) return;
			// Only signal loss plays a sound; a restored signal is ignored.
			if (!ev.IsSignalExists)
			{
				if (ev.IsVideo)
					AddEvent("VidSigLost");
				else
					AddEvent("AudSigLost");
			}
		}
		#endregion
	}
}
