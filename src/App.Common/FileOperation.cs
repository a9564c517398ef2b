/*
 * Creates an empty, uniquely named temporary file and returns its full path.
 */
using System.IO;

namespace App.Common
{
    public class FileOperation
    {
        /// <summary>
        /// 新建临时文件，返回其路径
        /// </summary>
        public static string getTempFile()
        {
            return Path.GetTempFileName();
        }
    }
}
