/*
 * Email alerting whose settings can be updated, and whose messages are queued or sent directly
 * with attachments, optionally with per-call settings.
 */
using System;

namespace Ingest.Services.Alerters
{
    public interface IEmailAlerter : IDisposable
    {
        void UpdateSettings(Engine.Settings.MIEmailSettings sett);
        void QueueMessage(EmailItem em);
        void SendMessage(string subj, string msg, string toAdr, string[] attachments);
        void SendMessage(string subj, string msg, string toAdr, string[] attachments,Engine.Settings.MIEmailSettings sett);
        void Dispose();
    }

}
