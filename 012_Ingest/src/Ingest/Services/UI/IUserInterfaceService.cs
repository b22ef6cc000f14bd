/*
 * Entry point to user-interface services: message boxes, file dialogs, the settings window
 * manager, tooltips and the UI synchronization context. It also offers dialogs for encoders,
 * profiles, batch settings, audio, authentication and email, plus the supported file filter and
 * extensions.
 */
using Engine.Encoding;
using Engine.Settings;
using Engine.Utility;
using System.Collections.Generic;
using System.Threading;

namespace Ingest.Services.UI
{
    public interface IUserInterfaceService
    {
        IMessageBox MessageBox { get; }
        IFileDialog FileDialog { get; }
        IApplicationSettingsWindowManager ApplicationSettingsWindowManager { get; }
        /// <summary>
        /// Work from other threads can be passed to this context's Post or Send to run where the
        /// context dispatches.
        /// </summary>
        SynchronizationContext UISynchronizationContext { get; }
        IToolTipProvider ToolTipProvider { get; }
        string SupportedFilesFilter { get; }
        IList<string> SupportedFileExtensions { get; }
        string DefaultEncoderNameFormat { get; }
        void ShowApplicationOptions();
        bool ShowProfilesEditor(IIngestEncoder enc);
        IIngestEncoder ShowAddEncoder();
        bool EditEncoder(IIngestEncoder enc);
        bool ShowBatchCaptureSettings(BatchCaptureSettings sett);
        bool ShowBatchRecorderSettings(BatchRecorderSettings sett);
        void ShowAudioDialog();
        Engine.Security.MISecurityResult ShowAuthenticationWindow(string opName, string defPass);
        void ShowSendEmail(string toAdr, string subj, string content, string[] atc);
    }
}
