/*
 * Checks sealing through PDFSignHelper on a3.pdf and doc3.pdf. Each sealing step reads the
 * previous step's output, so signatures build up in one file. The tests cover the order seals must
 * follow, where each seal lands relative to location 3 of the A3 entry, which pages a document
 * page code seals, and the error paths. For each error path they check that no output file is
 * written.
 */
using System.IO;
using System.Linq;
using App.Common;
using Xunit;

namespace PdfSigner4JG.Tests
{
    public class SignTests
    {
        /// <summary>
        /// The order the shipped config accepts seals on an A3 drawing; after the last one, no
        /// further seal is taken.
        /// </summary>
        static readonly StampType[] Order = { StampType.项目负责人图章, StampType.施工出图章, StampType.注册建筑师章, StampType.设计出图章, StampType.总监图章, StampType.监理出图章 };

        [Fact]
        public void SealsInOrder_EachOutputCarriesOneMoreValidSignature_ThenRefusesMore()
        {
            string dir = Helper.TempDir();
            string src = Helper.Data("a3.pdf");
            string log;
            for (int i = 0; i < Order.Length; i++)
            {
                string dst = Path.Combine(dir, i + ".pdf");
                Assert.Equal(1, Helper.Sign(src, dst, Order[i], Helper.ShippedConfig(), out log));
                Assert.Contains("成功：签章成功", log);
                Assert.Equal(i + 1, Helper.ValidSignatures(dst));
                // The next round reads this output, so round i must find i earlier signatures and
                // add one.
                src = dst;
            }

            // After all six seals, even repeating the last type returns 0 and logs that sealing is
            // finished.
            Assert.Equal(0, Helper.Sign(src, Path.Combine(dir, "again.pdf"), StampType.监理出图章, Helper.ShippedConfig(), out log));
            Assert.Contains("签章顺序错误:盖章已完成，无法再次盖章", log);
        }

        [Fact]
        public void OrderCheck_NamesTheSealExpectedNext()
        {
            string dir = Helper.TempDir();
            string log;
            // Sealing has to start with 项目负责人图章, and a refused seal writes no output file.
            Assert.Equal(0, Helper.Sign(Helper.Data("a3.pdf"), Path.Combine(dir, "0.pdf"), StampType.施工出图章, Helper.ShippedConfig(), out log));
            Assert.Contains("签章顺序错误:当前请加盖项目负责人图章", log);
            Assert.False(File.Exists(Path.Combine(dir, "0.pdf")));

            Assert.Equal(1, Helper.Sign(Helper.Data("a3.pdf"), Path.Combine(dir, "1.pdf"), StampType.项目负责人图章, Helper.ShippedConfig(), out log));
            // After the first seal, the message names 施工出图章 as the one expected next.
            Assert.Equal(0, Helper.Sign(Path.Combine(dir, "1.pdf"), Path.Combine(dir, "2.pdf"), StampType.设计出图章, Helper.ShippedConfig(), out log));
            Assert.Contains("当前请加盖施工出图章", log);
        }

        [Fact]
        public void Positions_FollowTheProjectLeadSealAndStackRegisteredSeals()
        {
            string dir = Helper.TempDir();
            string src = Helper.Data("a3.pdf");
            // The last four types are registered seals, which stack above one another.
            StampType[] types = { StampType.项目负责人图章, StampType.施工出图章, StampType.注册建筑师章, StampType.注册结构师章, StampType.注册电气工程师, StampType.注册公用设备工程师 };
            for (int i = 0; i < types.Length; i++)
            {
                string log;
                string dst = Path.Combine(dir, i + ".pdf");
                Assert.Equal(1, Helper.Sign(src, dst, types[i], Helper.ShippedConfig(), out log));
                src = dst;
            }

            var pos = Helper.SealPositions(src);
            CfgApp a3 = Helper.ShippedConfig().m_cfgList[1];
            // 项目负责人图章: right edge less x of SignLocation3, 49 above y of SignLocation3
            float anchor = 1190.55f - Tools.MillimetersToPiaxels(a3.cfgLocation3.lx);
            Assert.Equal(anchor - Tools.MillimetersToPiaxels(58) + Tools.MillimetersToPiaxels(80) / 2, pos[0].position.Left, 0);
            Assert.Equal(Tools.MillimetersToPiaxels(a3.cfgLocation3.ly) + 49, pos[0].position.Bottom, 0);
            // 施工出图章 sits one seal height above it
            Assert.Equal(pos[0].position.Left, pos[1].position.Left, 0);
            // 施工出图章 shares the left edge and sits 24 points higher.
            Assert.Equal(pos[0].position.Bottom + 24, pos[1].position.Bottom, 0);
            // each further registered seal is lifted by 110
            for (int i = 3; i < types.Length; i++)
            {
                Assert.Equal(pos[i - 1].position.Bottom + 110, pos[i].position.Bottom, 0);
                Assert.Equal(pos[2].position.Left, pos[i].position.Left, 0);
            }
        }

