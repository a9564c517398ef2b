/*
 * Sends messages to one log4net logger at Debug, Info or Error, and configures log4net from the
 * application's config file the first time LogManager is used.
 */
namespace Log
{
    public enum LogLevel
    {
        Debug,
        Info,
        Error
    }

    /// <summary>
    /// 日志，经 log4net 写入（配置见 app.config）
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// The static initializer runs Init once, before the first Write. If configuring fails,
        /// every later use throws TypeInitializationException.
        /// </summary>
        private static readonly log4net.ILog log = Init();

        private static log4net.ILog Init()
        {
            // 直接读取配置文件：Mono下SOAP客户端会替换ConfigurationManager提供的配置节
            log4net.Config.XmlConfigurator.Configure(new System.IO.FileInfo(System.AppDomain.CurrentDomain.SetupInformation.ConfigurationFile));
            return log4net.LogManager.GetLogger(typeof(LogManager));
        }

        public static void Write(string msg, LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Debug:
                    log.Debug(msg);
                    break;
                case LogLevel.Error:
                    log.Error(msg);
                    break;
                // Info, and any cast value outside the enum, are both logged at Info.
                default:
                    log.Info(msg);
                    break;
            }
        }
    }
}
