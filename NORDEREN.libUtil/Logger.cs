/*
 * Wraps one log4net logger behind a shared instance that is created lazily. The first GetInstance
 * call loads log4net settings from Logger.config, makes sure a Logs folder exists under the user's
 * application data, and gets the logger. Later calls reuse that logger until Close shuts log4net
 * down and drops the instance. Debug, Info and Error return early when their level is off;
 * otherwise they prefix the message with the calling type and method and the optional AppVersion.
 * Warning and Fatal pass the message through unchanged, and only Debug flushes buffered appenders
 * after writing.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Config;
using System.Diagnostics;

namespace NORDEREN.libUtil
{
    public class Logger
    {
        /// <summary>
        /// Null before first use and again after Close, so the next GetInstance builds a fresh
        /// logger and configures it again.
        /// </summary>
        private static Logger _instance = null;
        private ILog _log;
        private String _pathDestino;
        private string appVersion;

        private Logger()
        {
            // FileInfo resolves the relative name against the current working directory, so the
            // settings are found only when the process runs from the folder that holds the file.
            XmlConfigurator.Configure(new FileInfo("Logger.config"));

            _pathDestino = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            _pathDestino = System.IO.Path.Combine(_pathDestino, "NORDEREN Adaptaciones");
            _pathDestino = System.IO.Path.Combine(_pathDestino, "NORDEREN Control VELDAREX");
            _pathDestino = System.IO.Path.Combine(_pathDestino, "Logs");

            if (!System.IO.Directory.Exists(_pathDestino))
            {
                System.IO.Directory.CreateDirectory(this._pathDestino);
            }

            this._log = LogManager.GetLogger(typeof(Logger));
        }

        public static Logger GetInstance()
        {
            if (_instance == null)
            {
                _instance = new Logger();
            }
            return _instance;
        }

        public Boolean IsDebug
        {
            get { return _log.IsDebugEnabled; }
        }
        public Boolean IsInfo
        {
            get { return _log.IsInfoEnabled; }
        }
        public Boolean IsWarning
        {
            get { return _log.IsWarnEnabled; }
        }
        public Boolean IsError
        {
            get { return _log.IsErrorEnabled; }
        }
        public Boolean IsFatal
        {
            get { return _log.IsFatalEnabled; }
        }
        /// <summary>
        /// Write-only; a null or empty value leaves the version part out of the message prefix.
        /// </summary>
        public string AppVersion
        {
            set { this.appVersion = value; }
        }

        /// <summary>
        /// Pushes out events held by any buffering appenders so they are written now instead of
        /// waiting for the buffer to fill or for shutdown.
        /// </summary>
        private void FlushBuffers()
        {
            foreach (var appender in LogManager.GetRepository().GetAppenders())
            {
                var buffered = appender as BufferingAppenderSkeleton;

                if (buffered != null)
                {
                    buffered.Flush();
                }
            }
        }

        public void Debug(String msg)
        {
            if (!IsDebug)
            {
                return;
            }

            // Frame 1 is the method that called Debug; for example, a call from Save in class
            // App.Form with AppVersion "2.1" logs "App.Form::Save (2.1) msg".
            StackFrame callStack = new StackFrame(1);
            MethodBase caller = callStack.GetMethod();

            this._log.Debug(caller.DeclaringType.ToString() + "::" + caller.Name + (string.IsNullOrEmpty(this.appVersion) ? "" : " (" + this.appVersion + ")") + " " + msg);

            this.FlushBuffers();
        }

        public void Info(String msg)
        {
            if (!IsInfo)
            {
                return;
            }

            StackFrame callStack = new StackFrame(1);
            MethodBase caller = callStack.GetMethod();

            this._log.Info(caller.DeclaringType.ToString() + "::" + caller.Name + (string.IsNullOrEmpty(this.appVersion) ? "" : " (" + this.appVersion + ")") + " " + msg);
        }

        public void Warning(String msg)
        {
            this._log.Warn(msg);
        }

        public void Error(String msg)
        {
            if (!IsError)
            {
                return;
            }

            StackFrame callStack = new StackFrame(1);
            MethodBase caller = callStack.GetMethod();

            this._log.Error(caller.DeclaringType.ToString() + "::" + caller.Name + (string.IsNullOrEmpty(this.appVersion) ? "" : " (" + this.appVersion + ")") + " " + msg);
        }

        public void Fatal(String msg)
        {
            this._log.Fatal(msg);
        }

        public void Close()
        {
            LogManager.Shutdown();
            _instance = null;
        }
    }
}
