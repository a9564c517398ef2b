/*
 * Builds a timestamp-authority client from a freshly loaded PdfConfig on each call, or returns
 * null when TsaUrl is null or empty.
 */
using iTextSharp.text.pdf.security;

namespace PdfSigner4JG
{
    public class TaskClient
    {
        /// <summary>
        /// 按PDFConfig.xml中配置的TsaUrl取时间戳客户端；未配置时返回null（不加时间戳）
        /// </summary>
        public static TSAClientBouncyCastle GetTsaClient()
        {
            PdfConfig cfg = new PdfConfig();
            cfg.LoadConfig();
            if (string.IsNullOrEmpty(cfg.m_TsaUrl))
            {
                return null;
            }
            // The two null arguments send no user name or password to the timestamp server.
            return new TSAClientBouncyCastle(cfg.m_TsaUrl, null, null);
        }
    }
}
