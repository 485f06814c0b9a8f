using System.Xml;

namespace TorqueXBuilder3D
{
    /// <summary>
    /// Reads the output folder and assembly name of a game's .csproj (MSBuild 2003 format).
    /// </summary>
    internal class ProjectReader
    {
        private XmlDocument _doc = new XmlDocument();
        private XmlNamespaceManager _ns;
        private string _csprojPath;
        private string _outputPath = @"bin\x86\Debug";
        private string _outputAssemblyName;

        public ProjectReader(string csprojPath)
        {
            _csprojPath = csprojPath;
            _doc.Load(csprojPath);
            _ns = new XmlNamespaceManager(_doc.NameTable);
            _ns.AddNamespace("m", "http://schemas.microsoft.com/developer/msbuild/2003");

            // The Debug configuration's folder comes first: OpenProject switches to Release when
            // that folder holds no data. Without a Debug group the first OutputPath is taken.
            XmlNode node = _doc.SelectSingleNode("//m:PropertyGroup[contains(@Condition,'Debug')]/m:OutputPath", _ns);
            if (node == null)
            {
                node = _doc.SelectSingleNode("//m:OutputPath", _ns);
            }
            if (node != null)
            {
                // The caller adds "\" before and "\data" after, so no separator may remain at
                // either end.
                _outputPath = node.InnerText.Trim().Replace('/', '\\').Trim('\\');
            }
        }

        public string OutputPath
        {
            get { return _outputPath; }
        }

        public string OutputAssemblyName
        {
            get { return _outputAssemblyName; }
        }

        public string GetOutputAssemblyName()
        {
            XmlNode node = _doc.SelectSingleNode("//m:AssemblyName", _ns);
            if (node != null)
            {
                _outputAssemblyName = node.InnerText.Trim();
            }
            else
            {
                // MSBuild names the assembly after the project file when AssemblyName is absent.
                string name = _csprojPath.Substring(_csprojPath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                _outputAssemblyName = name.EndsWith(".csproj") ? name.Substring(0, name.Length - 7) : name;
            }
            return _outputAssemblyName;
        }
    }
}
