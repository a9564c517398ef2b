/*
 * Keeps signature placement settings per page size, plus a few application settings, and reads and
 * writes them as PDFConfig.xml. LoadConfig fills m_cfgList with one CfgApp per Application
 * element, and GetConfig or GetConfigPiaxel later pick an entry by page size, so a load must come
 * before either lookup. Each entry's type is a size string in the form built by GetConfigName, and
 * the lookups compare the page against it. SaveConfig writes the layout the loaders read, and
 * LoadConfigNew reads the same file into the static SignConfig values instead of the list.
 */
using App.Common;
using iTextSharp.text;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace PdfSigner4JG
{
    /// <summary>
    /// One signature position from a SignLocationN element: its Page, x and y values.
    /// </summary>
    public class CfgItem
    {
        public int page { get; set; }
        public int lx { get; set; }
        public int ly { get; set; }
    }

    /// <summary>
    /// Coordinates filled only by LoadConfigNew; because they are static, every PdfConfig instance
    /// and every caller shares one set, and each load overwrites only the values it finds.
    /// </summary>
    public class SignConfig{
        public static int backGroupllx { get; set; }
        public static int backGrouplly { get; set; }
        public static int signLocationllx1 { get; set; }
        public static int signLocationlly1 { get; set; }
        public static int signLocationllx2 { get; set; }
        public static int signLocationlly2 { get; set; }
        public static int signLocationllx3 { get; set; }
        public static int signLocationlly3 { get; set; }
        public static int signLocationllx4 { get; set; }
        public static int signLocationlly4 { get; set; }
        public static int signLocationllx5 { get; set; }
        public static int signLocationlly5 { get; set; }
        public static int signLocationllx6 { get; set; }
        public static int signLocationlly6 { get; set; }
        public static int signLocationllx7 { get; set; }
        public static int signLocationlly7 { get; set; }
    }
    /// <summary>
    /// One Application element: its name, its size string in type, and six placements that exist
    /// from construction, so the loaders can set their fields directly and locations not found in
    /// the file stay at zero.
    /// </summary>
    public class CfgApp
    {
        public string name { get; set; }
        public string type { get; set; }
        public CfgItem cfgLocation1 = new CfgItem();
        public CfgItem cfgLocation2 = new CfgItem();
        public CfgItem cfgLocation3 = new CfgItem();
        public CfgItem cfgLocation4 = new CfgItem();
        public CfgItem cfgLocation5 = new CfgItem();
        public CfgItem cfgLocation6 = new CfgItem();
    }

    public class PdfConfig
    {
        /// <summary>
        /// Read from and written to the About element's AboutLink and UpdateUrl attributes.
        /// </summary>
        public String AboutLink = "";
        public String UpdateUrl = "";
        /// <summary>
        /// Persisted as the text True or False in the FirstFlag element's Value attribute.
        /// </summary>
        public bool FirstFlag = false;
        /// <summary>
        /// Entries in file order; GetConfigPiaxel relies on this order, treating the first and last
        /// entries specially and the ones between as a run of sizes to compare.
        /// </summary>
        public List<CfgApp> m_cfgList = new List<CfgApp>();
        /// <summary>
        /// Text of the TsaUrl and CertChain elements; each of the three loaders requires both
        /// elements to exist.
        /// </summary>
        public String m_TsaUrl = "";
        public String m_CertChain = "";
        //盖章定位允许误差范围
        public int rd = 10;
        /// <summary>
        /// 获取对应的签章定位
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public CfgApp GetConfig(Rectangle rc)
        {
            CfgApp cfg = null;
            // Builds the size string from the rectangle, for example 297.6 by 210.2 gives
            // 297毫米x210毫米, and matches it exactly against each entry's type.
            string type = GetConfigName(rc);
            // The loop has no break, so when several entries share a type the last one wins; with
            // no match the result stays null.
            foreach (CfgApp item in m_cfgList)
            {
                if (item.type == type)
                {
                    cfg = item;
                }
            }
            return cfg;
        }

        /// <summary>
        /// 通过像素计算和判断应该使用的定位
        /// </summary>
        /// <param name="rcPiaxel"></param>
        /// <returns></returns>
        public CfgApp GetConfigPiaxel(Rectangle rcPiaxel)
        {
            //没有获得像素，默认返回最后一个
            if (rcPiaxel == null)
            {
                // This check runs before the empty-list test below, so it must handle an empty
                // list itself.
                return m_cfgList.Count == 0 ? null : m_cfgList[m_cfgList.Count - 1];
            }

            //通过像素计算毫米
            CfgApp cfg = null;
            // The conversion is done by Tools.PiaxelsToMillimeters; every comparison below uses
            // the millimetre rectangle.
            Rectangle rcMillimeter = Tools.PiaxelsToMillimeters(rcPiaxel);
            string type = GetConfigName(rcMillimeter);

            // Zero entries give null, and a single entry is returned whatever the page size,
            // before any size comparison.
            if (m_cfgList.Count == 0)
                return null;
            if (m_cfgList.Count == 1)
                return m_cfgList[0];

            // Only the height is compared in this branch: the first entry is taken when its second
            // number is at least 85 percent of the page height.
            if (rcMillimeter.Height > rcMillimeter.Width) //横向
            {
                CfgApp cfgH1 = m_cfgList[0];
                // Splitting on 毫米 and x with empty parts removed turns 297毫米x210毫米 into 297 and
                // 210; a string of any other shape leaves the number at 0.
                string[] strArr11 = cfgH1.type.Split(new String[] { "毫米", "x" }, StringSplitOptions.RemoveEmptyEntries);
                int iW11 = 0;
                if (strArr11.Length == 2)
                {
                    int.TryParse(strArr11[1], out iW11);
                }
                // Example: a page 240 mm high needs at least 204, so an entry of 297毫米x210毫米 (210)
                // is chosen; a page 250 mm high needs 212.5, so the search goes on.
                if (iW11 >= rcMillimeter.Height * 0.85)
                {
                    return cfgH1;
                }
            }

            //纵向
            for (int i = 2; i < m_cfgList.Count - 1; i++)
            {
                // Pairs run over adjacent entries from index 1 to index Count-2, so the first and
                // last entries never take part; with fewer than four entries the loop does not
                // run.
                bool useCurrent = false;
                CfgApp cfgCurrent = m_cfgList[i - 1];
                CfgApp cfgNext = m_cfgList[i];

                // The second number of each size string, the part after x, is what gets compared
                // with the page height; a string that does not parse counts as 0.
                String[] strArr1 = cfgCurrent.type.Split(new String[] { "毫米", "x" }, StringSplitOptions.RemoveEmptyEntries);
                String[] strArr2 = cfgNext.type.Split(new String[] { "毫米", "x" }, StringSplitOptions.RemoveEmptyEntries);
                int iWidth2 = 0, iWidth1 = 0;
                if (strArr2.Length == 2)
                {
                    int.TryParse(strArr2[1], out iWidth2);
                }
                if (strArr1.Length == 2)
                {
                    int.TryParse(strArr1[1], out iWidth1);
                }

                // The first current entry whose number reaches the page height is returned, so an
                // earlier entry wins over later ones that would also fit.
                if (iWidth1 >= rcMillimeter.Height)
                {
                    return cfgCurrent;
                }
                else
                {
                    // When even the next entry is too small, the search moves on to the following
                    // pair; at the last pair the next entry, the one just before the list's final
                    // entry, is returned instead.
                    if (iWidth2 < rcMillimeter.Height)
                    {
                        if (i == m_cfgList.Count - 2)//最后一个设置了
                        {
                            return cfgNext;
                        }
                        useCurrent = false;//False 使用 cfgNext
                        continue;
                    }
                    // Here the page height lies between the two numbers; the nearer one wins and a
                    // tie goes to the next entry. Example: 297 and 420 with a height of 350 give
                    // 53 against 70, so the current entry is returned.
                    if (rcMillimeter.Height - iWidth1 < iWidth2 - rcMillimeter.Height)
                    {
                        useCurrent = true;
                    }
                    else
                    {
                        useCurrent = false;
                    }
                    return useCurrent ? cfgCurrent : cfgNext;
                }
            }

            // Reached only when there is no pair to compare (two or three entries): the one size
            // between the first entry and the last is used.
            cfg = m_cfgList[1];
            return cfg;
        }

        public string GetConfigName(Rectangle rc)
        {
            // The (int) casts truncate, so a 209.9 by 297.4 rectangle becomes 209毫米x297毫米; width
            // comes first, then height.
            string type = string.Format("{0}毫米x{1}毫米", (int)(rc.Width), (int)(rc.Height));//长度宽度根据实际情况判断，此处直接用的矩形宽度高度
            return type;
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        public void SaveConfig()
        {
            try
            {
                // Always writes PDFConfig.xml in the application base directory, the same file
                // LoadConfig and LoadConfigNew read.
                string filePath = string.Format(@"{0}\PDFConfig.xml", AppDomain.CurrentDomain.BaseDirectory);
                XmlDocument xDoc = new XmlDocument();
                xDoc.CreateXmlDeclaration("1.0", "utf-8", "yes");
                // The file holds Applications, FirstFlag and About, then TsaUrl and CertChain
                // after the Application entries; the loaders find each element by name, so this
                // order does not matter to them.
                XmlNode root = xDoc.CreateElement("APPSettings");
                xDoc.AppendChild(root);
                XmlNode applicationsNode = xDoc.CreateElement("Applications");
                root.AppendChild(applicationsNode);

                XmlElement firstFlagNode = xDoc.CreateElement("FirstFlag");
                root.AppendChild(firstFlagNode);
                // Written as the exact strings True or False, which is what the loaders compare
                // against.
                firstFlagNode.SetAttribute("Value", FirstFlag ? "True" : "False");
                XmlElement aboutNode = xDoc.CreateElement("About");
                root.AppendChild(aboutNode);
                aboutNode.SetAttribute("AboutLink", AboutLink);
                aboutNode.SetAttribute("UpdateUrl", UpdateUrl);

                // Each entry becomes an Application element with type and name attributes and
                // SignLocation1 to SignLocation6 children, each holding Page, x and y.
                foreach (CfgApp cfg in m_cfgList)
                {
                    XmlElement xe1 = xDoc.CreateElement("Application");
                    xe1.SetAttribute("type", cfg.type);
                    xe1.SetAttribute("name", cfg.name);


                    XmlElement node1 = xDoc.CreateElement("SignLocation1");
                    XmlNode cNode1 = xDoc.CreateElement("Page");
                    // Only the first location keeps its stored page number.
                    cNode1.InnerText = cfg.cfgLocation1.page.ToString();
                    XmlNode cNode2 = xDoc.CreateElement("x");
                    cNode2.InnerText = cfg.cfgLocation1.lx.ToString();
                    XmlNode cNode3 = xDoc.CreateElement("y");
                    cNode3.InnerText = cfg.cfgLocation1.ly.ToString();
                    node1.AppendChild(cNode1);
                    node1.AppendChild(cNode2);
                    node1.AppendChild(cNode3);


                    XmlElement node2 = xDoc.CreateElement("SignLocation2");
                    XmlNode cNode21 = xDoc.CreateElement("Page");
                    // Locations 2 to 6 are always written with page 1, so any other page set on
                    // them in memory becomes 1 after a save and reload.
                    cNode21.InnerText = "1";
                    XmlNode cNode22 = xDoc.CreateElement("x");
                    cNode22.InnerText = cfg.cfgLocation2.lx.ToString();
                    XmlNode cNode23 = xDoc.CreateElement("y");
                    cNode23.InnerText = cfg.cfgLocation2.ly.ToString();
                    node2.AppendChild(cNode21);
                    node2.AppendChild(cNode22);
                    node2.AppendChild(cNode23);

                    XmlElement node3 = xDoc.CreateElement("SignLocation3");
                    XmlNode cNode31 = xDoc.CreateElement("Page");
                    cNode31.InnerText = "1";
                    XmlNode cNode32 = xDoc.CreateElement("x");
                    cNode32.InnerText = cfg.cfgLocation3.lx.ToString();
                    XmlNode cNode33 = xDoc.CreateElement("y");
                    cNode33.InnerText = cfg.cfgLocation3.ly.ToString();
                    node3.AppendChild(cNode31);
                    node3.AppendChild(cNode32);
                    node3.AppendChild(cNode33);

                    XmlElement node4 = xDoc.CreateElement("SignLocation4");
                    XmlNode cNode41 = xDoc.CreateElement("Page");
                    cNode41.InnerText = "1";
                    XmlNode cNode42 = xDoc.CreateElement("x");
                    cNode42.InnerText = cfg.cfgLocation4.lx.ToString();
                    XmlNode cNode43 = xDoc.CreateElement("y");
                    cNode43.InnerText = cfg.cfgLocation4.ly.ToString();
                    node4.AppendChild(cNode41);
                    node4.AppendChild(cNode42);
                    node4.AppendChild(cNode43);

                    XmlElement node5 = xDoc.CreateElement("SignLocation5");
                    XmlNode cNode51 = xDoc.CreateElement("Page");
                    cNode51.InnerText = "1";
                    XmlNode cNode52 = xDoc.CreateElement("x");
                    cNode52.InnerText = cfg.cfgLocation5.lx.ToString();
                    XmlNode cNode53 = xDoc.CreateElement("y");
                    cNode53.InnerText = cfg.cfgLocation5.ly.ToString();
                    node5.AppendChild(cNode51);
                    node5.AppendChild(cNode52);
                    node5.AppendChild(cNode53);

                    XmlElement node6 = xDoc.CreateElement("SignLocation6");
                    XmlNode cNode61 = xDoc.CreateElement("Page");
                    cNode61.InnerText = "1";
                    XmlNode cNode62 = xDoc.CreateElement("x");
                    cNode62.InnerText = cfg.cfgLocation6.lx.ToString();
                    XmlNode cNode63 = xDoc.CreateElement("y");
                    cNode63.InnerText = cfg.cfgLocation6.ly.ToString();
                    node6.AppendChild(cNode61);
                    node6.AppendChild(cNode62);
                    node6.AppendChild(cNode63);

                    xe1.AppendChild(node1);
                    xe1.AppendChild(node2);
                    xe1.AppendChild(node3);
                    xe1.AppendChild(node4);
                    xe1.AppendChild(node5);
                    xe1.AppendChild(node6);
                    applicationsNode.AppendChild(xe1);
                }
                {
                    XmlNode cNode = xDoc.CreateElement("TsaUrl");
                    cNode.InnerText = m_TsaUrl;
                    root.AppendChild(cNode);
                }
                {
                    XmlNode cNode = xDoc.CreateElement("CertChain");
                    cNode.InnerText = m_CertChain;
                    root.AppendChild(cNode);

                    // The document is built entirely in memory and saved only here, so an
                    // exception earlier leaves the existing file unchanged.
                    xDoc.Save(filePath);
                }
            }
            catch (System.IO.DirectoryNotFoundException exp1)
            {
                // Only these two IO exception types are caught, and both are thrown again, so
                // every failure reaches the caller.
                throw exp1;
            }
            catch (System.IO.FileNotFoundException exp2)
            {
                throw exp2;
            }

        }

        /// <summary>
        /// 加载配置
        /// </summary>
        public void LoadConfig()
        {
            // The list is emptied before the file check, so a missing file leaves no entries and
            // both GetConfig and GetConfigPiaxel then return null.
            m_cfgList.Clear();
            try
            {
                // A missing file is not an error: the method returns with the other fields
                // unchanged.
                string filePath = string.Format(@"{0}\PDFConfig.xml", AppDomain.CurrentDomain.BaseDirectory);
                if (!File.Exists(filePath))
                {
                    return;
                }

                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(filePath);
                // Only a root element named APPSettings is read; under any other root no entries,
                // TsaUrl or CertChain are loaded.
                XmlNodeList xListRoot = xDoc.SelectNodes("/APPSettings");

                // About and FirstFlag are found by tag name anywhere in the document, and only the
                // first of each is used; if one of their attributes is missing, the indexer gives
                // null and the read throws NullReferenceException.
                if (xDoc.GetElementsByTagName("About").Count > 0)
                {
                    XmlNode aboutNode = xDoc.GetElementsByTagName("About")[0];
                    AboutLink = aboutNode.Attributes["AboutLink"].Value;
                    UpdateUrl = aboutNode.Attributes["UpdateUrl"].Value;
                }
                if (xDoc.GetElementsByTagName("FirstFlag").Count > 0)
                {
                    XmlNode firstFlagNode = xDoc.GetElementsByTagName("FirstFlag")[0];
                    // Any text other than exactly True, including true, reads as false.
                    FirstFlag = firstFlagNode.Attributes["Value"].Value == "True";
                }

                foreach (XmlNode node in xListRoot)
                {
                    // SelectSingleNode returns null for a missing TsaUrl or CertChain element, so
                    // a file lacking either throws NullReferenceException here.
                    m_TsaUrl = node.SelectSingleNode("TsaUrl").InnerText;
                    m_CertChain = node.SelectSingleNode("CertChain").InnerText;
                    // A missing Applications element is allowed and simply adds no entries.
                    XmlNode applicationsNode = node.SelectSingleNode("Applications");
                    if (applicationsNode != null)
                    {
                        XmlNodeList listApps = applicationsNode.SelectNodes("Application");
                        for (int i = 0; i < listApps.Count; i++)
                        {
                            XmlNode appNode = listApps[i];
                            CfgApp item = new CfgApp();
                            // type and name are required attributes; without one the indexer gives
                            // null and this line throws.
                            item.type = appNode.Attributes["type"].Value;
                            item.name = appNode.Attributes["name"].Value;
                            // Any name containing 文本 is cut down to exactly 文本; only this overload
                            // does that.
                            if (item.name.Contains("文本"))
                            {
                                item.name = "文本";
                            }
                            // An absent location leaves its page, x and y at 0, and if the element
                            // appears twice the later one overwrites. Convert.ToInt32 throws
                            // FormatException on text that is not an integer.
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation1"))
                            {
                                int page = Convert.ToInt32(xNode.SelectSingleNode("Page").InnerText);
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                item.cfgLocation1.page = page;
                                item.cfgLocation1.lx = lx;
                                item.cfgLocation1.ly = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation2"))
                            {
                                int page = Convert.ToInt32(xNode.SelectSingleNode("Page").InnerText);
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                item.cfgLocation2.page = page;
                                item.cfgLocation2.lx = lx;
                                item.cfgLocation2.ly = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation3"))
                            {
                                int page = Convert.ToInt32(xNode.SelectSingleNode("Page").InnerText);
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                item.cfgLocation3.page = page;
                                item.cfgLocation3.lx = lx;
                                item.cfgLocation3.ly = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation4"))
                            {
                                int page = Convert.ToInt32(xNode.SelectSingleNode("Page").InnerText);
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                item.cfgLocation4.page = page;
                                item.cfgLocation4.lx = lx;
                                item.cfgLocation4.ly = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation5"))
                            {
                                int page = Convert.ToInt32(xNode.SelectSingleNode("Page").InnerText);
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                item.cfgLocation5.page = page;
                                item.cfgLocation5.lx = lx;
                                item.cfgLocation5.ly = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation6"))
                            {
                                int page = Convert.ToInt32(xNode.SelectSingleNode("Page").InnerText);
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                item.cfgLocation6.page = page;
                                item.cfgLocation6.lx = lx;
                                item.cfgLocation6.ly = ly;
                            }

                            // Entries are added one at a time, so an exception partway through
                            // leaves the list holding the entries read so far.
                            m_cfgList.Add(item);
                        }
                    }
                }
            }
            catch (System.IO.DirectoryNotFoundException exp1)
            {
                throw exp1;
            }
            catch (System.IO.FileNotFoundException exp2)
            {
                throw exp2;
            }
        }

        /// <summary>
        /// 加载配置
        /// </summary>
        public void LoadConfig(string FilePath)
        {
            try
            {
                // Reads the given path instead of the base-directory file and does not shorten
                // names containing 文本; otherwise it parses the same layout as LoadConfig.
                string filePath = FilePath;
                // Returns with every field, About and FirstFlag included, as it was.
                if (!File.Exists(filePath))
                {
                    return;
                }

                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(filePath);
                XmlNodeList xListRoot = xDoc.SelectNodes("/APPSettings");
                // About and FirstFlag are updated before the list is cleared, so a failure while
                // reading the applications still leaves these two taken from the new file.
                if (xDoc.GetElementsByTagName("About").Count > 0)
                {
                    XmlNode aboutNode = xDoc.GetElementsByTagName("About")[0];
                    AboutLink = aboutNode.Attributes["AboutLink"].Value;
                    UpdateUrl = aboutNode.Attributes["UpdateUrl"].Value;
                }
                if (xDoc.GetElementsByTagName("FirstFlag").Count > 0)
                {
                    XmlNode firstFlagNode = xDoc.GetElementsByTagName("FirstFlag")[0];
                    FirstFlag = firstFlagNode.Attributes["Value"].Value == "True";
                }

                // Unlike the parameterless overload, the list is cleared only after the file
                // loads, so a missing file keeps the current entries.
                m_cfgList.Clear();
                foreach (XmlNode node in xListRoot)
                {
                    // As in LoadConfig, a missing TsaUrl or CertChain element throws, but here the
                    // list has already been cleared.
                    m_TsaUrl = node.SelectSingleNode("TsaUrl").InnerText;
                    m_CertChain = node.SelectSingleNode("CertChain").InnerText;
                    XmlNode appSetting = node.SelectSingleNode("Applications");
                    if (appSetting != null)
                    {
                        XmlNodeList listApps = appSetting.SelectNodes("Application");
                        for (int i = 0; i < listApps.Count; i++)
                        {
                            XmlNode appNode = listApps[i];
                            CfgApp item = new CfgApp();
                            item.type = appNode.Attributes["type"].Value;
                            item.name = appNode.Attributes["name"].Value;
                            // Location parsing matches LoadConfig: absent locations stay 0 and
                            // non-integer text throws.
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation1"))
                            {
                                int page = Convert.ToInt32(xNode.SelectSingleNode("Page").InnerText);
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                item.cfgLocation1.page = page;
                                item.cfgLocation1.lx = lx;
                                item.cfgLocation1.ly = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation2"))
                            {
                                int page = Convert.ToInt32(xNode.SelectSingleNode("Page").InnerText);
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                item.cfgLocation2.page = page;
                                item.cfgLocation2.lx = lx;
                                item.cfgLocation2.ly = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation3"))
                            {
                                int page = Convert.ToInt32(xNode.SelectSingleNode("Page").InnerText);
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                item.cfgLocation3.page = page;
                                item.cfgLocation3.lx = lx;
                                item.cfgLocation3.ly = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation4"))
                            {
                                int page = Convert.ToInt32(xNode.SelectSingleNode("Page").InnerText);
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                item.cfgLocation4.page = page;
                                item.cfgLocation4.lx = lx;
                                item.cfgLocation4.ly = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation5"))
                            {
                                int page = Convert.ToInt32(xNode.SelectSingleNode("Page").InnerText);
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                item.cfgLocation5.page = page;
                                item.cfgLocation5.lx = lx;
                                item.cfgLocation5.ly = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation6"))
                            {
                                int page = Convert.ToInt32(xNode.SelectSingleNode("Page").InnerText);
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                item.cfgLocation6.page = page;
                                item.cfgLocation6.lx = lx;
                                item.cfgLocation6.ly = ly;
                            }

                            m_cfgList.Add(item);
                        }
                    }
                }
            }
            catch (System.IO.DirectoryNotFoundException exp1)
            {
                throw exp1;
            }
            catch (System.IO.FileNotFoundException exp2)
            {
                throw exp2;
            }
        }


        /// <summary>
        /// 加载配置
        /// </summary>
        public void LoadConfigNew()
        {
            try
            {
                // Reads the same base-directory file but fills the static SignConfig values rather
                // than m_cfgList, and ignores About, FirstFlag, every Page element and the type
                // and name attributes.
                string filePath = string.Format(@"{0}\PDFConfig.xml", AppDomain.CurrentDomain.BaseDirectory);
                // With no file, the static values keep whatever they held before.
                if (!File.Exists(filePath))
                {
                    return;
                }

                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(filePath);
                XmlNodeList xListRoot = xDoc.SelectNodes("/APPSettings");

                foreach (XmlNode node in xListRoot)
                {
                    // These two fields are still set here, and the method throws if either element
                    // is missing.
                    m_TsaUrl = node.SelectSingleNode("TsaUrl").InnerText;
                    m_CertChain = node.SelectSingleNode("CertChain").InnerText;
                    XmlNode applicationsNode = node.SelectSingleNode("Applications");
                    if (applicationsNode != null)
                    {
                        XmlNodeList listApps = applicationsNode.SelectNodes("Application");
                        // Every Application element writes to the same static values, so the last
                        // entry that has a given location decides it; locations absent from every
                        // entry are not reset.
                        for (int i = 0; i < listApps.Count; i++)
                        {
                            XmlNode appNode = listApps[i];

                            // MainLocation1 is read only by this method and sets the backGroup
                            // pair.
                            foreach (XmlNode xNode in appNode.SelectNodes("MainLocation1"))
                            {
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                SignConfig.backGroupllx = lx;
                                SignConfig.backGrouplly = ly;
                            }

                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation1"))
                            {
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                SignConfig.signLocationllx1 = lx;
                                SignConfig.signLocationlly1 = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation2"))
                            {
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                SignConfig.signLocationllx2 = lx;
                                SignConfig.signLocationlly2 = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation3"))
                            {
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                SignConfig.signLocationllx3 = lx;
                                SignConfig.signLocationlly3 = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation4"))
                            {
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                SignConfig.signLocationllx4 = lx;
                                SignConfig.signLocationlly4 = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation5"))
                            {
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);
                                SignConfig.signLocationllx5 = lx;
                                SignConfig.signLocationlly5 = ly;
                            }
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation6"))
                            {
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                SignConfig.signLocationllx6 = lx;
                                SignConfig.signLocationlly6 = ly;
                            }
                            // SignLocation7 exists only here; CfgApp holds six locations.
                            foreach (XmlNode xNode in appNode.SelectNodes("SignLocation7"))
                            {
                                int lx = Convert.ToInt32(xNode.SelectSingleNode("x").InnerText);
                                int ly = Convert.ToInt32(xNode.SelectSingleNode("y").InnerText);

                                SignConfig.signLocationllx7 = lx;
                                SignConfig.signLocationlly7 = ly;
                            }
                        }
                    }
                }
            }
            catch (System.IO.DirectoryNotFoundException exp1)
            {
                throw exp1;
            }
            catch (System.IO.FileNotFoundException exp2)
            {
                throw exp2;
            }
        }


    }
}
