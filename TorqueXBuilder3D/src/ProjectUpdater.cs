/*
 * Brings an MSBuild project's item list in line with the files on disk. Update opens the given
 * .csproj, follows its first NestedContentProject entry whose file exists, and loads that nested
 * project. It drops Content, Compile and None items whose files are gone and records the Include
 * paths that remain. It then hands the document and that record to a second ProjectUpdater
 * instance, which Recurse drives as an IDirectoryProcessor over the nested project's directory
 * tree. That instance gathers unlisted files with registered extensions into one new ItemGroup,
 * which Update appends before saving the nested project over itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace TorqueXBuilder3D
{
    /// <summary>
    /// Plays two roles: an instance from the parameterless constructor runs Update, while the
    /// scanning members rely on the fields set by the five-argument constructor.
    /// </summary>
    class ProjectUpdater : IDirectoryProcessor
    {
        // path to the rootdirectory of the project
        string _rootDir;

        public ProjectUpdater()
        {
        }

        #region Update project content
        /// <summary>
        /// Update .csproj with new content files
        /// </summary>
        /// <param name="ProjectPath">Path to .csproj file</param>
        /// <returns></returns>
        public bool Update(string ProjectPath)
        {
            // Both flags are fixed. External true makes the save overwrite the nested project
            // instead of writing a ".new" copy, and Remove true drops items whose files are
            // missing.
            bool External =true;
            bool Remove =true;

            string ProjectName = ProjectPath;

            // Null, empty or whitespace-only paths throw, while a path that names no file returns
            // false just below.
            if (ProjectName == null || ProjectName.Trim() == String.Empty)
            {
                throw new Exception("No Path to .csproj file specified, supply one on command line or hardcode.");
            }

            // source project, the current source code or whatever Project we want to add XNA content for
            FileInfo srcProject = new FileInfo(ProjectName);

            if (!srcProject.Exists)
            {
                return false;
            }
            string sPath = srcProject.Directory.ToString();
            string pName = srcProject.Name;
            string xmlNamespace = @"http://schemas.microsoft.com/developer/msbuild/2003";
            bool import = true;
            XmlDocument srcDoc = new XmlDocument();

            srcDoc.Load(sPath + @"\" + pName);

            XmlNamespaceManager nsmgrs = new XmlNamespaceManager(srcDoc.NameTable);
            nsmgrs.AddNamespace("n", xmlNamespace);
            XmlElement rootnodes = srcDoc.DocumentElement;

            // From here ProjectName is the outer project's directory plus a backslash, and the
            // nested project's relative Include is appended to it. For example,
            // "C:\Game\Game.csproj" with Include "Content\Content.contentproj" gives
            // "C:\Game\Content\Content.contentproj".
            ProjectName = srcProject.Directory.ToString() + @"\";

      

            //In case we need the reference files
            XmlNodeList nodesToSearch = rootnodes.SelectNodes("descendant::n:NestedContentProject", nsmgrs);
            Boolean MissingFiles = false;
            foreach (XmlNode xn in nodesToSearch)
            {
                
                    // Only a nested project whose file exists is appended. With several valid ones
                    // the first is taken.
                    if (NodeIsValid(sPath, xn))
                    {
                        ProjectName += xn.Attributes.GetNamedItem("Include").Value;
                        break;
                      }
                
            }

            // source project, the current source code or whatever Project we want to add XNA content for
            srcProject = new FileInfo(ProjectName);

            // If no nested project entry passed the check, ProjectName is still only a directory
            // path, FileInfo.Exists is false for a directory, and Update returns false here.
            if (!srcProject.Exists)
            {
                return false;
            }
            sPath = srcProject.Directory.ToString();
            pName = srcProject.Name;
            xmlNamespace = @"http://schemas.microsoft.com/developer/msbuild/2003";
            import = true;

          


            // The nested project replaces the outer one: all later lookups, removals and the final
            // save act on it, and sPath becomes the root both for resolving Include paths and for
            // the disk scan.
            srcDoc = new XmlDocument();

            srcDoc.Load(sPath + @"\" + pName);

            nsmgrs = new XmlNamespaceManager(srcDoc.NameTable);
            nsmgrs.AddNamespace("n", xmlNamespace);
            rootnodes = srcDoc.DocumentElement;

       



            //add in new files
            Dictionary<string, bool> existingContent = new Dictionary<string, bool>();
            nodesToSearch = rootnodes.SelectNodes("descendant::n:Content", nsmgrs);
           Boolean Removed = false;

            foreach (XmlNode xn in nodesToSearch.Cast<XmlNode>().ToList())
            {
                // The same Include seen twice is recorded once; the ContainsKey check keeps Add
                // from throwing on duplicates.
                if (NodeIsValid(sPath, xn))
                {
                    string Include = xn.Attributes.GetNamedItem("Include").Value;
                    if (!existingContent.ContainsKey(Include))
                    {
                        existingContent.Add(Include, true);
                    }
                }
                else
                {
                    // Entries whose file is gone are detached from the document. The loop runs
                    // over a copy of the SelectNodes list, so removing a node does not upset the
                    // iteration.
                    if (Remove)
                    {
                        Removed = true;
                        xn.ParentNode.RemoveChild(xn);
                    }
                }
            }

            // Compile and None items get the same check and removal, because OnMatchedFile writes
            // new items under those two element names.
            nodesToSearch = rootnodes.SelectNodes("descendant::n:Compile", nsmgrs);

            foreach (XmlNode xn in nodesToSearch.Cast<XmlNode>().ToList())
            {
                if (NodeIsValid(sPath, xn))
                {
                    string Include = xn.Attributes.GetNamedItem("Include").Value;
                    if (!existingContent.ContainsKey(Include))
                    {
                        existingContent.Add(Include, true);
                    }
                }
                else
                {
                    if (Remove)
                    {
                        Removed = true;
                        xn.ParentNode.RemoveChild(xn);
                    }
                }
            }
            nodesToSearch = rootnodes.SelectNodes("descendant::n:None", nsmgrs);

            foreach (XmlNode xn in nodesToSearch.Cast<XmlNode>().ToList())
            {
                if (NodeIsValid(sPath, xn))
                {
                    string Include = xn.Attributes.GetNamedItem("Include").Value;
                    if (!existingContent.ContainsKey(Include))
                    {
                        existingContent.Add(Include, true);
                    }
                }
                else
                {
                    if (Remove)
                    {
                        Removed = true;
                        xn.ParentNode.RemoveChild(xn);
                    }
                }
            }




            // The scanning instance shares srcDoc, so the elements it creates belong to the
            // document that is saved. Its ItemGroup stays null unless the scan adds at least one
            // file.
            ProjectUpdater pu = new ProjectUpdater(srcDoc, sPath, existingContent, xmlNamespace, import);
            ProjectUpdater.Recurse(new DirectoryInfo(sPath), pu);
            XmlNode newIG = pu.ItemGroup;

            
            string fileName;

            // The file is written only when something changed, through a new group, a removal or
            // both. Both branches return true, so the result says whether the nested project was
            // found, not whether it was saved.
            if (newIG != null||Removed)
            {
                if (newIG != null)
                    rootnodes.AppendChild(newIG);

                fileName = pName;
                if (!External)
                    fileName += ".new";
                srcDoc.Save(sPath + @"\" + fileName);
                return true;
            }
            else
            {
                return true;
            }
        }
        #endregion


        /// <summary>
        /// Walks depth-first. Every file in dir is offered to FileMatches before any subdirectory
        /// is entered, and a subdirectory rejected by DirectoryMatches is skipped with everything
        /// beneath it. OnMatchedDirectory runs just before the descent.
        /// </summary>
        public static void Recurse(DirectoryInfo dir, IDirectoryProcessor matchData)
        {
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo fi in files)
            {
                if (matchData.FileMatches(fi))
                {
                    matchData.OnMatchedFile(fi);
                }
            }

            DirectoryInfo[] dirs = dir.GetDirectories();
            foreach (DirectoryInfo di in dirs)
            {
                if (matchData.DirectoryMatches(di))
                {
                    matchData.OnMatchedDirectory(di);
                    Recurse(di, matchData);
                }
            }
        }

        /// <summary>
        /// Check if an item in an existing xnb file exists and is valid
        /// </summary>
        /// <param name="rootDir"></param>
        /// <param name="contentNode"></param>
        /// <returns></returns>
        public static bool NodeIsValid(string rootDir, XmlNode contentNode)
        {
           
                // A node with no Include attribute, or an empty one, counts as valid, so only
                // items naming a file absent under rootDir are reported invalid. For example,
                // rootDir "C:\Game\Content" with Include "Textures\grass.png" checks
                // "C:\Game\Content\Textures\grass.png".
                XmlNode include = contentNode.Attributes.GetNamedItem("Include");

                if (include == null)
                 {
                  
                return true;
                 }

                string includeName = include.Value;
                    if (includeName == null || includeName == string.Empty)
                    {
                       
                    return true;
                    }

                FileInfo fi = new FileInfo(rootDir + Path.DirectorySeparatorChar + includeName);


                if (fi.Exists)
                {
                   
                    return true;
                }
                else
                {
                    return false;
                }
        

       
        }
     



        public ProjectUpdater(XmlDocument rootDoc, string rootDir, Dictionary<string, bool> existingContent, string xmlNamespace, bool importImagesAsSprites)  
        {
            _xmlNamespace = xmlNamespace;
            _rootDoc = rootDoc;
            _rootDir = rootDir;
            _existingContent = existingContent;

            // Directory names are compared exactly and case-sensitively with di.Name, so "Bin" or
            // ".SVN" would still be scanned.
            _directoriesToExclude.Add(".svn", true);
            _directoriesToExclude.Add("bin", true);
            _directoriesToExclude.Add("obj", true);


            // Keys carry the leading dot because they are compared with FileInfo.Extension,
            // case-sensitively, so ".PNG" files are not picked up. Entries built with the
            // parameterless constructor have no importer or processor, and their items are set to
            // copy to the output directory instead.
            _extensionsToInclude.Add(".xap", new ContentPipelineNodeData("XactImporter", "XactProcessor"));

            string processor = String.Empty;
           
                processor = "TextureProcessor";


          
                _extensionsToInclude.Add(".gif", new ContentPipelineNodeData("TextureImporter", processor));
                _extensionsToInclude.Add(".png", new ContentPipelineNodeData("TextureImporter", processor));
                _extensionsToInclude.Add(".jpg", new ContentPipelineNodeData("TextureImporter", processor));
                _extensionsToInclude.Add(".tga", new ContentPipelineNodeData("TextureImporter", processor));
                _extensionsToInclude.Add(".fx", new ContentPipelineNodeData("EffectImporter", "EffectProcessor"));
            _extensionsToInclude.Add(".raw", new ContentPipelineNodeData());
            _extensionsToInclude.Add(".dts", new ContentPipelineNodeData());
            _extensionsToInclude.Add(".dsq", new ContentPipelineNodeData());

            _extensionsToInclude.Add(".xml", new ContentPipelineNodeData());
            _extensionsToInclude.Add(".txscene", new ContentPipelineNodeData());
            _extensionsToInclude.Add(".wav", new ContentPipelineNodeData());
            _extensionsToInclude.Add(".hlsl", new ContentPipelineNodeData());
            _extensionsToInclude.Add(".h", new ContentPipelineNodeData());
        }

        /// <summary>
        /// Null until OnMatchedFile adds the first item.
        /// </summary>
        public XmlNode ItemGroup
        {
            get
            {
                return _itemGroup;
            }
        }

        #region IDirectoryProcessor Members

        public bool DirectoryMatches(DirectoryInfo di)
        {
            if (_directoriesToExclude.ContainsKey(di.Name))
            {
                return false;
            }
            return true;
        }

        public bool FileMatches(FileInfo fi)
        {
            string ext = fi.Extension;
            if (!_extensionsToInclude.ContainsKey(ext))
                return false;
            return true;
        }

        public void OnMatchedDirectory(DirectoryInfo di)
        {
        }

        public void OnMatchedFile(FileInfo fi)
        {
            
            // Cuts everything up to and including _rootDir and the separator after it, then turns
            // slashes into backslashes. For _rootDir "C:\Game\Content" and file
            // "C:\Game\Content\Textures\grass.png" this yields "Textures\grass.png", the same form
            // as the Include values collected in Update.
            string includeName = fi.FullName.Substring(fi.FullName.IndexOf(_rootDir) + _rootDir.Length + 1).Replace('/', '\\');
            if (_existingContent.ContainsKey(includeName))
                return;
            
            // The group is created on the first new file, so ItemGroup stays null when nothing is
            // added.
            if (_itemGroup == null)
            {
                _itemGroup = _rootDoc.CreateElement( "ItemGroup", _xmlNamespace);
            }


            XmlNode node = null;
            //Compile suffixes
            if (fi.Name.EndsWith("jpg") || fi.Name.EndsWith("png") || fi.Name.EndsWith("tga") || fi.Name.EndsWith("gif") || fi.Name.EndsWith("xap") || fi.Name.EndsWith("x") || fi.Name.EndsWith("fbx")|| fi.Name.EndsWith("xsi"))
            {
                node = _rootDoc.CreateElement("Compile", _xmlNamespace);
            }

            //None suffixes
            if(fi.Name.EndsWith("xml") || fi.Name.EndsWith("txscene") || fi.Name.EndsWith("dts") || fi.Name.EndsWith("dsq") || fi.Name.EndsWith("raw") || fi.Name.EndsWith("wav") || fi.Name.EndsWith("hlsl") || fi.Name.EndsWith("h"))
            {
                node = _rootDoc.CreateElement("None", _xmlNamespace);
  
            }

          
          



            XmlAttribute includeAttribute = _rootDoc.CreateAttribute("Include");
            includeAttribute.Value = includeName;
            node.Attributes.Append(includeAttribute);


            // The lookup cannot miss, because Recurse calls this method only after FileMatches has
            // found the extension in the same dictionary.
            ContentPipelineNodeData data = _extensionsToInclude[fi.Extension];
            
            
            AddContentPipelineNodes(data.importer, data.processor, _rootDoc, node);

          

            // Name holds the file name without its extension, for example "grass.png" gives
            // "grass".
            XmlNode nameNode = _rootDoc.CreateElement("Name", _xmlNamespace);
            string name = fi.Name;
            if (fi.Extension != null && fi.Extension != String.Empty)
                name = name.Substring(0, name.IndexOf(fi.Extension));
            nameNode.InnerText = name;
            node.AppendChild(nameNode);

            _itemGroup.AppendChild(node);
        }



        /// <summary>
        /// An item with neither importer nor processor gets CopyToOutputDirectory set to
        /// PreserveNewest. Otherwise Importer and then Processor child elements are appended, each
        /// only when its value is non-null. Children are created in root with the stored namespace,
        /// so root has to be the document that owns node.
        /// </summary>
        public void AddContentPipelineNodes(string importer, string processor, XmlDocument root, XmlNode node)
    {
        bool bHasPipelineNodes = (importer != null || processor != null);
        if (!bHasPipelineNodes)
        {
            XmlNode copyLocalNode = root.CreateElement("CopyToOutputDirectory", _xmlNamespace);
            copyLocalNode.InnerText = "PreserveNewest";
            node.AppendChild(copyLocalNode);
        }
        if (importer != null)
        {
            XmlNode importerNode = root.CreateElement("Importer", _xmlNamespace);
            importerNode.InnerText = importer;
            node.AppendChild(importerNode);
        }
        if (processor != null)
        {
            XmlNode processorNode = root.CreateElement("Processor", _xmlNamespace);
            processorNode.InnerText = processor;
            node.AppendChild(processorNode);

        }
        
    }
        #endregion

    
        Dictionary<string, bool> _directoriesToExclude = new Dictionary<string, bool>();
        Dictionary<string, ContentPipelineNodeData> _extensionsToInclude = new Dictionary<string, ContentPipelineNodeData>();
        Dictionary<string, bool> _existingContent;
        XmlNode _itemGroup;
        XmlDocument _rootDoc;
        string _xmlNamespace;
    }

    /// <summary>
    /// Importer and processor names for one file extension. Either may be null, and the
    /// parameterless constructor leaves both null.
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
