using System;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// The log of one class. Hands every message on to log4net; a format string with arguments is
    /// formatted first.
    /// </summary>
    public class Logger
    {
        private readonly log4net.ILog _log;

        internal Logger(log4net.ILog log)
        {
            _log = log;
        }

        public void Debug(string message) { _log.Debug(message); }
        public void Debug(string message, Exception e) { _log.Debug(message, e); }
        public void Debug(string format, params object[] args) { if (_log.IsDebugEnabled) _log.Debug(Format(format, args)); }

        public void Info(string message) { _log.Info(message); }
        public void Info(string message, Exception e) { _log.Info(message, e); }
        public void Info(string format, params object[] args) { if (_log.IsInfoEnabled) _log.Info(Format(format, args)); }

        public void Warn(string message) { _log.Warn(message); }
        public void Warn(string message, Exception e) { _log.Warn(message, e); }
        public void Warn(string format, params object[] args) { if (_log.IsWarnEnabled) _log.Warn(Format(format, args)); }

        public void Error(string message) { _log.Error(message); }
        public void Error(string message, Exception e) { _log.Error(message, e); }
        public void Error(string format, params object[] args) { if (_log.IsErrorEnabled) _log.Error(Format(format, args)); }

        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }

    /// <summary>
    /// Hands out the Logger of a class. log4net stays unconfigured (silent) unless the program
    /// configures it, or a destination is asked for.
    /// </summary>
    public static class LogManager
    {
        public static Logger GetLogger(Type type)
        {
            return new Logger(log4net.LogManager.GetLogger(type));
        }

        public static Logger GetLogger(Type type, LogDestination destination, string pattern)
        {
            var repository = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository(type.Assembly);
            if (!repository.Configured)
            {
                var layout = new log4net.Layout.PatternLayout(pattern.Replace("%exacttime", "%date{HH:mm:ss,fff}").Replace("%pid", "%property{pid}"));
                layout.ActivateOptions();
                log4net.Appender.AppenderSkeleton appender;
                if (destination == LogDestination.Console)
                    appender = new log4net.Appender.ConsoleAppender();
                else
                    appender = new log4net.Appender.FileAppender { File = type.Name + ".log", AppendToFile = true };
                appender.Layout = layout;
                appender.ActivateOptions();
                log4net.GlobalContext.Properties["pid"] = System.Diagnostics.Process.GetCurrentProcess().Id;
                log4net.Config.BasicConfigurator.Configure(repository, appender);
            }
            return GetLogger(type);
        }
    }
}
