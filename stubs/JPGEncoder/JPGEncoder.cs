// Stand-in for the JPGEncoder script the game uses to save screenshots: encodes a texture's pixels as a
// baseline JPEG (YCbCr, no subsampling) through the JpegLibrary package, at once.
using System;
using System.Buffers;
using System.Runtime.CompilerServices;
using JpegLibrary;
using UnityEngine;

public class JPGEncoder
{
    readonly byte[] m_Bytes;

    public JPGEncoder(Texture2D texture, float quality)
    {
        JpegEncoder encoder = new JpegEncoder();
        encoder.SetQuantizationTable(JpegStandardQuantizationTable.ScaleByQuality(JpegStandardQuantizationTable.GetLuminanceTable(JpegElementPrecision.Precision8Bit, 0), (int)quality));
        encoder.SetQuantizationTable(JpegStandardQuantizationTable.ScaleByQuality(JpegStandardQuantizationTable.GetChrominanceTable(JpegElementPrecision.Precision8Bit, 1), (int)quality));
        encoder.SetHuffmanTable(true, 0);
        encoder.SetHuffmanTable(false, 0);
        encoder.SetHuffmanTable(true, 1);
        encoder.SetHuffmanTable(false, 1);
        encoder.AddComponent(1, 0, 0, 0, 1, 1);
        encoder.AddComponent(2, 1, 1, 1, 1, 1);
        encoder.AddComponent(3, 1, 1, 1, 1, 1);
        encoder.SetInputReader(new PixelReader(texture));
        ArrayBufferWriter<byte> output = new ArrayBufferWriter<byte>();
        encoder.SetOutput(output);
        encoder.Encode();
        m_Bytes = output.WrittenSpan.ToArray();
    }

    /// <summary>
    /// Always true in this stub, because the constructor encodes synchronously. The JPGEncoder
    /// script encodes on a worker thread and sets isDone only once it has finished.
    /// </summary>
    public bool isDone { get { return true; } }

    public byte[] GetBytes() { return m_Bytes; }

    // The texture's rows (bottom row first, as Unity stores them) as Y, Cb and Cr blocks, top row first.
    sealed class PixelReader : JpegBlockInputReader
    {
        readonly byte[] m_YCbCr;
        readonly int m_Width, m_Height;

        public PixelReader(Texture2D texture)
        {
            m_Width = Math.Max(1, texture.width);
            m_Height = Math.Max(1, texture.height);
            Color[] pixels = texture.GetPixels();
            m_YCbCr = new byte[m_Width * m_Height * 3];
            for (int y = 0; y < m_Height; y++)
            {
                for (int x = 0; x < m_Width; x++)
                {
                    int source = (m_Height - 1 - y) * m_Width + x;
                    Color c = source < pixels.Length ? pixels[source] : Color.black;
                    float r = c.r * 255f, g = c.g * 255f, b = c.b * 255f;
                    int i = (y * m_Width + x) * 3;
                    m_YCbCr[i] = Byte(0.299f * r + 0.587f * g + 0.114f * b);
                    m_YCbCr[i + 1] = Byte(128f - 0.168736f * r - 0.331264f * g + 0.5f * b);
                    m_YCbCr[i + 2] = Byte(128f + 0.5f * r - 0.418688f * g - 0.081312f * b);
                }
            }
        }

        static byte Byte(float v) { return (byte)Math.Max(0f, Math.Min(255f, v + 0.5f)); }

        public override int Width { get { return m_Width; } }
        public override int Height { get { return m_Height; } }

        public override void ReadBlock(ref short block, int componentIndex, int x, int y)
        {
            for (int j = 0; j < 8; j++)
            {
                for (int i = 0; i < 8; i++)
                {
                    int px = Math.Min(x + i, m_Width - 1), py = Math.Min(y + j, m_Height - 1);
                    Unsafe.Add(ref block, j * 8 + i) = m_YCbCr[(py * m_Width + px) * 3 + componentIndex];
                }
            }
        }
    }
}
