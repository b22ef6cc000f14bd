/*
 * Turns engine events for signal changes, failed transfers, dropped frames and black or freeze
 * frames into HTML emails. Each event is queued, and a background thread sends the queued emails.
 * The constructor keeps its own copy of the settings and subscribes four handlers to the event
 * hub. Three of the handlers check a settings flag before they call QueueMessage. QueueMessage
 * creates the queue on first use and starts the sender thread when none is alive. The sender
 * thread drains the queue through SendMessage, which adds a footer and sends over SMTP under
 * m_SyncSend; that lock also guards UpdateSettings. The thread exits after about a minute with
 * nothing to send, and the next QueueMessage starts it again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using System.Net;
using System.Net.Mail;

using Engine.Collections;
using Engine.Events;
using Engine.Settings;
using Engine.Utility;
using Engine.Utility.Language;

using MI2Database;

namespace Ingest.Services.Alerters
{
	/// <summary>
	/// One queued alert. The three-argument constructor stamps the local time. To and Attachments
	/// stay null unless the caller sets them.
	/// </summary>
	public class EmailItem
	{
		public DateTime Time;
		public object Source;
		/// <summary>
		/// When null or empty, both sending and the failure report use the configured ToAddress
		/// instead.
		/// </summary>
		public string To;
		public string Subject;
		public string MessageText;
		public string[] Attachments;

		public EmailItem()
		{
		}

		public EmailItem(object src, string subj, string msg)
		{
			Time = DateTime.Now;
			Source = src;
			Subject = subj;
			MessageText = msg;
		}
	}

	public class EmailAlerter : IEmailAlerter, IDisposable
	{
		/// <summary>
		/// Created by the first QueueMessage call and drained by senderThread.
		/// </summary>
		ObmenoTSQueue<EmailItem> m_EmailQueue;

		/// <summary>
		/// Guards queue creation, thread start, the sender's idle exit and m_Disposed. Because of
		/// this lock, an enqueue cannot slip between the sender's final empty check and its exit.
		/// </summary>
		object m_SyncAdd;
		/// <summary>
		/// Serializes sends with UpdateSettings, so an email is never built from settings that are
		/// only partly copied.
		/// </summary>
		object m_SyncSend;
		Thread m_thrSender;

		bool m_Disposed = false;
		
		MIEmailSettings m_Settings;

		private IObmenoLanguageProvider m_Language;
		private IReportRepository m_Reports;

		public EmailAlerter(MIEmailSettings sett, IObmenoLanguageProvider lang, IReportRepository reportRep, IEventHub ev)
		{
			m_Language = lang; m_Reports = reportRep;
			if(sett == null) sett = new MIEmailSettings();
			// A null argument gets default settings. The values are copied into a private object,
			// so later edits to the caller's object change nothing here.
			sett.CopyTo(m_Settings = new MIEmailSettings());

			m_SyncAdd = new object();
			m_SyncSend = new object();
			// Each handler only filters and enqueues, so the event publisher never waits on SMTP.
			ev.Subscribe<Engine.Events.EncoderSignalStatusEvent>(processEncoderSignalEvent);
			ev.Subscribe<Engine.Events.FileTransferFailedEvent>(processFileTransferErrorEvent);			
			ev.Subscribe<Engine.Events.EncoderDropStartedEvent>(processDropStartedEvent);
			ev.Subscribe<Engine.Events.EncoderBlackOrFreezeFrameEvent>(processBlackOrFreezeFrameEvent);
		}
		#region IDisposable Members

		/// <summary>
		/// Runs under m_SyncAdd, so once it finishes, every later QueueMessage call returns at
		/// once. Items still in the queue are not sent.
		/// </summary>
		public void Dispose()
		{
			lock (m_SyncAdd)
			{
				if (m_Disposed)
					return;

				if (m_thrSender != null && m_thrSender.IsAlive)
				{
					try
					{
						m_thrSender.Abort();
					}
					catch { }

					m_thrSender = null;
				}
				m_Disposed = true;

			}
		}

		#endregion

		public void UpdateSettings(MIEmailSettings sett)
		{
			// A send already in progress finishes with the old settings before the copy starts.
			lock (m_SyncSend)
			{
				sett.CopyTo(m_Settings);
			}
		}

		public void QueueMessage(EmailItem em)
		{
			lock (m_SyncAdd)
			{
				if (m_Disposed)
					return;

				// 4 is passed straight to the queue constructor.
				if (m_EmailQueue == null)
					m_EmailQueue = new ObmenoTSQueue<EmailItem>(4);

				m_EmailQueue.Enqueue(em);

				// A null or dead thread means the sender exited after idling or was never started,
				// so a new background thread is created.
				if (m_thrSender == null || !m_thrSender.IsAlive)
				{
					m_thrSender = new System.Threading.Thread(new System.Threading.ThreadStart(senderThread));
					m_thrSender.IsBackground = true;
					m_thrSender.Start();
				}
			}
		}

		/// <summary>
		/// Polls the queue every 250 ms. lastRun starts at thread start and is reset after each
		/// send attempt, whether it succeeds or fails. For example, with the last send at t=0 and
		/// nothing queued since, a check just after t=60 s takes the lock and exits.
		/// </summary>
		private void senderThread()
		{
			DateTime lastRun = DateTime.Now;
			while (true)
			{
				if (m_EmailQueue.Count == 0)
				{
					// check for 1 minute
					if ((DateTime.Now - lastRun).TotalSeconds > 60)
					{
						lock (m_SyncAdd)
						{
							// An item may have been enqueued between the unlocked Count check and
							// taking the lock. QueueMessage saw a live thread in that case and
							// started no new one, so this thread must keep looping.
							if (m_EmailQueue.Count > 0)
								continue;

							// Clearing the field inside the lock lets the next QueueMessage start
							// a fresh sender.
							m_thrSender = null;
							break; // thread exit
						}
					}

					Thread.Sleep(250);
				}
				else
				{
					EmailItem em = m_EmailQueue.Dequeue();
					try
					{
						SendMessage(em);
					}
					catch (Exception e)
					{
						// The failure is reported rather than rethrown, so one bad message does
						// not end the thread.
						m_Reports.Error(EventViewerID.Email_sending_failed.ToString(), string.Format(m_Language.GetStatement(Locale.General,("Not able to send email to {0}\nError returned:{1}")),
							string.IsNullOrEmpty(em.To) ? m_Settings.ToAddress : em.To, e.Message));
					}
					lastRun = DateTime.Now;
				}
			}
		}

		/// <summary>
		/// Appends the alert time, the source (empty when null) and domain\machine name to the
		/// body. It then sends through the overload that uses the current settings.
		/// </summary>
		internal void SendMessage(EmailItem em)
		{
			string msg = em.MessageText + "<br>";
			msg += "<br>Alert created on: " + em.Time.ToShortDateString() + " - " + em.Time.ToLongTimeString() + "<br>";
			msg += "Source of alert: " + (em.Source != null ? em.Source.ToString() : null) + "<br>";
			msg += "Machine details: " + Environment.UserDomainName + @"\" + Environment.MachineName + "<br>";
            
			SendMessage(em.Subject, msg, em.To, em.Attachments);
		}


		public void SendMessage(string subj, string msg, string toAdr, string[] attachments)
		{
			SendMessage(subj, msg, toAdr, attachments, m_Settings);
		}

		/// <summary>
		/// Sends synchronously under m_SyncSend and returns without sending when the settings are
		/// disabled. Exceptions from the addresses, attachments or Send reach the caller;
		/// senderThread reports them.
		/// </summary>
		public void SendMessage(string subj, string msg, string toAdr, string[] attachments,
			MIEmailSettings sett)
		{
			lock (m_SyncSend)
			{
				if (!sett.Enabled)
					return;

				MailMessage message = new MailMessage();
				// When FromAddress is empty, UserName is used as the sender and for the credentials.
				message.From = new MailAddress(string.IsNullOrEmpty(sett.FromAddress) ? sett.UserName : sett.FromAddress);
				message.To.Add(string.IsNullOrEmpty(toAdr) ? sett.ToAddress : toAdr);
				
				// Concatenating with string.Empty turns a null subject into an empty one.
				message.Subject = string.Empty + subj;
				message.IsBodyHtml = true;
				message.Body = msg;

				// Each entry is treated as a file path for System.Net.Mail.Attachment. A null or
				// empty array adds nothing.
				if (attachments != null)
				{
					if (attachments.Length > 0)
					{
						for (int i = 0; i < attachments.Length; ++i)
							message.Attachments.Add(new System.Net.Mail.Attachment(attachments[i]));
					}
				}

				// A new SmtpClient is built per message from the given settings. The credential
				// user follows the same FromAddress-or-UserName choice as the sender address.
				SmtpClient smtp = new SmtpClient(sett.MailServer, sett.PortNo);
				smtp.Credentials = new NetworkCredential(string.IsNullOrEmpty(sett.FromAddress) ? sett.UserName : sett.FromAddress, sett.Password);
				// SSL as the e-mail settings page sets it.
				smtp.EnableSsl = sett.UseSSL;
				smtp.Send(message);
			}
		}

		/// <summary>
		/// The four combinations of IsVideo and IsSignalExists map to four settings flags. The
		/// subject and body use the same localized text, and the encoder name is the source.
		/// </summary>
		private void processEncoderSignalEvent(Engine.Events.EncoderSignalStatusEvent ev)
		{
			if (ev.IsVideo)
			{
				if (ev.IsSignalExists)
				{
					if (m_Settings.SendWhenVidSigRec)
						QueueMessage(new EmailItem(ev.EncoderName, m_Language.GetStatement(Locale.General, "Video signal available!"), m_Language.GetStatement(Locale.General, "Video signal available!")));
				}
				else
				{
					if (m_Settings.SendWhenVidSigLost)
						QueueMessage(new EmailItem(ev.EncoderName, m_Language.GetStatement(Locale.General, "VidSigLost"), m_Language.GetStatement(Locale.General, "VidSigLost")));
				}
			}
			else
			{
				if (ev.IsSignalExists)
				{
					if (m_Settings.SendWhenAudSigRec)
						QueueMessage(new EmailItem(ev.EncoderName, m_Language.GetStatement(Locale.General, "Audio signal available!"), m_Language.GetStatement(Locale.General, "Audio signal available!")));
				}
				else
				{
					if (m_Settings.SendWhenAudSigLost)
						QueueMessage(new EmailItem(ev.EncoderName, m_Language.GetStatement(Locale.General, "AudSigLost"), m_Language.GetStatement(Locale.General, "AudSigLost")));
				}
			}
		}

		/// <summary>
		/// The body lists the source, sub-folder and destination paths. The exception message and
		/// the comment are appended only when they are present. The subject text is not localized
		/// here.
		/// </summary>
		private void processFileTransferErrorEvent(Engine.Events.FileTransferFailedEvent ev)
		{
			if (m_Settings.SendWhenTransferFails)
			{
				string msg = "Source file: " + ev.SourceFilePath + "<br>sub-folder: " + ev.SubFilePath +
					"<br>destination: " + ev.DestinationPath + "<br>";

				if (ev.Exception != null)
					msg += "Message:" + ev.Exception.Message;

				if (!string.IsNullOrEmpty(ev.Message))
					msg += "<br>Comment:" + ev.Message;

				QueueMessage(new EmailItem(m_Language.GetStatement(Locale.General, "Manager"), "Failed transfers", msg));
			}
		}

		private void processDropStartedEvent(Engine.Events.EncoderDropStartedEvent ev)
		{
			if (m_Settings.SendWhenDropStarts)
				QueueMessage(new EmailItem(ev.EncoderName, m_Language.GetStatement(Locale.General, "Drop frame alert!"), m_Language.GetStatement(Locale.General, "Drop frame alert!")));
		}

		/// <summary>
		/// No settings flag is checked here. The event's data becomes the body.
		/// </summary>
		private void processBlackOrFreezeFrameEvent(Engine.Events.EncoderBlackOrFreezeFrameEvent ev)
		{
			QueueMessage(new EmailItem(ev.EncoderName, m_Language.GetStatement(Locale.General,"Alert"), ev.EventData));
		}
	}
}
