/*
 * Drives MainForm the way a user would. Each test shows the form, fills its text boxes, list and
 * combo box, and calls PerformClick on its buttons. It then checks the log text, the files written
 * and the loaded config. The import test wraps everything in KeepConfigFile, because importing
 * rewrites PDFConfig.xml, which a second form then reads back.
 */
using System.IO;
using System.Xml;
using Xunit;

namespace PdfSigner4JG.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Show raises the form's Load event. After that the tests expect the seal config and the
        /// stamp list to be filled in.
        /// </summary>
        static MainForm Open()
        {
            MainForm form = new MainForm();
            form.Show();
            return form;
        }

        [Fact]
        public void Opens_WithTheSealPositionsLoaded()
        {
            using (MainForm form = Open())
            {
                // The shipped PDFConfig.xml has five entries, and index 1 is the A3 drawing entry.
                Assert.Equal(5, form.m_pdfCfg.m_cfgList.Count);
                Assert.Equal("A3图纸", form.m_pdfCfg.m_cfgList[1].name);
                Assert.Equal(StampType.施工出图章, form.cmbType.SelectedItem);
            }
        }

        [Fact]
        public void Sign_SealsEachFileIntoTheOutputFolder()
        {
            string outDir = Helper.TempDir();
            using (MainForm form = Open())
            {
                form.txtCert.Text = Helper.Pfx;
                form.txtPwd.Text = "123456";
                form.cmbType.SelectedItem = StampType.项目负责人图章;
                form.lstFiles.Items.Add(Helper.Data("a3.pdf"));
                form.lstFiles.Items.Add(Helper.Data("doc3.pdf"));
                form.txtOutDir.Text = outDir;
                // The log and output files are checked right after the click, so signing under
                // this button must be done by the time PerformClick returns.
                form.btnSign.PerformClick();

                Assert.Contains("签章完成：共2个文件，成功签章2个", form.txtLog.Text);
                Assert.Equal(1, Helper.ValidSignatures(Path.Combine(outDir, "a3.pdf")));
                // doc3.pdf is expected to carry two valid signatures against one for a3.pdf,
                // because the document entry seals more than one page of it.
                Assert.Equal(2, Helper.ValidSignatures(Path.Combine(outDir, "doc3.pdf")));
            }
        }

        [Fact]
        public void Sign_ReportsMissingInputAndUnreadableCertificates()
        {
            using (MainForm form = Open())
            {
                // Each click reports only the first missing input, in this order: files, then
                // certificate, then output folder.
                form.btnSign.PerformClick();
                Assert.Contains("请选择要签章的PDF文件", form.txtLog.Text);
                form.lstFiles.Items.Add(Helper.Data("a3.pdf"));
                form.btnSign.PerformClick();
                Assert.Contains("请选择证书文件", form.txtLog.Text);
                form.txtCert.Text = Helper.Pfx;
                form.btnSign.PerformClick();
                Assert.Contains("请选择输出目录", form.txtLog.Text);

                form.txtOutDir.Text = Helper.TempDir();
                form.txtPwd.Text = "wrong";
                form.btnSign.PerformClick();
                form.txtCert.Text = Helper.Data("nokey.pfx");
                form.txtPwd.Text = "123456";
                form.btnSign.PerformClick();
                // The wrong password and the key-less PFX each log one read failure, so two
                // matches show both clicks were reported, and the empty folder shows nothing was
                // written.
                Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(form.txtLog.Text, "证书读取失败").Count);
                Assert.Empty(Directory.GetFiles(form.txtOutDir.Text));
            }
        }

        [Fact]
        public void ImportConfig_MovesTheNextSealAndIsKeptAfterRestart()
        {
            Helper.KeepConfigFile(() =>
            {
                string imported = Path.Combine(Helper.TempDir(), "other.xml");
                XmlDocument doc = new XmlDocument();
                doc.Load(Path.Combine(Helper.Dir, "PDFConfig.xml"));
                // Only location 3 of the entry whose type is the A3 size in millimetres is
                // changed, and the copy is saved outside the output folder.
                doc.SelectSingleNode("//Application[@type='420毫米x297毫米']/SignLocation3/x").InnerText = "100";
                doc.Save(imported);
                string outDir = Helper.TempDir();
                string log;

                using (MainForm form = Open())
                {
                    Helper.Sign(Helper.Data("a3.pdf"), Path.Combine(outDir, "before.pdf"), StampType.项目负责人图章, form.m_pdfCfg, out log);
                    // Signing after the import uses form.m_pdfCfg again, so the second file picks
                    // up the new location without a restart.
                    form.ImportConfig(imported);
                    Assert.Contains("导入配置成功", form.txtLog.Text);
                    Helper.Sign(Helper.Data("a3.pdf"), Path.Combine(outDir, "after.pdf"), StampType.项目负责人图章, form.m_pdfCfg, out log);

                    // A PDF is not a valid config, so the import must fail and leave the five
                    // entries already loaded in place.
                    form.ImportConfig(Helper.Data("a3.pdf"));
                    Assert.Contains("导入配置失败", form.txtLog.Text);
                    Assert.Equal(5, form.m_pdfCfg.m_cfgList.Count);
                }
                // Raising location 3's x from 60 to 100 mm moves the project lead seal left by the
                // difference. Before minus after must therefore equal that difference in points,
                // to 0 decimal places.
                float moved = Helper.SealPositions(Path.Combine(outDir, "before.pdf"))[0].position.Left - Helper.SealPositions(Path.Combine(outDir, "after.pdf"))[0].position.Left;
                Assert.Equal(App.Common.Tools.MillimetersToPiaxels(100) - App.Common.Tools.MillimetersToPiaxels(60), moved, 0);

                // A fresh form loads PDFConfig.xml from disk, so reading 100 here shows the import
                // was saved. KeepConfigFile then puts the shipped file back.
                using (MainForm restarted = Open())
                {
                    Assert.Equal(100, restarted.m_pdfCfg.m_cfgList[1].cfgLocation3.lx);
                    Assert.Equal("A3图纸", restarted.m_pdfCfg.m_cfgList[1].name);
                }
            });
        }
    }
}
