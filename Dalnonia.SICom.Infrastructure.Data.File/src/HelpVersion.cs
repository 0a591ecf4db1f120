/*
 * Carries five numbered version strings, five numbered hash strings and an environment string,
 * each written and read by XmlSerializer as its own child element.
 */
using System;

using System.Xml.Serialization;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
    [Serializable]
    public class HelpVersion
    {

        /// <summary>
        /// XmlSerializer requires this public parameterless constructor for deserialization.
        /// </summary>
        public HelpVersion()
        {
        }

        [XmlElement]
        public string VersionHelp1 { get; set; }

        [XmlElement]
        public string VersionHelp2 { get; set; }

        [XmlElement]
        public string VersionHelp3 { get; set; }

        [XmlElement]
        public string VersionHelp4 { get; set; }

        [XmlElement]
        public string VersionHelp5 { get; set; }

        [XmlElement]
        public string Environment { get; set; }

        /// <summary>
        /// XmlSerializer leaves out any of these properties that is null, rather than writing an
        /// empty element.
        /// </summary>
        [XmlElement]
        public string HashXPS1 { get; set; }

        [XmlElement]
        public string HashXPS2 { get; set; }

        [XmlElement]
        public string HashXPS3 { get; set; }

        [XmlElement]
        public string HashXPS4 { get; set; }

        [XmlElement]
        public string HashXPS5 { get; set; }
    }
}
