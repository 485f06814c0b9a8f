namespace RenveBex.Torque.T3D
{
    // Terrain heights from a .ter file: a one-byte version, then the same square grid of 16-bit
    // little-endian heights as a .raw file.
    public class TGETerrainData : RAWTerrainData
    {
        protected override int HeaderSize
        {
            get { return 1; }
        }
    }
}
