using System.Collections;

namespace RenveBex.Torque.forms
{
    /// <summary>
    /// Lists the editor fills while it loads a project or scene: model paths, materials and
    /// object types.
    /// </summary>
    public static class GlobalValues
    {
        public static ArrayList ModelsList = new ArrayList();
        public static ArrayList MaterialsList = new ArrayList();
        public static ArrayList ObjectTypesList = new ArrayList();
    }
}
