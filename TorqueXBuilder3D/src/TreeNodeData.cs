namespace TorqueXBuilder3D
{
    internal enum TreeNodeType
    {
        Model,
        Texture,
        Sound,
        MaterialData
    }

    /// <summary>
    /// The Tag of an asset tree leaf: what the asset is, its file, and for materials the material.
    /// </summary>
    internal class TreeNodeData
    {
        public TreeNodeType Type { get; set; }
        public string Filename { get; set; }
        public object Data { get; set; }
    }
}
