/*
 * Load builds heights in a local 65 x 65 array through six diamond-square passes, with the step
 * halving from 64 down to 2. It then measures the array with TerrainGrid.Stats and copies it into
 * _heightMap shifted down by the minimum, adjusting the stored max and mean to match.
 */
using System;

namespace RenveBex.Torque.T3D
{
    // Heights made by midpoint displacement (diamond-square) from a fixed seed, so every load gives
    // the same 65 x 65 grid. Jitter scales the displacement; the lowest point is at height 0.
    public class GeneratedTerrainData : TerrainData
    {
        const int Size = 65;
        uint _seed;

        public GeneratedTerrainData()
        {
            Jitter = 1.0f;
        }

        public float Jitter { get; set; }

        public override bool Load()
        {
            // The array starts at zero and the four corners are never assigned, so every pass
            // builds on corner heights of 0.
            float[,] h = new float[Size, Size];
            // Reset on every call rather than in the constructor, so a second Load on the same
            // object repeats the first sequence.
            _seed = 20090101;
            for (int step = Size - 1; step > 1; step >>= 1)
            {
                int half = step >> 1;
                // Displacement shrinks with the step: with Jitter 1 it is 8 at step 64 and 0.25 at
                // step 2.
                float amp = Jitter * step / 8.0f;
                for (int y = half; y < Size; y += step)
                    for (int x = half; x < Size; x += step)
                        h[x, y] = (h[x - half, y - half] + h[x + half, y - half] + h[x - half, y + half] + h[x + half, y + half]) / 4 + _Random() * amp;
                for (int y = 0; y < Size; y += half)
                {
                    // Rows whose index is an even multiple of half start at x = half and the
                    // others at 0, so only midpoints of square edges are set.
                    for (int x = (y / half) % 2 == 0 ? half : 0; x < Size; x += step)
                    {
                        float sum = 0;
                        int count = 0;
                        if (x >= half) { sum += h[x - half, y]; count++; }
                        if (x + half < Size) { sum += h[x + half, y]; count++; }
                        if (y >= half) { sum += h[x, y - half]; count++; }
                        if (y + half < Size) { sum += h[x, y + half]; count++; }
                        // Edge points have three neighbours and interior points four, so count is
                        // never 0.
                        h[x, y] = sum / count + _Random() * amp;
                    }
                }
            }
            TerrainGrid.Stats(h, out _minHeight, out _maxHeight, out _meanHeight);
            _Init(Size);
            for (int y = 0; y < Size; y++)
                for (int x = 0; x < Size; x++)
                    _heightMap[x, y] = h[x, y] - _minHeight;
            // Both shifts subtract _minHeight, so they must come before it is zeroed.
            _maxHeight -= _minHeight;
            _meanHeight -= _minHeight;
            _minHeight = 0;
            return true;
        }

        // A fixed linear congruential sequence in [-1, 1), the same on every runtime.
        float _Random()
        {
            _seed = _seed * 1664525 + 1013904223;
            // The top 24 bits give 0 to 2^24 - 1; dividing by 2^23 maps that to [0, 2) before the
            // shift to [-1, 1).
            return (_seed >> 8) / 8388608.0f - 1.0f;
        }
    }
}
