/*
 * Contract for listing drives and the subdirectories of a given path, each as a string array.
 */
namespace Engine.Controls
{
	public interface IFolderInfoProvider
    {
		string[] GetDrives();
		string[] GetSubDirectories(string _path);
	}
}
