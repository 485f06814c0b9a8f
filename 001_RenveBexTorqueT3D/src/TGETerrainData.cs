namespace RenveBex.Torque.T3D
{
    // Terrain heights from a .ter file: a one-byte version, then the same square grid of 16-bit
    // little-endian heights as a .raw file.
    public class TGETerrainData : TerrainData
    {
        public override bool Load()
        {
            float[,] map = TerrainGrid.Read(_terrainFilename, 1);
            if (map == null)
                return false;
            _Init(map.GetLength(0));
            _heightMap = map;
            TerrainGrid.Stats(map, out _minHeight, out _maxHeight, out _meanHeight);
            return true;
        }
    }
}
