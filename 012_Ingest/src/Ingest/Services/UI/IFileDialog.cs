/*
 * File and folder pickers that return the chosen path as a string, or several paths from
 * SelectFileMulti; filters, default directories and titles are passed in.
 */
namespace Ingest.Services.UI
{
    public interface IFileDialog
    {
        string NewFile(string filter, string defDir, string defaultExt);

        string SelectFile(string filter, string defDir);

        string[] SelectFileMulti(string filter, string defDir);
        
        string SelectFile(string filter, int filterIndex, string defDir, string defFile);

        string SelectFolder(string defDir);

        string SelectFolderWithInput(string defDir, string customTitle, object ownerWindow);
    }
}
