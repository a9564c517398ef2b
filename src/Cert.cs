/*
 * Loads a PKCS#12 store, from a file path or from a byte array, and keeps the private key and
 * certificate chain of one key entry for signing, optionally with a time-stamp client. Each
 * data-taking constructor sets its source and password and then calls processCert, which reads the
 * store once. The parameterless constructor does neither, so Akp and Chain stay null.
 */
using System;
using System.IO;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Crypto;
using iTextSharp.text.pdf.security;

namespace PdfSigner4JG
{
    class Cert
    {
        /// <summary>
        /// When non-null, processCert reads this file and ignores rawData.
        /// </summary>
        private string path;
        private byte[] rawData;
        Org.BouncyCastle.Crypto.AsymmetricKeyParameter akp;
        Org.BouncyCastle.X509.X509Certificate[] chain;
        ITSAClient tsc;

        public ITSAClient Tsc
        {
            get { return tsc; }
            set { tsc = value; }
        }

        public Org.BouncyCastle.X509.X509Certificate[] Chain
        {
            get { return chain; }
        }
        public Org.BouncyCastle.Crypto.AsymmetricKeyParameter Akp
        {
            get { return akp; }
        }

        public String Path
        {
            get { return path; }
        }
        public String Password
        {
            get { return password; }
            set { password = value; }
        }
        /// <summary>
        /// Used when a constructor takes no password; a null password passed in makes processCert
        /// throw at ToCharArray.
        /// </summary>
        private String password = ""; //已过修改不可为空
        private void processCert()
        {
            string alias = null;
            Pkcs12Store pk12;
            Stream instream;

            if (path != null)
                instream = new FileStream(Path, FileMode.Open, FileAccess.Read);
            else
                instream = new MemoryStream(rawData);
            //读取证书
            try
            {
                // If the store cannot be loaded, the stream is closed and the same exception is
                // rethrown.
                pk12 = new Pkcs12Store(instream, password.ToCharArray());
            }
            catch
            {
                instream.Close();
                throw;
            }
            foreach (String stemp in pk12.Aliases)
            {
                if (pk12.IsKeyEntry(stemp) && pk12.GetKey(stemp).Key.IsPrivate)
                {
                    alias = stemp;
                    break;
                }
            }
            {
                // This second pass sets the alias used below: the first key entry, or the last
                // alias if none is a key entry.
                foreach (String stemp in pk12.Aliases)
                {
                    alias = (String)stemp;
                    if (pk12.IsKeyEntry(alias)) break;
                }
                //读取私钥
                instream.Close();
                akp = pk12.GetKey(alias).Key;
                //读取证书链
                X509CertificateEntry[] chainE = pk12.GetCertificateChain(alias);
                // Copies the certificates in the order the store returns the chain.
                chain = new X509Certificate[chainE.Length];
                for (int k = 0; k < chainE.Length; ++k)
                    chain[k] = chainE[k].Certificate;
            }
        }
        public Cert()
        {
        }
        /// <summary>
        /// 读证书
        /// </summary>
        /// <param name="cpath">.pfx文件路径</param>
        public Cert(String cpath)
        {
            path = cpath;
            processCert();
        }
        public Cert(String cpath, String cpassword, string tsaURL, string tsaLogin, String tsaPwd)
        {
            path = cpath;
            Password = cpassword;
            processCert();
            // The store is read before this check, so a load failure throws before any time-stamp
            // client is made; a null URL leaves Tsc null.
            if (tsaURL == null)
            {
                tsc = null;
                return;
            }

            tsc = new iTextSharp.text.pdf.security.TSAClientBouncyCastle(tsaURL, tsaLogin, tsaPwd);
        }
        public Cert(Byte[] rawData)
        {
            this.rawData = rawData;
            processCert();
        }
        public Cert(Byte[] rawData, String cpassword, string tsaURL, string tsaLogin, String tsaPwd)
        {
            this.rawData = rawData;
            Password = cpassword;
            processCert();
            if (tsaURL == null)
            {
                tsc = null;
                return;
            }
            tsc = new iTextSharp.text.pdf.security.TSAClientBouncyCastle(tsaURL, tsaLogin, tsaPwd);
        }
    }
}
