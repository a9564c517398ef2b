/*
 * Measures from the crop box's left edge to whichever right edge, the page's or the crop box's,
 * lies further left.
 */
using System;
using iTextSharp.text;

namespace App.Common
{
    public class SignHelp
    {
        /// <summary>
        /// 页面可见区域右边缘距裁剪框左边缘的水平距离；配置的x（left）从右边缘向左量取
        /// </summary>
        public static float GetRelativePosition(Rectangle page, Rectangle cropBox)
        {
            return Math.Min(page.Right, cropBox.Right) - cropBox.Left;
        }
    }
}
