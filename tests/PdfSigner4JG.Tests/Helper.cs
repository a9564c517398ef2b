using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PdfSigner4JG.Tests
{
    static class Helper
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string RepoRoot = Path.GetFullPath(Path.Combine(Dir, "..", "..", "..", "..", ".."));
        public static readonly string Pfx = Data("test.pfx");
        /// <summary>
        /// Loaded once with the test password and an exportable key, then handed to every Sign
        /// call.
        /// </summary>
        public static readonly X509Certificate2 Cert = new X509Certificate2(Pfx, "123456", X509KeyStorageFlags.Exportable);

        public static string Data(string name)
        {
            return Path.Combine(Dir, "TestData", name);
        }

        public static string TempDir()
        {
            // The "N" format gives 32 hex digits without dashes, so each call returns a new empty
            // folder. The folders are not removed afterwards.
            string d = Path.Combine(Path.GetTempPath(), "pdfsigner-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        public static PdfConfig ShippedConfig()
        {
            PdfConfig cfg = new PdfConfig();
            cfg.LoadConfig();
            return cfg;
        }

        /// <summary>Runs the action and puts PDFConfig.xml next to the program back as it was.</summary>
        public static void KeepConfigFile(Action action)
        {
            string path = Path.Combine(Dir, "PDFConfig.xml");
            // The whole file is read before the action runs, so a missing PDFConfig.xml throws
            // here without running the action.
            byte[] saved = File.ReadAllBytes(path);
            try
            {
                action();
            }
            finally
            {
                // Runs even when the action throws, so a failed test does not leave an altered
                // config for the tests after it.
                File.WriteAllBytes(path, saved);
            }
        }

        /// <summary>Seals src into dst with one stamp type, as MainForm's worker does; returns the result and the log.</summary>
        public static int Sign(string src, string dst, StampType type, PdfConfig cfg, out string log)
        {
            // The TextBox is never placed on a form; it only collects the lines the signing code
            // writes, which are returned as the log.
            TextBox box = new TextBox();
            int ret = new PDFSignHelper().SignWithThisCertForAll(Cert, src, dst, box, cfg, (int)type);
            log = box.Text;
            return ret;
        }

        /// <summary>How many signatures poppler's pdfsig finds valid in the file.</summary>
        public static int ValidSignatures(string pdf)
        {
            // The path is quoted so that spaces survive. pdfsig must be on PATH, and each
            // "Signature is Valid" in its combined output counts once.
            return Regex.Matches(Run("pdfsig", "\"" + pdf + "\""), "Signature is Valid").Count;
        }

        /// <summary>The page and rectangle of each signature field, in signing order.</summary>
        public static AcroFields.FieldPosition[] SealPositions(string pdf)
        {
            PdfReader reader = new PdfReader(pdf);
            AcroFields fields = reader.AcroFields;
            // Only the first position of each signature field is kept, so a field with several
            // widgets is reported by its first one.
            var ret = fields.GetSignatureNames().Select(n => fields.GetFieldPositions(n)[0]).ToArray();
            reader.Close();
            return ret;
        }

        public static string Run(string file, string args)
        {
            var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var p = Process.Start(psi))
            {
                // Standard output comes first and standard error after it, not interleaved, and
                // both end up in the returned text.
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>Starts a stand-in from stubs/ on 127.0.0.1 and waits until it listens.</summary>
        public static Process StartStub(string script, int port)
        {
            // python3 gets the quoted script path and the port as its one argument.
            var psi = new ProcessStartInfo("python3", "\"" + Path.Combine(RepoRoot, "stubs", script) + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true };
            Process p = Process.Start(psi);
            // Up to 100 tries, 100 ms apart, gives the server about ten seconds. Each try opens
            // and closes a TCP connection, and the first success returns the still-running
            // process, which the caller must kill.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    return p;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            // The process is killed before throwing, so no server is left running.
            p.Kill();
            throw new Exception("stand-in did not start: " + script);
        }
    }
}
