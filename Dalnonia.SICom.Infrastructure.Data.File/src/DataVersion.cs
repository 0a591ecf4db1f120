/*
 * Carries version, environment and hash strings, each written and read by XmlSerializer as its own
 * child element.
 */
using System;

using System.Xml.Serialization;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
    [Serializable]
    public class DataVersion
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild instances.
        /// </summary>
        public DataVersion()
        {
        }

        [XmlElement]
        public string Version { get; set; }

        [XmlElement]
        public string Environment { get; set; }

        [XmlElement]
        public string HashSDF { get; set; }
    }
}
