/*
 * Checks ImageHelper's conversions between bitmaps, base64 text and byte arrays, and its
 * compression of base64 images to JPEG, using a 40×20 sample with one marked pixel.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Xunit;

namespace AlsaRen.Common.Tests
{
    public class ImageHelperTests
    {
        /// <summary>
        /// Pixel (3,2) gets a known colour so a round trip can be checked on pixel data as well as
        /// size.
        /// </summary>
        private static Bitmap Sample()
        {
            var bmp = new Bitmap(40, 20);
            bmp.SetPixel(3, 2, Color.FromArgb(255, 10, 200, 30));
            return bmp;
        }

        [Fact]
        public void ImagesSurviveBase64AndBytesRoundTrips()
        {
            string base64 = ImageHelper.ImageToBase64(Sample());
            using (Image image = ImageHelper.Base64ToImage(base64))
                Assert.Equal(new Size(40, 20), image.Size);
            using (Bitmap bmp = ImageHelper.GetImageFromBase64(base64))
                Assert.Equal(Color.FromArgb(255, 10, 200, 30), bmp.GetPixel(3, 2));
            // RawFormat of the decoded image tells the format of the bytes, so ImageToBytes must
            // produce PNG.
            using (Image image = ImageHelper.ImageToBytes(Sample()).BytesToImage())
                Assert.Equal(ImageFormat.Png, image.RawFormat);
            // form-decoded input: '+' came back as spaces and the padding was lost
            using (Bitmap bmp = ImageHelper.Base64StringToBitmap(base64.Replace('+', ' ').TrimEnd('=')))
                Assert.Equal(40, bmp.Width);
        }

        [Fact]
        public void CompressionShrinksByTheMultipleOrKeepsTheInput()
        {
            string base64 = ImageHelper.ImageToBase64(Sample());
            // The multiple divides each side: 40×20 with multiple 4 becomes 10×5, re-encoded as
            // JPEG; 50L is passed as the second argument.
            Assert.True(ImageHelper.CompressedImage(base64, 50L, 4, out string smaller));
            using (Bitmap bmp = ImageHelper.Base64StringToBitmap(smaller))
            {
                Assert.Equal(new Size(10, 5), bmp.Size);
                Assert.Equal(ImageFormat.Jpeg, bmp.RawFormat);
            }
            // A multiple of 0 returns false and hands back the input string unchanged.
            Assert.False(ImageHelper.CompressedImage(base64, 50L, 0, out string same));
            Assert.Equal(base64, same);
        }
    }
}
