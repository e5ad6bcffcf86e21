/*
 * Wraps a log4net logger that LogManager returns for the given name, and forwards each call
 * unchanged. The format methods hand the format and arguments to log4net's own formatting. Only
 * Debug, Info, Error and Fatal have plain-message overloads, Warn has only a format one, and only
 * Fatal accepts an exception.
 */
using System;
using log4net;

namespace Lannotor.Core
{
    /// <summary>
    /// thin wrapper of a log4net logger
    /// </summary>
    public class Logger
    {
        private readonly ILog _log;

        public Logger(string name)
        {
            _log = LogManager.GetLogger(name);
        }

        public void Debug(object message) { _log.Debug(message); }

        public void DebugFormat(string format, params object[] args) { _log.DebugFormat(format, args); }

        public void Info(object message) { _log.Info(message); }

        public void InfoFormat(string format, params object[] args) { _log.InfoFormat(format, args); }

        public void WarnFormat(string format, params object[] args) { _log.WarnFormat(format, args); }

        public void Error(object message) { _log.Error(message); }

        public void ErrorFormat(string format, params object[] args) { _log.ErrorFormat(format, args); }

        public void Fatal(object message) { _log.Fatal(message); }

        public void Fatal(object message, Exception exception) { _log.Fatal(message, exception); }

        public void FatalFormat(string format, params object[] args) { _log.FatalFormat(format, args); }
    }
}
