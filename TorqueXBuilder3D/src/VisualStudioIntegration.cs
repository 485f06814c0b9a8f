/*
 * Builds MSBuild XML for a content project and reads which content an existing project already
 * lists. The constructor stores a target XmlDocument, a root directory, the set of files already
 * present and the MSBuild namespace, and fills the excluded directory names and the included
 * extensions with their importer and processor. Through IDirectoryProcessor, a directory walker
 * filters with DirectoryMatches and FileMatches and calls OnMatchedFile, which turns each new file
 * into a Compile or None element appended to a lazily created ItemGroup. Separately,
 * OpenProjectFile follows a .csproj to its first existing nested content project and fills
 * ContentFiles from its Content, Compile and None items.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Linq;

namespace TorqueXBuilder3D
{
    class VisualStudioIntegration : IDirectoryProcessor
    {
        /// <summary>
        /// Directory names rejected by DirectoryMatches; lookup is exact and case-sensitive.
        /// </summary>
        private Dictionary<string, bool> _directoriesToExclude = new Dictionary<string, bool>();

        /// <summary>
        /// Keyed by extension with its leading dot, e.g. ".png"; FileMatches and OnMatchedFile both
        /// index it with FileInfo.Extension, so "a.PNG" is not included.
        /// </summary>
        private Dictionary<string, ContentPipelineNodeData> _extensionsToInclude =
            new Dictionary<string, ContentPipelineNodeData>();
        /// <summary>
        /// Used as a set of Include paths gathered by OpenProjectFile; every value stored is true.
        /// </summary>
        private Dictionary<string, bool> _contentFiles = new Dictionary<string, bool>();

        public Dictionary<string, bool> ContentFiles
        {
            get
            {
                return _contentFiles;
            }
        }


        private string _rootDir;
        /// <summary>
        /// Relative paths already in the project; OnMatchedFile skips any file whose relative path
        /// is a key here.
        /// </summary>
        private Dictionary<string, bool> _existingContent;
        /// <summary>
        /// Stays null until OnMatchedFile handles a file not in _existingContent.
        /// </summary>
        private XmlNode _itemGroup;
        private XmlDocument _rootDoc;
        private string _xmlNamespace;

        /// <summary>
        /// Leaves both lookup tables empty, so FileMatches returns false for every file.
        /// </summary>
        public VisualStudioIntegration()
        {
        }

        public VisualStudioIntegration(XmlDocument rootDoc, string rootDir, Dictionary<string, bool> existingContent, string xmlNamespace, bool importImagesAsSprites)
        {
            _xmlNamespace = xmlNamespace;
            _rootDoc = rootDoc;
            _rootDir = rootDir;
            _existingContent = existingContent;
            //Directories to exclude
            _directoriesToExclude.Add(".svn", true);
            _directoriesToExclude.Add("bin", true);
            _directoriesToExclude.Add("obj", true);

            ///Extensions to include and what content processing pipeline tasks to execute on
            ///the content if any
            _extensionsToInclude.Add(".xap", new ContentPipelineNodeData("XactImporter", "XactProcessor"));
            _extensionsToInclude.Add(".gif", new ContentPipelineNodeData("TextureImporter", "TextureProcessor"));
            _extensionsToInclude.Add(".png", new ContentPipelineNodeData("TextureImporter", "TextureProcessor"));
            _extensionsToInclude.Add(".jpg", new ContentPipelineNodeData("TextureImporter", "TextureProcessor"));
            _extensionsToInclude.Add(".fx", new ContentPipelineNodeData("EffectImporter", "EffectProcessor"));
            _extensionsToInclude.Add(".x", new ContentPipelineNodeData("XImporter", "ModelProcessor"));
            _extensionsToInclude.Add(".fbx", new ContentPipelineNodeData("FBXImporter", "ModelProcessor"));
            // Entries built without arguments carry the parameterless importer and processor; when
            // both are null, AddContentPipelineNodes writes CopyToOutputDirectory instead of
            // pipeline tags.
            _extensionsToInclude.Add(".xsi", new ContentPipelineNodeData());
            _extensionsToInclude.Add(".dts", new ContentPipelineNodeData());
            _extensionsToInclude.Add(".dsq", new ContentPipelineNodeData());
            _extensionsToInclude.Add(".xml", new ContentPipelineNodeData());
            _extensionsToInclude.Add(".txscene", new ContentPipelineNodeData());
            _extensionsToInclude.Add(".wav", new ContentPipelineNodeData());
            _extensionsToInclude.Add(".hlsl", new ContentPipelineNodeData());
            _extensionsToInclude.Add(".h", new ContentPipelineNodeData());
        }

        /// <summary>
        /// Returns 0 when the main project or its nested content project file does not exist, 1
        /// after scanning; throws only on a null or blank path.
        /// </summary>
        public int OpenProjectFile(string ProjectPath)
        {
            bool CleanContentFile = true;
            string PathToProject = ProjectPath;
            if (PathToProject == null || PathToProject.Trim() == string.Empty)
            {
                throw new Exception("No Path to .csproj file specified, supply one on command line or hardcode.");
            }

            FileInfo fiProject = new FileInfo(PathToProject);
            if (!fiProject.Exists)
            {
                return 0;
            }

            string strProjPath = fiProject.Directory.ToString();
            string strProjName = fiProject.Name;

            XmlDocument oXML = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            oXML.XmlResolver = null;
            oXML.Load(strProjPath + "\\" + strProjName);

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(oXML.NameTable);


            // Binding the MSBuild namespace to prefix "n" is needed because unprefixed XPath names
            // match only elements in no namespace.
            string xmlNamespace = "http://schemas.microsoft.com/developer/msbuild/2003";
            nsmgr.AddNamespace("n", xmlNamespace);
            XmlElement root = oXML.DocumentElement;

            // The nested content project path is taken relative to the main project folder; the
            // first valid NestedContentProject appends its Include.
            PathToProject = fiProject.Directory.ToString() + @"\";

            //Get all sub elements from NestedContentProject
            XmlNodeList nodeList = root.SelectNodes("descendant::n:NestedContentProject", nsmgr);

            foreach (XmlNode n in nodeList)
            {
                // If no node passes, PathToProject stays the folder path ending in a backslash;
                // FileInfo.Exists is false for a directory, so the second check returns 0.
                if (NodeIsValid(strProjPath, n))
                {
                    PathToProject += n.Attributes.GetNamedItem("Include").Value;
                    break;
                }
            }

            ///Load the Content project to inspect the content within

            fiProject = new FileInfo(PathToProject);
            if (!fiProject.Exists)
            {
                return 0;
            }

            strProjPath = fiProject.Directory.ToString();
            strProjName = fiProject.Name;

            oXML = new XmlDocument();
            oXML.XmlResolver = null;
            oXML.Load(strProjPath + "\\" + strProjName);

            nsmgr = new XmlNamespaceManager(oXML.NameTable);


            xmlNamespace = "http://schemas.microsoft.com/developer/msbuild/2003";
            nsmgr.AddNamespace("n", xmlNamespace);
            root = oXML.DocumentElement;

            /// Find all content, compile and none elements and add them to the _contentFiles dictionary.
            /// This dictionary will be read later on.
            nodeList = root.SelectNodes("descendant::n:Content", nsmgr);
            // Copied to a list first so invalid nodes can be removed from the document inside the
            // loop.
            foreach (XmlNode n in nodeList.Cast<XmlNode>().ToList())
            {
                if (NodeIsValid(strProjPath, n))
                {
                    string strNodeText = n.Attributes.GetNamedItem("Include").Value;
                    // An Include listed under several item types is recorded once.
                    if (_contentFiles.ContainsKey(strNodeText) == false)
                        _contentFiles.Add(strNodeText, true);
                }
                else
                    if (CleanContentFile)
                    {
                        // Reached when the Include names a file missing beside the content
                        // project; the node is dropped from this loaded document.
                        n.ParentNode.RemoveChild(n);
                    }

            }

            nodeList = root.SelectNodes("descendant::n:Compile", nsmgr);
            foreach (XmlNode n in nodeList.Cast<XmlNode>().ToList())
            {
                if (NodeIsValid(strProjPath, n))
                {
                    string strNodeText = n.Attributes.GetNamedItem("Include").Value;
                    if (_contentFiles.ContainsKey(strNodeText) == false)
                        _contentFiles.Add(strNodeText, true);
                }
                else
                    if (CleanContentFile)
                    {
                        n.ParentNode.RemoveChild(n);
                    }
            }

            nodeList = root.SelectNodes("descendant::n:None", nsmgr);
            foreach (XmlNode n in nodeList.Cast<XmlNode>().ToList())
            {
                if (NodeIsValid(strProjPath, n))
                {
                    string strNodeText = n.Attributes.GetNamedItem("Include").Value;
                    if (_contentFiles.ContainsKey(strNodeText) == false)
                        _contentFiles.Add(strNodeText, true);
                }
                else
                    if (CleanContentFile)
                    {
                        n.ParentNode.RemoveChild(n);
                    }
            }

            return 1;

        }
        /// <summary>
        /// A node with no Include, or an empty one, counts as valid; otherwise the file must exist
        /// under rootDir, e.g. "C:\Game\Content" plus "Textures\a.png" checks
        /// "C:\Game\Content\Textures\a.png".
        /// </summary>
        public static bool NodeIsValid(string rootDir, XmlNode contentNode)
        {
            XmlNode includeItem = contentNode.Attributes.GetNamedItem("Include");
            if (includeItem == null)
            {
               return true;
            }
            string includeFile = includeItem.Value;
            if (includeFile == null || includeFile == string.Empty)
            {
                return true;
            }

            FileInfo item = new FileInfo(rootDir + Path.DirectorySeparatorChar + includeFile);
            return item.Exists;
        }

        #region IDirectoryProcessor Members

        public XmlNode ItemGroup
        {
            get { return _itemGroup; }
        }

        /// <summary>
        /// Compares only the directory's own name, so any folder named bin, obj or .svn is rejected
        /// wherever it sits.
        /// </summary>
        public bool DirectoryMatches(DirectoryInfo di)
        {
            if (_directoriesToExclude.ContainsKey(di.Name))
                return false;
            return true;
        }



        public bool FileMatches(FileInfo fi)
        {
            string key = fi.Extension;
            if (_extensionsToInclude.ContainsKey(key) == false)
                return false;
            return true;
            
        }

        /// <summary>
        /// Directories add nothing to the project; only files produce elements.
        /// </summary>
        public void OnMatchedDirectory(DirectoryInfo di)
        {
           
        }

        /// <summary>
        /// The relative path is the text after the first occurrence of _rootDir plus one separator:
        /// root "C:\Game\Content" and file "C:\Game\Content\Models\ship.fbx" give
        /// "Models\ship.fbx".
        /// </summary>
        public void OnMatchedFile(FileInfo fi)
        {
            /// get the relative path first
            string strRelativeFilename = fi.FullName.Substring(fi.FullName.IndexOf(_rootDir) + _rootDir.Length + 1);

            ///check to see if its been added
            if (_existingContent.ContainsKey(strRelativeFilename) == true)
                return;

            // Created by _rootDoc but not inserted into it here; callers read it through
            // ItemGroup.
            if(_itemGroup == null)
                _itemGroup = _rootDoc.CreateElement("ItemGroup", _xmlNamespace);

            XmlNode subNode =null;
            // These checks run in order and a later match overwrites subNode; ".fx", ".x" and
            // ".fbx" all end in "x", so they become Compile, while ".xml", ".xsi" and the others
            // in the last group become None.
            if(fi.Name.EndsWith("jpg") || fi.Name.EndsWith("png") || fi.Name.EndsWith("gif") || fi.Name.EndsWith("xap"))
            {
                subNode  = _rootDoc.CreateElement("Compile", _xmlNamespace);
            }
            if (fi.Name.EndsWith("x") || fi.Name.EndsWith("fbx"))
            {
                subNode = _rootDoc.CreateElement("Compile", _xmlNamespace);
            }
            if (fi.Name.EndsWith("xml") || fi.Name.EndsWith("txscene") || fi.Name.EndsWith("xsi") || fi.Name.EndsWith("dts") || fi.Name.EndsWith("dsq") || fi.Name.EndsWith("wav") || fi.Name.EndsWith("hlsl") || fi.Name.EndsWith("h"))
            {
                subNode = _rootDoc.CreateElement("None", _xmlNamespace);
            }

            XmlAttribute fileNameAttribute = _rootDoc.CreateAttribute("Include");
            fileNameAttribute.Value = strRelativeFilename;
            // Every included extension sets subNode above.
            subNode.Attributes.Append(fileNameAttribute);

            // FileMatches has already required this key, and the lookup is by the same exact
            // extension.
            ContentPipelineNodeData pipelineData = _extensionsToInclude[fi.Extension];
            AddContentPipelineNodes(pipelineData.importer, pipelineData.processor, _rootDoc, subNode);

            XmlNode nameNode = _rootDoc.CreateElement("Name", _xmlNamespace);
            string assetName = fi.Name;
            // Cuts at the first occurrence of the extension, so "ship.fbx" gives the asset name
            // "ship".
            if(fi.Extension != null  && fi.Extension != string.Empty)
                assetName = assetName.Substring(0, assetName.IndexOf(fi.Extension));
            nameNode.InnerText = assetName;
            subNode.AppendChild(nameNode);

            _itemGroup.AppendChild(subNode);
        }

        /// <summary>
        /// Appends children to node in a fixed order: CopyToOutputDirectory when both values are
        /// null, then Importer, then Processor; a ".png" item gets Importer TextureImporter and
        /// Processor TextureProcessor.
        /// </summary>
        public void AddContentPipelineNodes(string importer, string processor, XmlDocument root, XmlNode node)
        {
            XmlNode subNode;

            // Only when both importer and processor are null is the file copied to output with
            // PreserveNewest instead.
            bool hasPipelineNodes = (importer != null || processor != null);
            if (!hasPipelineNodes)
            {
                // Uses _xmlNamespace, not the namespace of root, so these tags match the other
                // elements this class creates.
                subNode = root.CreateElement("CopyToOutputDirectory", _xmlNamespace);
                subNode.InnerText = "PreserveNewest";
                node.AppendChild(subNode);
            }

            if (importer != null)
            {
                subNode = root.CreateElement("Importer", _xmlNamespace);
                subNode.InnerText = importer;
                node.AppendChild(subNode);
            }
            if (processor != null)
            {
                subNode = root.CreateElement("Processor", _xmlNamespace);
                subNode.InnerText = processor;
                node.AppendChild(subNode);
            }
        }
        #endregion
    }
}