        /// <summary>
        /// Tested with doc3.pdf, which has three pages. Code 1 seals pages 3 then 1, -1 seals page
        /// 1, -2 seals page 3, and -3 seals pages 2, 3, 1.
        /// </summary>
        [Theory]
        [InlineData(1, new[] { 3, 1 })]
        [InlineData(-1, new[] { 1 })]
        [InlineData(-2, new[] { 3 })]
        [InlineData(-3, new[] { 2, 3, 1 })]
        public void Document_IsSealedOnThePagesItsPageCodeNames(int pageCode, int[] pages)
        {
            PdfConfig cfg = Helper.ShippedConfig();
            // The last entry is the document entry, and the log's "[文本]" shows doc3.pdf was
            // matched to it.
            cfg.m_cfgList.Last().cfgLocation1.page = pageCode;
            string dst = Path.Combine(Helper.TempDir(), "doc.pdf");
            string log;
            Assert.Equal(1, Helper.Sign(Helper.Data("doc3.pdf"), dst, StampType.项目负责人图章, cfg, out log));
            Assert.Contains("[文本]", log);
            Assert.Equal(pages, Helper.SealPositions(dst).Select(p => p.page).ToArray());
            // Each sealed page carries its own valid signature.
            Assert.Equal(pages.Length, Helper.ValidSignatures(dst));
        }

        [Fact]
        public void ErrorPaths_AreReportedAndNothingIsSealed()
        {
            string dir = Helper.TempDir();
            string log;
            string empty = Path.Combine(dir, "empty.pdf");
            // A zero-byte file is skipped with a message before any parsing.
            File.WriteAllBytes(empty, new byte[0]);
            Assert.Equal(0, Helper.Sign(empty, Path.Combine(dir, "1.pdf"), StampType.项目负责人图章, Helper.ShippedConfig(), out log));
            Assert.Contains("空文件跳过", log);

            // A PdfConfig that never ran LoadConfig has no entries, so the A3 size is reported as
            // unconfigured.
            Assert.Equal(0, Helper.Sign(Helper.Data("a3.pdf"), Path.Combine(dir, "2.pdf"), StampType.项目负责人图章, new PdfConfig(), out log));
            Assert.Contains("设计图纸规格为【420毫米x297毫米】未配置,请先配置盖章位置！", log);

            // The A3 entry has no location for 勘察出图章, so this type is refused for that size.
            Assert.Equal(0, Helper.Sign(Helper.Data("a3.pdf"), Path.Combine(dir, "3.pdf"), StampType.勘察出图章, Helper.ShippedConfig(), out log));
            Assert.Contains("设计图纸规格为【420毫米x297毫米】->A3图纸未配置盖章位置", log);

            string background = Path.Combine(Helper.Dir, "Resources", "background.png");
            // Moving background.png away makes signing report missing resources. finally moves it
            // back so later tests can sign.
            File.Move(background, background + ".bak");
            try
            {
                Assert.Equal(0, Helper.Sign(Helper.Data("a3.pdf"), Path.Combine(dir, "4.pdf"), StampType.项目负责人图章, Helper.ShippedConfig(), out log));
                Assert.Contains("程序资源丢失，请重新安装！", log);
            }
            finally
            {
                File.Move(background + ".bak", background);
            }
            // "?.pdf" matches the one-character names 1.pdf to 4.pdf but not empty.pdf, so an
            // empty result means no failed call wrote a file.
            Assert.Empty(Directory.GetFiles(dir, "?.pdf"));
        }
    }
}
