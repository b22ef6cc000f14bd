/*
 * A plain settings record of the e-mail alert account and the events that send a mail, which
 * CopyTo copies field by field into an existing instance.
 */
namespace Engine.Settings
{
    /// <summary>
    /// E-mail alerts kept in Settings.xml: the SMTP account and the events that send a mail.
    /// </summary>
    public class MIEmailSettings
    {
        public bool Enabled;
        public string FromAddress;
        public string UserName;
        public string ToAddress;
        public string Password;
        public string MailServer;
        public int PortNo;
        public bool UseSSL;

        /// <summary>
        /// Each flag turns on mail for one kind of event.
        /// </summary>
        public bool SendWhenVidSigRec;
        public bool SendWhenVidSigLost;
        public bool SendWhenAudSigRec;
        public bool SendWhenAudSigLost;
        public bool SendWhenTransferFails;
        public bool SendWhenDropStarts;

        public MIEmailSettings()
        {
            // 25 is the standard SMTP port, and a value set after construction replaces it.
            PortNo = 25;
        }

        /// <summary>
        /// Overwrites every field of dest, so dest must not be null; strings are shared, which is
        /// enough since strings cannot change.
        /// </summary>
        public void CopyTo(MIEmailSettings dest)
        {
            dest.Enabled = this.Enabled;
            dest.FromAddress = this.FromAddress;
            dest.UserName = this.UserName;
            dest.ToAddress = this.ToAddress;
            dest.Password = this.Password;
            dest.MailServer = this.MailServer;
            dest.PortNo = this.PortNo;
            dest.UseSSL = this.UseSSL;
            dest.SendWhenVidSigRec = this.SendWhenVidSigRec;
            dest.SendWhenVidSigLost = this.SendWhenVidSigLost;
            dest.SendWhenAudSigRec = this.SendWhenAudSigRec;
            dest.SendWhenAudSigLost = this.SendWhenAudSigLost;
            dest.SendWhenTransferFails = this.SendWhenTransferFails;
            dest.SendWhenDropStarts = this.SendWhenDropStarts;
        }
    }
}
