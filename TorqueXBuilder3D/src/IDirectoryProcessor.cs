using System.IO;

namespace TorqueXBuilder3D
{
    /// <summary>
    /// What ProjectUpdater.Recurse asks of a visitor while it walks a content folder.
    /// </summary>
    internal interface IDirectoryProcessor
    {
        bool DirectoryMatches(DirectoryInfo di);
        bool FileMatches(FileInfo fi);
        void OnMatchedDirectory(DirectoryInfo di);
        void OnMatchedFile(FileInfo fi);
    }
}
