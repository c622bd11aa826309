/*
 * Sets four pixels of a 3 x 2 image, gets the PNG from GetStream, decodes it again and checks the
 * size and every byte, row by row, in R, G, B, A order.
 */
using System.Windows.Media;
using Demoapp.Graphic;
using Xunit;

namespace Demoapp.Tests
{
    public class EditableImageTests
    {
        [Fact]
        public void PngDecodesToThePixelsThatWereSet()
        {
            EditableImage image = new EditableImage(3, 2);
            image.SetPixel(0, 0, Color.FromArgb(255, 10, 20, 30));
            image.SetPixel(2, 0, Color.FromArgb(128, 1, 2, 3));
            image.SetPixel(1, 1, Color.FromArgb(0, 255, 255, 255));
            image.SetPixel(2, 1, Color.FromArgb(7, 200, 100, 50));

            int width, height;
            byte[] pixels = Png.Decode(image.GetStream(), out width, out height);

            Assert.Equal(3, width);
            Assert.Equal(2, height);
            // The bytes of pixel (x, y) start at (y * 3 + x) * 4: pixel (1, 1) starts at 16 and
            // keeps 255, 255, 255 even with alpha 0, and the two pixels that were never set stay
            // 0, 0, 0, 0.
            Assert.Equal(new byte[] {
                10, 20, 30, 255,   0, 0, 0, 0,           1, 2, 3, 128,
                0, 0, 0, 0,        255, 255, 255, 0,     200, 100, 50, 7 }, pixels);
        }
    }
}
