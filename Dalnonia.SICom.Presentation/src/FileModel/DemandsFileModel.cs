namespace Dalnonia.SICom.Presentation.FileModel
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// XML-serializable file model for one equipment's recorded demands. Name, serial and
    /// identifier are written as attributes on the root element. The parameterless constructor is
    /// required by XmlSerializer. Demands stays null until it is assigned.
    /// </summary>
    [Serializable]
    public class DemandsFileModelF
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DemandsFileModelF" /> class.
        /// </summary>
        public DemandsFileModelF()
        {
        }

        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the equipment name.
        /// </summary>
        /// <value>The equipment name.</value>
        [XmlAttributeAttribute]
        public string EquipmentName { get; set; }

        /// <summary>
        /// Gets or sets the serial.
        /// </summary>
        /// <value>The serial.</value>
        [XmlAttributeAttribute]
        public string Serial { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [XmlAttributeAttribute]
        public string Identifier { get; set; }

        /// <summary>
        /// Gets or sets the demands.
        /// </summary>
        /// <value>The demands.</value>
        public List<DemandFileModelF> Demands { get; set; }

        #endregion
    }
}
