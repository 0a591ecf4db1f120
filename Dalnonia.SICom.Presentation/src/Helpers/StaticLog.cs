namespace Dalnonia.SICom.Presentation.Helpers
{
    using System;
    using System.IO;

    using Dalnonia.SICom.Domain.MainModule.Entities;

    /// <summary>
    /// Writes trace lines of the connection window to a log file.
    /// </summary>
    public static class StaticLog
    {
        #region Fields

        private const string LogFileName = "SICom.log";

        private static readonly object _Lock = new object();

        #endregion

        #region Methods

        /// <summary>
        /// Appends a timestamped line with message, and the flavour's company when given, to the
        /// log file in the folder path. Returns the line written, or the error message when the
        /// file cannot be written.
        /// </summary>
        public static string WriteLine(string path, string message, SiComFlavourCompany flavour)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + (flavour != null ? flavour.CompanyName + " " : string.Empty) + message;
            try
            {
                lock (_Lock)
                    File.AppendAllText(Path.Combine(path, LogFileName), line + Environment.NewLine);
                return line;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        #endregion
    }
}
