using System.Collections;
using System.Xml;

namespace TorqueXBuilder3D
{
    /// <summary>
    /// Reads the component names a .txschema offers to Add Component. The format is
    /// &lt;Schema&gt; holding one &lt;Component&gt; per component, its text the type's full name.
    /// </summary>
    internal class SchemaReader
    {
        public void GetComponentNames(string schemaPath, ref ArrayList componentNames)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(schemaPath);
            foreach (XmlNode node in doc.SelectNodes("/Schema/Component"))
            {
                string name = node.InnerText.Trim();
                if (name.Length > 0 && !componentNames.Contains(name))
                {
                    componentNames.Add(name);
                }
            }
        }
    }
}
