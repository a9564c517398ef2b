// Stand-in for iTextSharp 5's iTextSharp.text types (not served here); each forwards to iTextSharp.LGPLv2.Core.
extern alias itport;
using System.IO;

namespace iTextSharp.text
{
    public class Rectangle
    {
        /// <summary>
        /// The four edges can only be set through the constructor in this stub. In iTextSharp 5,
        /// Left, Bottom, Right and Top all have public setters.
        /// </summary>
        public float Left { get; private set; }
        public float Bottom { get; private set; }
        public float Right { get; private set; }
        public float Top { get; private set; }
        public float Width { get { return Right - Left; } }
        public float Height { get { return Top - Bottom; } }

        public Rectangle(float llx, float lly, float urx, float ury)
        {
            Left = llx;
            Bottom = lly;
            Right = urx;
            Top = ury;
        }

        internal Rectangle(itport::iTextSharp.text.Rectangle rc) : this(rc.Left, rc.Bottom, rc.Right, rc.Top)
        {
        }

        internal itport::iTextSharp.text.Rectangle Inner
        {
            get { return new itport::iTextSharp.text.Rectangle(Left, Bottom, Right, Top); }
        }
    }

    public class Image
    {
        internal itport::iTextSharp.text.Image Inner;

        private Image(itport::iTextSharp.text.Image inner)
        {
            Inner = inner;
        }

        public static Image GetInstance(string filename)
        {
            return GetInstance(File.ReadAllBytes(filename));
        }

        public static Image GetInstance(byte[] imgb)
        {
            return new Image(itport::iTextSharp.text.Image.GetInstance(imgb));
        }

        public static Image GetInstance(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            return GetInstance(ms.ToArray());
        }

        public void SetAbsolutePosition(float absoluteX, float absoluteY)
        {
            Inner.SetAbsolutePosition(absoluteX, absoluteY);
        }

        public void ScaleAbsolute(float newWidth, float newHeight)
        {
            Inner.ScaleAbsolute(newWidth, newHeight);
        }
    }

    public class BaseColor
    {
        public static readonly BaseColor RED = new BaseColor(itport::iTextSharp.text.BaseColor.Red);
        public static readonly BaseColor BLACK = new BaseColor(itport::iTextSharp.text.BaseColor.Black);
        internal itport::iTextSharp.text.BaseColor Inner;

        private BaseColor(itport::iTextSharp.text.BaseColor inner)
        {
            Inner = inner;
        }
    }

    public class Font
    {
        public const int NORMAL = 0;
        internal itport::iTextSharp.text.Font Inner;

        public Font(iTextSharp.text.pdf.BaseFont bf, float size, int style, BaseColor color)
        {
            Inner = new itport::iTextSharp.text.Font(bf.Inner, size, style, color.Inner);
        }
    }
}
