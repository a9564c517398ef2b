/*
 * Signs a PDF with an X509 certificate as an incremental, detached CMS signature through
 * iTextSharp, with a timestamp client and a visible stamp. SignWithThisCertForAll drives
 * everything. It checks the input and the bundled resources, reads the existing signatures to find
 * the previous stamp kind, and enforces stamp order through isOrderSign. It then resolves a
 * position with getsignposition and writes through SignSignalPage, SignLast or SignOther. Those
 * helpers use getsignatureApp, GetRectSg, GetRectSgOutBack and drawBackImg, and share the instance
 * fields left, bottom, hasSignLeft, hasSignBottom and DebugBox. For that reason
 * SignWithThisCertForAll must set those fields before any helper runs.
 */
namespace PdfSigner4JG
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Forms;
    using App.Common;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using iTextSharp.text.pdf.security;
    using Log;
    using Org.BouncyCastle.X509;
    using PdfSigner4JG.Properties;
    using Rectangle = iTextSharp.text.Rectangle;
    using Image = iTextSharp.text.Image;

    /// <summary>
    /// Keeps per-instance state across calls, so one instance should sign one document at a time.
    /// </summary>
    public class PDFSignHelper
    {
        /// <summary>
        /// Written into the Location of every new signature; the scan in SignWithThisCertForAll
        /// only reads signatures whose Location equals this value or "SJ".
        /// </summary>
        public string SignLocation = "VELDAZA";
        /// <summary>
        /// Starts from app settings, where a missing key converts to 0, and is overwritten with the
        /// resolved X position before any rectangle or background image is computed.
        /// </summary>
        int left = Convert.ToInt32(ConfigurationSettings.AppSettings["left"]);
        /// <summary>
        /// Same as left, but for the Y position; it is also the vertical base for GetRectSg,
        /// GetRectSgOutBack and drawBackImg.
        /// </summary>
        int bottom = Convert.ToInt32(ConfigurationSettings.AppSettings["bottom"]);
        /// <summary>
        /// First dash-separated piece of every Reason this class writes.
        /// </summary>
        public string SignCode { get; set; }
        /// <summary>
        /// Set from the field position of an existing signature of kind "项目负责人图章"; when nonzero,
        /// GetRectSg places the new stamp relative to it instead of using the computed X.
        /// </summary>
        private float hasSignLeft = 0;
        private float hasSignBottom = 0;
        /// <summary>
        /// Vertical step used by GetRectSg when stacking stamps relative to
        /// hasSignLeft/hasSignBottom.
        /// </summary>
        float signpicHeight = 24f;
        TextBox DebugBox;
        /// <summary>
        /// Returns 1 when the flow reaches the end and 0 when the file is empty, resources are
        /// missing, the order check fails, no position is configured or any exception is thrown;
        /// exceptions are logged and shown, not rethrown.
        /// </summary>
        public int SignWithThisCertForAll(X509Certificate2 cert, string SourcePdfFileName, string DestPdfFileName, System.Windows.Forms.TextBox DebugBox, PdfConfig m_pdfCfg,int type)
        {
            this.DebugBox = DebugBox;
            PdfReader pdfReader = null;
            FileStream signedPdf = null;

            // 以下顺序不能变
            string subj = cert.SubjectName.Name;
            // Both stay 0 unless getsignposition finds a position, and 0 in either one means "not
            // configured".
            int ypos = 0;
            int xpos = 0;
            int signpage = 0;

            LogManager.Write(subj + "开始处理 : " + SourcePdfFileName, LogLevel.Info);

            try
            {
                // Opened only to read the length, so that a zero-byte file is skipped before
                // PdfReader would fail on it.
                FileStream fs = new FileStream(SourcePdfFileName, FileMode.Open, FileAccess.Read);
                if (fs.Length == 0)
                {
                    debugMsg("空文件跳过 : " + SourcePdfFileName);
                    fs.Close();
                    return 0;
                }
                else
                {
                    fs.Close();
                }
                // Both the background image and the STSONG font are needed later (drawBackImg, the
                // text appearances), so signing stops early if either is absent.
                string imgUrl = String.Format("{0}\\Resources\\background.png", AppDomain.CurrentDomain.BaseDirectory);
                string ttfpath = String.Format("{0}\\Resources\\STSONG.TTF", AppDomain.CurrentDomain.BaseDirectory);

                if (!(File.Exists(imgUrl) && File.Exists(ttfpath)))
                {
                    string txtmsg = "程序资源丢失，请重新安装！";
                    debugMsg(txtmsg);
                    LogManager.Write(subj + "程序资源丢失，请重新安装！", LogLevel.Debug);
                    return 0;
                }

                pdfReader = new PdfReader(SourcePdfFileName);
                if (pdfReader != null)
                {
                    var acro = pdfReader.AcroFields;
                    List<string> names = new List<string>();
                    names = acro.GetSignatureNames();
                    var lastReason = ((StampType)type).ToString();
                    var reason = "";
                    var watermark = "";
                    int zcssign = 0;
                    // Existing Reasons have the form SignCode-kind[-x,y], as written by
                    // getsignatureApp. The kind is taken from piece 1. Kinds starting with "注册" or
                    // "项目经理负责人章" are counted in zcssign. For example, two such signatures give
                    // zcssign 2, which lifts the type 5–9 stamp position by 220.
                    for (var i = 0; i < names.Count; i++)
                    {
                        PdfPKCS7 pk = acro.VerifySignature(names[i]);
                        if (pk.Location == "SJ" || pk.Location == this.SignLocation)
                        {
                            if (pk.Reason.Contains("-"))
                            {
                                var item = pk.Reason.Split('-');
                                watermark = item[1];

                                if (watermark.StartsWith("注册") || watermark.StartsWith("项目经理负责人章"))
                                {
                                    zcssign++;
                                    watermark = "注册师章";
                                }

                                if (watermark == "项目负责人图章")
                                {
                                    // When several positions exist, the loop leaves the last one
                                    // in hasSignLeft/hasSignBottom.
                                    var poss = acro.GetFieldPositions(names[i]).ToList();
                                    foreach (var pos in poss)
                                    {
                                        this.hasSignLeft = pos.position.Left;
                                        this.hasSignBottom = pos.position.Bottom;
                                    }
                                }

                                // reason is only filled from the final signature name, and only if
                                // that signature passed the Location and dash checks; otherwise it
                                // stays "" and isOrderSign treats the document as unsigned.
                                if (i == names.Count - 1 && item.Length >= 2)
                                {
                                    // Uses the raw kind from the Reason, not the normalized
                                    // watermark value, because isOrderSign matches the exact kind
                                    // names.
                                    reason = item[1];
                                }
                            }
                        }
                    }

                    // 签章顺序判断
                    var orderMsg = "";
                    // Compares the previous stamp kind (reason) with the kind of the stamp being
                    // added (lastReason, the name of the StampType value for type).
                    if (!isOrderSign(reason, lastReason, out orderMsg))
                    {
                        debugMsg("签章顺序错误:" + orderMsg);
                        LogManager.Write(subj + "签章顺序错误！", LogLevel.Debug);
                        return 0;
                    }

                    Rectangle rc;
                    int pages = 0;
                    // 取出签章区域设置
                    var cfg = GetPdfRect(m_pdfCfg, pdfReader, out rc, out pages);
                    if (cfg == null)
                    {
                        var errmsg = string.Format("设计图纸规格为【{0}】未配置,请先配置盖章位置！", m_pdfCfg.GetConfigName(rc));
                        debugMsg("\t错误：" + errmsg);
                        LogManager.Write(subj + "签章位置未设置", LogLevel.Debug);
                        return 0;
                    }

                    debugMsg("开始处理 : " + SourcePdfFileName + "[" + cfg.name + "]");
                    // The page value drives the multi-page branch below: 1, -1, -2 and -3 select
                    // different page strategies.
                    signpage = cfg.cfgLocation1.page;

                    getsignposition(type, ref ypos, ref xpos, acro, names, reason, zcssign, cfg);
                    if (ypos == 0 || xpos == 0)
                    {
                        var errmsg = string.Format("设计图纸规格为【{0}】->{1}未配置盖章位置,请先配置盖章位置！", m_pdfCfg.GetConfigName(rc), cfg.name);
                        // Multi-page documents are looked up with a null rectangle in GetPdfRect,
                        // so the message names the text configuration instead of a paper size.
                        if (pages > 1) errmsg = "设计图纸规格为【文本】未配置盖章位置,\n请先配置盖章位置！";
                        debugMsg("\t错误：" + errmsg);
                        LogManager.Write(subj + errmsg, LogLevel.Debug);
                        return 0;
                    }
                    // From here on the resolved position replaces the configured fields, and every
                    // rectangle and image helper offsets from these values.
                    left = xpos;
                    bottom = ypos;

                    LogManager.Write(subj + "构建证书！", LogLevel.Info);
                    // Stamping options
                    X509CertificateParser cp = new X509CertificateParser();
                    // Chain order is the signer certificate first, then the two certificates from
                    // the resources, and this order is embedded in the CMS signature.
                    List<Org.BouncyCastle.X509.X509Certificate> chain = new List<Org.BouncyCastle.X509.X509Certificate>();
                    chain.Add(cp.ReadCertificate(cert.RawData));
                    chain.Add(cp.ReadCertificate(Resources.shecag2sub));
                    chain.Add(cp.ReadCertificate(Resources.root2));
                    // Signs the SHA-256 digest with the certificate's private key through the
                    // Windows certificate store.
                    IExternalSignature externalSignature = new X509Certificate2Signature(cert, "SHA256");

                    TSAClientBouncyCastle tsaClient = TaskClient.GetTsaClient();

                    // 附件
                    if (pages > 1)
                    {
                        // Page 1 is signed after the last page. SignLast writes a temporary file
                        // and closes pdfReader, so a new reader is opened on that temp file before
                        // the final page-1 signature.
                        if (signpage == 1)
                        {
                            SourcePdfFileName = SignLast(cert, externalSignature, pdfReader, tsaClient, chain, type, imgUrl);
                            pdfReader = new PdfReader(SourcePdfFileName);
                            signedPdf = new FileStream(DestPdfFileName, FileMode.Create);
                            SignSignalPage(cert, type, pdfReader, signedPdf, subj, imgUrl, chain, externalSignature, tsaClient, 1, false);
                        }
                        else if (signpage == -1)
                        {
                            signedPdf = new FileStream(DestPdfFileName, FileMode.Create);
                            SignSignalPage(cert, type, pdfReader, signedPdf, subj, imgUrl, chain, externalSignature, tsaClient, 1, true);
                        }
                        else if (signpage == -2)
                        {
                            signedPdf = new FileStream(DestPdfFileName, FileMode.Create);
                            SignSignalPage(cert, type, pdfReader, signedPdf, subj, imgUrl, chain, externalSignature, tsaClient, pages, true);
                        }
                        else if (signpage == -3)
                        {
                            // Each SignOther pass reads the previous pass's temp output and writes
                            // a new temp file, so signatures accumulate on pages 2..pages. Only
                            // the first pass draws background images on all pages. Page 1 is
                            // signed last into DestPdfFileName.
                            for (var p = 2; p <= pages; p++)
                            {
                                if (p == 2)
                                {
                                    SourcePdfFileName = SignOther(cert, externalSignature, pdfReader, tsaClient, chain, type, imgUrl, true, p);
                                }
                                else
                                {
                                    SourcePdfFileName = SignOther(cert, externalSignature, pdfReader, tsaClient, chain, type, imgUrl, false, p);
                                }
                                pdfReader = new PdfReader(SourcePdfFileName);
                            }
                            signedPdf = new FileStream(DestPdfFileName, FileMode.Create);
                            SignSignalPage(cert, type, pdfReader, signedPdf, subj, imgUrl, chain, externalSignature, tsaClient, 1, false);
                        }
                    }
                    else
                    {
                        signedPdf = new FileStream(DestPdfFileName, FileMode.Create);
                        SignSignalPage(cert, type, pdfReader, signedPdf, subj, imgUrl, chain, externalSignature, tsaClient, 1, true);
                    }
                }
            }
            catch (Exception ex)
            {
                debugMsg("\t错误：" + ex.Message);
                LogManager.Write(subj + ex.Message, LogLevel.Error);
                return 0;
            }
            finally
            {
                // Runs on every return path, including the early returns, and closes whichever
                // reader is current; on the multi-page paths that is the one opened on the latest
                // temp file.
                if (pdfReader != null)
                {
                    pdfReader.Close();
                }
                if (signedPdf != null)
                {
                    signedPdf.Close();
                }
            }
            return 1;
        }

        /// <summary>
        /// Types 0, 1 and 3 reuse a position stored in an earlier Reason when a previous stamp
        /// exists. The third Reason piece "x,y" is parsed from the first signature whose Reason
        /// contains a dash; for example "C-kind-120,340" gives X 120 and Y 340. When no position is
        /// found, or the parse throws, getpositionfromCfg supplies the configured position.
        /// </summary>
        private static void getsignposition(int type, ref int sigPosY, ref int sigPosX, AcroFields acro, List<string> signNames, String lastReason, int zcssign, CfgApp cfg)
        {
            if (lastReason != "")
            {
                // 解决项目经理没盖注册师章后面盖章使用其他坐标(设计)
                // 位置依次向上累加
                // 如果项目经理盖过章就取项目经理下边章的坐标
                // 如果没盖取设计配置坐标
                if (type == 0 || type == 1 || type == 3)
                {
                    try
                    {
                        for (int i = 0; i < signNames.Count; i++)
                        {
                            PdfPKCS7 pk = acro.VerifySignature(signNames[i]);
                            if (pk.Reason.Contains("-"))
                            {
                                // Reason为：id-印章种类-xpos,ypos
                                var poss = pk.Reason.Split('-');
                                var pos = poss[2];
                                var xy = pos.Split(',');
                                sigPosX = Int32.Parse(xy[0]);
                                sigPosY = Int32.Parse(xy[1]);
                                break;
                            }

                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    // The caller passes both values as 0, so any value still 0 here means nothing
                    // usable was parsed.
                    if (sigPosX == 0 || sigPosY == 0)
                    {
                        getpositionfromCfg(type, out sigPosY, out sigPosX, zcssign, cfg);
                    }
                }
                else
                {


                    getpositionfromCfg(type, out sigPosY, out sigPosX, zcssign, cfg);
                }

            }
            else
            {

                getpositionfromCfg(type, out sigPosY, out sigPosX, zcssign, cfg);
            }
        }

        /// <summary>
        /// Picks the configured location by stamp type: 0–3 use cfgLocation3, 4 uses cfgLocation2,
        /// 5–9 use cfgLocation1 raised by 110 per counted stamp, and 11 uses cfgLocation4. Every
        /// other type yields 0,0, which makes the caller stop with a "not configured" error.
        /// </summary>
        private static void getpositionfromCfg(int type, out int sigPosY, out int sigPosX, int zcssign, CfgApp cfg)
        {
            switch (type)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    sigPosX = Tools.MillimetersToPiaxels(cfg.cfgLocation3.lx);
                    sigPosY = Tools.MillimetersToPiaxels(cfg.cfgLocation3.ly);
                    break;
                case 4:
                    sigPosX = Tools.MillimetersToPiaxels(cfg.cfgLocation2.lx);
                    sigPosY = Tools.MillimetersToPiaxels(cfg.cfgLocation2.ly);
                    break;
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    sigPosX = Tools.MillimetersToPiaxels(cfg.cfgLocation1.lx);
                    sigPosY = Tools.MillimetersToPiaxels(cfg.cfgLocation1.ly);
                    // Stacks stamps vertically: for example, cfgLocation1.ly giving 200 and
                    // zcssign 2 results in Y 420.
                    sigPosY = sigPosY + zcssign * 110;
                    break;
                case 11:
                    sigPosX = Tools.MillimetersToPiaxels(cfg.cfgLocation4.lx);
                    sigPosY = Tools.MillimetersToPiaxels(cfg.cfgLocation4.ly);
                    break;
                default:
                    sigPosX = 0;
                    sigPosY = 0;
                    break;
            }
        }

        // 取得签章目标页的规格
        private CfgApp GetPdfRect(PdfConfig m_pdfCfg, PdfReader pdfReader, out Rectangle rc2, out int pages)
        {
            CfgApp cfg = null;
            // pages decides both the lookup key here and the branch taken in
            // SignWithThisCertForAll.
            pages = pdfReader.NumberOfPages;
            Rectangle rc = pdfReader.GetPageSizeWithRotation(1);
            // Only page 1 is measured, whatever page is signed later.
            rc2 = Tools.PiaxelsToMillimeters(rc);
            if (pages > 1)
            {
                cfg = m_pdfCfg.GetConfigPiaxel(null);
            }
            else
            {
                cfg = m_pdfCfg.GetConfigPiaxel(rc);
            }
            return cfg;
        }

        /// <summary>
        /// 对单张盖章
        /// </summary>
        /// <param name="cert"></param>
        /// <param name="type"></param>
        /// <param name="pdfReader"></param>
        /// <param name="signedPdf"></param>
        /// <param name="subject"></param>
        /// <param name="imgUrl"></param>
        /// <param name="chain"></param>
        /// <param name="externalSignature"></param>
        /// <param name="tsaClient"></param>
        /// <param name="signpage"></param>
        private void SignSignalPage(X509Certificate2 cert, int type, PdfReader pdfReader, FileStream signedPdf, string subject, string imgUrl, List<Org.BouncyCastle.X509.X509Certificate> chain, IExternalSignature externalSignature, TSAClientBouncyCastle tsaClient, int signpage, bool addbackimg)
        {
            // The final true opens the stamper in append mode, so earlier signatures stay intact
            // in an incremental revision.
            PdfStamper pdfStamper = PdfStamper.CreateSignature(pdfReader, signedPdf, '\0', null, true);
            PdfSignatureAppearance signatureAppearance;
            Rectangle pos;
            // Must run before the background image is drawn, because drawBackImg writes through
            // signatureAppearance.Stamper.
            signatureAppearance = getsignatureApp(cert, type, pdfReader, imgUrl, pdfStamper, out pos, signpage);

            if (type == 2)
            {
                // Clamps the requested page, so passing pages or any larger value still lands on
                // the last page.
                if (pdfReader.NumberOfPages < signpage)
                {
                    signpage = pdfReader.NumberOfPages;
                }
                // 防止盖背景图片
                if (addbackimg)
                {
                    Rectangle pageRc = pdfReader.GetPageSizeWithRotation(signpage);
                    Rectangle cropRc = pdfReader.GetCropBox(signpage);
                    int picWid = Tools.MillimetersToPiaxels(80);
                    int picH = Tools.MillimetersToPiaxels(50);
                    drawBackImg(imgUrl, signatureAppearance, pageRc, cropRc, picWid, picH, signpage);
                }
            }


            // The timestamp down to milliseconds keeps field names distinct between signing passes
            // on the same document.
            String fieldName = "Signature" + 1 + DateTime.Now.ToString("yyyyMMddhhmmss:fff");
            signatureAppearance.SetVisibleSignature(pos, signpage, fieldName);

            LogManager.Write(subject + "开始签章！", LogLevel.Info);
            // Signs with an estimated size of 0 (iText estimates the signature size), no CRL or
            // OCSP clients, and the timestamp client; the call completes the stamper's output into
            // signedPdf.
            MakeSignature.SignDetached(signatureAppearance, externalSignature, chain, null, null, tsaClient, 0, CryptoStandard.CMS);
            debugMsg("\t成功：签章成功");
            LogManager.Write(subject + "签章成功", LogLevel.Info);
        }

        // 非首页设置
        private PdfSignatureAppearance getsignatureApp(X509Certificate2 cert, int type, PdfReader pdfReader, string imgUrl, PdfStamper pdfStamper, out Rectangle rect, int signpage)
        {
            PdfSignatureAppearance signatureAppearance = pdfStamper.SignatureAppearance;
            if (type == 2)
            {
                signatureAppearance.Reason = SignCode + "-" + ((StampType)type).ToString() + "-" + left + "," + bottom;
            }
            else
            {
                signatureAppearance.Reason = SignCode + "-" + ((StampType)type).ToString();
            }
            signatureAppearance.Location = SignLocation;

            Rectangle rc = pdfReader.GetPageSizeWithRotation(signpage);
            Rectangle boxrc = pdfReader.GetCropBox(signpage);

            rect = null;
            // 单位电子章
            if (type == 0 || type == 1)
            {
                // Full-width commas are normalised before splitting the subject, and spaces are
                // removed so " O=" still matches; if several O= parts exist, the last one wins.
                var dicitem = cert.SubjectName.Name.Replace("，", ",").Split(',');
                string Org = "";
                foreach (var item in dicitem)
                {
                    var v = item.Replace(" ", "");
                    if (v.StartsWith("O=") || v.StartsWith("o="))
                        Org = v.Substring(2);
                }
                signatureAppearance.Acro6Layers = true;
                signatureAppearance.Layer2Text = Org;
                signatureAppearance.SignatureRenderingMode = PdfSignatureAppearance.RenderingMode.DESCRIPTION;
                string ttfpath = AppDomain.CurrentDomain.BaseDirectory + "\\Resources\\STSONG.TTF";
                int fontsize = 10;
                int fontstyle = iTextSharp.text.Font.NORMAL;

                // IDENTITY_H encoding lets the bundled font render CJK characters from the
                // organisation name.
                BaseFont bfChinese = BaseFont.CreateFont(ttfpath, BaseFont.IDENTITY_H, false);
                iTextSharp.text.Font fg = new iTextSharp.text.Font(bfChinese, fontsize, fontstyle, BaseColor.BLACK);

                if (type == 0)
                {
                    rect = GetRectSg(rc, boxrc, 73, type);
                    // The top is raised by 10 so the text box is taller than the image-stamp box
                    // of the same type.
                    rect = new Rectangle(rect.Left, rect.Bottom, rect.Right, rect.Top + 10);
                }
                else if (type == 1)
                {
                    rect = GetRectSg(rc, boxrc, 25, type);
                    rect = new Rectangle(rect.Left, rect.Bottom, rect.Right, rect.Top + 10);
                }
                signatureAppearance.Layer2Font = fg;


            }
            else// 个人章
            {
                var deviceStream = USBDevice.GetImgStreamFromDevice();
                // The image stream is copied into a PNG byte array, so every GDI object and stream
                // can be released before iText uses the picture.
                var deviceImg = System.Drawing.Image.FromStream(deviceStream);
                var img = ImgHelp.TransparentImage(deviceImg, 0.8f);
                var stream = new MemoryStream();
                img.Save(stream, ImageFormat.Png);
                var signatureImg = iTextSharp.text.Image.GetInstance(stream.ToArray());
                stream.Close();
                img.Dispose();
                deviceImg.Dispose();
                deviceStream.Close();

                signatureAppearance.Acro6Layers = true;
                signatureAppearance.Layer4Text = "";
                // An ImageScale of 0 makes iText fit the image to the stamp rectangle.
                signatureAppearance.ImageScale = 0;
                signatureAppearance.SignatureGraphic = signatureImg;
                signatureAppearance.SignatureRenderingMode = PdfSignatureAppearance.RenderingMode.GRAPHIC;

                if (type == 0)
                {
                    rect = GetRectSg(rc, boxrc, 73, type);
                }
                else if (type == 2)
                {
                    // AddSignTime switches the rendering mode after GRAPHIC was set above, so the
                    // date is shown next to the image.
                    AddSignTime(signatureAppearance);
                    rect = GetRectSg(rc, boxrc, 49, type);
                }
                else if (type == 1)
                {
                    rect = GetRectSg(rc, boxrc, 25, type);
                }
                else if (type == 3)
                {
                    AddSignTime(signatureAppearance);
                    rect = GetRectSg(rc, boxrc, 1, type);
                }
                else if (type == 4 || type == 5 || type == 6 || type == 7 || type == 8 || type == 9 || type == 11)
                {
                    // Sized from the device image rather than a fixed size, and centred on the
                    // resolved position.
                    rect = GetRectSgOutBack(rc, boxrc);
                }
            }
            return signatureAppearance;
        }

        // 附件最后一页
        private string SignLast(X509Certificate2 cert, IExternalSignature externalSignature, PdfReader pdfReader, TSAClientBouncyCastle tsaClient, List<Org.BouncyCastle.X509.X509Certificate> chain, int type, string imgUrl)
        {
            string tempfilepath = FileOperation.getTempFile();
            FileStream signedPdf = new FileStream(tempfilepath, FileMode.Create);
            try
            {
                PdfStamper pdfStamper =
                            PdfStamper.CreateSignature(pdfReader, signedPdf, '\0', null, true);
                PdfSignatureAppearance signatureAppearance;
                Rectangle pos;
                int count = pdfReader.NumberOfPages;
                // count is the last page, so the stamp rectangle is measured on the page that
                // receives the signature.
                signatureAppearance = getsignatureApp(cert, type, pdfReader, imgUrl, pdfStamper, out pos, count);
                // 背景图
                if (type == 2)
                {
                    Rectangle pageRc = pdfReader.GetPageSizeWithRotation(1);
                    Rectangle cropRc = pdfReader.GetCropBox(1);
                    int picWid = Tools.MillimetersToPiaxels(80);
                    int picH = Tools.MillimetersToPiaxels(50);
                    drawBackImg(imgUrl, signatureAppearance, pageRc, cropRc, picWid, picH, 1);
                    if (pdfReader.NumberOfPages > 1)
                    {
                        pageRc = pdfReader.GetPageSizeWithRotation(pdfReader.NumberOfPages);
                        cropRc = pdfReader.GetCropBox(pdfReader.NumberOfPages);
                        drawBackImg(imgUrl, signatureAppearance, pageRc, cropRc, picWid, picH, count);
                    }
                }


                // sign here
                String fieldName = "Signature" + 1 + DateTime.Now.ToString("yyyyMMddhhmmss:fff");
                signatureAppearance.SetVisibleSignature(pos, pdfReader.NumberOfPages, fieldName);

                // Digitally sign
                // 盖章
                MakeSignature.SignDetached(signatureAppearance, externalSignature, chain, null, null, tsaClient, 0, CryptoStandard.CMS);
                // Closed only after SignDetached has written the signature, so the temp file is
                // complete before the caller reads it.
                pdfReader.Close();
                pdfStamper.Close();
                signedPdf.Close();
            }
            catch
            {
                signedPdf.Close();
                throw;
            }

            return tempfilepath;
        }
        // 附件其他页进行临时盖章
        private string SignOther(X509Certificate2 cert, IExternalSignature externalSignature, PdfReader pdfReader, TSAClientBouncyCastle tsaClient, List<Org.BouncyCastle.X509.X509Certificate> chain, int type, string imgUrl, bool addbackimg, int signpage)
        {

            string tempfilepath = FileOperation.getTempFile();
            FileStream signedPdf = new FileStream(tempfilepath, FileMode.Create);
            try
            {
                PdfStamper pdfStamper =
                            PdfStamper.CreateSignature(pdfReader, signedPdf, '\0', null, true);
                PdfSignatureAppearance signatureAppearance;
                Rectangle pos;
                signatureAppearance = getsignatureApp(cert, type, pdfReader, imgUrl, pdfStamper, out pos, signpage);

                if (type == 2)
                {
                    // 防止盖背景图片
                    if (addbackimg)
                    {
                        Rectangle pageRc;
                        Rectangle cropRc;
                        int picWid = Tools.MillimetersToPiaxels(80);
                        int picH = Tools.MillimetersToPiaxels(50);

                        for (int i = 1; i <= pdfReader.NumberOfPages; i++)
                        {
                            pageRc = pdfReader.GetPageSizeWithRotation(i);
                            cropRc = pdfReader.GetCropBox(i);
                            drawBackImg(imgUrl, signatureAppearance, pageRc, cropRc, picWid, picH, i);
                        }
                    }
                }



                // sign here
                if (signpage > pdfReader.NumberOfPages)
                {
                    signpage = pdfReader.NumberOfPages;
                }
                String fieldName = "Signature" + 1 + DateTime.Now.ToString("yyyyMMddhhmmss:fff");
                signatureAppearance.SetVisibleSignature(pos, signpage, fieldName);

                // Digitally sign
                // 盖章
                MakeSignature.SignDetached(signatureAppearance, externalSignature, chain, null, null, tsaClient, 0, CryptoStandard.CMS);
                pdfReader.Close();
                pdfStamper.Close();
            }
            catch
            {
                signedPdf.Close();
                throw;
            }

            return tempfilepath;
        }
        /// <summary>
        /// reason is the kind being added and privReason the previous kind. The five named kinds
        /// take their SignOrderType value, and the registered-engineer group counts as 2. After a
        /// named kind, only the next value is allowed. After a group kind, another group kind (2)
        /// or value 3 is allowed. After "监理出图章", nothing is allowed. With no or unknown previous
        /// kind, only value 0 is allowed. An unknown current kind keeps value 0.
        /// </summary>
        private bool isOrderSign(String privReason, String reason, out string msg)
        {
            var ret = false;
            msg = "";
            var privTypeVal = 0;
            var curTypeVal = 0;
            switch (reason)
            {
                case "项目负责人图章":
                case "施工出图章":
                case "设计出图章":
                case "总监图章":
                case "监理出图章":
                    curTypeVal = (int)Enum.Parse(typeof(SignOrderType), reason);
                    break;
                case "注册建筑师章":
                case "注册结构师章":
                case "注册土木工程师章":
                case "项目经理负责人章":
                case "注册公用设备工程师":
                case "注册电气工程师":
                case "其他":
                    curTypeVal = 2;
                    break;
            }

            switch (privReason)
            {
                case "项目负责人图章":
                case "施工出图章":
                case "设计出图章":
                case "总监图章":
                    privTypeVal = (int)Enum.Parse(typeof(SignOrderType), privReason);
                    if (privTypeVal + 1 == curTypeVal)
                    {
                        ret = true;
                    }
                    break;
                case "监理出图章":                                    
                        msg = "盖章已完成，无法再次盖章";
                    break;
                case "注册建筑师章":
                case "注册结构师章":
                case "注册土木工程师章":
                case "项目经理负责人章":
                case "注册公用设备工程师":
                case "注册电气工程师":
                case "其他":
                    privTypeVal = 2;
                    // Allowing equal values lets several group stamps follow one another before
                    // the next named stamp, for example group then group then value 3.
                    if (privTypeVal + 1 == curTypeVal || privTypeVal == curTypeVal)
                    {
                        ret = true;
                    }
                    break;
                default:
                    privTypeVal = -1;
                    // privTypeVal is set to -1 so the failure message below names SignOrderType
                    // value 0, the first stamp expected on an unsigned document.
                    if (curTypeVal == 0)
                    {
                        ret = true;
                    }
                    break;
            }

            // The message is only built when no specific message was set, so the completed-signing
            // text is kept.
            if (!ret && msg == "")
            {
                msg = msg = "当前请加盖" + ((SignOrderType)(privTypeVal + 1));
            }

            return ret;
        }

        /// <summary>
        /// Replaces the rendering mode with NAME_AND_DESCRIPTION and sets the description to a line
        /// break, padding spaces and today's date in red 8-point text from the bundled font.
        /// </summary>
        private static void AddSignTime(PdfSignatureAppearance signatureAppearance)
        {
            String dirroot = AppDomain.CurrentDomain.BaseDirectory + "\\Resources\\STSONG.TTF";
            int fontsizeDate = 8;
            int fontstyleDate = iTextSharp.text.Font.NORMAL;
            BaseFont bfChineseDate = BaseFont.CreateFont(dirroot, BaseFont.IDENTITY_H, false);
            iTextSharp.text.Font fgDate = new iTextSharp.text.Font(bfChineseDate, fontsizeDate, fontstyleDate, BaseColor.RED);
            signatureAppearance.SignatureRenderingMode = PdfSignatureAppearance.RenderingMode.NAME_AND_DESCRIPTION;
            signatureAppearance.Layer2Text = string.Format("\r {0}          " + DateTime.Now.ToString("yyyy-MM-dd"), "      ");
            signatureAppearance.Layer2Font = fgDate;
        }
        // 中心水平方向进行重3/5定位，垂直距离对盖章纸为最底端，对打印纸为最中间
        private Rectangle GetRectSg(Rectangle rc, Rectangle boxrect, int addTop, int type)
        {
            Rectangle rect = null;
            int sigWid = Tools.MillimetersToPiaxels(58);
            int sigHei = Tools.MillimetersToPiaxels(9);
            int picWid = Tools.MillimetersToPiaxels(80);
            int picH = Tools.MillimetersToPiaxels(50);
            float x = SignHelp.GetRelativePosition(rc, boxrect);
            float ll = boxrect.Left + x - sigWid - left + (float)(picWid / 2);
            float bb = bottom + addTop + rc.Bottom;
            float rr = ll + sigWid;
            float tt = sigHei + bb;

            rect = new Rectangle(ll, bb, rr, tt);


            // 修改盖章的水平位置
            if (hasSignLeft != 0)
            {
                ll = hasSignLeft;
                rr = ll + sigWid;
                if (type == 0)
                {
                    bb = hasSignBottom + signpicHeight;
                }
                else if (type == 1)
                {
                    bb = hasSignBottom - signpicHeight;
                }
                else if (type == 3)
                {
                    bb = hasSignBottom - signpicHeight * 2;
                }

                tt = sigHei + bb;
                rect = new Rectangle(ll, bb, rr, tt);
                return rect;
            }
            return rect;
        }


        // 外部交付中心水平方向进行重5/5定位，垂直距离对盖章纸为最底端
        private Rectangle GetRectSgOutBack(Rectangle rc, Rectangle boxrect)
        {
            var img = USBDevice.GetImgSizeFromDevice();
            // wid is assigned the height and wei the width, and they are used that way below.
            float wid = img.PiaxelsHeight;
            float wei = img.PiaxelsWidth;
            float x = SignHelp.GetRelativePosition(rc, boxrect);
            float ll = boxrect.Left + x - left - (float)(wei / 2f);
            float bb = bottom + rc.Bottom - (float)(wid / 2f);
            float rr = ll + wei;
            float tt = wid + bb;
            Rectangle rect = new Rectangle(ll, bb, rr, tt);
            return rect;
        }
        // 上传临时背景图片
        private void drawBackImg(string imgUrl, PdfSignatureAppearance signatureAppearance, Rectangle rc, Rectangle boxrect, int picWid, int picH, int page)
        {
            Image img = Image.GetInstance(imgUrl);
            PdfContentByte cb = signatureAppearance.Stamper.GetOverContent(page);
            float x = SignHelp.GetRelativePosition(rc, boxrect);
            img.SetAbsolutePosition(boxrect.Left + x - picWid / 2 - left, bottom + rc.Bottom);
            img.ScaleAbsolute(picWid, picH);
            cb.AddImage(img);
        }
        public delegate void MessageDelegate(String message);
        /// <summary>
        /// May be called from a worker thread; in that case it re-enters itself through Invoke on
        /// the UI thread before touching the TextBox.
        /// </summary>
        public void debugMsg(String msg)
        {
            if (DebugBox.InvokeRequired)
            {
                MessageDelegate debug = new MessageDelegate(debugMsg);
                DebugBox.Invoke(debug, new object[] { msg });
                return;
            }
            debug(msg);
        }
        /// <summary>
        /// Prefixes the current time unless the text starts with "-"; empty text is appended
        /// without a prefix.
        /// </summary>
        private void debug(String txt)
        {
            if (txt.Length > 0&&txt.Substring(0,1)!="-")
                DebugBox.AppendText("[" + DateTime.Now.ToLongTimeString() + "]" + txt + Environment.NewLine);
            else
            {
                DebugBox.AppendText(txt + Environment.NewLine);
            }
        }

        /// <summary>
        /// 获取签名图片
        /// </summary>
        /// <returns></returns>
        public Image GetSignatureImg()
        {
            var img = Image.GetInstance(USBDevice.GetImgStreamFromDevice());
            return img;
        }
    }
}
