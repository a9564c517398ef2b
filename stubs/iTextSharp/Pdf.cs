// Stand-in for iTextSharp 5's iTextSharp.text.pdf types (not served here); each forwards to iTextSharp.LGPLv2.Core.
extern alias itport;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf.security;

namespace iTextSharp.text.pdf
{
    public class BaseFont
    {
        public const string IDENTITY_H = "Identity-H";
        internal itport::iTextSharp.text.pdf.BaseFont Inner;

        /// <summary>
        /// This stub treats name as a file path, so it throws unless a file with exactly that name
        /// exists. iTextSharp 5 also accepts built-in font names such as Helvetica, and TrueType
        /// collection names with a ",index" suffix.
        /// </summary>
        public static BaseFont CreateFont(string name, string encoding, bool embedded)
        {
            // The font bytes are read here so that the name only has to tell the port the font's kind.
            return new BaseFont { Inner = itport::iTextSharp.text.pdf.BaseFont.CreateFont(name, encoding, embedded, true, File.ReadAllBytes(name), null) };
        }
    }

    public class PdfReader
    {
        internal itport::iTextSharp.text.pdf.PdfReader Inner;

        public PdfReader(string filename)
        {
            Inner = new itport::iTextSharp.text.pdf.PdfReader(File.ReadAllBytes(filename));
        }

        public AcroFields AcroFields
        {
            get { return new AcroFields(Inner.AcroFields); }
        }

        public int NumberOfPages
        {
            get { return Inner.NumberOfPages; }
        }

        public Rectangle GetPageSizeWithRotation(int index)
        {
            return new Rectangle(Inner.GetPageSizeWithRotation(index));
        }

        public Rectangle GetCropBox(int index)
        {
            return new Rectangle(Inner.GetCropBox(index));
        }

        public void Close()
        {
            Inner.Close();
        }
    }

    public class AcroFields
    {
        private itport::iTextSharp.text.pdf.AcroFields inner;

        internal AcroFields(itport::iTextSharp.text.pdf.AcroFields inner)
        {
            this.inner = inner;
        }

        public class FieldPosition
        {
            public int page;
            public Rectangle position;
        }

        public List<string> GetSignatureNames()
        {
            return new List<string>(inner.GetSignatureNames());
        }

        public PdfPKCS7 VerifySignature(string name)
        {
            return new PdfPKCS7(inner.VerifySignature(name));
        }

        /// <summary>
        /// A field that is not found gives an empty list in this stub, whereas iTextSharp 5 returns
        /// null.
        /// </summary>
        public IList<FieldPosition> GetFieldPositions(string name)
        {
            // The port gives page, llx, lly, urx, ury for each widget in one flat array.
            var ret = new List<FieldPosition>();
            var p = inner.GetFieldPositions(name);
            for (int i = 0; p != null && i + 4 < p.Length; i += 5)
            {
                ret.Add(new FieldPosition { page = (int)p[i], position = new Rectangle(p[i + 1], p[i + 2], p[i + 3], p[i + 4]) });
            }
            return ret;
        }
    }

    public class PdfContentByte
    {
        internal itport::iTextSharp.text.pdf.PdfContentByte Inner;

        public void AddImage(Image image)
        {
            Inner.AddImage(image.Inner);
        }
    }

    public class PdfStamper
    {
        internal itport::iTextSharp.text.pdf.PdfStamper Inner;
        private PdfSignatureAppearance appearance;

        public static PdfStamper CreateSignature(PdfReader reader, Stream os, char pdfVersion, string tempFile, bool append)
        {
            var stamper = new PdfStamper { Inner = itport::iTextSharp.text.pdf.PdfStamper.CreateSignature(reader.Inner, os, pdfVersion, tempFile, append) };
            stamper.appearance = new PdfSignatureAppearance(stamper);
            return stamper;
        }

        public PdfSignatureAppearance SignatureAppearance
        {
            get { return appearance; }
        }

        public PdfContentByte GetOverContent(int pageNum)
        {
            return new PdfContentByte { Inner = Inner.GetOverContent(pageNum) };
        }

        public void Close()
        {
            // Signing has already closed the document, as iTextSharp 5 does.
            if (!appearance.Signed)
            {
                Inner.Close();
            }
        }
    }

