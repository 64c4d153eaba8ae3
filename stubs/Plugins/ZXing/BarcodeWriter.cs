// Stand-in for the engine build of ZXing.Net's BarcodeWriter: the served ZXing.Net package encodes, and this
// writer renders the code as the engine's Color32 pixels (dark modules black, the rest white).
using UnityEngine;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing
{
    public class BarcodeWriter : BarcodeWriter<Color32[]>
    {
        public BarcodeWriter()
        {
            Renderer = new Color32Renderer();
        }

        class Color32Renderer : IBarcodeRenderer<Color32[]>
        {
            public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content)
            {
                return Render(matrix, format, content, null);
            }

            /// <summary>Rows go bottom up, as a texture takes its pixels, so the code shows upright.</summary>
            public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
            {
                Color32 dark = new Color32(0, 0, 0, 255);
                Color32 light = new Color32(255, 255, 255, 255);
                Color32[] pixels = new Color32[matrix.Width * matrix.Height];
                for (int y = 0; y < matrix.Height; y++)
                    for (int x = 0; x < matrix.Width; x++)
                        pixels[(matrix.Height - 1 - y) * matrix.Width + x] = matrix[x, y] ? dark : light;
                return pixels;
            }
        }
    }
}
