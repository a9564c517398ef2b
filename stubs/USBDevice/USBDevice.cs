// Stand-in for the USB key (a device that can't be had here): hands out the personal seal picture
// from the file that the appSettings key USBSealImage names (a placeholder, seal.png, ships).
using System;
using System.Configuration;
using System.Drawing;
using System.IO;

namespace App.Common
{
    public class USBDevice
    {
        public class ImgSize
        {
            public float PiaxelsWidth { get; set; }
            public float PiaxelsHeight { get; set; }
        }

        private static string ImgPath
        {
            get
            {
                // Read from the config file itself: under Mono, a SOAP client replaces the AppSettings that ConfigurationManager serves.
                string setting = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["USBSealImage"].Value;
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, setting.Replace('\\', Path.DirectorySeparatorChar));
            }
        }

        public static Stream GetImgStreamFromDevice()
        {
            return new MemoryStream(File.ReadAllBytes(ImgPath));
        }

        /// <summary>
        /// 图章图片的大小（PDF单位）
        /// </summary>
        public static ImgSize GetImgSizeFromDevice()
        {
            using (var img = Image.FromFile(ImgPath))
            {
                return new ImgSize { PiaxelsWidth = img.Width * 72f / img.HorizontalResolution, PiaxelsHeight = img.Height * 72f / img.VerticalResolution };
            }
        }
    }
}