    public class PdfSignatureAppearance
    {
        public enum RenderingMode
        {
            DESCRIPTION,
            NAME_AND_DESCRIPTION,
            GRAPHIC
        }

        internal itport::iTextSharp.text.pdf.PdfSignatureAppearance Inner;
        internal bool Signed;

        internal PdfSignatureAppearance(PdfStamper stamper)
        {
            Stamper = stamper;
            Inner = stamper.Inner.SignatureAppearance;
            // iTextSharp 5 draws no "?" layer by default.
            Inner.Acro6Layers = true;
        }

        public PdfStamper Stamper { get; private set; }
        public string Reason { get { return Inner.Reason; } set { Inner.Reason = value; } }
        public string Location { get { return Inner.Location; } set { Inner.Location = value; } }
        public bool Acro6Layers { get { return Inner.Acro6Layers; } set { Inner.Acro6Layers = value; } }
        public string Layer2Text { get { return Inner.Layer2Text; } set { Inner.Layer2Text = value; } }
        public string Layer4Text { get { return Inner.Layer4Text; } set { Inner.Layer4Text = value; } }
        public float ImageScale { get { return Inner.ImageScale; } set { Inner.ImageScale = value; } }
        public Font Layer2Font { get; set; }
        public Image SignatureGraphic { get; set; }
        public RenderingMode SignatureRenderingMode { get; set; }

        public void SetVisibleSignature(Rectangle pageRect, int page, string fieldName)
        {
            Inner.SetVisibleSignature(pageRect.Inner, page, fieldName);
        }

        /// <summary>
        /// Hands the font and render mode to the port just before signing. The port has no
        /// graphic-only mode, so GRAPHIC draws the picture as the whole layer without text.
        /// </summary>
        /// <param name="signerName">CN of the signing certificate</param>
        internal void Apply(string signerName)
        {
            if (Layer2Font != null)
            {
                Inner.Layer2Font = Layer2Font.Inner;
            }
            switch (SignatureRenderingMode)
            {
                case RenderingMode.NAME_AND_DESCRIPTION:
                    DrawNameAndDescription(signerName);
                    break;
                case RenderingMode.GRAPHIC:
                    Inner.Render = itport::iTextSharp.text.pdf.PdfSignatureAppearance.SignatureRender.Description;
                    Inner.Image = SignatureGraphic.Inner;
                    Inner.Layer2Text = "";
                    break;
                default:
                    Inner.Render = itport::iTextSharp.text.pdf.PdfSignatureAppearance.SignatureRender.Description;
                    break;
            }
        }

        /// <summary>
        /// The port draws the description at the size fitted for the name, so layer 2 is drawn
        /// here as iTextSharp 5 lays it out: the name fitted into the left half, the description
        /// at the font's own size in the right half.
        /// </summary>
        private void DrawNameAndDescription(string signerName)
        {
            const float margin = 2;
            var layer = Inner.GetLayer(2);
            var rect = Inner.Rect;
            var nameFont = new itport::iTextSharp.text.Font(Layer2Font.Inner);
            var nameRect = new itport::iTextSharp.text.Rectangle(margin, margin, rect.Width / 2 - margin / 2, rect.Height - margin);
            float nameSize = itport::iTextSharp.text.pdf.PdfSignatureAppearance.FitText(nameFont, signerName, nameRect, -1, Inner.RunDirection);
            var ct = new itport::iTextSharp.text.pdf.ColumnText(layer);
            ct.SetSimpleColumn(new itport::iTextSharp.text.Phrase(signerName, nameFont), nameRect.Left, nameRect.Bottom, nameRect.Right, nameRect.Top, nameSize, itport::iTextSharp.text.Element.ALIGN_LEFT);
            ct.Go();
            ct = new itport::iTextSharp.text.pdf.ColumnText(layer);
            ct.SetSimpleColumn(new itport::iTextSharp.text.Phrase(Layer2Text, Layer2Font.Inner), rect.Width / 2 + margin / 2, margin, rect.Width - margin, rect.Height - margin, Layer2Font.Inner.Size, itport::iTextSharp.text.Element.ALIGN_LEFT);
            ct.Go();
        }
    }
}
