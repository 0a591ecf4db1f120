namespace Dalnonia.SICom.Presentation.FileModel
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// XML-serializable file model for the event masks of the states of one equipment (states
    /// configuration, states type E). Equipment, model and version are written as attributes on
    /// the root element and must match the connected equipment on import.
    /// </summary>
    [Serializable]
    public class ConfigurationStatesFileModel
    {
        #region Properties

        [XmlAttributeAttribute]
        public string Equipment { get; set; }

        [XmlAttributeAttribute]
        public string Model { get; set; }

        [XmlAttributeAttribute]
        public string Version { get; set; }

        [XmlElement(ElementName = "State")]
        public List<ConfigurationStateFileModel> States { get; set; }

        #endregion
    }

    /// <summary>
    /// Event masks of one state: bit n set raises an event when state bit n rises (up) or falls
    /// (down).
    /// </summary>
    [Serializable]
    public class ConfigurationStateFileModel
    {
        [XmlAttributeAttribute]
        public int Id { get; set; }

        [XmlAttributeAttribute]
        public string Name { get; set; }

        [XmlAttributeAttribute]
        public uint MaskEventsUp { get; set; }

        [XmlAttributeAttribute]
        public uint MaskEventsDown { get; set; }
    }
}
