using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Text;
using System.Windows.Media;

namespace Demoapp.Graphic
{
    /// <summary>
    /// Bitmap of Width x Height pixels that is set pixel by pixel and read back as a PNG stream
    /// (8-bit RGBA, no filtering). Pixels that are not set stay transparent black.
    /// </summary>
    public class EditableImage
    {
        private static byte[] signature = new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 };
        private byte[] pixels;

        public EditableImage(int width, int height)
        {
            this.Width = width;
            this.Height = height;
            pixels = new byte[width * height * 4];
        }

        public int Width { get; private set; }
        public int Height { get; private set; }

        public void SetPixel(int x, int y, Color color)
        {
            int index = (y * Width + x) * 4;
            pixels[index] = color.R;
            pixels[index + 1] = color.G;
            pixels[index + 2] = color.B;
            pixels[index + 3] = color.A;
        }

        /// <summary>
        /// A new PNG file of the pixels as they are now, read from its start: the signature, then
        /// the IHDR, IDAT and IEND chunks.
        /// </summary>
        public Stream GetStream()
        {
            MemoryStream png = new MemoryStream();
            png.Write(signature, 0, signature.Length);

            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(0), Width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), Height);
            header[8] = 8; // Bits per channel
            header[9] = 6; // Colour type: RGBA. Compression, filter and interlace methods stay 0.
            WriteChunk(png, "IHDR", header);

            // Each scanline starts with its filter type, 0 for none.
            MemoryStream data = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(data, CompressionLevel.Fastest, true))
            {
                for (int y = 0; y < Height; y++)
                {
                    zlib.WriteByte(0);
                    zlib.Write(pixels, y * Width * 4, Width * 4);
                }
            }
            WriteChunk(png, "IDAT", data.ToArray());
            WriteChunk(png, "IEND", new byte[0]);

            png.Position = 0;
            return png;
        }

        /// <summary>
        /// Length, type, data, and the CRC-32 of type and data, all big-endian.
        /// </summary>
        private static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] chunk = new byte[12 + data.Length];
            BinaryPrimitives.WriteInt32BigEndian(chunk.AsSpan(0), data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
            data.CopyTo(chunk, 8);
            BinaryPrimitives.WriteUInt32BigEndian(chunk.AsSpan(8 + data.Length), Crc32.HashToUInt32(chunk.AsSpan(4, 4 + data.Length)));
            png.Write(chunk, 0, chunk.Length);
        }
    }
}
