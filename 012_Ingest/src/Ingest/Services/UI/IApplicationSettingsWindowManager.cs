/*
 * Keeps registered settings-page extensions and shows the application settings window.
 */
using System.Collections.Generic;

namespace Ingest.Services.UI
{
    public interface IApplicationSettingsWindowManager
    {
        IList<IApplicationSettingsPageExtension> RegisteredPages { get; }

        void RegisterPage(IApplicationSettingsPageExtension pg);
        void ShowSettingsWindow();
    }
}
