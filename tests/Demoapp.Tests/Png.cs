/*
 * Decodes a PNG that tests can compare pixel by pixel. It reads the whole stream and walks the
 * chunks up to IEND, checking each CRC. It reads and checks IHDR and joins the IDAT payloads in
 * order. It then inflates them as one zlib stream and strips each row's filter byte, leaving plain
 * RGBA rows.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Linq;
using System.Text;
using Xunit;

namespace Demoapp.Tests
{
    /// <summary>
    /// Reads back a PNG of 8-bit RGBA scanlines without filtering, as EditableImage writes it.
    /// </summary>
    internal static class Png
    {
        /// <summary>
        /// Checks the signature, each chunk's CRC and the header; returns the pixels, four bytes
        /// (R, G, B, A) a pixel, row by row.
        /// </summary>
        public static byte[] Decode(Stream stream, out int width, out int height)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            byte[] file = copy.ToArray();
            Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, file.Take(8));

            MemoryStream data = new MemoryStream();
            width = height = 0;
            int position = 8;
            string type = "";
            while (type != "IEND")
            {
                // A chunk is a 4-byte big-endian length, a 4-byte type, the data and a CRC over
                // type plus data, so the next chunk starts 12 + length bytes on; a 13-byte IHDR at
                // offset 8 puts the next chunk at 33.
                int length = BinaryPrimitives.ReadInt32BigEndian(file.AsSpan(position));
                type = Encoding.ASCII.GetString(file, position + 4, 4);
                Assert.Equal(Crc32.HashToUInt32(file.AsSpan(position + 4, 4 + length)), BinaryPrimitives.ReadUInt32BigEndian(file.AsSpan(position + 8 + length)));
                if (type == "IHDR")
                {
                    width = BinaryPrimitives.ReadInt32BigEndian(file.AsSpan(position + 8));
                    height = BinaryPrimitives.ReadInt32BigEndian(file.AsSpan(position + 12));
                    // Bit depth 8, colour type 6 (RGBA) and zero compression, filter and interlace
                    // methods; anything else fails the test.
                    Assert.Equal(new byte[] { 8, 6, 0, 0, 0 }, file.Skip(position + 16).Take(5));
                }
                else if (type == "IDAT")
                {
                    data.Write(file, position + 8, length);
                }
                position += 12 + length;
            }

            int stride = width * 4;
            // Each row is preceded by one filter-type byte, so an image 2 pixels wide has rows of
            // 9 bytes.
            byte[] lines = new byte[height * (stride + 1)];
            data.Position = 0;
            using (ZLibStream zlib = new ZLibStream(data, CompressionMode.Decompress))
            {
                zlib.ReadExactly(lines);
                // Any data left after the expected rows fails the test.
                Assert.Equal(-1, zlib.ReadByte());
            }
            byte[] pixels = new byte[height * stride];
            for (int y = 0; y < height; y++)
            {
                Assert.Equal(0, lines[y * (stride + 1)]);
                Array.Copy(lines, y * (stride + 1) + 1, pixels, y * stride, stride);
            }
            return pixels;
        }
    }
}
