/*
 * Copies an image into a new 32-bit ARGB bitmap with every pixel's alpha scaled by the given
 * opacity.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace App.Common
{
    public class ImgHelp
    {
        /// <summary>
        /// 按透明度复制图片
        /// </summary>
        /// <param name="img">原图</param>
        /// <param name="opacity">不透明度（0~1）</param>
        public static Image TransparentImage(Image img, float opacity)
        {
            Bitmap bmp = new Bitmap(img.Width, img.Height, PixelFormat.Format32bppArgb);
            ColorMatrix matrix = new ColorMatrix();
            // Matrix33 multiplies alpha, and the rest of the identity matrix leaves colour
            // unchanged, so 0.5 turns alpha 255 into about 128.
            matrix.Matrix33 = opacity;
            ImageAttributes attributes = new ImageAttributes();
            attributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attributes);
            }
            // The caller owns and must dispose the returned bitmap, and img itself is left
            // unchanged.
            return bmp;
        }
    }
}
