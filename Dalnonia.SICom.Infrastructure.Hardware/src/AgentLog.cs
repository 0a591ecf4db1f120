/*
 * Writes a plain-text trace of port traffic. When a folder is given, the constructor opens one
 * file for the instance, and each of the three write methods appends one time-stamped line and
 * flushes it. Every write checks _Active first and swallows any exception, so a logging failure
 * never reaches the caller. With no folder the object stays inactive, opens nothing, and every
 * call does nothing.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace Dalnonia.SICom.Infrastructure.Hardware
{
    internal class AgentLog : IDisposable
    {
        /// <summary>
        /// Null when no folder was given; owned by this instance and closed only through
        /// Dispose(true).
        /// </summary>
        StreamWriter _File;
        /// <summary>
        /// Set once by the constructor; false makes every write method a no-op.
        /// </summary>
        bool _Active;

        #region Constructors

        internal AgentLog(string portName, string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                _Active = true;
                // The name is the port name, an underscore, then day, month, year, hour, minute
                // and second appended unpadded with no separators, so hour 9, minute 5, second 7
                // add "957".
                StringBuilder sbFileName = new StringBuilder();
                DateTime time = DateTime.Now;
                sbFileName.Append(portName);
                sbFileName.Append("_");
                sbFileName.Append(time.Day);
                sbFileName.Append(time.Month);
                sbFileName.Append(time.Year);
                sbFileName.Append(time.Hour);
                sbFileName.Append(time.Minute);
                sbFileName.Append(time.Second);

                if (File.Exists(path + sbFileName))
                {
                    File.Delete(path + sbFileName + ".txt");
                }

                // The folder is joined with a backslash and ".txt" is appended; this StreamWriter
                // constructor creates the file or overwrites one with the same name.
                _File = new StreamWriter(path + "\\" + sbFileName + ".txt");
            }
            else
            {
                _Active = false;
            }
        }

        #endregion

        #region API

        internal void WriteLineRequest(string commandName, byte[] bytes)
        {
            try
            {
                if (_Active)
                {
                    StringBuilder sbMessage = new StringBuilder();
                    // Each byte is written as its decimal value followed by a space, so {1, 3,
                    // 255} becomes "1 3 255 "; a null array throws here and the catch drops the
                    // line.
                    foreach (var b in bytes)
                    {
                        sbMessage.Append(b.ToString());
                        sbMessage.Append(" ");
                    }

                    if (_File != null)
                    {
                        _File.WriteLine("Request: " + GenTimeStamp() + " - Command: " + commandName + "  - Message: " + sbMessage.ToString());
                        // Flushing each line keeps the file current even if the process ends
                        // before Dispose.
                        _File.Flush();
                    }
                }
            }
            catch
            {}
        }

        internal void WriteLineResponse(byte[] bytes)
        {
            try
            {
                if (_Active)
                {
                    StringBuilder sbMessage = new StringBuilder();
                    foreach (var b in bytes)
                    {
                        sbMessage.Append(b.ToString());
                        sbMessage.Append(" ");
                    }

                    if (_File != null)
                    {
                        // An empty array leaves the builder empty, and that case is logged as
                        // "Message empty" instead of a blank message.
                        if (sbMessage.ToString() == "")
                        {
                            _File.WriteLine("Response: " + GenTimeStamp() + "  - Message empty ");
                        }
                        else
                        {
                            _File.WriteLine("Response: " + GenTimeStamp() + "  - Message: " + sbMessage.ToString());
                        }
                        _File.Flush();
                    }
                }
            }
            catch
            { }
        }

        internal void WriteLineResponseError(string message)
        {
            try
            {
                if (_Active)
                {
                    if (_File != null)
                    {
                        // Uses the same "Response:" prefix as WriteLineResponse, so the error text
                        // appears where reply bytes would.
                        _File.WriteLine("Response: " + GenTimeStamp() + "  - Message: " + message);
                        _File.Flush();
                    }
                }
            }
            catch
            { }
        }

        #endregion

        #region Private

        /// <summary>
        /// Builds a 24-hour HH:mm:ss.fff stamp from local time with zero padding, so 9:05:07 and 42
        /// ms give "09:05:07.042"; the date appears only in the file name.
        /// </summary>
        private string GenTimeStamp()
        {
            DateTime time = DateTime.Now;
            StringBuilder sbTime = new StringBuilder();

            sbTime.Append(time.Hour.ToString().PadLeft(2, '0'));
            sbTime.Append(":");
            sbTime.Append(time.Minute.ToString().PadLeft(2, '0'));
            sbTime.Append(":");
            sbTime.Append(time.Second.ToString().PadLeft(2, '0'));
            sbTime.Append(".");
            sbTime.Append(time.Millisecond.ToString().PadLeft(3, '0'));

            return sbTime.ToString();
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Cierra el fichero.
        /// </summary>
        public void Dispose()
        {
            // Call the Dispose method with true to inform that the resources should be freed.
            Dispose(true);
            // Suppress the Finalize operation because we don't want to allow
            // the base-class destructors to be executed when we return.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Destructor de la clase.
        /// </summary>
        ~AgentLog()
        {
            // Call Dispose with false since we're in the
            // destructor and should not reference other objects.
            Dispose(false);
        }
        /// <summary>
        /// Cierra el fichero.
        /// </summary>
        /// <param name="disposing">Indica si se van a liberar recursos.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Check whether Dispose has been called.
            if (disposing)
            {
                // _File is null when the log was built without a folder; on the finalizer path
                // this block is skipped and nothing is closed.
                if (_File != null)
                {
                    _File.Close();
                    _File.Dispose();
                }
            }
        }

        #endregion
    }
}
