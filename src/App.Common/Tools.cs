/*
 * Converts between millimetres and PDF points (72 per inch, 25.4 mm per inch), rounding to whole
 * units.
 */
using System;
using iTextSharp.text;

namespace App.Common
{
    public class Tools
    {
        /// <summary>
        /// 毫米转为PDF单位（1/72英寸）
        /// </summary>
        public static int MillimetersToPiaxels(int mm)
        {
            // For example, 10 mm gives 720/25.4 ≈ 28.35, which rounds to 28. mm*72 is int
            // arithmetic and overflows above about 29.8 million mm.
            return (int)Math.Round(mm * 72 / 25.4);
        }

        /// <summary>
        /// PDF单位的矩形转为毫米（取整到毫米）
        /// </summary>
        public static Rectangle PiaxelsToMillimeters(Rectangle rc)
        {
            return new Rectangle(ToMillimeters(rc.Left), ToMillimeters(rc.Bottom), ToMillimeters(rc.Right), ToMillimeters(rc.Top));
        }

        private static float ToMillimeters(float piaxels)
        {
            // 28 points gives 9.88, which rounds to 10 mm, so values survive a round trip only to
            // the nearest unit.
            return (float)Math.Round(piaxels * 25.4 / 72);
        }
    }
}
