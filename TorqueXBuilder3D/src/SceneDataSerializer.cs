using System.Xml.Serialization;

using System.Windows.Forms;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

using RenveBex.Torque.XNA;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Core.Xml;

namespace TorqueXBuilder3D
{
    public partial class SceneDataSerializer
    {
        /// <summary>
        /// Starts as null; stays null until GameInstance is assigned.
        /// </summary>
        private TorqueXBuilderGame _game = null;
        private TorqueSceneData _sceneData;

        public TorqueXBuilderGame GameInstance
        {
            get
            {
                return _game;
            }
            set
            {
                _game = value;
            }
        }


        /// <summary>
        /// The setter accepts any value, including null; callers must check before serializing.
        /// </summary>
        public TorqueSceneData SceneData
        {
            get
            {
                return _sceneData;
            }
            set
            {
                _sceneData = value;
            }
        }

        /// <summary>
        /// Writes the live scene to path as .txscene XML, the format SceneLoader reads: the registered
        /// objects that are not marked for delete (gizmo helpers left out) with their components, the
        /// game's materials and the object types of the Object Types list, each once. The file is
        /// deleted first; nothing is thrown.
        /// </summary>
        public void Serialize(string path)
        {
            try
            {
                System.IO.File.Delete(path.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                System.Collections.Generic.List<TorqueObject> objects = new System.Collections.Generic.List<TorqueObject>();
                foreach (TorqueObject obj in TorqueObjectDatabase.Instance.FindObjects<TorqueObject>())
                {
                    if (!obj.MarkForDelete && obj.Name != "AxisGizmo" && !(obj.Name != null && (obj.Name.StartsWith("Arrow") || obj.Name.StartsWith("Plane"))))
                        objects.Add(obj);
                }
                System.Collections.Generic.List<string> types = new System.Collections.Generic.List<string>();
                foreach (TorqueObjectType type in RenveBex.Torque.forms.GlobalValues.ObjectTypesList)
                {
                    if (!types.Contains(type.Name))
                        types.Add(type.Name);
                }
                _game.SceneLoader.Save(path, objects, _game.MaterialsArray, types);
            }
            catch (System.Exception)
            {
            }
        }
      
    }
}
