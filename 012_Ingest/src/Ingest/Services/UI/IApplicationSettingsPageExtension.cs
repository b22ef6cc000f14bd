/*
 * Named, titled factory that creates an application settings page.
 */
namespace Ingest.Services.UI
{
    public interface IApplicationSettingsPageExtension
    {
        string Name { get; }
        string Text { get; set; }
        IApplicationSettingsPage CreatePage();
    }
}
