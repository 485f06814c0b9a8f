using System.Xml.Serialization;

using System.Windows.Forms;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

using RenveBex.Torque.XNA;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Serialization;
using RenveBex.Torque.Core.Xml;
using TorqueBuilderCore.Mathematics.PrimitivesD3;
using TorqueBuilderCore.Mathematics.PrimitivesD2;
using TorqueBuilderCore.Utils;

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
      
    }
}
