/*
 * Tooltip source that can be switched on and off and attaches caption text to any control object.
 */
namespace Ingest.Services.UI
{
    public interface IToolTipProvider
    {
        bool Active { get; set; }
        void SetToolTip(object control, string caption);
    }
}
