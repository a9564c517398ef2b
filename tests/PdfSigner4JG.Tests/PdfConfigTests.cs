/*
 * Checks how PdfConfig picks an entry. The choice is made by page size in points, by size in whole
 * millimetres, or by taking the last entry when no size is given. Another test checks that
 * SaveConfig followed by LoadConfig keeps locations, page codes, the TSA URL and the flags.
 * SaveConfig writes PDFConfig.xml next to the program, so that test runs inside KeepConfigFile.
 */
using App.Common;
using iTextSharp.text;
using Xunit;

namespace PdfSigner4JG.Tests
{
    public class PdfConfigTests
    {
        /// <summary>
        /// The sizes are ISO pages in PDF points: A3 landscape, A1 landscape and A4 portrait.
        /// </summary>
        [Theory]
        [InlineData(1190.55f, 841.89f, "A3图纸")]
        [InlineData(2383.94f, 1683.78f, "A1图纸")]
        [InlineData(595.28f, 841.89f, "A4竖向图纸")]
        public void GetConfigPiaxel_PicksTheEntryForThePageSize(float width, float height, string name)
        {
            Assert.Equal(name, Helper.ShippedConfig().GetConfigPiaxel(new Rectangle(0, 0, width, height)).name);
        }

        [Fact]
        public void GetConfigPiaxel_WithoutASizeTakesTheLastEntry_AndWithOneSizeTakesThatSize()
        {
            PdfConfig cfg = Helper.ShippedConfig();
            // A null size falls back to the last entry, the document entry.
            Assert.Equal("文本", cfg.GetConfigPiaxel(null).name);
            // RemoveRange(2, 2) drops indexes 2 and 3, leaving three entries, and the A3 size must
            // still find index 1.
            cfg.m_cfgList.RemoveRange(2, 2);
            Assert.Equal("A3图纸", cfg.GetConfigPiaxel(new Rectangle(0, 0, 1190.55f, 841.89f)).name);
        }

        [Fact]
        public void GetConfigName_IsTheSizeInWholeMillimetres()
        {
            PdfConfig cfg = Helper.ShippedConfig();
            // GetConfigName and GetConfig take millimetres, while GetConfigPiaxel takes points, so
            // the page is converted first. 1190.55 x 841.89 points gives "420毫米x297毫米".
            Rectangle a3 = Tools.PiaxelsToMillimeters(new Rectangle(0, 0, 1190.55f, 841.89f));
            Assert.Equal("420毫米x297毫米", cfg.GetConfigName(a3));
            Assert.Equal("A3图纸", cfg.GetConfig(a3).name);
        }

        [Fact]
        public void SaveConfig_ThenLoadConfig_KeepsEverySetting()
        {
            Helper.KeepConfigFile(() =>
            {
                PdfConfig cfg = Helper.ShippedConfig();
                // A negative page code must survive the round trip, as negative codes choose pages
                // in SignTests.
                cfg.m_cfgList[1].cfgLocation1.page = -2;
                cfg.m_cfgList[1].cfgLocation4.ly = 77;
                cfg.m_cfgList[1].cfgLocation5.lx = 55;
                cfg.m_cfgList[1].cfgLocation6.ly = 66;
                cfg.m_TsaUrl = "http://127.0.0.1:8092/";
                cfg.FirstFlag = true;
                cfg.SaveConfig();

                PdfConfig loaded = Helper.ShippedConfig();
                Assert.Equal(5, loaded.m_cfgList.Count);
                Assert.Equal(-2, loaded.m_cfgList[1].cfgLocation1.page);
                Assert.Equal(77, loaded.m_cfgList[1].cfgLocation4.ly);
                Assert.Equal(55, loaded.m_cfgList[1].cfgLocation5.lx);
                Assert.Equal(66, loaded.m_cfgList[1].cfgLocation6.ly);
                Assert.Equal("A3图纸", loaded.m_cfgList[1].name);
                Assert.Equal("http://127.0.0.1:8092/", loaded.m_TsaUrl);
                Assert.True(loaded.FirstFlag);
                Assert.Equal(cfg.UpdateUrl, loaded.UpdateUrl);

                // LoadConfigNew copies the x of location 3 from the last entry, index 4, into the
                // static SignConfig field.
                loaded.LoadConfigNew();
                Assert.Equal(cfg.m_cfgList[4].cfgLocation3.lx, SignConfig.signLocationllx3);
            });
        }
    }
}
