using System.Collections;

namespace RenveBex.Torque.forms
{
    /// <summary>
    /// Lists the editor fills while it loads a project or scene: model paths, materials and
    /// object types. ArrayListData is the object types list under the name the Object Types dialog's
    /// caller stores into.
    /// </summary>
    public static class GlobalValues
    {
        public static ArrayList ModelsList = new ArrayList();
        public static ArrayList MaterialsList = new ArrayList();
        public static ArrayList ObjectTypesList = new ArrayList();
        public static ArrayList ArrayListData
        {
            get { return ObjectTypesList; }
            set { ObjectTypesList = value; }
        }
    }
}
