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

    /// <summary>
    /// The content pipeline importer and processor for a file extension. Both null means the
    /// file is copied to the output folder. ProjectUpdater keeps a nested class of this name,
    /// which hides this one inside it.
    /// </summary>
    internal class ContentPipelineNodeData
    {
        public string importer;
        public string processor;

        public ContentPipelineNodeData()
        {
        }

        public ContentPipelineNodeData(string importer, string processor)
        {
            this.importer = importer;
            this.processor = processor;
        }
    }
}
