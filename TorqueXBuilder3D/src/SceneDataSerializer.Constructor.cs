/*
 * Declares the empty parameterless constructor of the partial SceneDataSerializer class.
 */
using System.Windows.Forms;


namespace TorqueXBuilder3D
{
    public partial class SceneDataSerializer
    {
        public SceneDataSerializer()
        {
        }
    }
}
