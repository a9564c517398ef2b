using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using Xunit;

namespace PdfSigner4JG.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void UpdateServer_AnswersCheckHelpAndTime_AndItsAbsenceIsReported()
        {
            // Port 18091 is the one written into UpdateUrl below. The config is saved before the
            // form is created, because the form reads it on Show.
            Process server = Helper.StartStub(Path.Combine("updateserver", "update_server.py"), 18091);
            try
            {
                Helper.KeepConfigFile(() =>
                {
                    PdfConfig cfg = Helper.ShippedConfig();
                    cfg.UpdateUrl = "http://127.0.0.1:18091/WebService.asmx";
                    cfg.SaveConfig();
                    using (MainForm form = new MainForm())
                    {
                        form.Show();
                        // The form logs the server time when shown, and only today's local date is
                        // matched.
                        Assert.Matches("服务器时间：" + DateTime.Now.ToString("yyyy-MM-dd"), form.txtLog.Text);
                        form.btnUpdate.PerformClick();
                        Assert.Contains("服务器返回：1.1.0，http://127.0.0.1:8091/download/PdfSigner4JG-1.1.0.zip，有新版本", form.txtLog.Text);
                        form.btnHelp.PerformClick();
                        Assert.Contains("帮助文件：http://127.0.0.1:8091/help/PdfSigner4JG.pdf", form.txtLog.Text);

                        server.Kill();
                        server.WaitForExit();
                        // With the server gone, each button must log one connection failure, so
                        // exactly two are expected.
                        form.btnUpdate.PerformClick();
                        form.btnHelp.PerformClick();
                        Assert.Equal(2, Regex.Matches(form.txtLog.Text, "无法连接更新服务器").Count);
                    }
                });
            }
            finally
            {
                // Covers assertions that fail before the Kill above, so the port is freed for
                // later runs.
                if (!server.HasExited)
                    server.Kill();
            }
        }

        [Fact]
        public void Sign_WithTsaUrl_CarriesAValidTimeStampToken()
        {
            Process tsa = Helper.StartStub(Path.Combine("tsa", "tsa_server.py"), 18092);
            try
            {
                Helper.KeepConfigFile(() =>
                {
                    PdfConfig cfg = Helper.ShippedConfig();
                    cfg.m_TsaUrl = "http://127.0.0.1:18092/";
                    cfg.SaveConfig();
                    string dst = Path.Combine(Helper.TempDir(), "tsa.pdf");
                    string log;
                    Assert.Equal(1, Helper.Sign(Helper.Data("a3.pdf"), dst, StampType.项目负责人图章, cfg, out log));
                    Assert.Equal(1, Helper.ValidSignatures(dst));

                    // The file is read as text and the hex of the last /Contents entry is taken,
                    // which is the CMS of the signature just made.
                    string hex = Regex.Matches(File.ReadAllText(dst), "/Contents\\s*<([0-9a-fA-F]+)>").Cast<Match>().Last().Groups[1].Value;
                    // Two hex digits make one byte; for example "3082" gives 0x30 then 0x82.
                    byte[] cms = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
                    SignerInformation signer = new CmsSignedData(cms).GetSignerInfos().GetSigners().Cast<SignerInformation>().Single();
                    // The timestamp token sits in the signer's unsigned attributes under
                    // id-aa-signatureTimeStampToken, and its first value is the token's own CMS.
                    var attr = signer.UnsignedAttributes[PkcsObjectIdentifiers.IdAASignatureTimeStampToken];
                    TimeStampToken token = new TimeStampToken(new CmsSignedData(attr.AttrValues[0].GetEncoded()));
                    // The TSA certificate is looked up among the token's own certificates by the
                    // token's SignerID.
                    X509Certificate tsaCert = token.GetCertificates("Collection").GetMatches(token.SignerID).Cast<X509Certificate>().First();
                    // Validate throws if the token does not verify against that certificate, which
                    // fails the test.
                    token.Validate(tsaCert);
                    Assert.True(Math.Abs((DateTime.UtcNow - token.TimeStampInfo.GenTime).TotalMinutes) < 5);
                });
            }
            finally
            {
                tsa.Kill();
            }
        }
    }
}
