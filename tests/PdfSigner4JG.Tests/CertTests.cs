/*
 * Checks that Cert loads a private key and a three-certificate chain from a PFX, given either as a
 * path or as its bytes. It builds a timestamp client only when a TSA URL is passed, and throws on
 * a wrong password or on a PFX that holds no key.
 */
using System;
using System.IO;
using Xunit;

namespace PdfSigner4JG.Tests
{
    public class CertTests
    {
        [Fact]
        public void ReadsKeyAndChainFromFileOrBytes()
        {
            Cert cert = new Cert(Helper.Pfx, "123456", null, null, null);
            Assert.True(cert.Akp.IsPrivate);
            Assert.Equal(3, cert.Chain.Length);
            Assert.Contains("CN=张三", cert.Chain[0].SubjectDN.ToString());
            Assert.Null(cert.Tsc);

            // Reading the same file as bytes must give an equal leaf certificate, and a non-null
            // third argument must give a non-null Tsc.
            Cert fromBytes = new Cert(File.ReadAllBytes(Helper.Pfx), "123456", "http://127.0.0.1:8092/", null, null);
            Assert.Equal(cert.Chain[0], fromBytes.Chain[0]);
            Assert.NotNull(fromBytes.Tsc);
        }

        [Fact]
        public void WrongPasswordOrNoKey_Throws()
        {
            Assert.ThrowsAny<Exception>(() => new Cert(Helper.Pfx, "wrong", null, null, null));
            Assert.ThrowsAny<Exception>(() => new Cert(Helper.Data("nokey.pfx"), "123456", null, null, null));
        }
    }
}
