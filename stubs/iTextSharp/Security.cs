// Stand-in for iTextSharp 5's iTextSharp.text.pdf.security types (not served here); each forwards to iTextSharp.LGPLv2.Core.
extern alias itport;
extern alias bc2;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using iTextSharp.text.pdf;

namespace iTextSharp.text.pdf.security
{
    public enum CryptoStandard
    {
        CMS,
        CADES
    }

    public interface IExternalSignature
    {
    }

    public interface ITSAClient
    {
    }

    public class X509Certificate2Signature : IExternalSignature
    {
        internal itport::iTextSharp.text.pdf.security.X509Certificate2Signature Inner;

        public X509Certificate2Signature(X509Certificate2 certificate, string hashAlgorithm)
        {
            Inner = new itport::iTextSharp.text.pdf.security.X509Certificate2Signature(certificate, hashAlgorithm);
        }
    }

    public class TSAClientBouncyCastle : ITSAClient
    {
        internal itport::iTextSharp.text.pdf.TsaClientBouncyCastle Inner;

        public TSAClientBouncyCastle(string url, string username, string password)
        {
            Inner = new itport::iTextSharp.text.pdf.TsaClientBouncyCastle(url, username, password);
        }
    }

    public class PdfPKCS7
    {
        private itport::iTextSharp.text.pdf.PdfPkcs7 inner;

        internal PdfPKCS7(itport::iTextSharp.text.pdf.PdfPkcs7 inner)
        {
            this.inner = inner;
        }

        public string Reason
        {
            get { return inner.Reason; }
        }

        public string Location
        {
            get { return inner.Location; }
        }
    }

    public static class MakeSignature
    {
        public static void SignDetached(PdfSignatureAppearance sap, IExternalSignature externalSignature, ICollection<Org.BouncyCastle.X509.X509Certificate> chain, ICollection<object> crlList, object ocspClient, ITSAClient tsaClient, int estimatedSize, CryptoStandard sigtype)
        {
            // The port works with BouncyCastle.Cryptography's certificates.
            var parser = new bc2::Org.BouncyCastle.X509.X509CertificateParser();
            var portChain = chain.Select(c => parser.ReadCertificate(c.GetEncoded())).ToList();
            var tsa = tsaClient == null ? null : ((TSAClientBouncyCastle)tsaClient).Inner;
            sap.Apply(chain.First().SubjectDN.GetValueList(Org.BouncyCastle.Asn1.X509.X509Name.CN)[0].ToString());
            // crlList and ocspClient are ignored in this stub, which always passes null for both.
            // iTextSharp 5 uses them to add revocation data to the signature. This stub also maps
            // only CMS to Cms and sends every other value to Cades.
            itport::iTextSharp.text.pdf.security.MakeSignature.SignDetached(sap.Inner, ((X509Certificate2Signature)externalSignature).Inner, portChain, null, null, tsa,
                estimatedSize, sigtype == CryptoStandard.CMS ? itport::iTextSharp.text.pdf.security.CryptoStandard.Cms : itport::iTextSharp.text.pdf.security.CryptoStandard.Cades);
            sap.Signed = true;
        }
    }
}
