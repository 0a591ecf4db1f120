namespace Dalnonia.SICom.Presentation.FileModel
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// One recorded demand entry. The XML element names differ from the property names, so renaming
    /// a property leaves the file format unchanged, but editing an ElementName changes which
    /// element is read or written. All measures are held as the raw text from the file, not parsed
    /// numbers.
    /// </summary>
    [Serializable]
    public class DemandFileModelF
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DemandFileModelF" /> class.
        /// </summary>
        public DemandFileModelF()
        {
        }

        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [XmlElement(ElementName = "Id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the demand time.
        /// </summary>
        /// <value>The demand time.</value>
        [XmlElement(ElementName = "Date")]
        public string DemandTime { get; set; }

        /// <summary>
        /// Gets or sets the measure1.
        /// </summary>
        /// <value>The measure1.</value>
        [XmlElement(ElementName = "IMax")]
        public string Measure1 { get; set; }

        /// <summary>
        /// Gets or sets the measure2.
        /// </summary>
        /// <value>The measure2.</value>
        [XmlElement(ElementName = "IMax End")]
        public string Measure2 { get; set; }

        /// <summary>
        /// Gets or sets the measure3.
        /// </summary>
        /// <value>The measure3.</value>
        [XmlElement(ElementName = "IA")]
        public string Measure3 { get; set; }

        /// <summary>
        /// Gets or sets the measure4.
        /// </summary>
        /// <value>The measure4.</value>
        [XmlElement(ElementName = "IB")]
        public string Measure4 { get; set; }

        /// <summary>
        /// Gets or sets the measure5.
        /// </summary>
        /// <value>The measure5.</value>
        [XmlElement(ElementName = "IC")]
        public string Measure5 { get; set; }

        /// <summary>
        /// Gets or sets the measure6.
        /// </summary>
        /// <value>The measure6.</value>
        [XmlElement(ElementName = "IN")]
        public string Measure6 { get; set; }

        #endregion
    }
}
