/*
 * RAWTerrainData.Load reads the grid through TerrainGrid.Read, skipping HeaderSize bytes, sizes
 * the base data with _Init, installs the array as _heightMap and fills min, max and mean with
 * TerrainGrid.Stats. A subclass changes the format only through HeaderSize.
 */
using System;
using System.IO;

namespace RenveBex.Torque.T3D
{
    // Terrain heights from a .raw file: a square grid of 16-bit little-endian heights, row after
    // row, with no header. A 2^n grid gains a wrapped row and column to make 2^n+1.
    public class RAWTerrainData : TerrainData
    {
        protected virtual int HeaderSize
        {
            get { return 0; }
        }

        public override bool Load()
        {
            float[,] map = TerrainGrid.Read(_terrainFilename, HeaderSize);
            // Read returns null for an empty name or a missing file, which makes Load report
            // false.
            if (map == null)
                return false;
            _Init(map.GetLength(0));
            _heightMap = map;
            TerrainGrid.Stats(map, out _minHeight, out _maxHeight, out _meanHeight);
            return true;
        }
    }

    internal static class TerrainGrid
    {
        internal static float[,] Read(string filename, int header)
        {
            if (String.IsNullOrEmpty(filename) || !File.Exists(filename))
                return null;
            byte[] bytes = File.ReadAllBytes(filename);
            // Side is the whole square root of the sample count: 131072 bytes with no header give
            // side 256, which is a power of two, so size becomes 257.
            int side = (int)Math.Sqrt((bytes.Length - header) / 2);
            int size = (side & (side - 1)) == 0 ? side + 1 : side;
            float[,] map = new float[size, size];
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    // The modulo wraps an x or y of 256 back to 0, so the added column and row
                    // repeat the first ones.
                    int i = header + 2 * ((y % side) * side + x % side);
                    // Low byte first; values stay unscaled, from 0 to 65535.
                    map[x, y] = bytes[i] | bytes[i + 1] << 8;
                }
            }
            return map;
        }

        internal static void Stats(float[,] map, out float min, out float max, out float mean)
        {
            min = float.MaxValue;
            max = float.MinValue;
            // The sum is kept in double to limit float rounding over many cells.
            double sum = 0;
            foreach (float h in map)
            {
                min = Math.Min(min, h);
                max = Math.Max(max, h);
                sum += h;
            }
            mean = (float)(sum / map.Length);
        }
    }
}
